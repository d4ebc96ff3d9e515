/*
 * Undo record for a range calculation on a KDSWorkBook sheet. It remembers the active cell, the
 * selection and the operation name; on perform it restores that selection, snapshots the cells and
 * then runs CalcRange. Undo pastes the snapshot back over the saved range, puts each cell's old
 * Tag back and finally restores the original selection. The snapshot is taken in SaveUndoState and
 * kept once it succeeds, so later performs reuse the first one.
 */
using FarPoint.Win.Spread;
using System;
using System.Collections.Generic;

namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    public class CalculateCellRangeUndoAction : FarPoint.Win.Spread.UndoRedo.UndoAction
    {
        private int oldActiveCellRow;
        private int oldActiveCellCol;
        private int oldSelectionRow;
        private int oldSelectionColumn;
        private int oldSelectionRowCount;
        private int oldSelectionColCount;
        // 记录规则内总行数
        private int rangeRowCount;
        // 记录规则内总列数
        private int rangeColCount;

        /// <summary>
        /// Operation name handed unchanged to CalcRange on every perform.
        /// </summary>
        private string strOperation;
        /// <summary>
        /// Null until SaveUndoState succeeds; once set it both marks the snapshot as taken and is
        /// the data that Undo pastes.
        /// </summary>
        private CellInfoRange cellInfo;
        protected ColumnClipInfoRange columnInfo;
        protected RowClipInfoRange rowInfo;

        /// <summary>
        /// Cell Tags from before the calculation, keyed "row:col" with absolute sheet indices such
        /// as "4:2"; Undo writes them back after pasting.
        /// </summary>
        protected Dictionary<string, object> dctOldItemFormula;

        private KDSWorkBook currWorkBook;
        private SheetView sheetview;

        /// <summary>
        /// Must be built before the calculation runs, because it reads the workbook's current
        /// active cell and selection and captures the active sheet; rangeRowCount and rangeColCount
        /// start equal to the selection size.
        /// </summary>
        public CalculateCellRangeUndoAction(KDSWorkBook currBook, string operation)
        {
            this.currWorkBook  = currBook;
            strOperation = operation;
            // 记录当前活动单元格
            oldActiveCellRow = currBook.ActiveCell.RowIndex;
            oldActiveCellCol = currBook.ActiveCell.ColumnIndex;
            KDRange oldKDSelection = currWorkBook.Selection;
            // 记录当前选中的单元格范围
            oldSelectionRow = oldKDSelection.RowIndex;
            oldSelectionColumn = oldKDSelection.ColumnIndex;
            oldSelectionRowCount = oldKDSelection.RowCount;
            oldSelectionColCount = oldKDSelection.ColumnCount;
            rangeRowCount = oldSelectionRowCount;
            rangeColCount = oldSelectionColCount;
            sheetview =currWorkBook.ActiveSheet.KDSSheet;
            dctOldItemFormula = new Dictionary<string, object>();
        }

        public override bool PerformUndoAction(object sender)
        {
            // The action's sheet is made active and its old selection restored first, because
            // CalcRange works on the current selection of the active sheet.
            currWorkBook.KDSCtrl.ActiveSheet = sheetview;
            currWorkBook.ActiveSheet.ClearSelection();  
            sheetview.SetActiveCell(oldActiveCellRow, oldActiveCellCol);
            currWorkBook.ActiveSheet.AddSelection(oldSelectionRow, oldSelectionColumn, oldSelectionRowCount, oldSelectionColCount);
            FarPoint.Win.Spread.Model.CellRange selectRange = new FarPoint.Win.Spread.Model.CellRange(oldSelectionRow, oldSelectionColumn, oldSelectionRowCount, oldSelectionColCount);
            // SaveUndoState runs before CalcRange, so the snapshot holds the cells as they were;
            // if it fails or the selection is not valid on the sheet, nothing is calculated and
            // false is returned.
            if (!this.SaveUndoState() || !selectRange.IsValidRange(sheetview, false))
            {
                return false;
            }
            currWorkBook.ActiveSheet.CalcRange(strOperation);
            return true;
        }

        protected override bool SaveUndoState()
        {
            if (this.currWorkBook == null)
            {
                return false;
            }
            // Only the first successful call takes a snapshot, so a redo does not replace it with
            // already-calculated cells.
            if (this.cellInfo == null)
            {
                // 如果选中的区域大于1行或者1列，行、列数需要加1
                if (oldSelectionRowCount > 1)
                {
                    rangeRowCount += 1;
                }
                else if (oldSelectionColCount > 1)
                {
                    rangeColCount += 1;
                }

                FarPoint.Win.Spread.Model.CellRange cells = new FarPoint.Win.Spread.Model.CellRange(oldSelectionRow, oldSelectionColumn, rangeRowCount, rangeColCount);
                // A zero-size selection has nothing to save and reports failure.
                if ((cells.RowCount == 0) || (cells.ColumnCount == 0))
                {
                    return false;
                }
                if (cells.IsValidRange(sheetview, false))
                {
                    // 记录Item和Formula
                    for (int i = oldSelectionRow; i < (oldSelectionRow + rangeRowCount); i++)
                    {
                        for (int j = oldSelectionColumn; j < (oldSelectionColumn + rangeColCount); j++)
                        {
                            this.dctOldItemFormula.Add(string.Format("{0}:{1}", i, j), sheetview.Cells[i, j].Tag);
                        }
                    }
                    // The same rangeRowCount by rangeColCount block is both recorded in Tags and
                    // captured as cell info, so the paste in Undo and PasteItemFormula cover
                    // identical cells.
                    this.cellInfo = FarPoint.Win.Spread.CellInfoRange.FromCellRange(sheetview, cells, out this.rowInfo, out this.columnInfo);
                }
            }
            return (this.cellInfo != null);
        }

        public override string ToString()
        {
            return "Calculate Range Undo Action";
        }

        public override bool Undo(object sender)
        {
            System.Windows.Forms.IDataObject clipboardData = new System.Windows.Forms.DataObject();
            if (this.cellInfo != null)
            {
                clipboardData.SetData(this.cellInfo);
            }
            // The paste target is the enlarged range that was saved, holding the results, the same
            // range over which PasteItemFormula restores Tags.
            FarPoint.Win.Spread.Model.CellRange cells = new FarPoint.Win.Spread.Model.CellRange(oldSelectionRow, oldSelectionColumn, rangeRowCount, rangeColCount);
            sheetview.ClipboardPaste(ClipboardPasteOptions.All, clipboardData, cells);
            PasteItemFormula();

            // The selection is restored to its original size, not to the enlarged range.
            sheetview.ClearSelection();
            sheetview.SetActiveCell(oldActiveCellRow, oldActiveCellCol);
            sheetview.AddSelection(oldSelectionRow, oldSelectionColumn, oldSelectionRowCount, oldSelectionColCount);

            return true;
        }

        private void PasteItemFormula()
        {
            for (int i = oldSelectionRow; i < (oldSelectionRow + rangeRowCount); i++)
            {
                for (int j = oldSelectionColumn; j < (oldSelectionColumn + rangeColCount); j++)
                {
                    sheetview.Cells[i, j].Tag = this.dctOldItemFormula[string.Format("{0}:{1}", i, j)];
                }
            }
        }

    }
}
