using System;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// Represents 参数传递
    /// </summary>
    public class ReportCtlEventArgs : System.EventArgs
    {
        /// <summary>
        /// 表格控件
        /// </summary>
        public KDSWorkBook WorkBook { get; set; }

        /// <summary>
        /// 是否取消动作
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// 表格名称
        /// </summary>
        public string SheetName { get; set; }

        /// <summary>
        /// 表格索引
        /// </summary>
        public int SheetIndex { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReportCtlEventArgs(KDSWorkBook workbook, string sSheetName, int iIndex)
        {
            // All three values are stored as given, with no checks. A null workbook or an index
            // out of range is passed on unchanged.
            this.WorkBook = workbook;
            this.SheetName = sSheetName;
            this.SheetIndex = iIndex;
        }
    }
}
