/*
 * Exposes the position and count from a FarPoint sheet-view event as Row, RowCount, Column and
 * ColumnCount, each read from the wrapped arguments when called.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// Represents 参数传递
    /// </summary>
    public class KDSSheetViewEventArgs
    {
        /// <summary>
        /// Held by reference with no null check, so a null argument fails on the first property
        /// read.
        /// </summary>
        private FarPoint.Win.Spread.SheetViewEventArgs sheetViewEventArgs;

        public KDSSheetViewEventArgs(FarPoint.Win.Spread.SheetViewEventArgs e)
        {
            sheetViewEventArgs = e;
        }

        /// <summary>
        /// 插入列的位置
        /// </summary>
        public int Column
        {
            get { return this.sheetViewEventArgs.Column; }
        }

        /// <summary>
        /// 添加的列数
        /// </summary>
        public int ColumnCount
        {
            get { return this.sheetViewEventArgs.ColumnCount; }
        }

        /// <summary>
        /// 插入行的位置
        /// </summary>
        public int Row
        {
            get { return this.sheetViewEventArgs.Row; }
        }

        /// <summary>
        /// 插入的行数
        /// </summary>
        public int RowCount
        {
            get { return this.sheetViewEventArgs.RowCount; }
        }

    }
}
