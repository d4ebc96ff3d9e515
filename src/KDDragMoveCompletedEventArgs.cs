/*
 * Exposes a completed FarPoint drag-move as Count, FromIndex and ToIndex. Each is read directly
 * from the wrapped arguments when called, and nothing here can change them.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib
{
    public class KDDragMoveCompletedEventArgs
    {
        private FarPoint.Win.Spread.DragMoveCompletedEventArgs dragMoveCompletedEventArgs;

        public KDDragMoveCompletedEventArgs(FarPoint.Win.Spread.DragMoveCompletedEventArgs e)
        {
            dragMoveCompletedEventArgs = e;
        }

        public int Count
        {
            get { return this.dragMoveCompletedEventArgs.Count; }
        }

        /// <summary>
        /// 被拖拽的列
        /// </summary>
        public int FromIndex
        {
            get { return this.dragMoveCompletedEventArgs.FromIndex; }
        }

        /// <summary>
        /// 拖拽到的列
        /// </summary>
        public int ToIndex
        {
            get { return this.dragMoveCompletedEventArgs.ToIndex; }
        }

    }
}
