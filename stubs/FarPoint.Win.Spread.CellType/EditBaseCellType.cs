// Stand-in for the grid's editable cell type: null display, text orientation and the number helpers of its kinds.
using System;
using System.Globalization;
using System.Linq;

namespace FarPoint.Win.Spread.CellType
{
    [Serializable]
    public class EditBaseCellType : BaseCellType
    {
        public EditBaseCellType()
        {
        }

        /// <summary>
        /// The text shown for an empty value.
        /// </summary>
        public string NullDisplay { get; set; }
        /// <summary>
        /// Whether negative numbers are painted in red.
        /// </summary>
        public bool NegativeRed { get; set; }
        public bool ReadOnly { get; set; }
        public TextOrientation TextOrientation { get; set; }
        public double TextRotationAngle { get; set; }
        public bool WordWrap { get; set; }

        public virtual object Clone()
        {
            return MemberwiseClone();
        }

        public override string Format(object obj)
        {
            return obj == null || obj is DBNull ? NullDisplay ?? "" : FormatValue(obj);
        }

        /// <summary>
        /// The value the text stands for; here the text itself, and null for no text.
        /// </summary>
        public virtual object Parse(string value)
        {
            return string.IsNullOrEmpty(value) ? null : value;
        }

        /// <summary>
        /// The text for a value that is not empty.
        /// </summary>
        protected virtual string FormatValue(object value)
        {
            return base.Format(value);
        }

        /// <summary>
        /// A number held as a numeric type, or as text that Parse reads as one.
        /// </summary>
        protected bool TryValue(object value, out double number)
        {
            return TryNumber(value is string ? Parse((string)value) : value, out number);
        }

        /// <summary>
        /// Empty values and numbers within the limits are valid.
        /// </summary>
        protected bool IsInRange(object value, double minimum, double maximum)
        {
            double number;
            return value == null || value is DBNull || "".Equals(value)
                || (TryValue(value, out number) && number >= minimum && number <= maximum);
        }

        /// <summary>
        /// The digits of a size (not negative): exactly the given decimals when fixed, else up to them, with
        /// the separator (none when null) between thousands.
        /// </summary>
        protected static string Digits(double size, int decimalPlaces, bool fixedPoint, string separator, string decimalSeparator)
        {
            NumberFormatInfo info = (NumberFormatInfo)NumberFormatInfo.CurrentInfo.Clone();
            info.NumberGroupSeparator = separator ?? "";
            if (!string.IsNullOrEmpty(decimalSeparator))
            {
                info.NumberDecimalSeparator = decimalSeparator;
            }
            return size.ToString(fixedPoint ? "N" + decimalPlaces : "#,0." + new string('#', decimalPlaces), info);
        }

        /// <summary>
        /// Reads a number back from the text Digits and a sign or brackets make, with any of the symbols
        /// around it; null when the text is not such a number.
        /// </summary>
        protected static double? ParseNumber(string text, string separator, string decimalSeparator, string symbol)
        {
            double number;
            string digits = new[] { symbol, separator, "(", ")", "-", " " }.Where(s => !string.IsNullOrEmpty(s))
                .Aggregate(text, (t, s) => t.Replace(s, ""));
            if (!string.IsNullOrEmpty(decimalSeparator))
            {
                digits = digits.Replace(decimalSeparator, ".");
            }
            if (double.TryParse(digits, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number))
            {
                return text.IndexOfAny(new[] { '-', '(' }) >= 0 ? -number : number;
            }
            // Other number text, such as "1E-5".
            if (double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out number))
            {
                return number;
            }
            return null;
        }
    }
}
