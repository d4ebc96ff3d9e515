// Stand-in for the grid's negative percent forms.
namespace FarPoint.Win.Spread.CellType
{
    public enum PercentNegativeFormat
    {
        /// <summary>-12%</summary>
        None,
        /// <summary>-12%</summary>
        Format1,
        /// <summary>- 12%</summary>
        Format2,
        /// <summary>(12%)</summary>
        Format3
    }
}
