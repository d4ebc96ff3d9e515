using System.Collections.Generic;
using FarPoint.Win.Spread;

namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    /// <summary>
    /// Undo step for merging the workbook's selection into one cell (value true), keeping its
    /// alignment, or for unmerging the merged cells in it (value false).
    /// </summary>
    public class CellRangeMergeUndoAction : SelectedRangeUndoAction
    {
        private KDSWorkBook currWorkBook;

        private bool merge;

        /// <summary>
        /// The spans the range held, each as { row, column, rowSpan, columnSpan }.
        /// </summary>
        private List<int[]> spans;

        public CellRangeMergeUndoAction(KDSWorkBook book, bool value)
            : base(book, book.ActiveSheet)
        {
            this.currWorkBook = book;
            this.merge = value;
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
            base.SaveUndoState();
            SheetView sheetView = this.activeSheet.KDSSheet;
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
        protected override void Select()
        {
            this.currWorkBook.ActiveSheet = this.activeSheet;
            base.Select();
        }
    }
}
