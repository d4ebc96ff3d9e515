// Stand-in for the grid's empty cell type; the library treats it as general.
using System;

namespace FarPoint.Win.Spread.CellType
{
    [Serializable]
    public class EmptyCellType : GeneralCellType
    {
    }
}
