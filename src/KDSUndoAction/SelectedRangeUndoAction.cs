using FarPoint.Win.Spread.UndoRedo;

namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    /// <summary>
    /// Undo step over a block of one sheet, which it selects again, with its active cell, after
    /// the change and after undo. By default the block is snapshot on perform and put back on undo.
    /// </summary>
    public abstract class SelectedRangeUndoAction : UndoAction
    {
        protected KDSWorkSheet activeSheet;

        protected int activeRow;

        protected int activeCol;

        protected int row;

        protected int column;

        protected int rowCount;

        protected int columnCount;

        private protected CellRangeSnapshot snapshot;

        protected SelectedRangeUndoAction(KDSWorkSheet activeSheet, int activeRow, int activeCol, int row, int column, int rowCount, int columnCount)
        {
            this.activeSheet = activeSheet;
            this.activeRow = activeRow;
            this.activeCol = activeCol;
            this.row = row;
            this.column = column;
            this.rowCount = rowCount;
            this.columnCount = columnCount;
        }

        /// <summary>
        /// The block and active cell are read from the workbook's selection now, so redo works on
        /// the same cells.
        /// </summary>
        protected SelectedRangeUndoAction(KDSWorkBook book, KDSWorkSheet activeSheet)
        {
            this.activeSheet = activeSheet;
            KDRange selection = book.Selection;
            this.activeRow = book.ActiveCell.RowIndex;
            this.activeCol = book.ActiveCell.ColumnIndex;
            this.row = selection.RowIndex;
            this.column = selection.ColumnIndex;
            this.rowCount = selection.RowCount;
            this.columnCount = selection.ColumnCount;
        }

        /// <summary>
        /// Takes the block's state on every perform, so a redo snapshots the state the undo
        /// brought back.
        /// </summary>
        protected override bool SaveUndoState()
        {
            this.snapshot = new CellRangeSnapshot(this.activeSheet.KDSSheet, this.row, this.column, this.rowCount, this.columnCount);
            return true;
        }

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

        protected virtual void Select()
        {
            this.activeSheet.ClearSelection();
            this.activeSheet.SetActiveCell(this.activeRow, this.activeCol);
            this.activeSheet.AddSelection(this.row, this.column, this.rowCount, this.columnCount);
        }
    }
}
