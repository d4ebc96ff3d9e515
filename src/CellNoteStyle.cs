/*
 * Lists the ways a cell note can be shown: hidden, popup, sticky or both.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib
{
    public enum CellNoteStyle
    {
        Hidden,
        PopupNote,
        StickyNote,
        PopupStickyNote
    }
}
