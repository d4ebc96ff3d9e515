// Stand-in for the FarPoint grid's style model: the style each cell sets itself.
using System.Collections.Generic;
using System.Linq;

namespace FarPoint.Win.Spread.Model
{
    public interface ISheetStyleModel
    {
    }

    public class DefaultSheetStyleModel : ISheetStyleModel
    {
        internal Dictionary<(int, int), StyleInfo> cells = new Dictionary<(int, int), StyleInfo>();

        /// <summary>
        /// Drops the cells' own styles, so they fall back to their row, column and the sheet's default.
        /// </summary>
        public void Clear(int row, int column, int rowCount, int columnCount)
        {
            CellRange range = new CellRange(row, column, rowCount, columnCount);
            foreach (var key in cells.Keys.Where(k => range.Contains(k.Item1, k.Item2)).ToList())
            {
                cells.Remove(key);
            }
        }
    }
}
