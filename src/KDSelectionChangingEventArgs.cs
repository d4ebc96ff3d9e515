/*
 * Exposes FarPoint selection-changing arguments as the current cell, a read-only Cancel, and the
 * range as inclusive row and column bounds computed from its start and count.
 */
using System;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    public class KDSelectionChangingEventArgs
    {
        private FarPoint.Win.Spread.SelectionChangingEventArgs selectionChangingEventArgs;

        public KDSelectionChangingEventArgs(FarPoint.Win.Spread.SelectionChangingEventArgs e)
        {
            selectionChangingEventArgs = e;
        }

        /// <summary>
        /// Has only a getter, so a handler cannot set Cancel through this wrapper.
        /// </summary>
        public bool Cancel
        {
            get
            {
                return selectionChangingEventArgs.Cancel;
            }
        }

        public int CurrentColumn
        {
            get
            {
                return selectionChangingEventArgs.CurrentColumn;
            }
        }

        public int CurrentRow
        {
            get
            {
                return selectionChangingEventArgs.CurrentRow;
            }
        }

        public int ColumnBegin
        {
            get
            {
                return selectionChangingEventArgs.Range.Column;
            }
        }

        public int ColumnEnd
        {
            get
            {
                return selectionChangingEventArgs.Range.Column + selectionChangingEventArgs.Range.ColumnCount - 1;
            }
        }

        public int RowBegin
        {
            get
            {
                return selectionChangingEventArgs.Range.Row;
            }
        }

        public int RowEnd
        {
            get
            {
                // The end row is inclusive: Row 5 with RowCount 1 returns 5, a single row.
                return selectionChangingEventArgs.Range.Row + selectionChangingEventArgs.Range.RowCount - 1;
            }
        }
    }
}
