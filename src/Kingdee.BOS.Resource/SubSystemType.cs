/*
 * Names the subsystem a text belongs to; LoadKDString takes it but ignores it.
 */
namespace Kingdee.BOS.Resource
{
    public enum SubSystemType
    {
        BOS,
        COMMON,
        KD,
        WinForm
    }
}
