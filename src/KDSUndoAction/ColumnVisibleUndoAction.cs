/*
 * Shows or hides sets of columns as one undoable step. PerformUndoAction first calls
 * SaveUndoState, which records each column's current visibility per extent, then sets every column
 * in the extents to the requested flag. Undo walks the saved arrays and restores each column. Both
 * return true only when at least one column's visibility actually changed.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    public class ColumnVisibleUndoAction : FarPoint.Win.Spread.UndoRedo.UndoAction
    {
        /// <summary>
        /// The rows parameter holds column extents and is kept as columns. Undo pairs it with the
        /// saved arrays by index, so the array must stay as it was at save time.
        /// </summary>
        public ColumnVisibleUndoAction(FarPoint.Win.Spread.SheetView sheetView, ColumnVisibleChangeExtents[] rows, bool visible)
        {
            this.sheetView = sheetView;
            this.columns = rows;
            this.visible = visible;
        }

        public override bool PerformUndoAction(object sender)
        {
            bool result = false;
            // A null sheet or extent array makes SaveUndoState return false, so nothing is
            // applied.
            if (this.SaveUndoState() && this.sheetView != null)
            {
                if (this.columns == null)
                {
                    return result;
                }
                foreach (ColumnVisibleChangeExtents columnVisibleChangeExtents in this.columns)
                {
                    for (int i = columnVisibleChangeExtents.FirstColumn; i <= columnVisibleChangeExtents.LastColumn; i++)
                    {
                        // Columns already in the requested state are skipped, so the result
                        // reflects real changes only.
                        if (this.visible != this.sheetView.GetColumnVisible(i))
                        {
                            this.sheetView.SetColumnVisible(i, this.visible);
                            result = true;
                        }
                    }
                }
            }
            return result;
        }

        protected override bool SaveUndoState()
        {
            bool result = false;
            object[] savedVisibles = null;
            if (this.sheetView != null && this.columns != null)
            {
                savedVisibles = new object[this.columns.Length];
                for (int i = 0; i < this.columns.Length; i++)
                {
                    ColumnVisibleChangeExtents columnVisibleChangeExtents = this.columns[i];
                    // Creates one bool array per extent, indexed by offset from FirstColumn. For
                    // example, an extent of columns 3 to 5 gives a three-element array in which
                    // column 4 sits at index 1.
                    savedVisibles[i] = new bool[columnVisibleChangeExtents.LastColumn - columnVisibleChangeExtents.FirstColumn + 1];
                    for (int j = columnVisibleChangeExtents.FirstColumn; j <= columnVisibleChangeExtents.LastColumn; j++)
                    {
                        (savedVisibles[i] as bool[])[j - columnVisibleChangeExtents.FirstColumn] = this.sheetView.GetColumnVisible(j);
                    }
                }
                result = true;
            }
            // oldVisibles is replaced on every call, and is set to null when there is nothing to
            // save.
            this.oldVisibles = savedVisibles;
            return result;
        }

        public override string ToString()
        {
            return "Column Visible";
        }

        /// <summary>
        /// Relies on oldVisibles from SaveUndoState; if it was never saved, savedVisibles is null here.
        /// </summary>
        public override bool Undo(object sender)
        {
            bool result = false;
            if (this.sheetView != null && this.columns != null)
            {
                object[] savedVisibles = this.oldVisibles;
                // Saved array i is matched to columns[i], so each extent is restored from the
                // snapshot taken for it.
                for (int i = 0; i < savedVisibles.Length; i++)
                {
                    ColumnVisibleChangeExtents columnVisibleChangeExtents = this.columns[i];
                    for (int j = columnVisibleChangeExtents.FirstColumn; j <= columnVisibleChangeExtents.LastColumn; j++)
                    {
                        bool wasVisible = (savedVisibles[i] as bool[])[j - columnVisibleChangeExtents.FirstColumn];
                        if (wasVisible != this.sheetView.GetColumnVisible(j))
                        {
                            this.sheetView.SetColumnVisible(j, wasVisible);
                            result = true;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The extents of columns to change, as passed to the constructor.
        /// </summary>
        protected ColumnVisibleChangeExtents[] columns;

        protected object[] oldVisibles;

        protected FarPoint.Win.Spread.SheetView sheetView;

        /// <summary>
        /// The visibility that PerformUndoAction applies to every column in the extents.
        /// </summary>
        protected bool visible;
    }
}
