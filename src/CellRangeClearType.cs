/*
 * Lists what clearing a cell range removes: everything, or only data, formats, formulas, values or
 * comments.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib
{
	public enum CellRangeClearType
	{
		All,
		Data,
		Formate,
		ItemFormula,
		Comment,
		FormulaAndValue
	}
}
