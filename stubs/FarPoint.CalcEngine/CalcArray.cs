// Stand-in for the grid's formula engine: an array constant such as {1,2;3,4}.
namespace FarPoint.CalcEngine
{
    public sealed class CalcArray
    {
        private readonly object[,] values;

        internal CalcArray(object[,] values)
        {
            this.values = values;
        }

        public int RowCount => values.GetLength(0);
        public int ColumnCount => values.GetLength(1);

        public object GetValue(int row, int column)
        {
            return values[row, column];
        }
    }
}
