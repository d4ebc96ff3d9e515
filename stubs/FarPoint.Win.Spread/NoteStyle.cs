// Stand-in for the FarPoint grid's note styles: how a cell's note shows.
namespace FarPoint.Win.Spread
{
    public enum NoteStyle
    {
        Hidden,
        PopupNote,
        StickyNote,
        PopupStickyNote,
        NoteIndicator = PopupNote
    }
}
