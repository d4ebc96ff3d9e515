/*
 * Sends the message, then the exception on a new line, to trace listeners under the category.
 */
using System;
using System.Diagnostics;

namespace Kingdee.BOS.Log
{
    public static class Logger
    {
        public static void Error(string category, string message, Exception ex)
        {
            Trace.WriteLine(string.Format("{0}{1}{2}", message, Environment.NewLine, ex), category);
        }
    }
}
