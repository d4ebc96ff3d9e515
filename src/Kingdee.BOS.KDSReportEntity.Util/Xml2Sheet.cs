using System;
using System.Collections.Generic;
using System.Xml;
using FarPoint.Win.Spread;

namespace Kingdee.BOS.KDSReportEntity.Util
{
    public class Xml2Sheet
    {
        public Dictionary<int, SheetView> GetSheetViews(XmlDocument xmlDocument) { throw new NotImplementedException(); }
    }
}
