/*
 * Chooses whether cell notes print not at all, at the end, or as displayed.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib
{
    public enum KDPrintNotes
    {
        None,
        AtEnd,
        AsDisplayed
    }
}
