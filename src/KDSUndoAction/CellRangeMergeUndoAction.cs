using System.Collections.Generic;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;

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
        /// The merged cells anchored in the range, whole: the snapshot keeps only those inside it.
        /// </summary>
        private List<CellRange> spans;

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
            this.spans = new List<CellRange>();
            for (int i = this.row; i < this.row + this.rowCount; i++)
            {
                for (int j = this.column; j < this.column + this.columnCount; j++)
                {
                    Cell cell = sheetView.Cells[i, j];
                    if (cell.RowSpan > 1 || cell.ColumnSpan > 1)
                    {
                        this.spans.Add(new CellRange(i, j, cell.RowSpan, cell.ColumnSpan));
                    }
                }
            }
            return true;
        }

        public override bool Undo(object sender)
        {
            if (!base.Undo(sender))
            {
                return false;
            }
            foreach (CellRange span in this.spans)
            {
                this.activeSheet.KDSSheet.AddSpanCell(span.Row, span.Column, span.RowCount, span.ColumnCount);
            }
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
