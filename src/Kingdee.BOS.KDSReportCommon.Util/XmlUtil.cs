using System.IO;
using System.Xml;

namespace Kingdee.BOS.KDSReportCommon.Util
{
    /// <summary>
    /// Loads XML with DTD processing off and no resolver, so a document cannot pull in entities
    /// or files.
    /// </summary>
    public static class XmlUtil
    {
        private static readonly XmlReaderSettings Settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };

        public static XmlDocument LoadXmlSafely(string xml)
        {
            return Load(XmlReader.Create(new StringReader(xml), Settings));
        }

        public static XmlDocument LoadXmlSafely(Stream stream)
        {
            return Load(XmlReader.Create(stream, Settings));
        }

        private static XmlDocument Load(XmlReader reader)
        {
            XmlDocument document = new XmlDocument { XmlResolver = null };
            using (reader)
            {
                document.Load(reader);
            }
            return document;
        }
    }
}
