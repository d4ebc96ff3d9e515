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
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.UndoRedo;
using FarPoint.Win.Spread.DrawingSpace;
using FarPoint.CalcEngine;
using FarPoint.Excel;

namespace FarPoint.Win.Spread.Model
{
    public class SheetDataModelEventArgs
    {
        public int Column { get; set; }
        public int ColumnCount { get; set; }
        public int Row { get; set; }
        public int RowCount { get; set; }
        public SheetDataModelEventType Type { get; set; }
    }
}
