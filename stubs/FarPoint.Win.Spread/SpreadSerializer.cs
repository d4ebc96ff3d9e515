// Stand-in for the FarPoint grid's workbook XML: saves and opens a whole grid in the format of SpreadXml.
using System.IO;

namespace FarPoint.Win.Spread
{
    public static class SpreadSerializer
    {
        public static void OpenXml(FpSpread spread, Stream stream) => SpreadXml.Open(spread, stream);
        public static void SaveXml(FpSpread spread, Stream stream, bool dataOnly) => SpreadXml.Save(spread, stream, dataOnly);
    }
}
