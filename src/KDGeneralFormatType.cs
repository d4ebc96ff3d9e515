/*
 * Lists the general number format kinds: plain General or ScientifyCounting.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib
{
    public enum KDGeneralFormatType
    {
        General,
        ScientifyCounting
    }
}
