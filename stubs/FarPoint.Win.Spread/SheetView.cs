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
    public class SheetView : IDisposable, ISupportInitialize
    {
        public SheetView() { }
        public SheetView(string sheetName) { }
        public Cell ActiveCell { get; set; }
        public Column ActiveColumn { get; set; }
        public Row ActiveRow { get; set; }
        public bool AllowNoteEdit { get; set; }
        public bool AutoCalculation { get; set; }
        public bool AutoUpdateNotes { get; set; }
        public Cells Cells { get; set; }
        public int ColumnCount { get; set; }
        public bool ColumnHeaderVisible { get; set; }
        public Columns Columns { get; set; }
        public StyleInfo DefaultStyle { get; set; }
        public bool DisplayZero { get; set; }
        public FpSpread FpSpread { get; set; }
        public int FrozenColumnCount { get; set; }
        public int FrozenRowCount { get; set; }
        public GridLine HorizontalGridLine { get; set; }
        public SheetModels Models { get; set; }
        public NamedStyleCollection NamedStyles { get; set; }
        public int NonEmptyColumnCount { get; set; }
        public int NonEmptyRowCount { get; set; }
        public PSObject NotesContainer { get; set; }
        public OperationMode OperationMode { get; set; }
        public PrintInfo PrintInfo { get; set; }
        public bool Protect { get; set; }
        public int RowCount { get; set; }
        public RowHeader RowHeader { get; set; }
        public bool RowHeaderVisible { get; set; }
        public Rows Rows { get; set; }
        public Color SelectionBackColor { get; set; }
        public int SelectionCount { get; set; }
        public Color SelectionForeColor { get; set; }
        public SelectionPolicy SelectionPolicy { get; set; }
        public SelectionStyles SelectionStyle { get; set; }
        public SelectionUnit SelectionUnit { get; set; }
        public string SheetName { get; set; }
        public int StartingColumnNumber { get; set; }
        public int StartingRowNumber { get; set; }
        public object Tag { get; set; }
        public GridLine VerticalGridLine { get; set; }
        public bool Visible { get; set; }
        public void AddColumns(int column, int count) { }
        public void AddCustomFunction(FunctionInfo functionInfo) { }
        public void AddRows(int row, int count) { }
        public void AddSelection(int row, int column, int rowCount, int columnCount) { }
        public void AddSpanCell(int row, int column, int rowCount, int columnCount) { }
        public void ClearCustomFunctions() { }
        public void ClearRange(int row, int column, int rowCount, int columnCount, bool dataOnly) { }
        public void ClearSelection() { }
        public void ClipboardCopy(ClipboardCopyOptions options) { }
        public void ClipboardPaste(ClipboardPasteOptions options, IDataObject data, CellRange range) { }
        public void CopyRange(int fromRow, int fromColumn, int toRow, int toColumn, int rowCount, int columnCount, bool dataOnly) { }
        public object[,] GetArray(int row, int column, int rowCount, int columnCount) { throw new NotImplementedException(); }
        public bool GetColumnVisible(int column) { throw new NotImplementedException(); }
        public float GetColumnWidth(int column) { throw new NotImplementedException(); }
        public string GetFormula(int row, int column) { throw new NotImplementedException(); }
        public int GetLastNonEmptyColumn(NonEmptyItemFlag flags) { throw new NotImplementedException(); }
        public int GetLastNonEmptyRow(NonEmptyItemFlag flags) { throw new NotImplementedException(); }
        public string GetNote(int row, int column) { throw new NotImplementedException(); }
        public float GetRowHeight(int row) { throw new NotImplementedException(); }
        public bool GetRowVisible(int row) { throw new NotImplementedException(); }
        public CellRange GetSelection(int index) { throw new NotImplementedException(); }
        public StyleInfo GetStyleInfo(int row, int column) { throw new NotImplementedException(); }
        public object GetTag(int row, int column) { throw new NotImplementedException(); }
        public string GetText(int row, int column) { throw new NotImplementedException(); }
        public object GetValue(int row, int column) { throw new NotImplementedException(); }
        public void LoadFormulas(bool recalculate) { }
        public void MoveRange(int fromRow, int fromColumn, int toRow, int toColumn, int rowCount, int columnCount, bool dataOnly) { }
        public bool Open(Stream stream) { throw new NotImplementedException(); }
        public void Recalculate() { }
        public void RecalculateAll() { }
        public void RemoveColumns(int column, int count) { }
        public void RemoveRows(int row, int count) { }
        public void RemoveSelection(int row, int column, int rowCount, int columnCount) { }
        public void Reset() { }
        public bool Save(string strFileName, bool dataOnly) { throw new NotImplementedException(); }
        public void SetActiveCell(int row, int column) { }
        public void SetActiveCell(int row, int column, bool clearSelection) { }
        public void SetColumnVisible(int column, bool visible) { }
        public void SetFormula(int row, int column, string formula) { }
        public void SetNote(int row, int column, string note) { }
        public void SetRowVisible(int row, bool visible) { }
        public void SetStyleInfo(int row, int column, StyleInfo style) { }
        public void SetTag(int row, int column, object tag) { }
        public void SetText(int row, int column, string text) { }
        public void SetValue(int row, int column, object value) { }
        public void SetValue(int row, int column, object value, bool flag) { }
        public bool SortColumns(int keyRow, bool ascending) { throw new NotImplementedException(); }
        public bool SortRange(int row, int column, int rowCount, int columnCount, bool byRows, SortInfo[] sortInfo) { throw new NotImplementedException(); }
        public bool SortRows(int keyColumn, bool ascending, bool showIndicator) { throw new NotImplementedException(); }
        public event SheetViewPropertyChangeEventHandler PropertyChanged;
        public void Dispose() { }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
