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
using Kingdee.BOS;
using Kingdee.BOS.JSON;
using Kingdee.BOS.KDS.ServiceFacade.KDServiceClient.Rpt;
using Kingdee.BOS.KDSReportCommon;
using Kingdee.BOS.KDSReportCommon.BusinessEntity;
using Kingdee.BOS.KDSReportCommon.Const;
using Kingdee.BOS.KDSReportCommon.Enums;
using Kingdee.BOS.KDSReportCommon.Util;
using Kingdee.BOS.KDSReportEntity;
using Kingdee.BOS.KDSReportEntity.BusinessClass;
using Kingdee.BOS.KDSReportEntity.Entity;
using Kingdee.BOS.KDSReportEntity.Expressions;
using Kingdee.BOS.KDSReportEntity.Model;
using Kingdee.BOS.KDSReportEntity.OuterFunc.CustomFunc;
using Kingdee.BOS.KDSReportEntity.Util;
using Kingdee.BOS.Log;
using Kingdee.BOS.Resource;
using Kingdee.BOS.Util;
using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using FarPoint.Win.Spread.UndoRedo;
using FarPoint.Win.Spread.DrawingSpace;
using FarPoint.CalcEngine;
using FarPoint.Excel;

namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    public class FormulaEditorUndoAction : UndoAction
    {
        public FormulaEditorUndoAction(SheetView sheetView, int row, int column, int n1, int n2, string formula) { }
    }
}
