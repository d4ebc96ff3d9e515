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
    public class BaseCellType : ICellType, IEditor
    {
        public virtual void CancelEditing() { }
        public virtual bool Deserialize(XmlNodeReader r) { throw new NotImplementedException(); }
        public virtual string Format(object obj) { throw new NotImplementedException(); }
        public virtual Control GetEditorControl(Control parent, Appearance appearance, float zoomFactor) { throw new NotImplementedException(); }
        protected virtual void InitializeEditorControl(Control control, Appearance appearance, float zoomFactor) { }
        public virtual bool IsValid(object value) { throw new NotImplementedException(); }
        public virtual void PaintCell(Graphics g, Rectangle r, Appearance appearance, object value, bool isSelected, bool isLocked, float zoomFactor) { }
        public virtual bool Serialize(XmlTextWriter w) { throw new NotImplementedException(); }
        public virtual void StartEditing(EventArgs e, bool selectAll, bool autoClipboard) { }
        public virtual bool StopEditing() { throw new NotImplementedException(); }
    }
}
