/*
 * Deep-copies objects through a binary serialization round trip and tests values for emptiness.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Kingdee.BOS.KDSReportCommon.Util
{
    public static class ObjectUtils
    {
        /// <summary>
        /// A deep copy of a serializable object graph; null gives null.
        /// </summary>
        public static object CreateCopy(object dctItemFormula)
        {
            if (dctItemFormula == null)
            {
                return null;
            }
            // Every type in the graph must be marked serializable, or Serialize throws.
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, dctItemFormula);
                // The stream is rewound so Deserialize reads from the start.
                stream.Position = 0;
                return formatter.Deserialize(stream);
            }
        }

        public static bool IsNullOrEmpty(object value)
        {
            // Whitespace is not empty: " " has length 1, so it returns false.
            return value == null || value is DBNull || value.ToString().Length == 0;
        }
    }
}
