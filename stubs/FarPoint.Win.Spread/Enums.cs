// Stand-in for the FarPoint grid's enums: alignments, positions, policies, modes and actions.
namespace FarPoint.Win.Spread
{
    public enum CellHorizontalAlignment
    {
        Right,
        Center,
        General,
        Left
    }

    public enum CellVerticalAlignment
    {
        Center,
        Bottom,
        Top,
        General
    }

    /// <summary>
    /// This stub's CursorType holds only Normal; the library's has more members, such as the
    /// cursors for resizing.
    /// </summary>
    public enum CursorType
    {
        Normal
    }

    public enum FillDirection
    {
        Up,
        Down,
        Left,
        Right
    }

    public enum HorizontalPosition
    {
        Center,
        Right,
        Left,
        Nearest
    }

    public enum VerticalPosition
    {
        Center,
        Bottom,
        Nearest,
        Top
    }

    public enum OperationMode
    {
        Normal,
        ReadOnly
    }

    public enum PdfWriteTo
    {
        StreamDirectly
    }

    public enum PrintHeader
    {
        Inherit,
        Show,
        Hide,
        BestFit
    }

    public enum PrintTitle
    {
        Inherit,
        Show,
        Hide
    }

    public enum PrintNotes
    {
        None,
        AtEnd,
        AsDisplayed
    }

    public enum PrintOrientation
    {
        Auto,
        Portrait,
        Landscape
    }

    public enum PrintPageOrder
    {
        Auto,
        DownThenOver,
        OverThenDown
    }

    public enum Centering
    {
        None,
        Horizontal,
        Vertical,
        Both
    }

    public enum PrintType
    {
        All,
        CellRange,
        CurrentPage,
        PageRange
    }

    public enum ScaleMode
    {
        None
    }

    public enum ScrollBarPolicy
    {
        Never,
        Always,
        AsNeeded
    }

    public enum SelectionStyles
    {
        None,
        Both,
        SelectionColors,
        SelectionRenderer
    }

    public enum SpreadActions
    {
        StartEditing,
        MoveToPreviousRow,
        MoveToNextRow,
        MoveToNextColumn,
        MoveToPreviousColumn,
        ClearCell,
        None
    }

    public enum TabStripPolicy
    {
        Never,
        Always
    }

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
