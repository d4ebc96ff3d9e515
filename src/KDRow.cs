/*
 * Wraps one row of a Spread SheetView as a sheet plus an index, and fetches the live Row again on
 * every access, so Locked and the tag methods act on whatever row is at the index now. KDRows
 * keeps the index current, shifting it past inserted or removed rows and setting it to -1 when
 * this row is removed. Custom tags sit in a case-insensitive string dictionary in the row's Tag
 * object, created by AddTag when first needed.
 */
using FarPoint.Win.Spread;
using System;
using System.Collections.Generic;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    public class KDRow
    {
        /// <summary>
        /// Row position in _sheet.Rows; not checked here before GetRow uses it.
        /// </summary>
        private int _index;
        private FarPoint.Win.Spread.SheetView _sheet;
        internal KDRow(FarPoint.Win.Spread.SheetView sheet, int index)
        {
            _index = index;
            _sheet = sheet;
        }
        /// <summary>
        /// 获取行
        /// </summary>
        /// <returns></returns>
        private Row GetRow()
        {
            // Indexing anew each time lets a changed Index apply immediately.
            return _sheet.Rows[_index];
        }
        /// <summary>
        /// 索引
        /// </summary>
        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }
        /// <summary>
        /// 是否锁定
        /// </summary>
        public bool Locked
        {
            get
            {
                return GetRow().Locked;
            }
            set
            {
                GetRow().Locked = value;
            }
        }

        #region Tag

        /// <summary>
        /// 获取行自定义属性
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public object GetTag(string key)
        {
            // A null Tag, or a Tag of another type, makes the cast return null, and every key
            // reads as missing.
            Dictionary<string, object> tags = GetRow().Tag as Dictionary<string, object>;
            if (tags == null)
                return null;
            else
            {
                if (tags.ContainsKey(key))
                {
                    return tags[key];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 创建/更新行自定义属性
        /// </summary>
        /// <param name="keyValue"></param>
        /// <param name="update"></param>
        /// <returns>操作是否成功</returns>
        public bool AddTag(KeyValuePair<string, object> keyValue, bool update = false)
        {
            // The row is fetched once and reused for the write-back below.
            Row currRow = GetRow();
            Dictionary<string, object> tags = currRow.Tag as Dictionary<string, object>;

            if (tags == null)
            {
                // Keys ignore case, so "Code" and "code" match; the dictionary is stored on the
                // row only if an entry is added.
                tags = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            }

            bool isChange = false;
            // With update false an existing key is left alone and false is returned; with update
            // true its value is replaced and true is returned.
            if (tags.ContainsKey(keyValue.Key))
            {
                if (update)
                {
                    tags[keyValue.Key] = keyValue.Value;
                    isChange = true;
                }
                else
                {
                    isChange = false;
                }
            }
            else
            {
                tags.Add(keyValue.Key, keyValue.Value);
                isChange = true;
            }
            if (isChange)
            {
                // Attaches a newly created dictionary; an existing one is the same object and is
                // simply stored again.
                currRow.Tag = tags;
            }

            return isChange;
        }

        /// <summary>
        /// 删除自定义属性
        /// </summary>
        /// <param name="key"></param>
        public void DeleteTag(string key)
        {
            Dictionary<string, object> tags = GetRow().Tag as Dictionary<string, object>;
            if (tags != null && tags.ContainsKey(key))
            {
                // The dictionary in Tag is changed in place, so the row needs no reassignment.
                tags.Remove(key);
            }
        }

        #endregion
    }
}
