/*
 * Chooses what a print covers: everything, a cell range, the current page or a page range.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib
{
	public enum KDPrintType
	{
		All,
		CellRange,
		CurrentPage,
		PageRange
	}
}
