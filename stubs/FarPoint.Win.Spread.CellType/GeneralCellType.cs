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
    public class GeneralCellType : EditBaseCellType
    {
        public GeneralCellType() { }
        public GeneralCellType(SerializationInfo info, StreamingContext context) { }
        public DateTimeFormatInfo DateTimeFormat { get; set; }
        public string FormatString { get; set; }
        public bool IsDateFormat { get; set; }
        public bool IsFormulaValue { get; set; }
        public bool NegativeRed { get; set; }
        public NumberFormatInfo NumberFormat { get; set; }
    }
}
