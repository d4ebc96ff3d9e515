/*
 * Exposes FarPoint edit-mode-starting arguments as read-only Cancel and EditFormula. Cancel has no
 * setter, so a handler using this wrapper can read the flag but not change it.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib
{
    public class KDEditModeStartingEventArgs
    {
        private FarPoint.Win.Spread.EditModeStartingEventArgs editModeStartingEventArgs;

        public KDEditModeStartingEventArgs(FarPoint.Win.Spread.EditModeStartingEventArgs e)
        {
            editModeStartingEventArgs = e;
        }

        public bool Cancel
        {
            get
            {
                return editModeStartingEventArgs.Cancel;
            }
        }

        public bool EditFormula
        {
            get
            {
                return editModeStartingEventArgs.EditFormula;
            }
        }
    }

}
