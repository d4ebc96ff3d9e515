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
    public class CurrencyCellType : EditBaseCellType
    {
        public CurrencyCellType() { }
        public string CurrencySymbol { get; set; }
        public int DecimalPlaces { get; set; }
        public string DecimalSeparator { get; set; }
        public bool FixedPoint { get; set; }
        public decimal MaximumValue { get; set; }
        public decimal MinimumValue { get; set; }
        public CurrencyNegativeFormat NegativeFormat { get; set; }
        public bool NegativeRed { get; set; }
        public char OverflowCharacter { get; set; }
        public CurrencyPositiveFormat PositiveFormat { get; set; }
        public string Separator { get; set; }
        public bool ShowCurrencySymbol { get; set; }
        public bool ShowSeparator { get; set; }
        public bool SpinWrap { get; set; }
    }
}
