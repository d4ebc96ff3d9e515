/*
 * Exposes a FarPoint cell click as the mouse button, the clicked row and column, the header and
 * footer flags, the X and Y values and a writable Cancel flag. Every property reads the wrapped
 * arguments when called, and setting Cancel writes into them, so a handler's change reaches the
 * instance passed to the constructor.
 */
using System.Windows.Forms;


namespace Kingdee.BOS.WinForm.KDS20Lib
{
    public class KDCellClickEventArgs
    {
        /// <summary>
        /// Has no access modifier, so the field is private; it is assigned once, and a null passed
        /// in only fails on the first property read.
        /// </summary>
        FarPoint.Win.Spread.CellClickEventArgs cellClickEventArgs;
        public KDCellClickEventArgs(FarPoint.Win.Spread.CellClickEventArgs e)
        {
            cellClickEventArgs = e;
        }

        /// <summary>
        /// 点击的鼠标按钮，左键、右键、之类
        /// </summary>
        public MouseButtons Button
        {
            get
            {
                return cellClickEventArgs.Button;
            }
        }

        /// <summary>
        /// 取消标记
        /// </summary>
        public bool Cancel
        {
            get
            {
                return cellClickEventArgs.Cancel;
            }
            set
            {
                // The only setter here; it changes the wrapped FarPoint arguments, not a copy.
                cellClickEventArgs.Cancel = value;
            }
        }

        /// <summary>
        ///列
        /// </summary>
        public int Column
        {
            get
            {
                return cellClickEventArgs.Column;
            }
        }

        /// <summary>
        /// 是否标记是页脚?
        /// </summary>
        public bool ColumnFooter
        {
            get
            {
                return cellClickEventArgs.ColumnFooter;
            }
        }

        /// <summary>
        ///是否是列头
        /// </summary>
        public bool ColumnHeader
        {
            get
            {
                return cellClickEventArgs.ColumnHeader;
            }
        }

        /// <summary>
        ///行
        /// </summary>
        public int Row
        {
            get
            {
                return cellClickEventArgs.Row;
            }
        }

        /// <summary>
        /// 是否是行头
        /// </summary>
        public bool RowHeader
        {
            get
            {
                return cellClickEventArgs.RowHeader;
            }
        }

        /// <summary>
        /// 单元格的X坐标
        /// </summary>
        public int X
        {
            get
            {
                return cellClickEventArgs.X;
            }
        }

        /// <summary>
        /// 单元格的Y坐标
        /// </summary>
        public int Y
        {
            get
            {
                return cellClickEventArgs.Y;
            }
        }

    }
}
