// Stand-in for the grid's text orientations.
namespace FarPoint.Win
{
    public enum TextOrientation
    {
        /// <summary>Left to right.</summary>
        Horizontal,
        /// <summary>Characters stacked top to bottom.</summary>
        Vertical,
        /// <summary>Turned a quarter left, read bottom to top.</summary>
        RotatedUp,
        /// <summary>Turned a quarter right, read top to bottom.</summary>
        RotatedDown
    }
}
