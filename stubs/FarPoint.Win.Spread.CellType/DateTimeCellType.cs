using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml;
using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using FarPoint.Win.Spread.UndoRedo;
using FarPoint.Win.Spread.DrawingSpace;
using FarPoint.CalcEngine;
using FarPoint.Excel;

namespace FarPoint.Win.Spread.CellType
{
    public class DateTimeCellType : EditBaseCellType
    {
        public DateTimeCellType() { }
        public string AMString { get; set; }
        public Calendar Calendar { get; set; }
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
        public string UserDefinedFormat { get; set; }
        public void SetCalendarFormat(string calFormat) { }
    }
}
