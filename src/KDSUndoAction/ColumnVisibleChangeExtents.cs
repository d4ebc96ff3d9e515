/*
 * Holds an inclusive span of column indexes, set once in the constructor, that
 * ColumnVisibleUndoAction shows or hides as one unit.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    public class ColumnVisibleChangeExtents
    {
        public ColumnVisibleChangeExtents(int firstColumn, int lastColumn)
        {
            this.firstColumn = firstColumn;
            this.lastColumn = lastColumn;
        }

        public int FirstColumn
        {
            get
            {
                return this.firstColumn;
            }
        }

        public int LastColumn
        {
            get
            {
                return this.lastColumn;
            }
        }

        /// <summary>
        /// Both bounds are read-only after construction and are used inclusively by the undo
        /// action's loops.
        /// </summary>
        private int firstColumn;

        private int lastColumn;
    }
}
