/*
 * Chooses whether printed headers inherit their setting or are forced shown or hidden.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib
{
	public enum KDPrintHeader
	{
		Inherit,
		Show,
		Hide
	}
}
