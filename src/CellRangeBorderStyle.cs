/*
 * Numbers the border presets that can be applied to a cell range.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib
{
    public enum CellRangeBorderStyle
    {
        /// <summary>
        /// Values start at one, so a zero or default value of this enum matches no named preset.
        /// </summary>
        BottomBorder = 1,
        TopBorer = 2,
        LeftBorder = 3,
        RightBorder = 4,
        NoBorder = 5,
        AllBorder = 6,
        OutsideBorder = 7,
        ThickBoxBorder = 8,
        BottomDoubleBorder = 9,
        ThickBottomBorder = 10,
        TopAndBottomBorder = 11,
        TopAndThickBottomBorder = 12,
        TopAndDoubleBottomBorder = 13,
        OtherBorder = 14,
    }
}
