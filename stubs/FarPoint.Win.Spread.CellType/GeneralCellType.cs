// Stand-in for the grid's general cell type: numbers, dates, booleans and text, optionally through a format string.
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace FarPoint.Win.Spread.CellType
{
    [Serializable]
    public class GeneralCellType : EditBaseCellType
    {
        public GeneralCellType()
        {
        }

        public GeneralCellType(SerializationInfo info, StreamingContext context)
            : this()
        {
        }

        /// <summary>
        /// Date names and patterns; null uses the current culture's.
        /// </summary>
        public DateTimeFormatInfo DateTimeFormat { get; set; }
        /// <summary>
        /// A .NET custom format such as "#,##0.00" (or a date pattern with IsDateFormat); empty shows values plainly.
        /// </summary>
        public string FormatString { get; set; }
        /// <summary>
        /// Whether FormatString is a date pattern, so numbers are shown as OLE Automation dates.
        /// </summary>
        public bool IsDateFormat { get; set; }
        /// <summary>
        /// Whether the text last parsed was a formula (began with "=").
        /// </summary>
        public bool IsFormulaValue { get; private set; }
        /// <summary>
        /// Number symbols; null uses the current culture's.
        /// </summary>
        public NumberFormatInfo NumberFormat { get; set; }

        /// <summary>
        /// Numbers give a double, "TRUE"/"FALSE" a bool, dates a DateTime, other text itself.
        /// </summary>
        public override object Parse(string value)
        {
            double number;
            DateTime date;
            IsFormulaValue = value != null && value.StartsWith("=");
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            if (double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, NumberFormat ?? NumberFormatInfo.CurrentInfo, out number))
            {
                return number;
            }
            if (value.Equals("TRUE", StringComparison.OrdinalIgnoreCase) || value.Equals("FALSE", StringComparison.OrdinalIgnoreCase))
            {
                return value.Length == 4;
            }
            if (DateTime.TryParse(value, DateTimeFormat ?? DateTimeFormatInfo.CurrentInfo, DateTimeStyles.AllowWhiteSpaces, out date))
            {
                return date;
            }
            return value;
        }

        protected override string FormatValue(object value)
        {
            double number;
            bool plain = string.IsNullOrEmpty(FormatString);
            if (value is bool)
            {
                return (bool)value ? "TRUE" : "FALSE";
            }
            if (value is DateTime)
            {
                DateTime date = (DateTime)value;
                return date.ToString(plain ? (date.TimeOfDay == TimeSpan.Zero ? "d" : "G") : FormatString, DateTimeFormat ?? DateTimeFormatInfo.CurrentInfo);
            }
            if (!TryNumber(value, out number))
            {
                return base.FormatValue(value);
            }
            if (IsDateFormat && !plain)
            {
                return DateTime.FromOADate(number).ToString(FormatString, DateTimeFormat ?? DateTimeFormatInfo.CurrentInfo);
            }
            return number.ToString(plain ? "G15" : FormatString, NumberFormat ?? NumberFormatInfo.CurrentInfo);
        }
    }
}
