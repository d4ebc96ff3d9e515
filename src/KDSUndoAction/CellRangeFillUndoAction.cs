using FarPoint.Win.Spread;
using FarPoint.Win.Spread.UndoRedo;

namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    /// <summary>
    /// Undo step for filling the selection from its edge row or column: Down copies the top row
    /// into the rows below it, Up the bottom row, Right the left column, Left the right column.
    /// Formulas are copied as the grid's CopyRange copies them (relative references follow).
    /// </summary>
    public class CellRangeFillUndoAction : UndoAction
    {
        private KDSWorkSheet activeSheet;

        private FillDirection fillDirection;

        /// <summary>
        /// True for Down and Up, which fill rows.
        /// </summary>
        private bool vertical;

        private bool dataOnly;

        private int activeRow;

        private int activeCol;

        private int startRow;

        private int startColumn;

        private int rowCount;

        private int columnCount;

        private CellRangeSnapshot snapshot;

        /// <summary>
        /// The range and active cell are read from the workbook's selection now, so redo fills the
        /// same rectangle.
        /// </summary>
        public CellRangeFillUndoAction(KDSWorkSheet activeSheet, FillDirection fillDirection, bool dataOnly)
        {
            this.activeSheet = activeSheet;
            this.fillDirection = fillDirection;
            this.vertical = fillDirection == FillDirection.Down || fillDirection == FillDirection.Up;
            this.dataOnly = dataOnly;
            KDRange selection = activeSheet.KDSWorkBook.Selection;
            this.activeRow = activeSheet.KDSWorkBook.ActiveCell.RowIndex;
            this.activeCol = activeSheet.KDSWorkBook.ActiveCell.ColumnIndex;
            this.startRow = selection.RowIndex;
            this.startColumn = selection.ColumnIndex;
            this.rowCount = selection.RowCount;
            this.columnCount = selection.ColumnCount;
        }

        public override bool PerformUndoAction(object sender)
        {
            if (!this.SaveUndoState())
            {
                return false;
            }
            SheetView sheetView = this.activeSheet.KDSSheet;
            int count = this.vertical ? this.rowCount : this.columnCount;
            // The source is the first row or column for Down and Right, the last for Up and Left.
            int source = this.fillDirection == FillDirection.Down || this.fillDirection == FillDirection.Right ? 0 : count - 1;
            for (int i = 0; i < count; i++)
            {
                if (i == source)
                {
                    continue;
                }
                if (this.vertical)
                {
                    sheetView.CopyRange(this.startRow + source, this.startColumn, this.startRow + i, this.startColumn, 1, this.columnCount, this.dataOnly);
                }
                else
                {
                    sheetView.CopyRange(this.startRow, this.startColumn + source, this.startRow, this.startColumn + i, this.rowCount, 1, this.dataOnly);
                }
            }
            this.Select();
            return true;
        }

        protected override bool SaveUndoState()
        {
            // A single row filled down or up (or a single column left or right) has nothing to
            // fill, and the action is not recorded.
            if ((this.vertical ? this.rowCount : this.columnCount) < 2)
            {
                return false;
            }
            this.snapshot = new CellRangeSnapshot(this.activeSheet.KDSSheet, this.startRow, this.startColumn, this.rowCount, this.columnCount);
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

        public override string ToString()
        {
            return string.Format("Fill {0}", this.fillDirection);
        }

        private void Select()
        {
            this.activeSheet.ClearSelection();
            this.activeSheet.SetActiveCell(this.activeRow, this.activeCol);
            this.activeSheet.AddSelection(this.startRow, this.startColumn, this.rowCount, this.columnCount);
        }
    }
}
