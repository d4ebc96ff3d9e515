// Stand-in for the FarPoint grid's undo actions: a change that can be done, undone and done again.
namespace FarPoint.Win.Spread.UndoRedo
{
    public class UndoAction
    {
        /// <summary>
        /// Does the change (again); false when it changed nothing. The sender is the grid.
        /// </summary>
        public virtual bool PerformUndoAction(object sender)
        {
            return false;
        }

        /// <summary>
        /// Keeps what the change will overwrite; false when it can't.
        /// </summary>
        protected virtual bool SaveUndoState()
        {
            return false;
        }

        public virtual bool Undo(object sender)
        {
            return false;
        }
    }
}
