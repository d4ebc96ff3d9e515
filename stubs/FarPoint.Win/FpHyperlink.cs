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
    public class FpHyperlink : System.Windows.Forms.Control
    {
        public FpHyperlink() { }
        public object HorizontalAlignment { get; set; }
        public string Link { get; set; }
        public object LinkAreas { get; set; }
        public Color LinkColor { get; set; }
        public Image Picture { get; set; }
        public object VerticalAlignment { get; set; }
        public bool Visited { get; set; }
        public Color VisitedLinkColor { get; set; }
        public static int IsPointInLink(Graphics g, int x, int y, Rectangle clientRectangle, string link, Font font, object horizontalAlignment, object verticalAlignment, object linkAreas, Image picture) { throw new NotImplementedException(); }
        protected virtual void OnPaint(PaintEventArgs e, object val) { }
    }
}
