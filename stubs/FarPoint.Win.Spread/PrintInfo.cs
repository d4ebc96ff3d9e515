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
    public class PrintInfo
    {
        public PrintInfo() { }
        public int ColEnd { get; set; }
        public int ColStart { get; set; }
        public string JobName { get; set; }
        public PaperSize PaperSize { get; set; }
        public MemoryStream PdfStream { get; set; }
        public PdfWriteTo PdfWriteTo { get; set; }
        public bool Preview { get; set; }
        public bool PrintToPdf { get; set; }
        public PrintType PrintType { get; set; }
        public int RepeatColEnd { get; set; }
        public int RepeatRowEnd { get; set; }
        public int RowEnd { get; set; }
        public int RowStart { get; set; }
        public bool ShowColor { get; set; }
        public PrintHeader ShowColumnHeader { get; set; }
        public bool ShowPrintDialog { get; set; }
        public PrintHeader ShowRowHeader { get; set; }
    }
}
