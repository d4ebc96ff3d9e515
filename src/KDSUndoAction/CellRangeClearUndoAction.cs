/*
 * Clears one kind of content from a cell rectangle. PerformUndoAction checks the rectangle lies in
 * the sheet and lets the base class save its state, and only then clears it. All and Data go
 * through ClearRange, and Formate goes through ClearFormat. The other types go cell by cell, and
 * then the range is selected again. CellRangeSnapshot captures a rectangle's cells in the grid's
 * clipboard form when built. Its Restore pastes them back over the same rectangle from a
 * DataObject built from that capture.
 */
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;

namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    /// <summary>
    /// Undo step that clears one kind of content (CellRangeClearType) from a rectangle.
    /// </summary>
    public class CellRangeClearUndoAction : SelectedRangeUndoAction
    {
        /// <summary>
        /// Picks the branch in PerformUndoAction and ClearCell, and appears in ToString.
        /// </summary>
        private CellRangeClearType clearType;

        public CellRangeClearUndoAction(KDSWorkSheet sheet, int activeRow, int actinveCol, int row, int column, int rowCount, int columnCount, CellRangeClearType clearType)
            : base(sheet, activeRow, actinveCol, row, column, rowCount, columnCount)
        {
            this.clearType = clearType;
        }

        public override bool PerformUndoAction(object sender)
        {
            // An invalid range or a failed base save returns false before anything is cleared.
            if (!this.SaveUndoState())
            {
                return false;
            }
            switch (this.clearType)
            {
                case CellRangeClearType.All:
                case CellRangeClearType.Data:
                    // All clears formatting, notes and tags too.
                    this.activeSheet.ClearRange(this.row, this.column, this.rowCount, this.columnCount, this.clearType == CellRangeClearType.Data);
                    break;
                case CellRangeClearType.Formate:
                    this.activeSheet.ClearFormat(this.row, this.column, this.rowCount, this.columnCount);
                    break;
                // Walks rows row to row+rowCount-1 and columns likewise; for example row 2 with
                // rowCount 3 visits rows 2, 3 and 4.
                default:
                    for (int i = this.row; i < this.row + this.rowCount; i++)
                    {
                        for (int j = this.column; j < this.column + this.columnCount; j++)
                        {
                            this.ClearCell(i, j);
                        }
                    }
                    break;
            }
            // Reselects the cleared range so the user sees which cells changed.
            this.Select();
            return true;
        }

        private void ClearCell(int i, int j)
        {
            switch (this.clearType)
            {
                case CellRangeClearType.FormulaAndValue:
                    // Both formula and value are reset, so neither the formula nor its last result
                    // stays in the cell.
                    this.activeSheet.KDSSheet.Cells[i, j].ResetFormula();
                    this.activeSheet.KDSSheet.Cells[i, j].ResetValue();
                    break;
                case CellRangeClearType.ItemFormula:
                    this.activeSheet.SetItemFormula(i, j, "");
                    break;
                default:
                    // Every type not matched above, Note among them, clears the cell's note.
                    this.activeSheet.SetNote(i, j, "");
                    break;
            }
        }

        protected override bool SaveUndoState()
        {
            // The null and range checks run before base.SaveUndoState, so the base saves nothing
            // for an invalid rectangle.
            return this.activeSheet != null && new CellRange(this.row, this.column, this.rowCount, this.columnCount).IsValidRange(this.activeSheet.KDSSheet) && base.SaveUndoState();
        }

        public override string ToString()
        {
            return string.Format("Cell Range Clear {0}", this.clearType);
        }
    }

    /// <summary>
    /// The contents, formatting, notes, tags and merged cells of a cell rectangle, taken in the
    /// grid's clipboard form so that pasting them back (All) puts the rectangle as it was.
    /// </summary>
    internal class CellRangeSnapshot
    {
        private SheetView sheetView;

        private CellRange range;

        /// <summary>
        /// Taken in the constructor, so Restore gives the cells as they were when the snapshot was
        /// built, not when it is restored.
        /// </summary>
        private CellInfoRange cellInfo;

        public CellRangeSnapshot(SheetView sheetView, int row, int column, int rowCount, int columnCount)
        {
            this.sheetView = sheetView;
            this.range = new CellRange(row, column, rowCount, columnCount);
            RowClipInfoRange rowInfo;
            ColumnClipInfoRange columnInfo;
            // The row and column clip info is discarded and only the cell info is kept, so row
            // heights and column widths are not part of the snapshot.
            this.cellInfo = CellInfoRange.FromCellRange(sheetView, this.range, out rowInfo, out columnInfo);
        }

        public void Restore()
        {
            IDataObject data = new DataObject();
            data.SetData(this.cellInfo);
            // Pastes every captured part over the original range; each call pastes the same
            // captured data again.
            this.sheetView.ClipboardPaste(ClipboardPasteOptions.All, data, this.range);
        }
    }
}
