using System;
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
        /// <summary>
        /// Size, visibility, lock and tag of each removed row or column, which the snapshot of
        /// its cells does not hold.
        /// </summary>
        private Tuple<float, bool, bool, object>[] lines;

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
            bool rows = this.moveType == CellRangeMoveType.Rows;
            this.lines = new Tuple<float, bool, bool, object>[rows ? this.rowCount : this.columnCount];
            for (int i = 0; i < this.lines.Length; i++)
            {
                if (rows)
                {
                    Row row = this.sheetView.Rows[this.dRow + i];
                    this.lines[i] = Tuple.Create(row.Height, this.sheetView.GetRowVisible(this.dRow + i), row.Locked, row.Tag);
                }
                else
                {
                    Column column = this.sheetView.Columns[this.dColumn + i];
                    this.lines[i] = Tuple.Create(column.Width, this.sheetView.GetColumnVisible(this.dColumn + i), column.Locked, column.Tag);
                }
            }
            if (rows)
            {
                return new CellRangeSnapshot(this.sheetView, this.dRow, 0, this.rowCount, this.sheetView.ColumnCount);
            }
            return new CellRangeSnapshot(this.sheetView, 0, this.dColumn, this.sheetView.RowCount, this.columnCount);
        }

        /// <summary>
        /// Inserts the rows or columns back as they were (a lock only where there was one), for
        /// the snapshot to fill.
        /// </summary>
        protected override void RestoreLines()
        {
            bool rows = this.moveType == CellRangeMoveType.Rows;
            if (rows)
            {
                this.sheetView.AddRows(this.dRow, this.rowCount);
            }
            else
            {
                this.sheetView.AddColumns(this.dColumn, this.columnCount);
            }
            for (int i = 0; i < this.lines.Length; i++)
            {
                Tuple<float, bool, bool, object> line = this.lines[i];
                if (rows)
                {
                    Row row = this.sheetView.Rows[this.dRow + i];
                    row.Height = line.Item1;
                    row.Visible = line.Item2;
                    row.Locked |= line.Item3;
                    row.Tag = line.Item4;
                }
                else
                {
                    Column column = this.sheetView.Columns[this.dColumn + i];
                    column.Width = line.Item1;
                    column.Visible = line.Item2;
                    column.Locked |= line.Item3;
                    column.Tag = line.Item4;
                }
            }
        }
    }
}
