/*
 * Records a hyperlink change on the current selection so the spreadsheet undo system can redo and
 * undo it. The constructor captures the selection rectangle, the active sheet's view and the link
 * arguments. Redo snapshots the rectangle's cells through SaveUndoState, reselects the rectangle
 * and applies the link through the workbook selection. Undo pastes that snapshot back over the
 * same rectangle. The snapshot is taken once and then kept, so redo after undo still saves the
 * cells as they were before the first change.
 */
using System;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using FarPoint.Win.Spread.UndoRedo;
using Kingdee.BOS.KDSReportCommon.Enums;

namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    /// <summary>
    /// 超链接修改的Undo
    /// </summary>
    public class KDSHyperLinkUndoAction : UndoAction
    {
        /// <summary>
        /// Top-left corner and size of the selection at construction; redo and undo both rebuild
        /// the rectangle from these four values.
        /// </summary>
        private int row;
        private int column;
        private int rowCount;
        private int colCount;
        private string linkText;
        private string strSheetName;
        private string strCellRange;
        private bool blnChangeShowText;
        private CellInfoRange cellInfo;
        private KDSWorkBook currWorkBook;
        /// <summary>
        /// Captured at construction; the snapshot and the undo paste use this view even if another
        /// sheet has become active since.
        /// </summary>
        private SheetView sheetview;
        protected ColumnClipInfoRange columnInfo;
        protected RowClipInfoRange rowInfo;

        public KDSHyperLinkUndoAction(KDSWorkBook currBook, string linkText, string strSheetName, string strCellRange, bool blnChangeShowText)
        {
            this.currWorkBook = currBook;
            KDRange kdr = currWorkBook.Selection;
            this.row = kdr.RowIndex;
            this.column = kdr.ColumnIndex;
            this.rowCount = kdr.RowCount;
            this.colCount = kdr.ColumnCount;
            this.sheetview = currWorkBook.ActiveSheet.KDSSheet;
            this.linkText = linkText;
            this.strSheetName = strSheetName;
            this.strCellRange = strCellRange;
            this.blnChangeShowText = blnChangeShowText;
        }

        public override bool PerformUndoAction(object sender)
        {
            CellRange cr = new CellRange(row, column, rowCount, colCount);
            // Returns false and changes nothing when no snapshot can be made or the rectangle no
            // longer fits inside the sheet.
            if (!this.SaveUndoState() || !cr.IsValidRange(sheetview, false)) return false;

            // SetHyperLinkRange acts on the workbook's current selection, so the stored rectangle
            // is made the only selection first.
            this.currWorkBook.ActiveSheet.ClearSelection();
            sheetview.AddSelection(row, column, rowCount, colCount);
            this.currWorkBook.Selection.SetHyperLinkRange(this.linkText, this.strSheetName, this.strCellRange, this.blnChangeShowText);
            return true;
        }

        protected override bool SaveUndoState()
        {
            if (this.currWorkBook == null)
            {
                return false;
            }

            // Only the first call builds the snapshot, so it keeps the cells as they were before
            // the link was first applied.
            if (this.cellInfo == null)
            {
                // save undo information
                CellRange cellRange = new CellRange(row, column, rowCount, colCount);
                // A rectangle with zero rows or zero columns has nothing to save, so the action
                // reports failure.
                if (cellRange.RowCount == 0 || cellRange.ColumnCount == 0) return false;
                if (cellRange.IsValidRange(sheetview, false))
                {
                    // Save the data for UNDO
                    this.cellInfo = CellInfoRange.FromCellRange(sheetview, cellRange, out this.rowInfo, out this.columnInfo);
                }
            }
            // Returns false when the range was invalid and no snapshot was stored.
            return this.cellInfo != null;

        }

        public override string ToString()
        {
            return "HyperLink Undo Action";
        }

        public override bool Undo(object sender)
        {
            // The saved CellInfoRange is wrapped in a data object so the sheet's clipboard paste
            // can write it back.
            IDataObject clipboardData = new DataObject();
            if (this.cellInfo != null)
            {
                clipboardData.SetData(this.cellInfo);
            }
            CellRange cr = new CellRange(row, column, rowCount, colCount);
            // Pasting with All puts the saved cell state back over exactly the rectangle that was
            // changed.
            sheetview.ClipboardPaste(ClipboardPasteOptions.All, clipboardData, cr);
            // Puts the active cell at the rectangle's top-left corner and selects the rectangle
            // again.
            sheetview.SetActiveCell(this.row, this.column);
            sheetview.AddSelection(this.row, this.column, this.rowCount, this.colCount);

            return true;
        }
    }
}
