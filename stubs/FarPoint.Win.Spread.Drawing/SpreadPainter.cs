// Stand-in for the FarPoint grid's drawing namespace: paints the active sheet of an FpSpread.
namespace FarPoint.Win.Spread.Drawing
{
    public static class SpreadPainter
    {
    }
}
