// Stand-in for the grid's border line styles (their widths and dashes are listed in ComplexBorderSide).
namespace FarPoint.Win
{
    public enum ComplexBorderSideStyle
    {
        None,
        Thin,
        Hairline,
        Dotted,
        Dashed,
        Medium,
        MediumDashDash,
        MediumDashDot,
        MediumDashDotDot,
        SlantDashDot,
        Thick,
        Double
    }
}
