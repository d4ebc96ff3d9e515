/*
 * Names what a replace works on: text, formula, note or item formula.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    public enum KDSReplaceType
    {
        Text,
        Formula,
        Note,
        ItemFormula
    }
}
