using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// 列
    /// </summary>
    public class KDColumns : IEnumerable<KDColumn>
    {
        private List<KDColumn> _columns;
        private FarPoint.Win.Spread.SheetView _sheet;
        private FarPoint.Win.Spread.Model.DefaultSheetDataModel _sheetDataModel;

        internal KDColumns(FarPoint.Win.Spread.SheetView sheet)
        {
            _sheet = sheet;
            _columns = new List<KDColumn>();
            // Throws if the sheet's data model is not a DefaultSheetDataModel.
            _sheetDataModel = (DefaultSheetDataModel)_sheet.Models.Data;

            // The list follows the model through its Changed event, so columns added or removed
            // directly on the sheet are tracked as well.
            _sheetDataModel.Changed += SheetDataModel_Changed;
            Init();
        }

        private void Init()
        {
            int index = 0;
            foreach (Column column in _sheet.Columns)
            {
                _columns.Add(new KDColumn(_sheet, index++));
            }
        }

        /// <summary>
        /// 获取数量
        /// </summary>
        public int Count
        {
            get
            {
                return this._columns.Count;
            }
        }

        /// <summary>
        /// 获取指定索引的列
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public KDColumn this[int index]
        {
            get
            {
                return this._columns[index];
            }
        }

        /// <summary>
        /// 插入列
        /// </summary>
        /// <param name="index"></param>
        public void Insert(int index)
        {
            _sheet.Columns.Add(index, 1);
        }

        /// <summary>
        /// 插入列
        /// </summary>
        /// <param name="index"></param>
        /// <param name="count"></param>
        public void Insert(int index, int count)
        {
            _sheet.Columns.Add(index, count);
        }

        /// <summary>
        /// 添加列
        /// </summary>
        public void Add()
        {
            // Inserts at Count, after the last existing column.
            _sheet.Columns.Add(_sheet.Columns.Count, 1);
        }

        /// <summary>
        /// 添加列
        /// </summary>
        /// <param name="count"></param>
        public void Add(int count)
        {
            // Like Add(), the columns go in after the last column.
            _sheet.Columns.Add(_sheet.Columns.Count, count);
        }

        /// <summary>
        /// 移除列
        /// </summary>
        /// <param name="index"></param>
        public void Remove(int index)
        {
            _sheet.Columns.Remove(index, 1);
        }

        /// <summary>
        /// 移除列
        /// </summary>
        /// <param name="index"></param>
        /// <param name="count"></param>
        public void Remove(int index, int count)
        {
            _sheet.Columns.Remove(index, count);
        }

        public void RemoveEnd(int count)
        {
            int index = _sheet.Columns.Count - count;
            // When count exceeds the column count the start is clamped to 0 and every column goes.
            index = index >= 0 ? index : 0;
            _sheet.Columns.Remove(index, _sheet.Columns.Count - index);
        }

        public IEnumerator<KDColumn> GetEnumerator()
        {
            foreach (KDColumn col in this._columns)
                yield return col;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            foreach (KDColumn col in this._columns)
                yield return col;
        }

        /// <summary>
        /// 列数据发生改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SheetDataModel_Changed(object sender, SheetDataModelEventArgs e)
        {
            switch (e.Type)
            {
                case SheetDataModelEventType.ColumnsAdded:
                    ColumnAddChanged(e.Column, e.ColumnCount);
                    break;
                case SheetDataModelEventType.ColumnsRemoved:
                    ColumnRemoveChanged(e.Column, e.ColumnCount);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 处理添加列
        /// </summary>
        /// <param name="index"></param>
        /// <param name="count"></param>
        private void ColumnAddChanged(int index, int count)
        {
            //processed after any added column to the end
            //then check the added column to start
            _columns.ForEach(p =>
            {
                if (p.Index >= index)//after added column
                {
                    p.Index += count;
                }
            });

            int end = index + count - 1;
            for (int i = index; i <= end; i++)
            {
                // Inserting at list position i assumes list position and Index agree, which Init
                // and these handlers keep.
                _columns.Insert(i, new KDColumn(_sheet, i));
            }
        }
        /// <summary>
        /// 处理移除列
        /// </summary>
        /// <param name="index"></param>
        /// <param name="count"></param>
        private void ColumnRemoveChanged(int index, int count)
        {
            int end = index + count - 1;
            // Walks backwards so RemoveAt does not skip the next item.
            for (int i = _columns.Count - 1; i >= 0; i--)
            {
                // Columns after the removed block move up by count: removing 2 at index 3 turns 7
                // into 5.
                if (_columns[i].Index > end)//after removed column
                {
                    _columns[i].Index -= count;
                }
                else if (_columns[i].Index >= index && _columns[i].Index <= end)//between removed columns
                {
                    // -1 marks a removed wrapper, so callers holding one do not read a live column
                    // by mistake.
                    _columns[i].Index = -1;
                    _columns.RemoveAt(i);
                }
            }
        }
    }
}
