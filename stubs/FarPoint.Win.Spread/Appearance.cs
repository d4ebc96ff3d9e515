// Stand-in for the FarPoint grid's appearance: how a cell type shows a cell.
namespace FarPoint.Win.Spread
{
    public class Appearance
    {
        public CellHorizontalAlignment HorizontalAlignment { get; set; }
    }
}
