/*
 * Base undo action that saves and restores one worksheet's active cell and selection rectangle.
 * The first SaveUndoState call records the active cell from the worksheet and the selection from
 * the workbook; every later call puts that state back instead of recording it again. Undo restores
 * the recorded state but still returns false, and PerformUndoAction does nothing and returns
 * false. The recorded values are kept in protected fields.
 */
using System;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.UndoRedo;

namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    public class KDSUndoAction : UndoAction
    {
        /// <summary>
        /// True until the first SaveUndoState call; it decides whether that call records the state
        /// or restores it.
        /// </summary>
        private bool undoFirstTime = true;

        protected KDSWorkBook currWorkBook = null;
        protected KDSWorkSheet activeWorkSheet = null;
        protected int oldActiverow;
        protected int oldActivecol;
        protected int oldStartRow;
        protected int oldStartCol;
        protected int oldRowCount;
        protected int oldColCount;


        public KDSUndoAction(KDSWorkBook currBook, KDSWorkSheet activeSheet)
        {
            currWorkBook = currBook;
            activeWorkSheet = activeSheet;
            undoFirstTime = true;
        }

        public override bool PerformUndoAction(object sender)
        {
            return false;
        }

        protected override bool SaveUndoState()
        {
            if (undoFirstTime == true)
            {
                this.GetSelectionInfo();
                undoFirstTime = false;
            }
            else
            {
                // Later calls restore the state recorded on the first call, so the selection
                // always goes back to its earliest recorded form.
                this.SetSelectionInfo();
            }

            return true;
        }

        public override bool Undo(object sender)
        {
            this.SetSelectionInfo();
            return false;
        }

        public override string ToString()
        {
            return "KDS Undo Action";
        }

        /// <summary>
        /// 获取选择的信息
        /// </summary>
        private void GetSelectionInfo()
        {
            oldActiverow = activeWorkSheet.ActiveCell.RowIndex;
            oldActivecol = activeWorkSheet.ActiveCell.ColumnIndex;
            // The selection rectangle comes from the workbook's Selection, while the active cell
            // comes from the stored worksheet.
            oldStartRow = currWorkBook.Selection.RowIndex;
            oldStartCol = currWorkBook.Selection.ColumnIndex;
            oldRowCount = currWorkBook.Selection.RowCount;
            oldColCount = currWorkBook.Selection.ColumnCount;
        }

        /// <summary>
        /// 设置选择信息
        /// </summary>
        private void SetSelectionInfo()
        {
            // Clearing first leaves only the recorded rectangle selected once AddSelection runs.
            activeWorkSheet.ClearSelection();
            activeWorkSheet.SetActiveCell(oldActiverow, oldActivecol);
            activeWorkSheet.AddSelection(oldStartRow, oldStartCol, oldRowCount, oldColCount);
        }
    }
}
