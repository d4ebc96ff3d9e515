using System.Collections.Generic;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.UndoRedo;

namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    /// <summary>
    /// Undo step for cutting the workbook's selection: copies it to the clipboard, clears its
    /// contents and formatting and writes the new item formulas ("row:column" keys over the
    /// selection, as CellRangePropertyUndoAction takes them).
    /// </summary>
    public class CellRangeCutUndoAction : UndoAction
    {
        private KDSWorkSheet activeSheet;

        private int activeRow;

        private int activeCol;

        private int row;

        private int column;

        private int rowCount;

        private int columnCount;

        private CellRangePropertyUndoAction itemFormulaAction;

        private CellRangeSnapshot snapshot;

        public CellRangeCutUndoAction(KDSWorkSheet activeSheet, Dictionary<string, object> newItemFormula, bool issample)
        {
            this.activeSheet = activeSheet;
            KDRange selection = activeSheet.KDSWorkBook.Selection;
            this.activeRow = activeSheet.KDSWorkBook.ActiveCell.RowIndex;
            this.activeCol = activeSheet.KDSWorkBook.ActiveCell.ColumnIndex;
            this.row = selection.RowIndex;
            this.column = selection.ColumnIndex;
            this.rowCount = selection.RowCount;
            this.columnCount = selection.ColumnCount;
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

        protected override bool SaveUndoState()
        {
            this.snapshot = new CellRangeSnapshot(this.activeSheet.KDSSheet, this.row, this.column, this.rowCount, this.columnCount);
            return true;
        }

        /// <summary>
        /// The snapshot holds the old item formulas too, so it alone puts the range back.
        /// </summary>
        public override bool Undo(object sender)
        {
            if (this.snapshot == null)
            {
                return false;
            }
            this.snapshot.Restore();
            this.Select();
            return true;
        }

        public override string ToString()
        {
            return "Cut";
        }

        private void Select()
        {
            this.activeSheet.ClearSelection();
            this.activeSheet.SetActiveCell(this.activeRow, this.activeCol);
            this.activeSheet.AddSelection(this.row, this.column, this.rowCount, this.columnCount);
        }
    }
}
