// Stand-in for the grid's marker of cell types that say whether their editor control may be shared.
namespace FarPoint.Win.Spread.CellType
{
    public interface IReuseEditorControl2
    {
    }
}
