/*
 * Presents a FarPoint CurrencyCellType through the KDBaseFormat interface, so report code can read
 * and change currency display settings without handling the library type. Every property reads or
 * writes the single wrapped cell type. The negative and positive format properties translate
 * between the library's format enums and the KDSEnums equivalents by matching member names. Format
 * and IsValid hand values straight to the wrapped type, and Clone copies it so that the copy can
 * be changed on its own.
 */
using System;
using Kingdee.BOS.KDSReportCommon.Enums;
using FarPoint.Win.Spread.CellType;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// Marked Serializable, so the wrapped CurrencyCellType field is serialized along with the
    /// wrapper.
    /// </summary>
    [Serializable]
    public class KDCurrencyFormat : KDBaseFormat
    {
        /// <summary>
        /// Shared by all members; assigning through the constructor or KDSCurrencyCellType swaps
        /// the whole cell type, so settings made earlier through this wrapper stay with the old
        /// object.
        /// </summary>
        private CurrencyCellType cyCellType;

        /// <summary>
        /// Initializes a new instance of the <see cref="KDCurrencyFormat"/> class.
        /// </summary>
        public KDCurrencyFormat()
        {
            // Starts from the library's default currency settings; nothing is overridden here.
            cyCellType = new CurrencyCellType();
        }

        public KDCurrencyFormat(CurrencyCellType cellType)
        {
            // Stores the given reference as it is, so later property changes also show on any
            // other holder of the same CurrencyCellType, and a null argument makes every later
            // property access throw.
            cyCellType = cellType;
        }

        #region 实现与不同SDK通讯所需要用到的属性
        /// <summary>
        /// Internal access to the raw library type; setting it replaces the object that every
        /// property below reads and writes.
        /// </summary>
        internal CurrencyCellType KDSCurrencyCellType
        {
            set
            {
                cyCellType = value;
            }
            get
            {
                return cyCellType;
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets the CurrencySymbol property.
        /// </summary>
        /// <value></value>
        public string CurrencySymbol
        {
            // Like the other simple properties, this is a direct pass-through: no validation or
            // conversion happens here, so range and format rules are the library's.
            get { return cyCellType.CurrencySymbol; }
            set { cyCellType.CurrencySymbol = value; }
        }

        /// <summary>
        /// Gets or sets the DecimalPlaces property.
        /// </summary>
        /// <value></value>
        public int DecimalPlaces
        {
            get { return cyCellType.DecimalPlaces; }
            // Writes through immediately; a wrapper built around a shared cell type changes the
            // decimal places for every user of that object.
            set { cyCellType.DecimalPlaces = value; }
        }

        /// <summary>
        /// Gets or sets the DecimalSeparator property.
        /// </summary>
        /// <value></value>
        public string DecimalSeparator 
        {
            get { return cyCellType.DecimalSeparator; }
            // DecimalSeparator and Separator are separate strings passed through as given, empty
            // or null included; any conflict between them is left to the library.
            set { cyCellType.DecimalSeparator = value; }
        }

        /// <summary>
        /// Gets or sets the FixedPoint property.
        /// </summary>
        /// <value></value>
        public bool FixedPoint
        {
            get { return cyCellType.FixedPoint; }
            // FixedPoint is a plain flag on the wrapped type; this class does not tie it to
            // DecimalPlaces.
            set { cyCellType.FixedPoint = value; }
        }

        /// <summary>
        /// 获取 设置最大输入值  
        /// </summary>
        /// <value></value>
        public decimal MaximumValue
        {
            get { return cyCellType.MaximumValue; }
            // Minimum and maximum are forwarded separately; nothing here checks that MinimumValue
            // stays at or below MaximumValue.
            set { cyCellType.MaximumValue = value; }
        }

        /// <summary>
        /// 获取 设置最小输入值  
        /// </summary>
        /// <value></value>
        public decimal MinimumValue
        {
            get { return cyCellType.MinimumValue; }
            // The getter returns whatever limit the wrapped type currently holds, including its
            // defaults when it was built by the parameterless constructor.
            set { cyCellType.MinimumValue = value; }
        }

        /// <summary>
        /// Translates the library NegativeFormat to the report enum name for name; both enums are
        /// matched member by member and never by numeric value, so reordering either enum does not
        /// change the mapping.
        /// </summary>
        public KDSEnums.enumXlCurrencyNegativeFormat KDCurrencyNegativeFormat
        {
            get
            {
                // Seventeen library formats are listed. Example:
                // DashPrecedingCurrencyAndLeftJustified on the cell type reads back as the
                // KDSEnums member of that name, and any unlisted library value reads as
                // BracketedSignBeforeCurrencyAndLeftJustified.
                switch(cyCellType.NegativeFormat)
                {
                    case CurrencyNegativeFormat.BracketedSignBeforeCurrencyAndLeftJustified:
                        return KDSEnums.enumXlCurrencyNegativeFormat.BracketedSignBeforeCurrencyAndLeftJustified;
                    case CurrencyNegativeFormat.BracketedSignBeforeCurrencyAndRightJustified:
                        return KDSEnums.enumXlCurrencyNegativeFormat.BracketedSignBeforeCurrencyAndRightJustified;
                    case CurrencyNegativeFormat.BracketedSignFollowingCurrencyAndLeftJustified:
                        return KDSEnums.enumXlCurrencyNegativeFormat.BracketedSignFollowingCurrencyAndLeftJustified;
                    case CurrencyNegativeFormat.BracketedSignFollowingCurrencyAndRightJustified:
                        return KDSEnums.enumXlCurrencyNegativeFormat.BracketedSignFollowingCurrencyAndRightJustified;
                    case CurrencyNegativeFormat.BracketedSignPreceedingAmountAndLeftJustified:
                        return KDSEnums.enumXlCurrencyNegativeFormat.BracketedSignPreceedingAmountAndLeftJustified;
                    case CurrencyNegativeFormat.BracketedSignPreceedingCurrencyAndCurrencyLeftJustified:
                        return KDSEnums.enumXlCurrencyNegativeFormat.BracketedSignPreceedingCurrencyAndCurrencyLeftJustified;
                    case CurrencyNegativeFormat.BracketedSignPreceedingCurrencyAndLeftJustified:
                        return KDSEnums.enumXlCurrencyNegativeFormat.BracketedSignPreceedingCurrencyAndLeftJustified;
                    case CurrencyNegativeFormat.BracketedSignPreceedingCurrencyAndRightJustified:
                        return KDSEnums.enumXlCurrencyNegativeFormat.BracketedSignPreceedingCurrencyAndRightJustified;
                    case CurrencyNegativeFormat.BracketedSignPreceedingCurrencyJustifiedAndAmountLeftJustified:
                        return KDSEnums.enumXlCurrencyNegativeFormat.BracketedSignPreceedingCurrencyJustifiedAndAmountLeftJustified;
                    case CurrencyNegativeFormat.BracketedSignPreceedingCurrencyJustifiedAndAmountRightJustified:
                        return KDSEnums.enumXlCurrencyNegativeFormat.BracketedSignPreceedingCurrencyJustifiedAndAmountRightJustified;
                    case CurrencyNegativeFormat.CurrencySignBeforeAmountAndAmountLeftJustified:
                        return KDSEnums.enumXlCurrencyNegativeFormat.CurrencySignBeforeAmountAndAmountLeftJustified;
                    case CurrencyNegativeFormat.CurrencySignBeforeAmountAndAmountRightJustified:
                        return KDSEnums.enumXlCurrencyNegativeFormat.CurrencySignBeforeAmountAndAmountRightJustified;
                    case CurrencyNegativeFormat.CurrencySignFollowingAmountAndAmountLeftJustified:
                        return KDSEnums.enumXlCurrencyNegativeFormat.CurrencySignFollowingAmountAndAmountLeftJustified;
                    case CurrencyNegativeFormat.CurrencySignFollowingAmountAndAmountRightJustified:
                        return KDSEnums.enumXlCurrencyNegativeFormat.CurrencySignFollowingAmountAndAmountRightJustified;
                    case CurrencyNegativeFormat.CurrencySignFollowingAmountandCurrencyRightJustified:
                        return KDSEnums.enumXlCurrencyNegativeFormat.CurrencySignFollowingAmountandCurrencyRightJustified;
                    case CurrencyNegativeFormat.CurrencySignPreceedingAmountAndLeftJustified:
                        return KDSEnums.enumXlCurrencyNegativeFormat.CurrencySignPreceedingAmountAndLeftJustified;
                    case CurrencyNegativeFormat.DashPrecedingCurrencyAndLeftJustified:
                        return KDSEnums.enumXlCurrencyNegativeFormat.DashPrecedingCurrencyAndLeftJustified;
                    // This fallback is also the first listed case, so a caller cannot tell an
                    // unlisted library format from that real one.
                    default:
                        return KDSEnums.enumXlCurrencyNegativeFormat.BracketedSignBeforeCurrencyAndLeftJustified;
                }
            }

            set
            {
                // The setter lists the same seventeen members in the other direction.
                switch (value)
                {
                    case KDSEnums.enumXlCurrencyNegativeFormat.BracketedSignBeforeCurrencyAndLeftJustified:
                        cyCellType.NegativeFormat = CurrencyNegativeFormat.BracketedSignBeforeCurrencyAndLeftJustified;
                        break;
                    case KDSEnums.enumXlCurrencyNegativeFormat.BracketedSignBeforeCurrencyAndRightJustified:
                        cyCellType.NegativeFormat = CurrencyNegativeFormat.BracketedSignBeforeCurrencyAndRightJustified;
                        break;
                    case KDSEnums.enumXlCurrencyNegativeFormat.BracketedSignFollowingCurrencyAndLeftJustified:
                        cyCellType.NegativeFormat = CurrencyNegativeFormat.BracketedSignFollowingCurrencyAndLeftJustified;
                        break;
                    case KDSEnums.enumXlCurrencyNegativeFormat.BracketedSignFollowingCurrencyAndRightJustified:
                        cyCellType.NegativeFormat = CurrencyNegativeFormat.BracketedSignFollowingCurrencyAndRightJustified;
                        break;
                    case KDSEnums.enumXlCurrencyNegativeFormat.BracketedSignPreceedingAmountAndLeftJustified:
                        cyCellType.NegativeFormat = CurrencyNegativeFormat.BracketedSignPreceedingAmountAndLeftJustified;
                        break;
                    case KDSEnums.enumXlCurrencyNegativeFormat.BracketedSignPreceedingCurrencyAndCurrencyLeftJustified:
                        cyCellType.NegativeFormat = CurrencyNegativeFormat.BracketedSignPreceedingCurrencyAndCurrencyLeftJustified;
                        break;
                    case KDSEnums.enumXlCurrencyNegativeFormat.BracketedSignPreceedingCurrencyAndLeftJustified:
                        cyCellType.NegativeFormat = CurrencyNegativeFormat.BracketedSignPreceedingCurrencyAndLeftJustified;
                        break;
                    case KDSEnums.enumXlCurrencyNegativeFormat.BracketedSignPreceedingCurrencyAndRightJustified:
                        cyCellType.NegativeFormat = CurrencyNegativeFormat.BracketedSignPreceedingCurrencyAndRightJustified;
                        break;
                    case KDSEnums.enumXlCurrencyNegativeFormat.BracketedSignPreceedingCurrencyJustifiedAndAmountLeftJustified:
                        cyCellType.NegativeFormat = CurrencyNegativeFormat.BracketedSignPreceedingCurrencyJustifiedAndAmountLeftJustified;
                        break;
                    case KDSEnums.enumXlCurrencyNegativeFormat.BracketedSignPreceedingCurrencyJustifiedAndAmountRightJustified:
                        cyCellType.NegativeFormat = CurrencyNegativeFormat.BracketedSignPreceedingCurrencyJustifiedAndAmountRightJustified;
                        break;
                    case KDSEnums.enumXlCurrencyNegativeFormat.CurrencySignBeforeAmountAndAmountLeftJustified:
                        cyCellType.NegativeFormat = CurrencyNegativeFormat.CurrencySignBeforeAmountAndAmountLeftJustified;
                        break;
                    case KDSEnums.enumXlCurrencyNegativeFormat.CurrencySignBeforeAmountAndAmountRightJustified:
                        cyCellType.NegativeFormat = CurrencyNegativeFormat.CurrencySignBeforeAmountAndAmountRightJustified;
                        break;
                    case KDSEnums.enumXlCurrencyNegativeFormat.CurrencySignFollowingAmountAndAmountLeftJustified:
                        cyCellType.NegativeFormat = CurrencyNegativeFormat.CurrencySignFollowingAmountAndAmountLeftJustified;
                        break;
                    case KDSEnums.enumXlCurrencyNegativeFormat.CurrencySignFollowingAmountAndAmountRightJustified:
                        cyCellType.NegativeFormat = CurrencyNegativeFormat.CurrencySignFollowingAmountAndAmountRightJustified;
                        break;
                    case KDSEnums.enumXlCurrencyNegativeFormat.CurrencySignFollowingAmountandCurrencyRightJustified:
                        cyCellType.NegativeFormat = CurrencyNegativeFormat.CurrencySignFollowingAmountandCurrencyRightJustified;
                        break;
                    case KDSEnums.enumXlCurrencyNegativeFormat.CurrencySignPreceedingAmountAndLeftJustified:
                        cyCellType.NegativeFormat = CurrencyNegativeFormat.CurrencySignPreceedingAmountAndLeftJustified;
                        break;
                    case KDSEnums.enumXlCurrencyNegativeFormat.DashPrecedingCurrencyAndLeftJustified:
                        cyCellType.NegativeFormat = CurrencyNegativeFormat.DashPrecedingCurrencyAndLeftJustified;
                        break;
                    // An unlisted enum value, such as an integer cast to the enum, leaves
                    // NegativeFormat unchanged instead of falling back, unlike the getter.
                    default:
                        break;
                }

            }
        }

        /// <summary>
        /// Gets or sets the NegativeRed property.
        /// </summary>
        /// <value></value>
        public bool NegativeRed
        {
            get { return cyCellType.NegativeRed; }
            // NegativeRed is independent of KDCurrencyNegativeFormat here; setting one never
            // changes the other.
            set { cyCellType.NegativeRed = value; }
        }

        /// <summary>
        /// Gets or sets the OverflowCharacter property.
        /// </summary>
        /// <value></value>
        public char OverflowCharacter
        {
            get { return cyCellType.OverflowCharacter; }
            // Stored as given on the wrapped type; this class does not read it anywhere else.
            set { cyCellType.OverflowCharacter = value; }
        }

        /// <summary>
        /// Same name-for-name translation as KDCurrencyNegativeFormat, over five positive formats;
        /// the getter falls back to CurrencySignFollowsAmountAndCurrencyLeftJustified for any
        /// unlisted library value.
        /// </summary>
        public KDSEnums.enumXlCurrencyPositiveFormat KDCurrencyPositiveFormat
        {
            get
            {
                switch(cyCellType.PositiveFormat)
                {
                    case CurrencyPositiveFormat.CurrencySignFollowsAmountAndCurrencyLeftJustified:
                        return KDSEnums.enumXlCurrencyPositiveFormat.CurrencySignFollowsAmountAndCurrencyLeftJustified;
                    case CurrencyPositiveFormat.CurrencySignFollowsAmountAndCurrencyRightJustified:
                        return KDSEnums.enumXlCurrencyPositiveFormat.CurrencySignFollowsAmountAndCurrencyRightJustified;
                    case CurrencyPositiveFormat.CurrencySignPreceedsAmountAndAmountLeftJustified:
                        return KDSEnums.enumXlCurrencyPositiveFormat.CurrencySignPreceedsAmountAndAmountLeftJustified;
                    case CurrencyPositiveFormat.CurrencySignPreceedsAmountAndAmountRightJustified:
                        return KDSEnums.enumXlCurrencyPositiveFormat.CurrencySignPreceedsAmountAndAmountRightJustified;
                    case CurrencyPositiveFormat.CurrencySignPreceedsAmountAndLeftJustified:
                        return KDSEnums.enumXlCurrencyPositiveFormat.CurrencySignPreceedsAmountAndLeftJustified;
                    default:
                        return KDSEnums.enumXlCurrencyPositiveFormat.CurrencySignFollowsAmountAndCurrencyLeftJustified;
                }
            }

            set
            {
                // Example: setting CurrencySignPreceedsAmountAndAmountRightJustified stores the
                // library member of that name, and reading it back returns the same enum member;
                // an unlisted value is ignored and the previous format stays.
                switch (value)
                {
                    case KDSEnums.enumXlCurrencyPositiveFormat.CurrencySignFollowsAmountAndCurrencyLeftJustified:
                        cyCellType.PositiveFormat = CurrencyPositiveFormat.CurrencySignFollowsAmountAndCurrencyLeftJustified;
                        break;
                    case KDSEnums.enumXlCurrencyPositiveFormat.CurrencySignFollowsAmountAndCurrencyRightJustified:
                        cyCellType.PositiveFormat = CurrencyPositiveFormat.CurrencySignFollowsAmountAndCurrencyRightJustified;
                        break;
                    case KDSEnums.enumXlCurrencyPositiveFormat.CurrencySignPreceedsAmountAndAmountLeftJustified:
                        cyCellType.PositiveFormat = CurrencyPositiveFormat.CurrencySignPreceedsAmountAndAmountLeftJustified;
                        break;
                    case KDSEnums.enumXlCurrencyPositiveFormat.CurrencySignPreceedsAmountAndAmountRightJustified:
                        cyCellType.PositiveFormat = CurrencyPositiveFormat.CurrencySignPreceedsAmountAndAmountRightJustified;
                        break;
                    case KDSEnums.enumXlCurrencyPositiveFormat.CurrencySignPreceedsAmountAndLeftJustified:
                        cyCellType.PositiveFormat = CurrencyPositiveFormat.CurrencySignPreceedsAmountAndLeftJustified;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Separator property.
        /// </summary>
        /// <value></value>
        public string Separator
        {
            get { return cyCellType.Separator; }
            set { cyCellType.Separator = value; }
        }

        /// <summary>
        /// Gets or sets the ShowCurrencySymbol property.
        /// </summary>
        /// <value></value>
        public bool ShowCurrencySymbol
        {
            // ShowCurrencySymbol and CurrencySymbol are written by separate setters, and neither
            // touches the other here.
            get { return cyCellType.ShowCurrencySymbol; }
            set { cyCellType.ShowCurrencySymbol = value; }
        }

        /// <summary>
        /// Gets or sets the ShowSeparator property.
        /// </summary>
        /// <value></value>
        public bool ShowSeparator
        {
            // Likewise, ShowSeparator and Separator are set independently.
            get { return cyCellType.ShowSeparator; }
            set { cyCellType.ShowSeparator = value; }
        }

        /// <summary>
        /// Gets or sets the SpinWrap property.
        /// </summary>
        /// <value></value>
        public bool SpinWrap
        {
            // SpinWrap is forwarded unchanged and has no counterpart in the mapped enums.
            get { return cyCellType.SpinWrap; }
            set { cyCellType.SpinWrap = value; }
        }

        /// <summary>
        /// Gets or sets the currency cell WordWrap property.
        /// </summary>
        public override bool WordWrap
        {
            // Overrides the base property so that reads and writes go to the wrapped cell type's
            // WordWrap.
            get { return cyCellType.WordWrap; }
            set { cyCellType.WordWrap = value; }
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>An <see cref="T:System.Object"></see> that is a copy of this instance.</returns>
        public override object Clone()
        {
            // Clones the library cell type and wraps the copy through the cell-type constructor,
            // so the result does not share this instance's wrapped object; how deep the copy goes
            // is decided by CurrencyCellType.Clone.
            return new KDCurrencyFormat((CurrencyCellType)cyCellType.Clone());
        }

        /// <summary>
        /// Formats the value of the cell using the specified formatting object.
        /// </summary>
        /// <param name="obj">The object to format.</param>
        /// <returns>The value of the cell after the object is formatted.</returns>
        public override string Format(object obj)
        {
            // Formatting uses every setting currently on the wrapped cell type, including any set
            // through the KD properties above, since they all write to it.
            return cyCellType.Format(obj);
        }

        /// <summary>
        /// Checks to see if the value is valid for this cell.
        /// </summary>
        /// <param name="value">The value to be checked for validity.</param>
        /// <returns>true if the value is valid; otherwise, false.</returns>
        public override bool IsValid(object value)
        {
            // Validity is decided entirely by the wrapped cell type with its current settings; no
            // extra check is added here.
            return cyCellType.IsValid(value);
        }
      
    }
}
