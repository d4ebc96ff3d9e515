// Stand-in for the FarPoint grid's visual styles switch.
namespace FarPoint.Win
{
    public enum VisualStyles
    {
        Off
    }
}
