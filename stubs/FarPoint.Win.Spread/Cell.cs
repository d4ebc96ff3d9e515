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
    public class Cell
    {
        public Color BackColor { get; set; }
        public IBorder Border { get; set; }
        public ICellType CellType { get; set; }
        public Column Column { get; set; }
        public int ColumnSpan { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public string Formula { get; set; }
        public CellHorizontalAlignment HorizontalAlignment { get; set; }
        public bool Locked { get; set; }
        public string Note { get; set; }
        public Size NoteIndicatorSize { get; set; }
        public NoteStyle NoteStyle { get; set; }
        public Cells Parent { get; set; }
        public IFormatProvider ParseFormatInfo { get; set; }
        public Row Row { get; set; }
        public int RowSpan { get; set; }
        public string StyleName { get; set; }
        public object Tag { get; set; }
        public string Text { get; set; }
        public object Value { get; set; }
        public CellVerticalAlignment VerticalAlignment { get; set; }
        public void Invalidate() { }
        public void ResetBackColor() { }
        public void ResetCellType() { }
        public void ResetFont() { }
        public void ResetForeColor() { }
        public void ResetFormula() { }
        public void ResetHorizontalAlignment() { }
        public void ResetLocked() { }
        public void ResetNote() { }
        public void ResetTag() { }
        public void ResetValue() { }
    }
}
