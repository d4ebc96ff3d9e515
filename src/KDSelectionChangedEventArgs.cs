/*
 * Turns the range in FarPoint selection-changed arguments into inclusive begin and end indexes for
 * rows and columns. Unlike most of these wrappers, it derives from System.EventArgs.
 */
using System;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    public class KDSelectionChangedEventArgs : System.EventArgs
    {
        public FarPoint.Win.Spread.SelectionChangedEventArgs selectionChangedEventArgs;

        public KDSelectionChangedEventArgs(FarPoint.Win.Spread.SelectionChangedEventArgs e)
        {
            selectionChangedEventArgs = e;
        }

        public int ColumnBegin
        {
            get
            {
                return selectionChangedEventArgs.Range.Column;
            }
        }

        public int ColumnEnd
        {
            get
            {
                // The end is inclusive: Column 2 with ColumnCount 3 covers columns 2, 3 and 4, so
                // this returns 4; a count of 0 gives one less than the begin.
                return selectionChangedEventArgs.Range.Column + selectionChangedEventArgs.Range.ColumnCount - 1;
            }
        }

        public int RowBegin
        {
            get
            {
                return selectionChangedEventArgs.Range.Row;
            }
        }

        public int RowEnd
        {
            get
            {
                return selectionChangedEventArgs.Range.Row + selectionChangedEventArgs.Range.RowCount - 1;
            }
        }
    }
}
