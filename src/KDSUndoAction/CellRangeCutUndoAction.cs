using System.Collections.Generic;
using FarPoint.Win.Spread;

namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    /// <summary>
    /// Undo step for cutting the workbook's selection: copies it to the clipboard, clears its
    /// contents and formatting and writes the new item formulas ("row:column" keys over the
    /// selection, as CellRangePropertyUndoAction takes them).
    /// </summary>
    public class CellRangeCutUndoAction : SelectedRangeUndoAction
    {
        /// <summary>
        /// Not undone: the snapshot holds the old item formulas too, so it alone puts the range
        /// back.
        /// </summary>
        private CellRangePropertyUndoAction itemFormulaAction;

        public CellRangeCutUndoAction(KDSWorkSheet activeSheet, Dictionary<string, object> newItemFormula, bool issample)
            : base(activeSheet.KDSWorkBook, activeSheet)
        {
            this.itemFormulaAction = new CellRangePropertyUndoAction(activeSheet, CellPropertyUndoType.ItemFormula, newItemFormula, issample);
        }

        public override bool PerformUndoAction(object sender)
        {
            if (!this.SaveUndoState())
            {
                return false;
            }
            // The copy reads the grid's selection, so the cut range is selected first.
            this.Select();
            this.activeSheet.KDSSheet.ClipboardCopy(ClipboardCopyOptions.All);
            this.activeSheet.ClearRange(this.row, this.column, this.rowCount, this.columnCount, false);
            this.itemFormulaAction.PerformUndoAction(sender);
            this.Select();
            return true;
        }

        public override string ToString()
        {
            return "Cut";
        }
    }
}
