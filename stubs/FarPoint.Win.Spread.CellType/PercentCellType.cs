// Stand-in for the grid's percent cell type: shows a fraction as a percentage (0.125 as "12.50%").
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace FarPoint.Win.Spread.CellType
{
    [Serializable]
    public class PercentCellType : EditBaseCellType
    {
        public PercentCellType()
        {
            NumberFormatInfo info = NumberFormatInfo.CurrentInfo;
            DecimalPlaces = info.PercentDecimalDigits;
            DecimalSeparator = info.PercentDecimalSeparator;
            Separator = info.PercentGroupSeparator;
            FixedPoint = true;
            MaximumValue = 999999999999999;
            MinimumValue = -999999999999999;
        }

        public PercentCellType(PercentCellType source)
        {
            CopySettings(source);
        }

        /// <summary>
        /// This stub ignores info and context and keeps only the defaults set by the parameterless
        /// constructor, so no saved setting comes back; the grid's own serialization constructor
        /// reads the saved settings out of info.
        /// </summary>
        public PercentCellType(SerializationInfo info, StreamingContext context)
            : this()
        {
        }

        public int DecimalPlaces { get; set; }
        public string DecimalSeparator { get; set; }
        public bool FixedPoint { get; set; }
        public double MaximumValue { get; set; }
        public double MinimumValue { get; set; }
        public PercentNegativeFormat NegativeFormat { get; set; }
        public string Separator { get; set; }
        public bool ShowSeparator { get; set; }
        public bool SpinWrap { get; set; }

        public override bool IsValid(object value)
        {
            return IsInRange(value, MinimumValue, MaximumValue);
        }

        /// <summary>
        /// Reads "12.5%" (or "12.5") as the double 0.125; other text comes back as it is.
        /// </summary>
        public override object Parse(string value)
        {
            double? number = string.IsNullOrEmpty(value) ? null
                : ParseNumber(value, Separator, DecimalSeparator, NumberFormatInfo.CurrentInfo.PercentSymbol);
            return number.HasValue ? number.Value / 100 : base.Parse(value);
        }

        protected override string FormatValue(object value)
        {
            double number;
            if (!TryValue(value, out number))
            {
                return base.FormatValue(value);
            }
            string text = Digits(Math.Abs(number) * 100, DecimalPlaces, FixedPoint, ShowSeparator ? Separator : null, DecimalSeparator)
                + NumberFormatInfo.CurrentInfo.PercentSymbol;
            if (number >= 0)
            {
                return text;
            }
            return NegativeFormat == PercentNegativeFormat.Format3 ? "(" + text + ")"
                : (NegativeFormat == PercentNegativeFormat.Format2 ? "- " : "-") + text;
        }
    }
}
