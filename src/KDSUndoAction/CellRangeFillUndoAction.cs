using FarPoint.Win.Spread;

namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    /// <summary>
    /// Undo step for filling the selection from its edge row or column: Down copies the top row
    /// into the rows below it, Up the bottom row, Right the left column, Left the right column.
    /// Formulas are copied as the grid's CopyRange copies them, as their text.
    /// </summary>
    public class CellRangeFillUndoAction : SelectedRangeUndoAction
    {
        private FillDirection fillDirection;

        /// <summary>
        /// True for Down and Up, which fill rows.
        /// </summary>
        private bool vertical;

        private bool dataOnly;

        public CellRangeFillUndoAction(KDSWorkSheet activeSheet, FillDirection fillDirection, bool dataOnly)
            : base(activeSheet.KDSWorkBook, activeSheet)
        {
            this.fillDirection = fillDirection;
            this.vertical = fillDirection == FillDirection.Down || fillDirection == FillDirection.Up;
            this.dataOnly = dataOnly;
        }

        public override bool PerformUndoAction(object sender)
        {
            if (!this.SaveUndoState())
            {
                return false;
            }
            SheetView sheetView = this.activeSheet.KDSSheet;
            int count = this.vertical ? this.rowCount : this.columnCount;
            // The source is the first row or column for Down and Right, the last for Up and Left.
            int source = this.fillDirection == FillDirection.Down || this.fillDirection == FillDirection.Right ? 0 : count - 1;
            for (int i = 0; i < count; i++)
            {
                if (i == source)
                {
                    continue;
                }
                if (this.vertical)
                {
                    sheetView.CopyRange(this.row + source, this.column, this.row + i, this.column, 1, this.columnCount, this.dataOnly);
                }
                else
                {
                    sheetView.CopyRange(this.row, this.column + source, this.row, this.column + i, this.rowCount, 1, this.dataOnly);
                }
            }
            this.Select();
            return true;
        }

        protected override bool SaveUndoState()
        {
            // A single row filled down or up (or a single column left or right) has nothing to
            // fill, and the action is not recorded.
            return (this.vertical ? this.rowCount : this.columnCount) >= 2 && base.SaveUndoState();
        }

        public override string ToString()
        {
            return string.Format("Fill {0}", this.fillDirection);
        }
    }
}
