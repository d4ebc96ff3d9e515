using FarPoint.Win.Spread.Model;
using System;
using System.Linq;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// 单元格的区域
    /// </summary>
    public class KDCellRange
    {
        /// <summary>
        /// All properties read and write this range directly, so changes show through KDSCellRange
        /// and through anyone else holding the same CellRange.
        /// </summary>
        private CellRange cellRange;
        /// <summary>
        /// 开始行
        /// </summary>
        public int StartRow
        {
            get
            {
                return cellRange.Row;
            }
            set
            {
                cellRange.Row = value;
            }
        }
        /// <summary>
        /// 结束行
        /// </summary>
        public int EndRow
        {
            get
            {
                // EndRow is exclusive: a range starting at row 3 with 2 rows gives 5, one past the
                // last row.
                return cellRange.Row + cellRange.RowCount;
            }
        }
        /// <summary>
        /// 行数
        /// </summary>
        public int RowCount
        {
            get
            {
                return cellRange.RowCount;
            }
            set
            {
                cellRange.RowCount = value;
            }
        }
        /// <summary>
        /// 开始列
        /// </summary>
        public int StartColumn
        {
            get
            {
                return cellRange.Column;
            }
            set
            {
                cellRange.Column = value;
            }
        }
        /// <summary>
        /// 结束列
        /// </summary>
        public int EndColumn
        {
            get
            {
                // EndColumn is exclusive in the same way: column 1 with 4 columns gives 5.
                return cellRange.Column + cellRange.ColumnCount;
            }
        }
        /// <summary>
        /// 列数
        /// </summary>
        public int ColumnCount
        {
            get
            {
                return cellRange.ColumnCount;
            }
            set
            {
                cellRange.ColumnCount = value;
            }
        }
        internal CellRange KDSCellRange
        {
            get
            {
                return cellRange;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="range">构造区域</param>
        public KDCellRange(CellRange range)
        {
            // The given range is kept, not copied, so setting StartRow or RowCount changes the
            // caller's CellRange too.
            this.cellRange = range;
        }
        /// <param name="row">起始的行索引</param>
        /// <param name="column">起始列索引</param>
        /// <param name="rowCount">行数</param>
        /// <param name="columnCount">列数</param>
        public KDCellRange(int row,  int column, int rowCount, int columnCount)
        {
            cellRange = new CellRange(row, column, rowCount, columnCount);
        }
        /// <summary>
        /// 检查指定区域是否属于此区域。
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public bool Contains(CellRange range)
        {
            return cellRange.Contains(range);
        }

        /// <summary>
        /// 检查指定的单元格是否属于此区域。
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        public bool Contains(int row, int column)
        {
            return cellRange.Contains(row, column);
        }
        /// <summary>
        /// 检查指定块的单元格是否是此块的子集
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="rowCount"></param>
        /// <param name="columnCount"></param>
        /// <returns></returns>
        public bool Contains(int row, int column, int rowCount, int columnCount)
        {
            return cellRange.Contains(row, column, rowCount, columnCount);
        }

        /// <summary>
        /// 检查此块是否与指定的行、列、行数和列数相等
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="rowCount"></param>
        /// <param name="columnCount"></param>
        /// <returns></returns>
        public bool Equals(int row, int column, int rowCount, int columnCount)
        {
            return cellRange.Equals(row, column, rowCount, columnCount);
        }

        /// <summary>
        /// 检查此块是否与指定的列相交。
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        public bool IntersectColumn(int column)
        {
            return cellRange.IntersectColumn(column);
        }

        /// <summary>
        /// 检查此块是否与指定的行相交。
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public bool IntersectRow(int row)
        {
            return cellRange.IntersectRow(row);
        }

        /// <summary>
        /// 检查此块是否与给定的区域相交
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="rowCount"></param>
        /// <param name="columnCount"></param>
        /// <returns></returns>
        public bool Intersects(int row, int column, int rowCount, int columnCount)
        {
            return cellRange.Intersects(row, column, rowCount, columnCount);
        }

        /// <summary>
        /// 验证此对象是否使用指定的行、列、行数量和列数量配置来返回一个有效区域
        /// </summary>
        /// <param name="sheet"></param>
        /// <returns></returns>
        public bool IsValidRange(KDSWorkSheet sheet)
        {
            // Validity is checked against the sheet wrapped by the given work sheet, so a null
            // sheet throws here.
            return cellRange.IsValidRange(sheet.KDSSheet);
        }

        /// <summary>
        /// IsValidRange
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="isSpan"></param>
        /// <returns></returns>
        public bool IsValidRange(KDSWorkSheet sheet,bool isSpan)
        {
            return cellRange.IsValidRange(sheet.KDSSheet, isSpan);
        }

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Lists the start and the counts, not the end positions.
            return "KDCellRange: " + StartRow + ", " + StartColumn + ", " + RowCount + ", " + ColumnCount;
        }

    }
}
