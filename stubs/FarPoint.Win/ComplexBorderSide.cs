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
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using FarPoint.Win.Spread.UndoRedo;
using FarPoint.Win.Spread.DrawingSpace;
using FarPoint.CalcEngine;
using FarPoint.Excel;

namespace FarPoint.Win
{
    public class ComplexBorderSide
    {
        public ComplexBorderSide(Color color) { }
        public ComplexBorderSide(ComplexBorderSideStyle complexBorderSideStyle) { }
        public ComplexBorderSide(ComplexBorderSideStyle complexBorderSideStyle, Color color) { }
        public ComplexBorderSide(Color color, int width, DashStyle dashStyle) { }
        public ComplexBorderSide(bool draw, Color color, int width, DashStyle dashStyle, float[] dashPattern, float[] compoundArray) { }
        public Color Color { get; set; }
        public DashStyle DashStyle { get; set; }
        public bool Draw { get; set; }
        public ComplexBorderSideStyle Style { get; set; }
        public int Width { get; set; }
    }
}
