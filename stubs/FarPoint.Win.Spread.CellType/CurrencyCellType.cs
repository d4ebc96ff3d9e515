// Stand-in for the grid's currency cell type: an amount with its currency symbol placed per the positive and negative forms.
using System;
using System.Globalization;

namespace FarPoint.Win.Spread.CellType
{
    [Serializable]
    public class CurrencyCellType : EditBaseCellType
    {
        // "n" is the amount, "$" the symbol, in the order of CurrencyPositiveFormat and CurrencyNegativeFormat.
        private static readonly string[] PositivePatterns = { "n$", "n $", "$n", "$ n", "$n" };
        private static readonly string[] NegativePatterns =
        {
            "($n)", "($ n)", "(n$)", "(n $)", "$(n)", "-$ n", "-$n", "- $n", "$ -n",
            "$- n", "$n-", "$ n-", "n$-", "n $-", "n- $", "-n$", "n-$"
        };

        public CurrencyCellType()
        {
            NumberFormatInfo info = NumberFormatInfo.CurrentInfo;
            CurrencySymbol = info.CurrencySymbol;
            DecimalPlaces = info.CurrencyDecimalDigits;
            DecimalSeparator = info.CurrencyDecimalSeparator;
            Separator = info.CurrencyGroupSeparator;
            FixedPoint = true;
            ShowCurrencySymbol = true;
            PositiveFormat = CurrencyPositiveFormat.CurrencySignPreceedsAmountAndLeftJustified;
            NegativeFormat = CurrencyNegativeFormat.BracketedSignPreceedingCurrencyAndLeftJustified;
            MaximumValue = 999999999999999;
            MinimumValue = -999999999999999;
        }

        public string CurrencySymbol { get; set; }
        public int DecimalPlaces { get; set; }
        public string DecimalSeparator { get; set; }
        public bool FixedPoint { get; set; }
        public decimal MaximumValue { get; set; }
        public decimal MinimumValue { get; set; }
        public CurrencyNegativeFormat NegativeFormat { get; set; }
        /// <summary>
        /// OverflowCharacter is only stored here and FormatValue never uses it, whereas the library
        /// shows it in place of an amount that does not fit the cell.
        /// </summary>
        public char OverflowCharacter { get; set; }
        public CurrencyPositiveFormat PositiveFormat { get; set; }
        public string Separator { get; set; }
        public bool ShowCurrencySymbol { get; set; }
        public bool ShowSeparator { get; set; }
        /// <summary>
        /// SpinWrap is only stored here because this stub has no spin buttons, whereas in the
        /// library spinning past MaximumValue or MinimumValue wraps to the other limit.
        /// </summary>
        public bool SpinWrap { get; set; }

        public override bool IsValid(object value)
        {
            return IsInRange(value, (double)MinimumValue, (double)MaximumValue);
        }

        /// <summary>
        /// Reads text such as "$1,234.50" or "($1,234.50)" as a decimal; other text comes back as it is.
        /// </summary>
        public override object Parse(string value)
        {
            double? number = string.IsNullOrEmpty(value) ? null : ParseNumber(value, Separator, DecimalSeparator, CurrencySymbol);
            return number.HasValue ? (decimal)number.Value : base.Parse(value);
        }

        protected override string FormatValue(object value)
        {
            double number;
            if (!TryValue(value, out number))
            {
                return base.FormatValue(value);
            }
            string pattern = number < 0 ? NegativePatterns[(int)NegativeFormat] : PositivePatterns[(int)PositiveFormat];
            string symbol = ShowCurrencySymbol ? CurrencySymbol ?? "" : "";
            if (symbol.Length == 0)
            {
                pattern = pattern.Replace(" ", "");
            }
            return pattern.Replace("n", Digits(Math.Abs(number), DecimalPlaces, FixedPoint, ShowSeparator ? Separator : null, DecimalSeparator))
                .Replace("$", symbol);
        }
    }
}
