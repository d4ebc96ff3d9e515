using System.Globalization;

namespace Kingdee.BOS.KDSReportCommon.Util
{
    public static class Tools
    {
        /// <summary>
        /// The letters of a zero-based column index: 0 gives "A", 25 "Z", 26 "AA".
        /// </summary>
        public static string ConvertFrom26(int columnIndex)
        {
            string letters = "";
            for (int n = columnIndex + 1; n > 0; n = (n - 1) / 26)
            {
                letters = (char)('A' + (n - 1) % 26) + letters;
            }
            return letters;
        }

        /// <summary>
        /// Whether the text is a plain number (sign, digits, decimal point, exponent; no group separators).
        /// </summary>
        public static bool IsNumeric(string firstValue)
        {
            decimal number;
            return decimal.TryParse(firstValue, NumberStyles.Float, CultureInfo.CurrentCulture, out number);
        }
    }
}
