/*
 * Chooses how selections are drawn: not at all, by colors, by a renderer, or both.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib
{
    public enum KDSelectionStyle
    {
        None,
        SelectionColors,
        SelectionRenderer,
        Both
    }
}
