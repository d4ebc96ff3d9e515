using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    public class KDRows : IEnumerable<KDRow>
    {
        private FarPoint.Win.Spread.SheetView _sheet;
        private List<KDRow> _rows;
        private FarPoint.Win.Spread.Model.DefaultSheetDataModel _sheetDataModel;
        internal KDRows(FarPoint.Win.Spread.SheetView sheet)
        {
            _sheet = sheet;
            _rows = new List<KDRow>();
            // The data model must be a DefaultSheetDataModel, or the cast throws.
            _sheetDataModel = (DefaultSheetDataModel)_sheet.Models.Data;

            // Sheet row events keep the list in step with row changes, whoever makes them.
            _sheetDataModel.Changed += SheetDataModel_Changed;
            Init();
        }
        private void Init()
        {
            int index = 0;
            foreach (Row row in _sheet.Rows)
            {
                _rows.Add(new KDRow(_sheet, index++));
            }
        }
        /// <summary>
        /// 获取数量
        /// </summary>
        public int Count
        {
            get
            {
                return this._rows.Count;
            }
        }
        /// <summary>
        /// 获取指定索引的行
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public KDRow this[int index]
        {
            get
            {
                return this._rows[index];
            }
        }
        /// <summary>
        /// 插入行
        /// </summary>
        /// <param name="index"></param>
        public void Insert(int index)
        {
            _sheet.Rows.Add(index, 1);
        }
        /// <summary>
        /// 插入行
        /// </summary>
        /// <param name="index"></param>
        /// <param name="count"></param>
        public void Insert(int index, int count)
        {
            _sheet.Rows.Add(index, count);
        }

        /// <summary>
        /// 添加行
        /// </summary>
        public void Add()
        {
            // Like KDColumns.Add, rows are added at Count, after the last row.
            _sheet.Rows.Add(_sheet.Rows.Count, 1);
        }
        /// <summary>
        /// 添加行
        /// </summary>
        public void Add(int count)
        {
            _sheet.Rows.Add(_sheet.Rows.Count, count);
        }
 
        /// <summary>
        /// 移除指定的行
        /// </summary>
        /// <param name="index"></param>
        /// <param name="count"></param>
        public void Remove(int index, int count)
        {
            _sheet.Rows.Remove(index, count);
        }

        /// <summary>
        /// 移除行
        /// </summary>
        /// <param name="index"></param>
        public void Remove(int index)
        {
            _sheet.Rows.Remove(index, 1);
        }
        public void RemoveEnd(int count)
        {
            int index = _sheet.Rows.Count - count;
            // Clamps the start to 0 when count exceeds the row count, and every row goes.
            index = index >= 0 ? index : 0;
            _sheet.Rows.Remove(index, _sheet.Rows.Count - index);
        }


        public IEnumerator<KDRow> GetEnumerator()
        {
            foreach (KDRow row in this._rows)
                yield return row;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            foreach (KDRow row in this._rows)
                yield return row;
        }


        /// <summary>
        /// 行数据发生改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SheetDataModel_Changed(object sender, SheetDataModelEventArgs e)
        {
            switch (e.Type)
            {
                case SheetDataModelEventType.RowsAdded:
                    RowAddChanged(e.Row, e.RowCount);
                    break;
                case SheetDataModelEventType.RowsRemoved:
                    RowRemoveChanged(e.Row, e.RowCount);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 处理添加行
        /// </summary>
        /// <param name="index"></param>
        /// <param name="count"></param>
        private void RowAddChanged(int index, int count)
        {
            //processed after any added row to the end
            //then check the added row to start
            _rows.ForEach(p =>
            {
                if (p.Index >= index)//after added row
                {
                    p.Index += count;
                }
            });

            int end = index + count - 1;
            for (int i = index; i <= end; i++)
            {
                // List position i matches row index i because the list stays ordered by index.
                _rows.Insert(i, new KDRow(_sheet, i));
            }


        }

        /// <summary>
        /// 处理移除行
        /// </summary>
        /// <param name="index"></param>
        /// <param name="count"></param>
        private void RowRemoveChanged(int index, int count)
        {
            int end = index + count - 1;
            // Walks backwards so RemoveAt does not skip items.
            for (int i = _rows.Count - 1; i >= 0; i--)
            {
                if (_rows[i].Index > end)//after removed row
                {
                    _rows[i].Index -= count;
                }
                else if (_rows[i].Index >= index && _rows[i].Index <= end)//between removed rows
                {
                    // -1 marks a wrapper whose row is gone, for callers still holding it.
                    _rows[i].Index = -1;
                    _rows.RemoveAt(i);
                }
            }
        }
    }
}
