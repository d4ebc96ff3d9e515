using FarPoint.Win.Spread;

namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    /// <summary>
    /// Undo step for deleting cells. Rows and Columns remove rowCount rows or columnCount columns
    /// at the destination (the rows or columns after them close up, from the source); the MoveTo
    /// types move the cells from the source to the destination over the deleted ones, as
    /// CellRangeInsertUndoAction describes. For example deleting rows 4 to 6 gives source row 7,
    /// destination row 4 and 3 rows.
    /// </summary>
    public class CellRangeDeleteUndoAction : CellRangeInsertUndoAction
    {
        public CellRangeDeleteUndoAction(SheetView sheetView, int activeRow, int actinveCol, int sRow, int sColumn, int dRow, int dColumn, int rowCount, int columnCount, CellRangeMoveType moveType, bool dataOnly)
            : base(sheetView, activeRow, actinveCol, sRow, sColumn, dRow, dColumn, rowCount, columnCount, moveType)
        {
            this.dataOnly = dataOnly;
        }

        public override string ToString()
        {
            return string.Format("Delete {0}", this.moveType);
        }

        protected override void ChangeLines()
        {
            if (this.moveType == CellRangeMoveType.Rows)
            {
                this.sheetView.RemoveRows(this.dRow, this.rowCount);
            }
            else
            {
                this.sheetView.RemoveColumns(this.dColumn, this.columnCount);
            }
        }

        /// <summary>
        /// Saves the whole rows or columns about to be removed.
        /// </summary>
        private protected override CellRangeSnapshot SaveLines()
        {
            if (this.moveType == CellRangeMoveType.Rows)
            {
                return new CellRangeSnapshot(this.sheetView, this.dRow, 0, this.rowCount, this.sheetView.ColumnCount);
            }
            return new CellRangeSnapshot(this.sheetView, 0, this.dColumn, this.sheetView.RowCount, this.columnCount);
        }

        /// <summary>
        /// Inserts empty rows or columns back, which the snapshot then fills.
        /// </summary>
        protected override void RestoreLines()
        {
            if (this.moveType == CellRangeMoveType.Rows)
            {
                this.sheetView.AddRows(this.dRow, this.rowCount);
            }
            else
            {
                this.sheetView.AddColumns(this.dColumn, this.columnCount);
            }
        }
    }
}
