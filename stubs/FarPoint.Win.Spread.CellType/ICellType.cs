// Stand-in for the grid's cell type interface; the work is in BaseCellType.
namespace FarPoint.Win.Spread.CellType
{
    public interface ICellType
    {
    }
}
