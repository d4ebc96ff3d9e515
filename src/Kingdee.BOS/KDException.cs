/*
 * An exception that carries a code string beside its message, read back through Code.
 */
using System;

namespace Kingdee.BOS
{
    public class KDException : Exception
    {
        public KDException(string code, string message) : base(message)
        {
            Code = code;
        }

        public string Code { get; }
    }
}
