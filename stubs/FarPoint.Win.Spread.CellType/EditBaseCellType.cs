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
using FarPoint.Win.Spread.Model;
using FarPoint.Win.Spread.UndoRedo;
using FarPoint.Win.Spread.DrawingSpace;
using FarPoint.CalcEngine;
using FarPoint.Excel;

namespace FarPoint.Win.Spread.CellType
{
    public class EditBaseCellType : BaseCellType
    {
        public EditBaseCellType() { }
        public string NullDisplay { get; set; }
        public bool ReadOnly { get; set; }
        public TextOrientation TextOrientation { get; set; }
        public double TextRotationAngle { get; set; }
        public bool WordWrap { get; set; }
        public virtual object Clone() { throw new NotImplementedException(); }
        public virtual object Parse(string value) { throw new NotImplementedException(); }
    }
}
