/*
 * Exposes the row and column of a FarPoint enter-cell event, read from the wrapped arguments;
 * those arguments also stay reachable through the public field.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib
{
    public class KDEnterCellEventArgs
    {
        public FarPoint.Win.Spread.EnterCellEventArgs enterCellEventArgs;

        public KDEnterCellEventArgs(FarPoint.Win.Spread.EnterCellEventArgs e)
        {
            enterCellEventArgs = e;
        }

        public int Column
        {
            get
            {
                return enterCellEventArgs.Column;
            }
        }

        public int Row
        {
            get
            {
                return enterCellEventArgs.Row;
            }
        }
    }
}
