using System.IO;
using System.IO.Compression;

namespace Kingdee.BOS.KDSReportCommon.Util
{
    /// <summary>
    /// Unpacks GZip-compressed bytes (styles and sheet XML arrive zipped).
    /// </summary>
    public class KDZipLib
    {
        public byte[] UnZip(byte[] styledata)
        {
            using (GZipStream zip = new GZipStream(new MemoryStream(styledata), CompressionMode.Decompress))
            using (MemoryStream result = new MemoryStream())
            {
                zip.CopyTo(result);
                return result.ToArray();
            }
        }
    }
}
