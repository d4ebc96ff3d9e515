// Stand-in for the grid's cell border interface.
namespace FarPoint.Win
{
    public interface IBorder
    {
    }
}
