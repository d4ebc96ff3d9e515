using System.Globalization;

namespace Kingdee.BOS.KDSReportCommon
{
    public static class CommonHelper
    {
        /// <summary>
        /// A writable copy of the current culture that shows amounts with the given currency symbol (the
        /// culture's own symbol when none is given).
        /// </summary>
        public static CultureInfo GetCultureInfo(string currencySymbol)
        {
            CultureInfo culture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
            if (!string.IsNullOrEmpty(currencySymbol))
            {
                culture.NumberFormat.CurrencySymbol = currencySymbol;
            }
            return culture;
        }
    }
}
