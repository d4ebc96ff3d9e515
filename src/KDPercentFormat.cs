/*
 * Wraps a KDPercentCellType and exposes its percent display and input settings through the
 * KDBaseFormat interface. Every property reads and writes the wrapped cell type directly and keeps
 * no state of its own, so the format and the cell type always agree. The negative-number style is
 * translated in both directions between the spreadsheet library's PercentNegativeFormat and the
 * report enum. Formatting and validation are passed straight to the cell type, so their results
 * follow whatever settings were applied through the properties.
 */
using System;
using FarPoint.Win.Spread.CellType;
using Kingdee.BOS.KDSReportCommon.Enums;
using enumXlPercentNegativeFormat = Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enumXlPercentNegativeFormat;

namespace Kingdee.BOS.WinForm.KDS20Lib {
    /// <summary>
    /// 百分比格式化
    /// </summary>
    [Serializable]
    public class KDPercentFormat : KDBaseFormat {
        /// <summary>
        /// The single backing object for every property below. A null here makes each property,
        /// Format and IsValid throw on use.
        /// </summary>
        private KDPercentCellType perCellType;
        #region 构造函数
        public KDPercentFormat() {
            perCellType = new KDPercentCellType();
        }

        /// <summary>
        /// Stores the given reference as it is, so changes made through this format and through the
        /// caller's cell type are seen by both.
        /// </summary>
        public KDPercentFormat(KDPercentCellType cellType) {
            perCellType = cellType;
        }

        /// <summary>
        /// Builds a new KDPercentCellType from the library cell type, so this format holds that new
        /// object and not the argument itself.
        /// </summary>
        public KDPercentFormat(PercentCellType cellType) {
            perCellType = new KDPercentCellType(cellType);
        }
        #endregion

        /// <summary>
        /// Setting this points every property, Format and IsValid at the new cell type; the old
        /// settings stay with the old object.
        /// </summary>
        internal KDPercentCellType KDSPercentCellType {
            get {
                return perCellType;
            }
            set {
                perCellType = value;
            }
        }

        /// <summary>
        /// DecimalPlaces, DecimalSeparator, FixedPoint and the limits below pass straight through
        /// to the cell type, so they take its defaults and rules.
        /// </summary>
        public int DecimalPlaces {
            get {
                return perCellType.DecimalPlaces;
            }
            set {
                perCellType.DecimalPlaces = value;
            }
        }
        
        public string DecimalSeparator {
            get {
                return perCellType.DecimalSeparator;
            }
            set {
                perCellType.DecimalSeparator = value;
            }
        }
        
        public bool FixedPoint {
            get {
                return perCellType.FixedPoint;
            }
            set {
                perCellType.FixedPoint = value;
            }
        }
        
        public double MaximumValue {
            get {
                return perCellType.MaximumValue;
            }
            set {
                perCellType.MaximumValue = value;
            }
        }
        
        public double MinimumValue {
            get {
                return perCellType.MinimumValue;
            }
            set {
                perCellType.MinimumValue = value;
            }
        }

        /// <summary>
        /// Converts the library's negative style into the report enum, matching the four values by
        /// name.
        /// </summary>
        public enumXlPercentNegativeFormat KDPercentNegativeFormat {
            get {
                switch (perCellType.NegativeFormat) {
                    case PercentNegativeFormat.None :
                        return enumXlPercentNegativeFormat.None;
                    case PercentNegativeFormat.Format1 :
                        return enumXlPercentNegativeFormat.Format1;
                    case PercentNegativeFormat.Format2 : 
                        return enumXlPercentNegativeFormat.Format2;
                    case PercentNegativeFormat.Format3 :
                        return enumXlPercentNegativeFormat.Format3;
                }
                // Any library value outside the four mapped ones reads back as None.
                return enumXlPercentNegativeFormat.None;
            }
            set {
                // An enum value not listed here leaves NegativeFormat unchanged, whereas the
                // getter reports unknown values as None.
                switch (value) {
                    case enumXlPercentNegativeFormat.None :
                        perCellType.NegativeFormat = PercentNegativeFormat.None;
                        break;
                    case enumXlPercentNegativeFormat.Format3 :
                        perCellType.NegativeFormat = PercentNegativeFormat.Format3;
                        break;
                    case enumXlPercentNegativeFormat.Format1:
                        perCellType.NegativeFormat = PercentNegativeFormat.Format1;
                        break;
                    case enumXlPercentNegativeFormat.Format2:
                        perCellType.NegativeFormat = PercentNegativeFormat.Format2;
                        break;
                }
            }
        }

        public bool NegativeRed {
            get {
                return perCellType.NegativeRed;
            }
            set {
                perCellType.NegativeRed = value;
            }
        }
        
        /// <summary>
        /// ReadOnly is stored on the cell type like the display settings, so a clone made through
        /// Clone carries it too.
        /// </summary>
        public bool ReadOnly {
            get {
                return perCellType.ReadOnly;
            }
            set {
                perCellType.ReadOnly = value;
            }
        }
        
        public string Separator {
            get {
                return perCellType.Separator;
            }
            set {
                perCellType.Separator = value;
            }
        }
        
        public bool ShowSeparator {
            get {
                return perCellType.ShowSeparator;
            }
            set {
                perCellType.ShowSeparator = value;
            }
        }
        
        public bool SpinWrap {
            get {
                return perCellType.SpinWrap;
            }
            set {
                perCellType.SpinWrap = value;
            }
        }

        /// <summary>
        /// 设置字符是否折行
        /// </summary>
        public override bool WordWrap {
            get {
                return perCellType.WordWrap;
            }
            set {
                perCellType.WordWrap = value;
            }
        }

        #region public method
        /// <summary>
        /// Returns a new KDPercentFormat over a clone of the wrapped cell type.
        /// </summary>
        public override object Clone() {
            return new KDPercentFormat((KDPercentCellType)perCellType.Clone());
        }
        
        public override string Format(object obj) {
            // Output depends on all of the settings above, because they live on the same cell type
            // that does the formatting.
            return perCellType.Format(obj);
        }
        
        public override bool IsValid(object value) {
            return perCellType.IsValid(value);
        }
        #endregion
    }
}
