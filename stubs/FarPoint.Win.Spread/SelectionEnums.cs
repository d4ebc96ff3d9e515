// Stand-in for the FarPoint grid's selection and drag-fill enums (no registry serves the grid).
namespace FarPoint.Win.Spread
{
    public enum SelectionPolicy
    {
        Single,
        Range,
        MultiRange
    }

    public enum SelectionUnit
    {
        Cell,
        Row,
        Column
    }

    public enum DragFillMode
    {
        Copy,
        Series
    }
}
