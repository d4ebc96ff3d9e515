/*
 * Provides undo and redo for a single-cell replace identified by sheet index, row and column. Both
 * directions make the stored sheet active and call the workbook's DoReplace; redo turns the find
 * text into the replace text and undo does the reverse. SaveUndoState records nothing, because
 * swapping the two texts is enough to reverse the change. Before replacing, Undo also checks that
 * the cell still lies inside the sheet.
 */
using System;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.UndoRedo;
using Kingdee.BOS.KDSReportCommon.Enums;

namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    /// <summary>
    /// 替换的UndoAction
    /// </summary>
    public class KDSReplaceUndoAction : UndoAction
    {
        private int row;
        private int column;
        private string findText;
        private string replaceText;
        private bool caseSensitive;
        private KDSReplaceType replaceType;
        /// <summary>
        /// Position in the workbook's Sheets collection; SetActiveSheet uses it to return to the
        /// sheet where the replace happened.
        /// </summary>
        private int sheetIndex;

        private KDSWorkBook currWorkBook;
        /// <summary>
        /// Null until SetActiveSheet first runs; afterwards it is the view of the sheet made active
        /// there.
        /// </summary>
        private SheetView sheetView;

        public KDSReplaceUndoAction(KDSWorkBook currBook, int shIndex, int row, int column, string strFindText, string strReplaceText,
            KDSReplaceType rType, bool caseSencitive)
        {
            this.currWorkBook = currBook;
            this.row = row;
            this.column = column;
            this.findText = strFindText;
            this.replaceText = strReplaceText;
            this.replaceType = rType;
            this.caseSensitive = caseSencitive;
            this.sheetIndex = shIndex;
        }

        public override bool PerformUndoAction(object sender)
        {
            if (SaveUndoState())
            {
                // DoReplace acts on the workbook's current active sheet, so the stored sheet is
                // made active first, as Undo does.
                this.SetActiveSheet();
                currWorkBook.DoReplace(row, column, findText, replaceText, replaceType, caseSensitive);
                return true;
            }

            return false;
        }

        protected override bool SaveUndoState()
        {
            // Always succeeds, so every redo goes on to perform the replace.
            return true;
        }

        public override string ToString()
        {
            return "Replace Undo Action";
        }

        public override bool Undo(object sender)
        {
            bool blnReplaced = false;
            this.SetActiveSheet();
            if (sheetView == null)
                return blnReplaced;

            // Skips the replace when the cell lies outside the sheet. For example, on a sheet with
            // 10 rows, row 10 fails the check and Undo returns false.
            if (0 <= row && row < sheetView.RowCount && 0 <= column && column < sheetView.ColumnCount)
            {
                currWorkBook.DoReplace(row, column, replaceText, findText, replaceType, caseSensitive);
                blnReplaced = true;
            }

            return blnReplaced;
        }

        /// <summary>
        /// Makes the stored sheet active before redo and undo so the workbook and sheetView point
        /// at the sheet where the replace happened.
        /// </summary>
        private void SetActiveSheet()
        {
            // Activating the sheet first also makes the following KDSSheet read return that
            // sheet's view.
            currWorkBook.ActiveSheet = currWorkBook.Sheets[sheetIndex];
            sheetView = currWorkBook.ActiveSheet.KDSSheet;
        }
    }
}
