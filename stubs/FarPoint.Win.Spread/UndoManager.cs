// Stand-in for the FarPoint grid's undo manager: the actions done, to step back and forth through.
using System.Collections;
using FarPoint.Win.Spread.UndoRedo;

namespace FarPoint.Win.Spread
{
    public class UndoManager
    {
        private readonly FpSpread spread;

        internal UndoManager(FpSpread spread)
        {
            this.spread = spread;
        }

        /// <summary>
        /// The actions that can be undone, the latest last.
        /// </summary>
        public ArrayList UndoList { get; } = new ArrayList();

        /// <summary>
        /// The undone actions that can be done again, the latest undone last.
        /// </summary>
        public ArrayList RedoList { get; } = new ArrayList();

        public bool CanUndo => UndoList.Count > 0;
        public bool CanRedo => RedoList.Count > 0;

        /// <summary>
        /// Does the action (the grid is its sender) and keeps it when it made a change; the actions undone before
        /// can't be redone any more.
        /// </summary>
        public void PerformUndoAction(UndoAction action)
        {
            if (action.PerformUndoAction(spread))
            {
                Record(action);
            }
        }

        /// <summary>
        /// Keeps a change the grid has already made.
        /// </summary>
        internal void Record(UndoAction action)
        {
            UndoList.Add(action);
            RedoList.Clear();
        }

        public void Undo()
        {
            Step(UndoList, RedoList, true);
        }

        public void Redo()
        {
            Step(RedoList, UndoList, false);
        }

        private void Step(ArrayList from, ArrayList to, bool undo)
        {
            if (from.Count == 0)
            {
                return;
            }
            var action = (UndoAction)from[from.Count - 1];
            from.RemoveAt(from.Count - 1);
            if (undo)
            {
                action.Undo(spread);
            }
            else
            {
                action.PerformUndoAction(spread);
            }
            to.Add(action);
        }
    }
}
