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
        private CellRangeClearType clearType;

        public CellRangeClearUndoAction(KDSWorkSheet sheet, int activeRow, int actinveCol, int row, int column, int rowCount, int columnCount, CellRangeClearType clearType)
            : base(sheet, activeRow, actinveCol, row, column, rowCount, columnCount)
        {
            this.clearType = clearType;
        }

        public override bool PerformUndoAction(object sender)
        {
            if (!this.SaveUndoState())
            {
                return false;
            }
            switch (this.clearType)
            {
                case CellRangeClearType.Data:
                    this.activeSheet.ClearRange(this.row, this.column, this.rowCount, this.columnCount, true);
                    break;
                case CellRangeClearType.Formate:
                    this.activeSheet.ClearFormat(this.row, this.column, this.rowCount, this.columnCount);
                    break;
                default:
                    // All, ItemFormula, Comment and FormulaAndValue work cell by cell; All also
                    // clears values and formatting first.
                    if (this.clearType == CellRangeClearType.All)
                    {
                        this.activeSheet.ClearRange(this.row, this.column, this.rowCount, this.columnCount, false);
                    }
                    for (int i = this.row; i < this.row + this.rowCount; i++)
                    {
                        for (int j = this.column; j < this.column + this.columnCount; j++)
                        {
                            this.ClearCell(i, j);
                        }
                    }
                    break;
            }
            this.Select();
            return true;
        }

        private void ClearCell(int i, int j)
        {
            switch (this.clearType)
            {
                case CellRangeClearType.FormulaAndValue:
                    this.activeSheet.KDSSheet.Cells[i, j].ResetFormula();
                    this.activeSheet.KDSSheet.Cells[i, j].ResetValue();
                    break;
                case CellRangeClearType.ItemFormula:
                    this.activeSheet.SetItemFormula(i, j, "");
                    break;
                case CellRangeClearType.Comment:
                    this.activeSheet.SetNote(i, j, "");
                    break;
                default:
                    this.activeSheet.SetItemFormula(i, j, "");
                    this.activeSheet.SetNote(i, j, "");
                    break;
            }
        }

        protected override bool SaveUndoState()
        {
            return this.activeSheet != null && new CellRange(this.row, this.column, this.rowCount, this.columnCount).IsValidRange(this.activeSheet.KDSSheet) && base.SaveUndoState();
        }

        public override string ToString()
        {
            return string.Format("Cell Range Clear {0}", this.clearType);
        }
    }

    /// <summary>
    /// The contents, formatting and tags of a cell rectangle, taken in the grid's clipboard form
    /// so that pasting them back puts the rectangle as it was.
    /// </summary>
    internal class CellRangeSnapshot
    {
        private SheetView sheetView;

        private CellRange range;

        private CellInfoRange cellInfo;

        /// <summary>
        /// Tags are restored after the paste, as CalculateCellRangeUndoAction does, so the item
        /// formulas are the saved ones whatever the paste brings.
        /// </summary>
        private object[,] tags;

        public CellRangeSnapshot(SheetView sheetView, int row, int column, int rowCount, int columnCount)
        {
            this.sheetView = sheetView;
            this.range = new CellRange(row, column, rowCount, columnCount);
            RowClipInfoRange rowInfo;
            ColumnClipInfoRange columnInfo;
            this.cellInfo = CellInfoRange.FromCellRange(sheetView, this.range, out rowInfo, out columnInfo);
            this.tags = new object[rowCount, columnCount];
            for (int i = 0; i < rowCount; i++)
            {
                for (int j = 0; j < columnCount; j++)
                {
                    this.tags[i, j] = sheetView.GetTag(row + i, column + j);
                }
            }
        }

        public void Restore()
        {
            IDataObject data = new DataObject();
            data.SetData(this.cellInfo);
            this.sheetView.ClipboardPaste(ClipboardPasteOptions.All, data, this.range);
            for (int i = 0; i < this.range.RowCount; i++)
            {
                for (int j = 0; j < this.range.ColumnCount; j++)
                {
                    this.sheetView.SetTag(this.range.Row + i, this.range.Column + j, this.tags[i, j]);
                }
            }
        }
    }
}
