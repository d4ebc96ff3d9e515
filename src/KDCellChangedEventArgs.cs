namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// Represents 参数传递
    /// </summary>
    public class KDCellChangedEventArgs
    {
        /// <summary>
        /// The wrapped library arguments are kept, though only the column and row copied below are
        /// read back out.
        /// </summary>
        private FarPoint.Win.Spread.ChangeEventArgs _changeEventArgs;
        private int _column;
        private int _row;

        /// <summary>
        /// Column and row are copied when the wrapper is built, so they keep the values the event
        /// had at that time.
        /// </summary>
        internal KDCellChangedEventArgs(FarPoint.Win.Spread.ChangeEventArgs e)
        {
            this._changeEventArgs = e;
            this._column = e.Column;
            this._row = e.Row;
        }

        /// <summary>
        /// Gets the column index of the changed cell.
        /// </summary>
        public int Column
        {
            get { return this._column; }
        }

        /// <summary>
        /// Gets the row index of the changed cell.
        /// </summary>
        public int Row
        {
            get { return this._row; }
        }
    }
}
