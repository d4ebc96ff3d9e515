using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml;
using FarPoint.Win;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using FarPoint.Win.Spread.UndoRedo;
using FarPoint.Win.Spread.DrawingSpace;
using FarPoint.CalcEngine;
using FarPoint.Excel;

namespace FarPoint.Win.Spread
{
    public class FpSpread : System.Windows.Forms.Control, ISupportInitialize
    {
        public FpSpread() { }
        public SheetView ActiveSheet { get; set; }
        public int ActiveSheetIndex { get; set; }
        public PSObject ActiveWindowlessObject { get; set; }
        public bool AllowColumnMove { get; set; }
        public bool AllowColumnMoveMultiple { get; set; }
        public bool AllowDragDrop { get; set; }
        public bool AllowDragFill { get; set; }
        public bool AllowEditOverflow { get; set; }
        public bool AllowRowMove { get; set; }
        public bool AllowRowMoveMultiple { get; set; }
        public bool AllowSheetMove { get; set; }
        public bool AllowUserFormulas { get; set; }
        public bool AllowUserZoom { get; set; }
        public int BorderCollapse { get; set; }
        public bool DragFillDataOnly { get; set; }
        public Control EditingControl { get; set; }
        public bool EditMode { get; set; }
        public bool EditModeReplace { get; set; }
        public Control HorizontalScrollBar { get; set; }
        public int HorizontalScrollBarHeight { get; set; }
        public ScrollBarPolicy HorizontalScrollBarPolicy { get; set; }
        public object InterfaceRenderer { get; set; }
        public NamedStyleCollection NamedStyles { get; set; }
        public DragFillMode RangeDragFillMode { get; set; }
        public SheetViewCollection Sheets { get; set; }
        public SpreadSkin Skin { get; set; }
        public ScaleMode SpreadScaleMode { get; set; }
        public TabStrip TabStrip { get; set; }
        public bool TabStripInsertTab { get; set; }
        public TabStripPolicy TabStripPolicy { get; set; }
        public double TabStripRatio { get; set; }
        public UndoManager UndoManager { get; set; }
        public Control VerticalScrollBar { get; set; }
        public ScrollBarPolicy VerticalScrollBarPolicy { get; set; }
        public int VerticalScrollBarWidth { get; set; }
        public VisualStyles VisualStyles { get; set; }
        public int GetActiveColumnViewportIndex() { throw new NotImplementedException(); }
        public int GetActiveRowViewportIndex() { throw new NotImplementedException(); }
        public Rectangle GetColumnHeaderRectangle(int columnViewportIndex) { throw new NotImplementedException(); }
        public int GetColumnViewportCount() { throw new NotImplementedException(); }
        public Cursor GetCursor(CursorType type) { throw new NotImplementedException(); }
        public InputMap GetInputMap(InputMapMode mode) { throw new NotImplementedException(); }
        public Rectangle GetRowHeaderRectangle(int rowViewportIndex) { throw new NotImplementedException(); }
        public int GetRowViewportCount() { throw new NotImplementedException(); }
        public Rectangle GetSheetTabRectangle(int sheetIndex) { throw new NotImplementedException(); }
        public Rectangle GetTabStripRectangle() { throw new NotImplementedException(); }
        public int GetViewportBottomRow(int sheetIndex, int rowViewportIndex) { throw new NotImplementedException(); }
        public int GetViewportRightColumn(int sheetIndex, int columnViewportIndex) { throw new NotImplementedException(); }
        public void LoadFormulas(bool recalculate) { }
        public void Open(Stream stream) { }
        public void Open(string fileName) { }
        public void OpenExcel(Stream stream, ExcelOpenFlags flags) { }
        public void OpenExcel(string fileName, ExcelOpenFlags excelOpenFlags) { }
        public void PrintSheet(SheetView sheet) { }
        public void RemoveViewport(int rowViewportIndex, int columnViewportIndex) { }
        public bool Save(string fileName, bool dataOnly) { throw new NotImplementedException(); }
        public bool SaveExcel(Stream stream, ExcelSaveFlags flags) { throw new NotImplementedException(); }
        public void SetCursor(CursorType type, Cursor cursor) { }
        public void ShowActiveCell(VerticalPosition vPosition, HorizontalPosition hPosition) { }
        public void ShowCell(int rowViewportIndex, int columnViewportIndex, int row, int column, VerticalPosition vPosition, HorizontalPosition hPosition) { }
        public void StartCellEditing(EventArgs e, bool flag) { }
        public bool StopCellEditing() { throw new NotImplementedException(); }
        public void BeginInit() { }
        public void EndInit() { }
        public event EventHandler ActiveSheetChanged;
        public event EventHandler<CellClickEventArgs> CellClick;
        public event EventHandler<CellClickEventArgs> CellDoubleClick;
        public event EventHandler<ChangeEventArgs> Change;
        public event EventHandler ClipboardChanging;
        public event EventHandler<DragMoveCompletedEventArgs> ColumnDragMoveCompleted;
        public event EventHandler<DragDropBlockEventArgs> DragDropBlock;
        public event EventHandler<DragFillBlockEventArgs> DragFillBlock;
        public event EventHandler<DragFillBlockCompletedEventArgs> DragFillBlockCompleted;
        public event EventHandler EditModeOff;
        public event EventHandler EditModeOn;
        public event EventHandler<EditModeStartingEventArgs> EditModeStarting;
        public event EventHandler<EnterCellEventArgs> EnterCell;
        public event EventHandler<LeaveCellEventArgs> LeaveCell;
        public event EventHandler<DragMoveCompletedEventArgs> RowDragMoveCompleted;
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
        public event EventHandler<SelectionChangingEventArgs> SelectionChanging;
        public event EventHandler<SheetTabClickEventArgs> SheetTabClick;
        public event EventHandler<SheetTabDoubleClickEventArgs> SheetTabDoubleClick;
    }
}
