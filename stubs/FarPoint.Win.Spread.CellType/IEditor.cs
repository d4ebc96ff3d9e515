// Stand-in for the grid's cell editor interface.
namespace FarPoint.Win.Spread.CellType
{
    public interface IEditor
    {
        bool IsValid(object value);
    }
}
