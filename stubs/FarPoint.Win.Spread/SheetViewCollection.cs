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
    public class SheetViewCollection
    {
        public SheetView this[int index] { get { throw new NotImplementedException(); } }
        public SheetView this[string name] { get { throw new NotImplementedException(); } }
        public int Count { get; set; }
        public int Add(SheetView sheet) { throw new NotImplementedException(); }
        public void AddRange(SheetView[] sheets) { }
        public void Clear() { }
        public SheetView Find(string name) { throw new NotImplementedException(); }
        public IEnumerator GetEnumerator() { throw new NotImplementedException(); }
        public int IndexOf(SheetView sheetView) { throw new NotImplementedException(); }
        public void Move(int fromIndex, int toIndex) { }
        public void Remove(SheetView sheet) { }
        public event CollectionChangeEventHandler Changed;
        public event CollectionChangeEventHandler Changing;
    }
}
