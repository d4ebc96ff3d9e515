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
using Kingdee.BOS.Util;

namespace Kingdee.BOS.Resource
{
    public static class ResManager
    {
        public static string LoadKDString(string text, string resourceId, SubSystemType subSystem) { return text; }
        public static string LoadKDString(string text, string resourceId, SubSystemType subSystem, object[] args) { return text; }
    }
}
