/*
 * Exception type for expression parsing failures, with the standard parameterless and message
 * constructors.
 */
using System;



namespace Kingdee.BOS.WinForm.KDS20Lib

{

    /// <summary>

    /// 分析表达式时引发的异常事件

    /// </summary>

    public class KDParseException : Exception

    {

        public KDParseException() : base()

        {

        }

        public KDParseException(string message)

            : base(message)

        {



        }



    }

}
