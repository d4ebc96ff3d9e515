/*
 * Chooses the order pages print in: Auto, down then over, or over then down.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib
{
	public enum KDPrintPageOrder
	{
		Auto,
		DownThenOver,
		OverThenDown
	}
}
