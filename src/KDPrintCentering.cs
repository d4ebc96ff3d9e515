/*
 * Chooses how printed content is centered: not at all, horizontally, vertically or both.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib
{
    public enum KDPrintCentering
    {
        None,
        Horizontal,
        Vertical,
        Both
    }
}
