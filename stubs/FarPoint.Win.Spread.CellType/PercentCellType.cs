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
    public class PercentCellType : EditBaseCellType
    {
        public PercentCellType() { }
        public PercentCellType(PercentCellType source) { }
        public PercentCellType(SerializationInfo info, StreamingContext context) { }
        public int DecimalPlaces { get; set; }
        public string DecimalSeparator { get; set; }
        public bool FixedPoint { get; set; }
        public double MaximumValue { get; set; }
        public double MinimumValue { get; set; }
        public PercentNegativeFormat NegativeFormat { get; set; }
        public bool NegativeRed { get; set; }
        public string Separator { get; set; }
        public bool ShowSeparator { get; set; }
        public bool SpinWrap { get; set; }
    }
}
