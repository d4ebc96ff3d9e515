/*
 * Shows or hides a whole sheet as an undoable action, saving the previous visibility right before
 * applying the new value.
 */
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.UndoRedo;

namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    public class SheetVisibleUndoAction : UndoAction
    {
        private bool oldVisible;

        private bool newVisible;

        private SheetView sheetView;

        public SheetVisibleUndoAction(SheetView sheetView, bool newVisible)
        {
            this.sheetView = sheetView;
            this.newVisible = newVisible;
        }

        public override bool PerformUndoAction(object sender)
        {
            if (SaveUndoState() && sheetView != null)
            {
                sheetView.Visible = newVisible;
                return true;
            }
            return false;
        }

        protected override bool SaveUndoState()
        {
            if (sheetView != null)
            {
                oldVisible = sheetView.Visible;
                return true;
            }
            return false;
        }

        public override string ToString()
        {
            return "Sheet Visible";
        }

        /// <summary>
        /// Restores oldVisible, which only PerformUndoAction records; if this runs first, the sheet
        /// is set to false, the field's default.
        /// </summary>
        public override bool Undo(object sender)
        {
            if (sheetView == null)
            {
                return false;
            }
            sheetView.Visible = oldVisible;
            return true;
        }
    }
}
