// Stand-in for the grid's formula engine: what a sheet offers the evaluator.
namespace FarPoint.CalcEngine
{
    public interface ICalcSource
    {
        /// <summary>
        /// A cell's stored value (a formula cell: its last result).
        /// </summary>
        object GetValue(int row, int column);

        /// <summary>
        /// Another sheet of the same workbook, by name, case ignored; null if none.
        /// </summary>
        ICalcSource GetSheet(string sheetName);

        /// <summary>
        /// A custom function added to the sheet, case ignored; null if none.
        /// </summary>
        FunctionInfo FindFunction(string name);

        bool IsSubtotal(int row, int column);
    }
}
