using System;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.UndoRedo;

namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    /// <summary>
    /// Undo step for inserting cells. Rows and Columns insert rowCount rows or columnCount
    /// columns at the source row or column. The four MoveTo types move the cells from the source
    /// (sRow, sColumn) to the destination (dRow, dColumn), taking everything up to the sheet's
    /// edge along: MoveToDown and MoveToUp move columnCount columns, MoveToRight and MoveToLeft
    /// move rowCount rows. For example inserting two cells at B2 and shifting down moves B2:B
    /// (last row) to B4 and leaves B2:B3 empty.
    /// </summary>
    public class CellRangeInsertUndoAction : UndoAction
    {
        protected SheetView sheetView;

        protected int activeRow;

        protected int activeCol;

        protected int sRow;

        protected int sColumn;

        protected int dRow;

        protected int dColumn;

        protected int rowCount;

        protected int columnCount;

        protected CellRangeMoveType moveType;

        /// <summary>
        /// Whether a MoveTo move takes only the data along, leaving the formatting in place.
        /// </summary>
        protected bool dataOnly;

        /// <summary>
        /// The cells the change overwrites or drops, put back on undo; null when nothing is lost.
        /// </summary>
        private protected CellRangeSnapshot snapshot;

        public CellRangeInsertUndoAction(SheetView sheetView, int activeRow, int actinveCol, int sRow, int sColumn, int dRow, int dColumn, int rowCount, int columnCount, CellRangeMoveType moveType)
        {
            this.sheetView = sheetView;
            this.activeRow = activeRow;
            this.activeCol = actinveCol;
            this.sRow = sRow;
            this.sColumn = sColumn;
            this.dRow = dRow;
            this.dColumn = dColumn;
            this.rowCount = rowCount;
            this.columnCount = columnCount;
            this.moveType = moveType;
        }

        public override bool PerformUndoAction(object sender)
        {
            if (!this.SaveUndoState())
            {
                return false;
            }
            switch (this.moveType)
            {
                case CellRangeMoveType.Rows:
                case CellRangeMoveType.Columns:
                    this.ChangeLines();
                    break;
                case CellRangeMoveType.MoveToUp:
                case CellRangeMoveType.MoveToDown:
                    this.sheetView.MoveRange(this.sRow, this.sColumn, this.dRow, this.dColumn, this.sheetView.RowCount - Math.Max(this.sRow, this.dRow), this.columnCount, this.dataOnly);
                    break;
                default:
                    this.sheetView.MoveRange(this.sRow, this.sColumn, this.dRow, this.dColumn, this.rowCount, this.sheetView.ColumnCount - Math.Max(this.sColumn, this.dColumn), this.dataOnly);
                    break;
            }
            this.Select();
            return true;
        }

        /// <summary>
        /// A move saves every cell from the nearer of source and destination to the sheet's edge,
        /// since the cells pushed past the edge are lost.
        /// </summary>
        protected override bool SaveUndoState()
        {
            if (this.sheetView == null)
            {
                return false;
            }
            switch (this.moveType)
            {
                case CellRangeMoveType.Rows:
                case CellRangeMoveType.Columns:
                    this.snapshot = this.SaveLines();
                    break;
                case CellRangeMoveType.MoveToUp:
                case CellRangeMoveType.MoveToDown:
                    int top = Math.Min(this.sRow, this.dRow);
                    this.snapshot = new CellRangeSnapshot(this.sheetView, top, this.sColumn, this.sheetView.RowCount - top, this.columnCount);
                    break;
                default:
                    int left = Math.Min(this.sColumn, this.dColumn);
                    this.snapshot = new CellRangeSnapshot(this.sheetView, this.sRow, left, this.rowCount, this.sheetView.ColumnCount - left);
                    break;
            }
            return true;
        }

        public override bool Undo(object sender)
        {
            if (this.moveType == CellRangeMoveType.Rows || this.moveType == CellRangeMoveType.Columns)
            {
                this.RestoreLines();
            }
            if (this.snapshot != null)
            {
                this.snapshot.Restore();
            }
            this.Select();
            return true;
        }

        public override string ToString()
        {
            return string.Format("Insert {0}", this.moveType);
        }

        /// <summary>
        /// Inserts the rows or columns; the new ones are empty, so nothing needs saving.
        /// </summary>
        protected virtual void ChangeLines()
        {
            if (this.moveType == CellRangeMoveType.Rows)
            {
                this.sheetView.AddRows(this.sRow, this.rowCount);
            }
            else
            {
                this.sheetView.AddColumns(this.sColumn, this.columnCount);
            }
        }

        private protected virtual CellRangeSnapshot SaveLines()
        {
            return null;
        }

        protected virtual void RestoreLines()
        {
            if (this.moveType == CellRangeMoveType.Rows)
            {
                this.sheetView.RemoveRows(this.sRow, this.rowCount);
            }
            else
            {
                this.sheetView.RemoveColumns(this.sColumn, this.columnCount);
            }
        }

        private void Select()
        {
            this.sheetView.ClearSelection();
            this.sheetView.SetActiveCell(this.activeRow, this.activeCol);
            this.sheetView.AddSelection(Math.Min(this.sRow, this.dRow), Math.Min(this.sColumn, this.dColumn), this.rowCount, this.columnCount);
        }
    }
}
