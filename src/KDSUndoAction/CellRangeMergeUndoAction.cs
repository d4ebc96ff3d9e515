using System.Collections.Generic;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.UndoRedo;

namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    /// <summary>
    /// Undo step for merging the workbook's selection into one cell (value true), keeping its
    /// alignment, or for unmerging the merged cells in it (value false).
    /// </summary>
    public class CellRangeMergeUndoAction : UndoAction
    {
        private KDSWorkBook currWorkBook;

        private KDSWorkSheet activeSheet;

        private bool merge;

        private int activeRow;

        private int activeCol;

        private int row;

        private int column;

        private int rowCount;

        private int columnCount;

        private CellRangeSnapshot snapshot;

        /// <summary>
        /// The spans the range held, each as { row, column, rowSpan, columnSpan }.
        /// </summary>
        private List<int[]> spans;

        /// <summary>
        /// The range is read from the workbook's selection now, so redo merges the same cells.
        /// </summary>
        public CellRangeMergeUndoAction(KDSWorkBook book, bool value)
        {
            this.currWorkBook = book;
            this.merge = value;
            this.activeSheet = book.ActiveSheet;
            KDRange selection = book.Selection;
            this.activeRow = book.ActiveCell.RowIndex;
            this.activeCol = book.ActiveCell.ColumnIndex;
            this.row = selection.RowIndex;
            this.column = selection.ColumnIndex;
            this.rowCount = selection.RowCount;
            this.columnCount = selection.ColumnCount;
        }

        /// <summary>
        /// Merging cells holding different values asks the user first; a refusal leaves the cells
        /// as they were and the action is not recorded.
        /// </summary>
        public override bool PerformUndoAction(object sender)
        {
            if (!this.SaveUndoState())
            {
                return false;
            }
            this.Select();
            KDRange selection = this.currWorkBook.Selection;
            if (this.merge)
            {
                return selection.Merge(selection.HorizontalAlignment, selection.VerticalAlignment);
            }
            selection.UnMerge();
            return true;
        }

        protected override bool SaveUndoState()
        {
            SheetView sheetView = this.activeSheet.KDSSheet;
            this.snapshot = new CellRangeSnapshot(sheetView, this.row, this.column, this.rowCount, this.columnCount);
            this.spans = new List<int[]>();
            for (int i = this.row; i < this.row + this.rowCount; i++)
            {
                for (int j = this.column; j < this.column + this.columnCount; j++)
                {
                    Cell cell = sheetView.Cells[i, j];
                    if (cell.RowSpan > 1 || cell.ColumnSpan > 1)
                    {
                        this.spans.Add(new[] { i, j, cell.RowSpan, cell.ColumnSpan });
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Clears every span in the range, pastes the saved cells back and then the saved spans.
        /// </summary>
        public override bool Undo(object sender)
        {
            if (this.snapshot == null)
            {
                return false;
            }
            SheetView sheetView = this.activeSheet.KDSSheet;
            for (int i = this.row; i < this.row + this.rowCount; i++)
            {
                for (int j = this.column; j < this.column + this.columnCount; j++)
                {
                    sheetView.Cells[i, j].RowSpan = 1;
                    sheetView.Cells[i, j].ColumnSpan = 1;
                }
            }
            this.snapshot.Restore();
            foreach (int[] span in this.spans)
            {
                sheetView.AddSpanCell(span[0], span[1], span[2], span[3]);
            }
            this.Select();
            return true;
        }

        public override string ToString()
        {
            return this.merge ? "Cell Merge" : "Cell UnMerge";
        }

        /// <summary>
        /// Makes the action's sheet active again and selects the range, which Merge and UnMerge
        /// work on.
        /// </summary>
        private void Select()
        {
            this.currWorkBook.ActiveSheet = this.activeSheet;
            this.activeSheet.ClearSelection();
            this.activeSheet.SetActiveCell(this.activeRow, this.activeCol);
            this.activeSheet.AddSelection(this.row, this.column, this.rowCount, this.columnCount);
        }
    }
}
