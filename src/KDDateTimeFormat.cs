/*
 * Exposes the date and time settings of a FarPoint Spread date-time cell type through the
 * KDBaseFormat interface, so callers can configure, format and validate cells without handling the
 * Spread type directly. One DateTimeCellType object holds all the state. Every property reads from
 * or writes to it, and Format, IsValid and SetCalendarFormat pass their work to it unchanged. The
 * only translation happens in KDSDateTimeFormat, which maps between Spread's DateTimeFormat and
 * the report's enumXlDateTimeFormat, and in the calendar font properties, which wrap and unwrap
 * Font objects in KDFont. Clone pairs a new wrapper with the result of the cell type's own Clone.
 */
using System;
using System.Globalization;
using FarPoint.Win.Spread.CellType;

using Kingdee.BOS.KDSReportCommon.Enums;
namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// Serializable wrapper whose only field is the Spread cell type. No setting is cached here, so
    /// a value read back is whatever the cell type holds at that moment, including changes made to
    /// that object elsewhere.
    /// </summary>
    [Serializable]
    public class KDDateTimeFormat : KDBaseFormat
    {
        /// <summary>
        /// Backing Spread cell type. The parameterless constructor always creates one, but the
        /// second constructor and the internal setter store whatever they are given, and every
        /// member dereferences it without a null check, so callers must supply a real instance.
        /// </summary>
        private DateTimeCellType dateTimeCellType;

        /// <summary>
        /// Starts from a fresh DateTimeCellType, so every property reports the Spread defaults
        /// until it is set.
        /// </summary>
        public KDDateTimeFormat()
        {
            dateTimeCellType = new DateTimeCellType();
        }
        /// <summary>
        /// Keeps the given cell type by reference rather than copying it, so changes made through
        /// this wrapper also show on the object passed in, and the reverse. Clone relies on this
        /// constructor with a freshly cloned cell type.
        /// </summary>
        public KDDateTimeFormat(DateTimeCellType dateCellType)
        {
            dateTimeCellType = dateCellType;
        }
        /// <summary>
        /// Gives code in this library the raw Spread object. Assigning it swaps the object behind
        /// every public property at once, and no setting from the old object carries over.
        /// </summary>
        internal DateTimeCellType KDSDateTimeCellType
        {
            get
            {
                return dateTimeCellType;
            }
            set
            {
                dateTimeCellType = value;
            }
        }
        /// <summary>
        /// 上午的字符串表示形式
        /// </summary>
        public string AMString
        {
            get
            {
                return dateTimeCellType.AMString;
            }
            set
            {
                // Every setter in this class writes straight into the cell type, so a setting
                // takes effect at once with no separate apply step.
                dateTimeCellType.AMString = value;
            }
        }
        /// <summary>
        /// 指定使用哪个日历
        /// </summary>
        public Calendar Calendar
        {
            get
            {
                return dateTimeCellType.Calendar;
            }
            set
            {
                // The Calendar object is handed over by reference, and the cell type uses it as
                // given.
                dateTimeCellType.Calendar = value;
            }
        }
        /// <summary>
        /// 日历的背景颜色
        /// </summary>
        public System.Drawing.Color CalendarDayBackColor
        {
            get
            {
                return dateTimeCellType.CalendarDayBackColor;
            }
            set
            {
                dateTimeCellType.CalendarDayBackColor = value;
            }
        }
        /// <summary>
        /// 日历上的数字字体
        /// </summary>
        public KDFont CalendarDayFont
        {
            get
            {
                // Builds a new KDFont around the cell type's current Font on each read, and the
                // KDFont constructor substitutes its default font if that Font is null. Changing
                // Bold, Size and similar properties on the returned object rebuilds only that
                // KDFont's own Font. The cell type is unaffected until the result is assigned back
                // through this setter.
                return new KDFont(dateTimeCellType.CalendarDayFont);
            }
            set
            {
                // Stores the Font held inside the given KDFont. A null value throws
                // NullReferenceException before anything changes.
                dateTimeCellType.CalendarDayFont = value.KDSFont;
            }
        }
        /// <summary>
        /// 日历上数字的颜色
        /// </summary>
        public System.Drawing.Color CalendarDayForeColor
        {
            get
            {
                return dateTimeCellType.CalendarDayForeColor;
            }
            set
            {
                dateTimeCellType.CalendarDayForeColor = value;
            }
        }
        /// <summary>
        /// 日历月日期的背景颜色
        /// </summary>
        public System.Drawing.Color CalendarMonthBackColor
        {
            get
            {
                return dateTimeCellType.CalendarMonthBackColor;
            }
            set
            {
                dateTimeCellType.CalendarMonthBackColor = value;
            }
        }
        /// <summary>
        /// 日历月日期的字体
        /// </summary>
        public KDFont CalendarMonthFont
        {
            get
            {
                // Same read and write pattern as CalendarDayFont: each read returns a fresh
                // wrapper, so edits made to it must be assigned back here.
                return new KDFont(dateTimeCellType.CalendarMonthFont);
            }
            set
            {
                dateTimeCellType.CalendarMonthFont = value.KDSFont;
            }
        }
        /// <summary>
        /// 日历月日期的颜色
        /// </summary>
        public System.Drawing.Color CalendarMonthForeColor
        {
            get
            {
                return dateTimeCellType.CalendarMonthForeColor;
            }
            set
            {
                dateTimeCellType.CalendarMonthForeColor = value;
            }
        }
        /// <summary>
        /// 日历月标题的高度
        /// </summary>
        public int CalendarMonthHeaderHeight
        {
            get
            {
                // Header heights are passed through with no range check in this class. Any limits
                // are those the cell type enforces.
                return dateTimeCellType.CalendarMonthHeaderHeight;
            }
            set
            {
                dateTimeCellType.CalendarMonthHeaderHeight = value;
            }
        }
        /// <summary>
        /// 指示是否显示相邻日期
        /// </summary>
        public bool CalendarShowSurroundingDays
        {
            get
            {
                return dateTimeCellType.CalendarShowSurroundingDays;
            }
            set
            {
                dateTimeCellType.CalendarShowSurroundingDays = value;
            }
        }
        /// <summary>
        /// 设置相邻日期的颜色
        /// </summary>
        public System.Drawing.Color CalendarSurroundingDaysColor
        {
            get
            {
                return dateTimeCellType.CalendarSurroundingDaysColor;
            }
            set
            {
                dateTimeCellType.CalendarSurroundingDaysColor = value;
            }
        }
        /// <summary>
        /// 日历中星期和月份的背景颜色
        /// </summary>
        public System.Drawing.Color CalendarWeekdayBackColor
        {
            get
            {
                return dateTimeCellType.CalendarWeekdayBackColor;
            }
            set
            {
                dateTimeCellType.CalendarWeekdayBackColor = value;
            }
        }
        /// <summary>
        /// 星期和月的字体
        /// </summary>
        public KDFont CalendarWeekdayFont
        {
            get
            {
                // Returns a fresh wrapper on each read, as the other font properties do. Edits to
                // the returned KDFont reach the cell type only through the setter.
                return new KDFont(dateTimeCellType.CalendarWeekdayFont);
            }
            set
            {
                dateTimeCellType.CalendarWeekdayFont = value.KDSFont;
            }
        }
        /// <summary>
        /// 日历中星期和月份的文本颜色
        /// </summary>
        public System.Drawing.Color CalendarWeekdayForeColor
        {
            get
            {
                return dateTimeCellType.CalendarWeekdayForeColor;
            }
            set
            {
                dateTimeCellType.CalendarWeekdayForeColor = value;
            }
        }
        /// <summary>
        /// 日历中星期标题的高度
        /// </summary>
        public int CalendarWeekdayHeaderHeight
        {
            get
            {
                return dateTimeCellType.CalendarWeekdayHeaderHeight;
            }
            set
            {
                dateTimeCellType.CalendarWeekdayHeaderHeight = value;
            }
        }
        /// <summary>
        /// 日历年的背景颜色
        /// </summary>
        public System.Drawing.Color CalendarYearBackColor
        {
            get
            {
                return dateTimeCellType.CalendarYearBackColor;
            }
            set
            {
                dateTimeCellType.CalendarYearBackColor = value;
            }
        }
        /// <summary>
        /// 日历年的字体
        /// </summary>
        public KDFont CalendarYearFont
        {
            get
            {
                // Same pattern as the other calendar fonts: read a wrapper, modify it, then assign
                // it back.
                return new KDFont(dateTimeCellType.CalendarYearFont);
            }
            set
            {
                dateTimeCellType.CalendarYearFont = value.KDSFont;
            }
        }
        /// <summary>
        /// 日历中的年份的颜色
        /// </summary>
        public System.Drawing.Color CalendarYearForeColor
        {
            get
            {
                return dateTimeCellType.CalendarYearForeColor;
            }
            set
            {
                dateTimeCellType.CalendarYearForeColor = value;
            }
        }
        /// <summary>
        /// 日历年标题的高度
        /// </summary>
        public int CalendarYearHeaderHeight
        {
            get
            {
                return dateTimeCellType.CalendarYearHeaderHeight;
            }
            set
            {

                dateTimeCellType.CalendarYearHeaderHeight = value;
            }
        }
        /// <summary>
        /// 日期的名称
        /// </summary>
        public string[] DayNames
        {
            get
            {
                // The array goes through exactly as the cell type returns or receives it. This
                // class does not check its length or copy it.
                return dateTimeCellType.DayNames;
            }
            set
            {
                dateTimeCellType.DayNames = value;
            }
        }
        /// <summary>
        /// 日期的名称
        /// </summary>
        public string[] ShortDayNames
        {
            get
            {
                return dateTimeCellType.ShortDayNames;
            }
            set
            {
                dateTimeCellType.ShortDayNames = value;
            }
        }
        /// <summary>
        /// 月的名称
        /// </summary>
        public string[] MonthNames
        {
            get
            {
                return dateTimeCellType.MonthNames;
            }
            set
            {
                dateTimeCellType.MonthNames = value;
            }
        }
        /// <summary>
        /// 月的名称
        /// </summary>
        public string[] ShortMonthNames
        {
            get
            {
                return dateTimeCellType.ShortMonthNames;
            }
            set
            {
                dateTimeCellType.ShortMonthNames = value;
            }
        }
        /// <summary>
        /// 日期设置默认值
        /// </summary>
        public virtual DateTime DateDefault
        {
            get
            {
                // Virtual, so a derived format may override it. This version only forwards to the
                // cell type, as TimeDefault does.
                return dateTimeCellType.DateDefault;
            }
            set
            {
                dateTimeCellType.DateDefault = value;
            }
        }
        /// <summary>
        /// 日期分隔符
        /// </summary>
        public string DateSeparator
        {
            get
            {
                return dateTimeCellType.DateSeparator;
            }
            set
            {
                // Separator and AM/PM strings are stored as given. Null or empty values are not
                // checked here.
                dateTimeCellType.DateSeparator = value;
            }
        }
        /// <summary>
        /// 指示如何格式化日期和时间
        /// </summary>
        public KDSEnums.enumXlDateTimeFormat KDSDateTimeFormat
        {
            get
            {
                // This read mapping is the inverse of the write mapping in the setter: each value
                // reads back as it was set. Edit both switches together.
                switch (dateTimeCellType.DateTimeFormat)
                {
                    case DateTimeFormat.ShortTime:
                        {
                            return KDSEnums.enumXlDateTimeFormat.xlTimeFormate;
                        }
                    case DateTimeFormat.Calendar:
                        {
                            return KDSEnums.enumXlDateTimeFormat.xlGregorianDateFormat;
                        }
                    case DateTimeFormat.General:
                        {
                            return KDSEnums.enumXlDateTimeFormat.xlGeneralDateTimeFormat;
                        }
                    case DateTimeFormat.LongTime:
                        {
                            return KDSEnums.enumXlDateTimeFormat.xlLongTimeFormate;
                        }
                    case DateTimeFormat.Normal:
                        {
                            return KDSEnums.enumXlDateTimeFormat.xlNormalDateFormat;
                        }
                    case DateTimeFormat.UserDefined:
                        {
                            return KDSEnums.enumXlDateTimeFormat.xlCustomDateTimeFormat;
                        }
                    // Reached only when the cell type holds a DateTimeFormat not listed above.
                    // Such a value reads as the general format, so writing the result back would
                    // switch the cell type to General.
                    default:
                        {
                            return KDSEnums.enumXlDateTimeFormat.xlGeneralDateTimeFormat;
                        }
                }
            }
            set
            {
                // Report values outside the six cases below fall through without a default branch,
                // which leaves the cell type's current format unchanged. For example, setting
                // xlTimeFormate stores ShortTime, which the getter's first case maps back.
                switch (value)
                {
                    case KDSEnums.enumXlDateTimeFormat.xlGeneralDateTimeFormat:
                        {
                            dateTimeCellType.DateTimeFormat = DateTimeFormat.General;
                            break;
                        }
                    case KDSEnums.enumXlDateTimeFormat.xlTimeFormate:
                        {
                            dateTimeCellType.DateTimeFormat = DateTimeFormat.ShortTime;
                            break;
                        }
                    case KDSEnums.enumXlDateTimeFormat.xlNormalDateFormat:
                        {
                            dateTimeCellType.DateTimeFormat = DateTimeFormat.Normal;
                            break;
                        }
                    case KDSEnums.enumXlDateTimeFormat.xlGregorianDateFormat:
                        {
                            dateTimeCellType.DateTimeFormat = DateTimeFormat.Calendar;
                            break;
                        }
                    case KDSEnums.enumXlDateTimeFormat.xlLongTimeFormate:
                        {
                            dateTimeCellType.DateTimeFormat = DateTimeFormat.LongTime;
                            break;
                        }
                    case KDSEnums.enumXlDateTimeFormat.xlCustomDateTimeFormat:
                        {
                            dateTimeCellType.DateTimeFormat = DateTimeFormat.UserDefined;
                            break;
                        }
                }
            }
        }
        /// <summary>
        /// 可接受的最大日期。不能超过第9999年的12月31日。
        /// </summary>
        public DateTime MaximumDate
        {
            get
            {
                // The date limits named in the summaries are left to the cell type. This wrapper
                // checks neither MaximumDate nor MinimumDate.
                return dateTimeCellType.MaximumDate;
            }
            set
            {
                dateTimeCellType.MaximumDate = value;
            }
        }
        /// <summary>
        /// 可接受的最大时间值。
        /// </summary>
        public TimeSpan MaximumTime
        {
            get
            {
                // The time-of-day bounds are TimeSpan values kept apart from the date bounds. Both
                // pairs are forwarded exactly as given.
                return dateTimeCellType.MaximumTime;
            }
            set
            {
                dateTimeCellType.MaximumTime = value;
            }
        }
        /// <summary>
        /// 可接受的最小日期。不能小于第100年的1月1日。
        /// </summary>
        public DateTime MinimumDate
        {
            get
            {
                return dateTimeCellType.MinimumDate;
            }
            set
            {
                dateTimeCellType.MinimumDate = value;
            }
        }
        /// <summary>
        /// 可接受的最小时间值
        /// </summary>
        public TimeSpan MinimumTime
        {
            get
            {
                return dateTimeCellType.MinimumTime;
            }
            set
            {
                dateTimeCellType.MinimumTime = value;
            }
        }
        /// <summary>
        /// 获取/设置下午的字符串
        /// </summary>
        public string PMString
        {
            get
            {
                return dateTimeCellType.PMString;
            }
            set
            {
                dateTimeCellType.PMString = value;
            }
        }
        /// <summary>
        /// 获取/设置默认时间
        /// </summary>
        public virtual DateTime TimeDefault
        {
            get
            {
                return dateTimeCellType.TimeDefault;
            }
            set
            {
                dateTimeCellType.TimeDefault = value;
            }
        }
        /// <summary>
        /// 获取/设置时间分隔符
        /// </summary>
        public string TimeSeparator
        {
            get
            {
                return dateTimeCellType.TimeSeparator;
            }
            set
            {
                dateTimeCellType.TimeSeparator = value;
            }
        }
        /// <summary>
        /// 获取/设置定义使用的自定义格式
        /// </summary>
        public string UserDefinedFormat
        {
            get
            {
                return dateTimeCellType.UserDefinedFormat;
            }
            set
            {
                // Stored whatever KDSDateTimeFormat is currently set to. This class does not
                // switch the format to UserDefined when the string is assigned.
                dateTimeCellType.UserDefinedFormat = value;
            }
        }
        /// <summary>
        /// 当文本超出单元格宽度时，是否自动换行， true自动换行
        /// </summary>
        public override bool WordWrap
        {
            get
            {
                return dateTimeCellType.WordWrap;
            }
            set
            {
                // Overrides the base member and keeps the flag on the cell type, like every other
                // setting in this class.
                dateTimeCellType.WordWrap = value;
            }
        }

        /// <summary>
        /// 创建与你的特定类型相同类型的新对象作为该示例。
        /// </summary>
        /// <returns>对象的拷贝</returns>
        public override object Clone()
        {
            // Builds the copy through the wrapping constructor using the cell type's own Clone
            // result, cast back to DateTimeCellType. Later edits on either wrapper therefore act
            // on separate cell type objects.
            return new KDDateTimeFormat((DateTimeCellType)dateTimeCellType.Clone());
        }
        /// <summary>
        /// 用特定的默认数据格式显示特定的日期和时间单元。
        /// </summary>
        /// <param name="obj">需要设置的单元格值，这里指代一个时期</param>
        /// <returns></returns>
        public override string Format(object obj)
        {
            // The Spread cell type formats the value with all the settings made through this
            // wrapper. Nothing is added or removed here.
            return dateTimeCellType.Format(obj);
        }

        public override bool IsValid(object value)
        {
            // The cell type alone decides validity. This differs from KDNumberFormat.IsValid,
            // which also accepts calculation errors.
            return dateTimeCellType.IsValid(value);
        }

        /// <summary>
        /// 设置显示日历的格式。
        /// 默认情况下 DateTimeCellType 控件使用当前文化对应的日历格式。
        /// </summary>
        /// <param name="calFormat"></param>
        public void SetCalendarFormat(string calFormat)
        {
            // Forwards the format string untouched. Whether it is accepted is up to the cell type.
            dateTimeCellType.SetCalendarFormat(calFormat);
        }
    }
}
