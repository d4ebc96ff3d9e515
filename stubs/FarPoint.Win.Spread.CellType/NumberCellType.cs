// Stand-in for the grid's number cell type: decimals, separators and the form of negative numbers.
using System;
using System.Globalization;

namespace FarPoint.Win.Spread.CellType
{
    [Serializable]
    public class NumberCellType : EditBaseCellType
    {
        public NumberCellType()
        {
            NumberFormatInfo info = NumberFormatInfo.CurrentInfo;
            DecimalPlaces = info.NumberDecimalDigits;
            DecimalSeparator = info.NumberDecimalSeparator;
            Separator = info.NumberGroupSeparator;
            FixedPoint = true;
            MaximumValue = 999999999999999;
            MinimumValue = -999999999999999;
        }

        public int DecimalPlaces { get; set; }
        public string DecimalSeparator { get; set; }
        /// <summary>
        /// True shows exactly DecimalPlaces decimals, false up to that many.
        /// </summary>
        public bool FixedPoint { get; set; }
        public double MaximumValue { get; set; }
        public double MinimumValue { get; set; }
        public NegativeFormat NegativeFormat { get; set; }
        public char OverflowCharacter { get; set; }
        public string Separator { get; set; }
        public bool ShowSeparator { get; set; }
        public bool SpinWrap { get; set; }

        public override bool IsValid(object value)
        {
            return IsInRange(value, MinimumValue, MaximumValue);
        }

        /// <summary>
        /// Reads text such as "1,234.50" or "(1,234.50)" as a double; other text comes back as it is.
        /// </summary>
        public override object Parse(string value)
        {
            double? number = string.IsNullOrEmpty(value) ? null : ParseNumber(value, Separator, DecimalSeparator, null);
            return number.HasValue ? number.Value : base.Parse(value);
        }

        protected override string FormatValue(object value)
        {
            double number;
            if (!TryValue(value, out number))
            {
                return base.FormatValue(value);
            }
            string digits = Digits(Math.Abs(number), DecimalPlaces, FixedPoint, ShowSeparator ? Separator : null, DecimalSeparator);
            if (number >= 0)
            {
                return digits;
            }
            switch (NegativeFormat)
            {
                case NegativeFormat.Parentheses:
                    return "(" + digits + ")";
                case NegativeFormat.Symbol:
                    return digits + "-";
                case NegativeFormat.SignSymbol:
                    return "- " + digits;
                case NegativeFormat.SymbolSign:
                    return digits + " -";
                default:
                    return "-" + digits;
            }
        }
    }
}
