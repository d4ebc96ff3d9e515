/*
 * Chooses whether a drag fill copies the source cells or extends them as a series.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib
{
	public enum DragFillMode
	{
		Copy,
		Series
	}
}
