// Stand-in for the FarPoint grid's cell range: a block of cells; -1 as row (column) and count means whole columns (rows).
namespace FarPoint.Win.Spread.Model
{
    public class CellRange
    {
        public CellRange(int row, int column, int rowCount, int colCount)
        {
            Row = row;
            Column = column;
            RowCount = rowCount;
            ColumnCount = colCount;
        }

        public int Column { get; set; }
        public int ColumnCount { get; set; }
        public int Row { get; set; }
        public int RowCount { get; set; }

        public bool Contains(CellRange range)
        {
            return Contains(range.Row, range.Column, range.RowCount, range.ColumnCount);
        }

        public bool Contains(int row, int column)
        {
            return Contains(row, column, 1, 1);
        }

        public bool Contains(int row, int column, int rowCount, int columnCount)
        {
            return (Row == -1 || (row >= Row && row + rowCount <= Row + RowCount))
                && (Column == -1 || (column >= Column && column + columnCount <= Column + ColumnCount));
        }

        public bool Equals(int row, int column, int rowCount, int columnCount)
        {
            return Row == row && Column == column && RowCount == rowCount && ColumnCount == columnCount;
        }

        public bool IntersectColumn(int column)
        {
            return Column == -1 || (column >= Column && column < Column + ColumnCount);
        }

        public bool IntersectRow(int row)
        {
            return Row == -1 || (row >= Row && row < Row + RowCount);
        }

        public bool Intersects(int row, int column, int rowCount, int columnCount)
        {
            return (Row == -1 || row == -1 || (row < Row + RowCount && Row < row + rowCount))
                && (Column == -1 || column == -1 || (column < Column + ColumnCount && Column < column + columnCount));
        }

        public bool IsValidRange(SheetView sheet)
        {
            return IsValidRange(sheet, false);
        }

        /// <summary>
        /// Inside the sheet (whole rows or columns allowed); with isSpan, no merged cell is cut by the range's edge.
        /// </summary>
        public bool IsValidRange(SheetView sheet, bool isSpan)
        {
            bool rows = (Row == -1 && RowCount == -1) || (Row >= 0 && RowCount > 0 && Row + RowCount <= sheet.RowCount);
            bool columns = (Column == -1 && ColumnCount == -1) || (Column >= 0 && ColumnCount > 0 && Column + ColumnCount <= sheet.ColumnCount);
            return rows && columns && (!isSpan || sheet.spans.TrueForAll(s => !Intersects(s.Row, s.Column, s.RowCount, s.ColumnCount) || Contains(s)));
        }
    }
}
