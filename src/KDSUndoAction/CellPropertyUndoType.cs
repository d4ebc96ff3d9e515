/*
 * Names the cell property an undo action records, from notes and formulas to styling, borders and
 * locking.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
	public enum CellPropertyUndoType
	{
		Note,
		ItemFormula,
		BackColor,
		ForeColor,
		Font,
		StyleInfo,
		HAlign,
		VAlign,
		Border,
		Locked,
		ItemFormulaFromCut,
		FormulaAndValue
	}
}
