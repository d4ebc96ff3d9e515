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
    public class CellClickEventArgs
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
}
