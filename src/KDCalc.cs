/*
 * Static helpers that let a formula function treat its argument uniformly, whether it is a
 * CalcArray, a CalcReference range or a single value, by giving each a cell count and a
 * zero-based, row-major index over its cells.
 */
using System;
using FarPoint.CalcEngine;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    public class KDCalc
    {
        public static Boolean IsCalcArray(Object arg)
        {
            return (arg is CalcArray);
        }

        public static Boolean IsCalcReference(Object arg)
        {
            return (arg is CalcReference);
        }

        /// <summary>
        /// Example: a 3-row by 4-column array or reference counts 12; anything else, null included,
        /// counts as one cell.
        /// </summary>
        public static Int32 GetCalcCellCount(Object arg)
        {
            if (arg is CalcArray)
            {
                // 矩阵的大小
                CalcArray calcArray = (CalcArray)arg;
                return calcArray.RowCount * calcArray.ColumnCount;
            }
            else if (arg is CalcReference)
            {
                // 区域的大小
                CalcReference calcRef = (CalcReference)arg;
                return calcRef.RowCount * calcRef.ColumnCount;
            }
            else
            {
                // 单个单元格
                return 1;
            }
        }

        /// <summary>
        /// Converts the flat index to sheet coordinates offset from the reference's top-left cell;
        /// an argument that is not a reference is never a subtotal.
        /// </summary>
        public static Boolean IsCalcReferenceSubtotal(Object arg, Int32 index)
        {
            if (!(arg is CalcReference))
            {
                return false;
            }
            CalcReference calcRef = (CalcReference)arg;
            Int32 columnCount = calcRef.ColumnCount;
            Int32 row = calcRef.Row + index / columnCount;
            Int32 column = calcRef.Column + index % columnCount;
            return calcRef.IsSubtotal(row, column);
        }

        /// <summary>
        /// Arrays are indexed from their own 0,0, but references are offset by Row and Column: for
        /// a reference at row 5, column 2 with 3 columns, index 7 reads row 5 + 7/3 = 7, column 2 +
        /// 7%3 = 3. Any other argument ignores the index and is returned itself.
        /// </summary>
        public static Object GetCalcCellValue(Object arg, Int32 index)
        {
            if (arg is CalcArray)
            {
                // 矩阵的Value
                CalcArray calcArray = (CalcArray)arg;
                Int32 columnCount = calcArray.ColumnCount;
                return calcArray.GetValue(index / columnCount, index % columnCount);
            }
            else if (arg is CalcReference)
            {
                // 区域的Value
                CalcReference calcRef = (CalcReference)arg;
                Int32 columnCount = calcRef.ColumnCount;
                Int32 row = calcRef.Row + index / columnCount;
                Int32 column = calcRef.Column + index % columnCount;
                return calcRef.GetValue(row, column);
            }
            else
            {
                // 原值
                return arg;
            }
        }

    }
}
