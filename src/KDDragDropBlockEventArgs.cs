/*
 * Exposes a FarPoint drag-and-drop of a cell block as the block's row and column bounds, the
 * Overwrite flag and a writable Cancel. Each property reads the wrapped arguments on demand, and
 * only Cancel writes back into them.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// Represents 参数传递
    /// </summary>
    public class KDDragDropBlockEventArgs
    {
        /// <summary>
        /// Kept by reference; a null argument only fails when a property is read.
        /// </summary>
        private FarPoint.Win.Spread.DragDropBlockEventArgs dragDropBlockEventArgs;

        public KDDragDropBlockEventArgs(FarPoint.Win.Spread.DragDropBlockEventArgs e)
        {
            dragDropBlockEventArgs = e;
        }

        /// <summary>
        /// 是否取消复制粘贴
        /// </summary>
        public bool Cancel
        {
            get { return this.dragDropBlockEventArgs.Cancel; }
            // Writes through, so the new value is stored in the wrapped FarPoint arguments that
            // were passed to the constructor.
            set { this.dragDropBlockEventArgs.Cancel = value; }
        }

        /// <summary>
        /// /复制粘贴的开始列
        /// </summary>
        public int ColumnBegin
        {
            get { return this.dragDropBlockEventArgs.ColumnBegin; }
        }

        /// <summary>
        /// 复制粘贴的结束列
        /// </summary>
        public int ColumnEnd
        {
            get { return this.dragDropBlockEventArgs.ColumnEnd; }
        }

        /// <summary>
        ///  /复制粘贴的开始行
        /// </summary>
        public int RowBegin
        {
            get { return this.dragDropBlockEventArgs.RowBegin; }
        }

        /// <summary>
        ///复制粘贴的结束行
        /// </summary>
        public int RowEnd
        {
            get { return this.dragDropBlockEventArgs.RowEnd; }
        }

        /// <summary>
        ///如果启用了分块(只有内容覆盖)
        /// </summary>
        public bool Overwrite
        {
            get { return this.dragDropBlockEventArgs.Overwrite; }
        }

    }
}
