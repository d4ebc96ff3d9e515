/*
 * Names the direction or unit of a cell range move.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
	public enum CellRangeMoveType
	{
		MoveToLeft,
		MoveToRight,
		MoveToUp,
		MoveToDown,
		Rows,
		Columns
	}
}
