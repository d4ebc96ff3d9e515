/*
 * Changes a sheet's row and column counts as an undoable action, recording the previous counts
 * just before applying the new ones.
 */
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.UndoRedo;

namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    public class SheetResizeUndoAction : UndoAction
    {
        private int oldRowCount;

        private int oldColumnCount;

        private int newRowCount;

        private int newColumnCount;

        private SheetView sheetView;

        public SheetResizeUndoAction(SheetView sheetView, int newRowCount, int newColCount)
        {
            this.sheetView = sheetView;
            this.newRowCount = newRowCount;
            newColumnCount = newColCount;
        }

        public override bool PerformUndoAction(object sender)
        {
            // A saved count of zero is treated as no state, so a sheet with no rows or no columns
            // is never resized by this action.
            if (SaveUndoState() && sheetView != null && oldRowCount != 0 && oldColumnCount != 0)
            {
                sheetView.RowCount = newRowCount;
                sheetView.ColumnCount = newColumnCount;
                return true;
            }
            return false;
        }

        protected override bool SaveUndoState()
        {
            if (sheetView != null)
            {
                oldRowCount = sheetView.RowCount;
                oldColumnCount = sheetView.ColumnCount;
            }
            // Old counts are refreshed only when sheetView is set; otherwise the values already
            // held are checked.
            return oldRowCount != 0 && oldColumnCount != 0;
        }

        public override string ToString()
        {
            return "Sheet Resize";
        }

        /// <summary>
        /// Refuses before a successful save, since both counts start at zero.
        /// </summary>
        public override bool Undo(object sender)
        {
            if (sheetView == null || oldRowCount == 0 || oldColumnCount == 0)
            {
                return false;
            }
            sheetView.RowCount = oldRowCount;
            sheetView.ColumnCount = oldColumnCount;
            return true;
        }
    }
}
