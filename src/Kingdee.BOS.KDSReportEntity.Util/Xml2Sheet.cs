using System.Collections.Generic;
using System.IO;
using System.Xml;
using FarPoint.Win.Spread;

namespace Kingdee.BOS.KDSReportEntity.Util
{
    /// <summary>
    /// Rebuilds the sheets of a saved workbook document (root Spread, sheet settings and styles under
    /// Presentation/Sheets, cells under Data/Sheets, matched by position).
    /// </summary>
    public class Xml2Sheet
    {
        /// <summary>
        /// Each sheet, keyed by its position: a copy of the document keeping only that sheet is
        /// opened into a new SheetView. A sheet that does not open throws.
        /// </summary>
        public Dictionary<int, SheetView> GetSheetViews(XmlDocument xmlDocument)
        {
            Dictionary<int, SheetView> sheets = new Dictionary<int, SheetView>();
            int count = xmlDocument.SelectNodes("Spread/Presentation/Sheets/Sheet").Count;
            for (int i = 0; i < count; i++)
            {
                XmlDocument single = (XmlDocument)xmlDocument.CloneNode(true);
                foreach (string path in new[] { "Spread/Presentation/Sheets/Sheet", "Spread/Data/Sheets/Sheet" })
                {
                    XmlNodeList nodes = single.SelectNodes(path);
                    for (int k = 0; k < nodes.Count; k++)
                    {
                        if (k != i)
                        {
                            nodes[k].ParentNode.RemoveChild(nodes[k]);
                        }
                    }
                }
                SheetView sheet = new SheetView();
                using (MemoryStream stream = new MemoryStream())
                {
                    single.Save(stream);
                    stream.Position = 0;
                    if (!sheet.Open(stream))
                    {
                        throw new XmlException("Sheet " + i + " of the workbook document can't be read.");
                    }
                }
                sheets.Add(i, sheet);
            }
            return sheets;
        }
    }
}
