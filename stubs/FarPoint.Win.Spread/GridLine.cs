// Stand-in for the FarPoint grid's grid lines: whether and how the lines between cells are drawn.
namespace FarPoint.Win.Spread
{
    public enum GridLineType
    {
        Flat,
        None
    }

    public class GridLine
    {
        public GridLine(GridLineType type)
        {
            Type = type;
        }

        public GridLineType Type { get; }
    }
}
