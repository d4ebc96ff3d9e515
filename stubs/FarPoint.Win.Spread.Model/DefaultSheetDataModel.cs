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
using FarPoint.Win.Spread.UndoRedo;
using FarPoint.Win.Spread.DrawingSpace;
using FarPoint.CalcEngine;
using FarPoint.Excel;

namespace FarPoint.Win.Spread.Model
{
    public class DefaultSheetDataModel : ISheetDataModel
    {
        public DefaultSheetDataModel() { }
        public DefaultSheetDataModel(int rowCount, int columnCount) { }
        public bool AutoCalculation { get; set; }
        public void ClearData(int row, int column, int rowCount, int columnCount) { }
        public void ClearFormulas(int row, int column, int rowCount, int columnCount) { }
        public bool Deserialize(XmlNodeReader reader) { throw new NotImplementedException(); }
        public object EvaluateExpression(int row, int column, FarPoint.CalcEngine.Expression expression) { throw new NotImplementedException(); }
        public FarPoint.CalcEngine.Expression GetExpression(int row, int column) { throw new NotImplementedException(); }
        public string GetFormula(int row, int column) { throw new NotImplementedException(); }
        public object GetTag(int row, int column) { throw new NotImplementedException(); }
        public void Serialize(XmlTextWriter writer, bool flag) { }
        public void SetFormula(int row, int column, string formula) { }
        public void SetTag(int row, int column, object tag) { }
        public void SetValue(int row, int column, object value) { }
        public event SheetDataModelEventHandler Changed;
        public bool IsEmpty() { throw new NotImplementedException(); }
    }
}
