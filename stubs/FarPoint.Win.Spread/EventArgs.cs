// Stand-in for the FarPoint grid's event arguments: what a click, edit, drag, selection or tab event tells.
using System.Windows.Forms;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
    /// <summary>
    /// In the library these arguments come from constructors that take the view, and only Cancel
    /// can be set; here every property has a setter and no view is carried.
    /// </summary>
    public class CellClickEventArgs : System.EventArgs
    {
        public MouseButtons Button { get; set; }
        public bool Cancel { get; set; }
        public int Column { get; set; }
        public bool ColumnFooter { get; set; }
        public bool ColumnHeader { get; set; }
        public int Row { get; set; }
        public bool RowHeader { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
    }

    public class ChangeEventArgs : System.EventArgs
    {
        public int Column { get; set; }
        public int Row { get; set; }
    }

    public class DragDropBlockEventArgs : System.EventArgs
    {
        public bool Cancel { get; set; }
        public int ColumnBegin { get; set; }
        public int ColumnEnd { get; set; }
        public bool Overwrite { get; set; }
        public int RowBegin { get; set; }
        public int RowEnd { get; set; }
    }

    public class DragFillBlockCompletedEventArgs : System.EventArgs
    {
        public int ColumnBegin { get; set; }
        public int ColumnEnd { get; set; }
        public bool DataOnly { get; set; }
        public FillDirection Direction { get; set; }
        public int NumberToCopy { get; set; }
        public int RowBegin { get; set; }
        public int RowEnd { get; set; }
    }

    public class DragFillBlockEventArgs : System.EventArgs
    {
        public bool Cancel { get; set; }
        public int ColumnBegin { get; set; }
        public int ColumnEnd { get; set; }
        public bool DataOnly { get; set; }
        public FillDirection Direction { get; set; }
        public int NumberToCopy { get; set; }
        public int RowBegin { get; set; }
        public int RowEnd { get; set; }
    }

    public class DragMoveCompletedEventArgs : System.EventArgs
    {
        public int Count { get; set; }
        public int FromIndex { get; set; }
        public int ToIndex { get; set; }
    }

    public class EditModeStartingEventArgs : System.EventArgs
    {
        public bool Cancel { get; set; }
        public bool EditFormula { get; set; }
    }

    public class EnterCellEventArgs : System.EventArgs
    {
        public int Column { get; set; }
        public int Row { get; set; }
    }

    public class LeaveCellEventArgs : System.EventArgs
    {
        public bool Cancel { get; set; }
        public int Column { get; set; }
        public int NewColumn { get; set; }
        public int NewRow { get; set; }
        public int Row { get; set; }
    }

    public class SelectionChangedEventArgs : System.EventArgs
    {
        public CellRange Range { get; set; }
    }

    public class SelectionChangingEventArgs : System.EventArgs
    {
        public bool Cancel { get; set; }
        public int CurrentColumn { get; set; }
        public int CurrentRow { get; set; }
        public CellRange Range { get; set; }
    }

    public class SheetTabClickEventArgs : System.EventArgs
    {
        public int SheetTabIndex { get; set; }
    }

    public class SheetTabDoubleClickEventArgs : System.EventArgs
    {
        public int SheetTabIndex { get; set; }
    }

    public class SheetViewEventArgs : System.EventArgs
    {
        public int Column { get; set; }
        public int ColumnCount { get; set; }
        public int Row { get; set; }
        public int RowCount { get; set; }
    }
}
