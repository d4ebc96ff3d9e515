/*
 * Applies a formula typed in the formula editor to a block of grid cells as an undoable step.
 * PerformUndoAction first snapshots the block through SaveUndoState, then assigns the formula to
 * the whole block, and Undo puts the snapshot back. After either one, Select makes the block's
 * top-left cell active and adds the block to the selection.
 */
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using FarPoint.Win.Spread.UndoRedo;

namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    /// <summary>
    /// Undo step for a formula typed in the formula editor, set on a block of rowCount by
    /// columnCount cells from (row, column).
    /// </summary>
    public class FormulaEditorUndoAction : UndoAction
    {
        private SheetView sheetView;

        private int row;

        private int column;

        private int rowCount;

        private int columnCount;

        private string formula;

        /// <summary>
        /// The block before the edit.
        /// </summary>
        private CellRangeSnapshot snapshot;

        /// <summary>
        /// n1 and n2 are the block's row and column counts, so 1 and 1 mean a single cell.
        /// </summary>
        public FormulaEditorUndoAction(SheetView sheetView, int row, int column, int n1, int n2, string formula)
        {
            this.sheetView = sheetView;
            this.row = row;
            this.column = column;
            this.rowCount = n1;
            this.columnCount = n2;
            this.formula = formula;
        }

        /// <summary>
        /// A formula the grid cannot parse changes nothing and the action is not recorded.
        /// </summary>
        public override bool PerformUndoAction(object sender)
        {
            // The snapshot is taken before the formula is set, so Undo restores the cells as they
            // were.
            if (!this.SaveUndoState())
            {
                return false;
            }
            try
            {
                // End indices are inclusive: row 2 with rowCount 3 covers rows 2 to 4.
                this.sheetView.Cells[this.row, this.column, this.row + this.rowCount - 1, this.column + this.columnCount - 1].Formula = this.formula;
            }
            catch (ParseException)
            {
                return false;
            }
            this.Select();
            return true;
        }

        protected override bool SaveUndoState()
        {
            // CellRange takes counts rather than end indices, which matches how the fields are
            // stored.
            if (this.sheetView == null || !new CellRange(this.row, this.column, this.rowCount, this.columnCount).IsValidRange(this.sheetView))
            {
                return false;
            }
            this.snapshot = new CellRangeSnapshot(this.sheetView, this.row, this.column, this.rowCount, this.columnCount);
            return true;
        }

        public override bool Undo(object sender)
        {
            // Before any successful SaveUndoState there is nothing to restore.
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
            return "Formula Edit";
        }

        private void Select()
        {
            this.sheetView.SetActiveCell(this.row, this.column);
            this.sheetView.AddSelection(this.row, this.column, this.rowCount, this.columnCount);
        }
    }
}
