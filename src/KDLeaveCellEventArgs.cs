/*
 * Exposes a FarPoint leave-cell event as Row and Column plus NewRow and NewColumn, and a read-only
 * Cancel. All are read from the wrapped arguments, which are also public as a field.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib
{
    public class KDLeaveCellEventArgs
    {
        public FarPoint.Win.Spread.LeaveCellEventArgs leaveCellEventArgs;

        public KDLeaveCellEventArgs(FarPoint.Win.Spread.LeaveCellEventArgs e)
        {
            leaveCellEventArgs = e;
        }

        /// <summary>
        /// Has only a getter, so Cancel cannot be set through this wrapper.
        /// </summary>
        public bool Cancel
        {
            get
            {
                return leaveCellEventArgs.Cancel;
            }
        }

        public int Column
        {
            get
            {
                return leaveCellEventArgs.Column;
            }
        }

        public int Row
        {
            get
            {
                return leaveCellEventArgs.Row;
            }
        }

        public int NewColumn
        {
            get
            {
                return leaveCellEventArgs.NewColumn;
            }
        }

        public int NewRow
        {
            get
            {
                return leaveCellEventArgs.NewRow;
            }
        }
    }
}
