/*
 * Chooses whether print titles inherit their setting or are forced shown or hidden.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib
{
	public enum KDPrintTitle
	{
		Inherit,
		Show,
		Hide
	}
}
