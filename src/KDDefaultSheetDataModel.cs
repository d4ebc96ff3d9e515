/*
 * Wraps a sheet's data model in a thin layer: the constructor casts the given interface to the
 * concrete DefaultSheetDataModel, and the counts and the formula and value accessors each pass
 * straight through to it.
 */
using FarPoint.Win.Spread.Model;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// Wraps a sheet's data model; reads and writes go straight to the wrapped model.
    /// </summary>
    public class KDDefaultSheetDataModel
    {
        public KDDefaultSheetDataModel(ISheetDataModel data)
        {
            // The cast throws InvalidCastException for any other ISheetDataModel implementation; a
            // null argument passes the cast, and the later calls then throw
            // NullReferenceException.
            DataModel = (DefaultSheetDataModel)data;
        }

        public DefaultSheetDataModel DataModel { get; }

        public int RowCount
        {
            get { return DataModel.RowCount; }
        }

        public int ColumnCount
        {
            get { return DataModel.ColumnCount; }
        }

        public string GetFormula(int row, int column)
        {
            return DataModel.GetFormula(row, column);
        }

        public object GetValue(int row, int column)
        {
            return DataModel.GetValue(row, column);
        }

        public void SetValue(int row, int column, object value)
        {
            DataModel.SetValue(row, column, value);
        }
    }
}
