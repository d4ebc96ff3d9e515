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
using FarPoint.Win.Spread.Model;
using FarPoint.Win.Spread.UndoRedo;
using FarPoint.CalcEngine;
using FarPoint.Excel;

namespace FarPoint.Win.Spread.DrawingSpace
{
    public class PSObject
    {
        public PSObjectCollection ContainedObjects { get; set; }
        public int Height { get; set; }
        public ArrayList StateNotifyList { get; set; }
        public bool Visible { get; set; }
        public int Width { get; set; }
        public void Focus(bool flag) { }
    }
}
