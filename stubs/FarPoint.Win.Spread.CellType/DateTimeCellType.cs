// Stand-in for the grid's date and time cell type: shows dates and times in the chosen pattern and names.
using System;
using System.Drawing;
using System.Globalization;
using System.Xml;

namespace FarPoint.Win.Spread.CellType
{
    [Serializable]
    public class DateTimeCellType : EditBaseCellType
    {
        private string calendarFormat;

        public DateTimeCellType()
        {
            DateTimeFormatInfo info = DateTimeFormatInfo.CurrentInfo;
            AMString = info.AMDesignator;
            PMString = info.PMDesignator;
            Calendar = info.Calendar;
            DateSeparator = info.DateSeparator;
            TimeSeparator = info.TimeSeparator;
            DayNames = info.DayNames;
            ShortDayNames = info.AbbreviatedDayNames;
            MonthNames = info.MonthNames;
            ShortMonthNames = info.AbbreviatedMonthNames;
            calendarFormat = info.LongDatePattern;
            MinimumDate = new DateTime(100, 1, 1);
            MaximumDate = DateTime.MaxValue.Date;
            MaximumTime = TimeSpan.FromDays(1) - TimeSpan.FromSeconds(1);
        }

        public string AMString { get; set; }
        public Calendar Calendar { get; set; }
        /// <summary>
        /// The Calendar colour, font, height and surrounding-day settings are only stored and
        /// serialized here, because this stub shows no drop-down calendar, whereas the library uses
        /// them to style the pop-up calendar of the cell's editor.
        /// </summary>
        public Color CalendarDayBackColor { get; set; }
        public Font CalendarDayFont { get; set; }
        public Color CalendarDayForeColor { get; set; }
        public Color CalendarMonthBackColor { get; set; }
        public Font CalendarMonthFont { get; set; }
        public Color CalendarMonthForeColor { get; set; }
        public int CalendarMonthHeaderHeight { get; set; }
        public bool CalendarShowSurroundingDays { get; set; }
        public Color CalendarSurroundingDaysColor { get; set; }
        public Color CalendarWeekdayBackColor { get; set; }
        public Font CalendarWeekdayFont { get; set; }
        public Color CalendarWeekdayForeColor { get; set; }
        public int CalendarWeekdayHeaderHeight { get; set; }
        public Color CalendarYearBackColor { get; set; }
        public Font CalendarYearFont { get; set; }
        public Color CalendarYearForeColor { get; set; }
        public int CalendarYearHeaderHeight { get; set; }
        public DateTime DateDefault { get; set; }
        public string DateSeparator { get; set; }
        public DateTimeFormat DateTimeFormat { get; set; }
        public string[] DayNames { get; set; }
        public DateTime MaximumDate { get; set; }
        public TimeSpan MaximumTime { get; set; }
        public DateTime MinimumDate { get; set; }
        public TimeSpan MinimumTime { get; set; }
        public string[] MonthNames { get; set; }
        public string PMString { get; set; }
        public string[] ShortDayNames { get; set; }
        public string[] ShortMonthNames { get; set; }
        public DateTime TimeDefault { get; set; }
        public string TimeSeparator { get; set; }
        /// <summary>
        /// The pattern of the UserDefined format, e.g. "yyyy-MM-dd".
        /// </summary>
        public string UserDefinedFormat { get; set; }

        /// <summary>
        /// Sets the pattern the Calendar format shows dates in.
        /// </summary>
        public void SetCalendarFormat(string calFormat)
        {
            calendarFormat = calFormat;
        }

        public override bool Deserialize(XmlNodeReader r)
        {
            calendarFormat = r.GetAttribute("CalendarFormat") ?? calendarFormat;
            return base.Deserialize(r);
        }

        public override bool Serialize(XmlTextWriter w)
        {
            w.WriteAttributeString("CalendarFormat", calendarFormat);
            return base.Serialize(w);
        }

        /// <summary>
        /// Dates within MinimumDate..MaximumDate whose time is within MinimumTime..MaximumTime, and empty values.
        /// </summary>
        public override bool IsValid(object value)
        {
            if (value == null || value is DBNull || "".Equals(value))
            {
                return true;
            }
            DateTime? date = ToDate(value);
            return date.HasValue && date.Value.Date >= MinimumDate.Date && date.Value.Date <= MaximumDate.Date
                && date.Value.TimeOfDay >= MinimumTime && date.Value.TimeOfDay <= MaximumTime;
        }

        /// <summary>
        /// Reads text in the cell's pattern (or any date text) as a DateTime; other text comes back as it is.
        /// </summary>
        public override object Parse(string value)
        {
            DateTime date;
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            if (DateTime.TryParseExact(value, Pattern(), Info(), DateTimeStyles.AllowWhiteSpaces, out date)
                || DateTime.TryParse(value, Info(), DateTimeStyles.AllowWhiteSpaces, out date))
            {
                return date;
            }
            return value;
        }

        protected override string FormatValue(object value)
        {
            DateTime? date = ToDate(value);
            return date.HasValue ? date.Value.ToString(Pattern(), Info()) : base.FormatValue(value);
        }

        /// <summary>
        /// A DateTime, date text, or a number read as an OLE Automation date (years 100 to 9999).
        /// </summary>
        private DateTime? ToDate(object value)
        {
            double number;
            object date = value is string ? Parse((string)value) : value;
            if (date is DateTime)
            {
                return (DateTime)date;
            }
            return TryNumber(date, out number) && number > -657435 && number < 2958466 ? DateTime.FromOADate(number) : (DateTime?)null;
        }

        private string Pattern()
        {
            DateTimeFormatInfo info = DateTimeFormatInfo.CurrentInfo;
            switch (DateTimeFormat)
            {
                case DateTimeFormat.General:
                    return info.ShortDatePattern + " " + info.LongTimePattern;
                case DateTimeFormat.ShortTime:
                    return info.ShortTimePattern;
                case DateTimeFormat.LongTime:
                    return info.LongTimePattern;
                case DateTimeFormat.Calendar:
                    return calendarFormat;
                case DateTimeFormat.UserDefined:
                    return string.IsNullOrEmpty(UserDefinedFormat) ? info.ShortDatePattern : UserDefinedFormat;
                default:
                    return info.ShortDatePattern;
            }
        }

        /// <summary>
        /// The current culture's date names and separators replaced by the cell's.
        /// </summary>
        private DateTimeFormatInfo Info()
        {
            DateTimeFormatInfo info = (DateTimeFormatInfo)DateTimeFormatInfo.CurrentInfo.Clone();
            info.Calendar = Calendar;
            info.AMDesignator = AMString;
            info.PMDesignator = PMString;
            info.DateSeparator = DateSeparator;
            info.TimeSeparator = TimeSeparator;
            info.DayNames = DayNames;
            info.AbbreviatedDayNames = ShortDayNames;
            info.MonthNames = MonthNames;
            info.AbbreviatedMonthNames = ShortMonthNames;
            return info;
        }
    }
}
