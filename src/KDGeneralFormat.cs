/*
 * Base class for the spreadsheet formats built on a FarPoint GeneralCellType. It keeps that cell
 * type in gerCellType and routes date, number and format-string settings, WordWrap, Format,
 * IsValid and Clone to it. Subclasses put their own cell type into gerCellType and add
 * type-checked properties on top. GeneralFormatType is only stored and returned here.
 */
using System;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using System.Globalization;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// 通用格式
    /// </summary>
    [Serializable]
    public class KDGeneralFormat:KDBaseFormat
    {
        protected GeneralCellType gerCellType;

        /// <summary>
        /// Each constructor sets this to General unless the three-argument one is used; nothing in
        /// this class reads it except its property.
        /// </summary>
        protected KDGeneralFormatType _generalFormatType;

        public KDGeneralFormat()
        {
            this.gerCellType = new GeneralCellType();
            this._generalFormatType = KDGeneralFormatType.General;
        }

        /// <summary>
        /// The argument is stored without a null check, so a null cell type fails on the first
        /// property or Format call.
        /// </summary>
        public KDGeneralFormat(GeneralCellType cellType)
        {
            this.gerCellType = cellType;
            this._generalFormatType = KDGeneralFormatType.General;
        }

        public KDGeneralFormat(GeneralCellType cellType, KDGeneralFormatType generalFormatType)
        {
            this.gerCellType = cellType;
            this._generalFormatType = generalFormatType;
        }

        internal GeneralCellType KDGeneralCellType
        {
            get
            {
                
                return this.gerCellType;
            }
            set
            {
                this.gerCellType = value;
            }
        }
        public virtual DateTimeFormatInfo DateTimeFormat
        {
            get { return this.gerCellType.DateTimeFormat; }
            set { this.gerCellType.DateTimeFormat = value; }
        }
        /// <summary>
        /// 格式串
        /// </summary>
        public virtual string FormatString
        {
            get { return this.gerCellType.FormatString; }
            set { this.gerCellType.FormatString = value; }
        }
        public bool IsDateFormat
        {
            get { return this.gerCellType.IsDateFormat; }
            set { this.gerCellType.IsDateFormat = value; }
        }

        public bool IsFormulaValue
        {
            get { return this.gerCellType.IsFormulaValue; }
        }
        public bool NegativeRed
        {
            get { return this.gerCellType.NegativeRed; }
            set { this.gerCellType.NegativeRed = value; }
        }
        public virtual NumberFormatInfo NumberFormat
        {
            get { return this.gerCellType.NumberFormat; }
            set { this.gerCellType.NumberFormat = value; }
        }
        /// <summary>
        /// Overridden so that word wrap reads and writes gerCellType instead of the separate
        /// baseCellType held by KDBaseFormat.
        /// </summary>
        public override bool WordWrap
        {
            get { return this.gerCellType.WordWrap; }
            set { this.gerCellType.WordWrap = value; }
        }
        /// <summary>
        /// 格式化类型
        /// </summary>
        public KDGeneralFormatType GeneralFormatType
        {
            get { return this._generalFormatType; }
            set { this._generalFormatType = value; }
        }

        /// <summary>
        /// 克隆
        /// </summary>
        public override object Clone()
        {
            // A copy of the same format class, derived ones included, over a clone of the cell type.
            KDGeneralFormat format = (KDGeneralFormat)this.MemberwiseClone();
            // MemberwiseClone keeps the subclass type and copies _generalFormatType, but it shares
            // references. The cell type is therefore replaced by its own clone, while baseCellType
            // from KDBaseFormat stays shared between the original and the copy.
            format.gerCellType = (GeneralCellType)this.gerCellType.Clone();
            return format;
        }
        /// <summary>
        /// 格式化
        /// </summary>
        public override string Format(object obj)
        {
            // KDAccountFormat overrides this; the other subclasses format through whatever cell
            // type they put in gerCellType.
            return this.gerCellType.Format(obj);
        }
        /// <summary>
        /// 是否有效
        /// </summary>
        public override bool IsValid(object value)
        {
            return this.gerCellType.IsValid(value);
        }
    }
}
