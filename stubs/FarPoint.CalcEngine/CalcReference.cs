// Stand-in for the grid's formula engine: a range passed to a function, read through its sheet.
namespace FarPoint.CalcEngine
{
    public sealed class CalcReference
    {
        private readonly ICalcSource source;

        internal CalcReference(ICalcSource source, int row, int column, int rowCount, int columnCount)
        {
            this.source = source;
            Row = row;
            Column = column;
            RowCount = rowCount;
            ColumnCount = columnCount;
        }

        public int Row { get; }
        public int Column { get; }
        public int RowCount { get; }
        public int ColumnCount { get; }

        /// <summary>
        /// Row and column are the sheet's, not offsets within the range.
        /// </summary>
        public object GetValue(int row, int column)
        {
            return source.GetValue(row, column);
        }

        public bool IsSubtotal(int row, int column)
        {
            return source.IsSubtotal(row, column);
        }
    }
}
