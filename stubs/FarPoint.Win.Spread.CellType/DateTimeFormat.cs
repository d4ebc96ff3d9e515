// Stand-in for the grid's date and time formats.
namespace FarPoint.Win.Spread.CellType
{
    public enum DateTimeFormat
    {
        /// <summary>Short date.</summary>
        Normal,
        /// <summary>Short date and long time.</summary>
        General,
        ShortTime,
        LongTime,
        /// <summary>The pattern set by SetCalendarFormat (long date at first).</summary>
        Calendar,
        /// <summary>The pattern in UserDefinedFormat.</summary>
        UserDefined
    }
}
