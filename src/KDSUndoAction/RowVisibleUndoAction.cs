/*
 * Hides or shows rows of a spreadsheet sheet as an undoable action over one or more inclusive row
 * ranges. PerformUndoAction first records each row's current visibility, then sets the target
 * value only on rows that differ. Undo writes the recorded values back. The saved state is one
 * bool array per range, indexed by row minus the range's first row.
 */
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.UndoRedo;

namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    /// <summary>
    /// Inclusive row range; a range from 2 to 4 covers three rows.
    /// </summary>
    public class RowVisibleChangeExtents
    {
        private int firstRow;

        private int lastRow;

        public int FirstRow
        {
            get
            {
                return firstRow;
            }
        }

        public int LastRow
        {
            get
            {
                return lastRow;
            }
        }

        public RowVisibleChangeExtents(int firstRow, int lastRow)
        {
            this.firstRow = firstRow;
            this.lastRow = lastRow;
        }
    }

    public class RowVisibleUndoAction : UndoAction
    {
        protected RowVisibleChangeExtents[] rows;

        /// <summary>
        /// One bool[] per entry of rows, in the same order; null until SaveUndoState runs.
        /// </summary>
        protected object[] oldVisibles;

        protected SheetView sheetView;

        protected bool visible;

        public RowVisibleUndoAction(SheetView sheetView, RowVisibleChangeExtents[] rows, bool visible)
        {
            this.sheetView = sheetView;
            this.rows = rows;
            this.visible = visible;
        }

        /// <summary>
        /// Returns true only if at least one row actually changed, so a second run with the same
        /// target returns false. The state is saved even when nothing changes.
        /// </summary>
        public override bool PerformUndoAction(object sender)
        {
            bool result = false;
            if (SaveUndoState() && sheetView != null)
            {
                if (rows == null)
                {
                    return result;
                }
                foreach (RowVisibleChangeExtents rowVisibleChangeExtents in rows)
                {
                    for (int i = rowVisibleChangeExtents.FirstRow; i <= rowVisibleChangeExtents.LastRow; i++)
                    {
                        if (visible != sheetView.GetRowVisible(i))
                        {
                            sheetView.SetRowVisible(i, visible);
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
            if (sheetView != null && rows != null)
            {
                // For a range from 2 to 4 the array has 4 - 2 + 1 = 3 entries, and row 3 sits at
                // index 1.
                savedVisibles = new object[rows.Length];
                for (int i = 0; i < rows.Length; i++)
                {
                    RowVisibleChangeExtents rowVisibleChangeExtents = rows[i];
                    savedVisibles[i] = new bool[rowVisibleChangeExtents.LastRow - rowVisibleChangeExtents.FirstRow + 1];
                    for (int j = rowVisibleChangeExtents.FirstRow; j <= rowVisibleChangeExtents.LastRow; j++)
                    {
                        ((bool[])savedVisibles[i])[j - rowVisibleChangeExtents.FirstRow] = sheetView.GetRowVisible(j);
                    }
                }
                result = true;
            }
            oldVisibles = savedVisibles;
            return result;
        }

        public override string ToString()
        {
            return "Row Visible";
        }

        /// <summary>
        /// Needs an earlier PerformUndoAction to have filled oldVisibles; returns true only if some
        /// row was changed back.
        /// </summary>
        public override bool Undo(object sender)
        {
            bool result = false;
            if (sheetView != null && rows != null && oldVisibles != null)
            {
                // Bounded by the lengths of both arrays, so a rows array longer than the saved
                // state is not read past its end.
                for (int i = 0; i < rows.Length && i < oldVisibles.Length; i++)
                {
                    object extentVisibles = oldVisibles[i];
                    RowVisibleChangeExtents rowVisibleChangeExtents = rows[i];
                    for (int j = rowVisibleChangeExtents.FirstRow; j <= rowVisibleChangeExtents.LastRow; j++)
                    {
                        bool wasVisible = ((bool[])extentVisibles)[j - rowVisibleChangeExtents.FirstRow];
                        if (wasVisible != sheetView.GetRowVisible(j))
                        {
                            sheetView.SetRowVisible(j, wasVisible);
                            result = true;
                        }
                    }
                }
            }
            return result;
        }
    }
}
