/*
 * Records a change of one cell's Tag to a new item formula string and can put the old tag back.
 * PerformUndoAction first checks the cell lies in the sheet and saves its current tag, and only
 * then writes the new string. Undo writes the saved object back after the same check. Both moves
 * make the edited cell active and add it to the selection.
 */
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using FarPoint.Win.Spread.UndoRedo;

namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    /// <summary>
    /// Undo step for editing the item formula (the Tag) of a single cell.
    /// </summary>
    public class CellItemFormulaEditUndoAction : UndoAction
    {
        private SheetView sheetView;

        private int row;

        private int column;

        private string itemFormula;

        /// <summary>
        /// Null until SaveUndoState runs, so Undo writes back whatever that call read.
        /// </summary>
        private object oldTag;

        public CellItemFormulaEditUndoAction(SheetView sheetView, int row, int column, string itemFormula)
        {
            this.sheetView = sheetView;
            this.row = row;
            this.column = column;
            this.itemFormula = itemFormula;
        }

        public override bool PerformUndoAction(object sender)
        {
            // Short-circuits: an invalid cell makes SaveUndoState return false, so no tag is
            // written and the action reports failure.
            return this.SaveUndoState() && this.SetTag(this.itemFormula);
        }

        /// <summary>
        /// Keeps the old tag as it is, so a KDCellTag comes back whole on undo.
        /// </summary>
        protected override bool SaveUndoState()
        {
            if (!this.IsValidCell())
            {
                return false;
            }
            this.oldTag = this.sheetView.GetTag(this.row, this.column);
            return true;
        }

        public override bool Undo(object sender)
        {
            return this.IsValidCell() && this.SetTag(this.oldTag);
        }

        public override string ToString()
        {
            return "Item Formula Edit";
        }

        private bool SetTag(object tag)
        {
            this.sheetView.SetTag(this.row, this.column, tag);
            this.sheetView.SetActiveCell(this.row, this.column);
            // Adds a 1x1 selection at the cell without clearing the existing selection.
            this.sheetView.AddSelection(this.row, this.column, 1, 1);
            // Always true, so success depends only on the validity check done before.
            return true;
        }

        private bool IsValidCell()
        {
            // A missing sheet fails first, so IsValidRange is never called with null.
            return this.sheetView != null && new CellRange(this.row, this.column, 1, 1).IsValidRange(this.sheetView);
        }
    }
}
