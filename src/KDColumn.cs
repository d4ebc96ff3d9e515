/*
 * Wraps one column of a Spread SheetView as a sheet plus an index, and looks the live Column up
 * again on every access rather than holding it, so Locked and the tag methods always act on
 * whatever column sits at the index now. The index is a plain settable number; KDColumns shifts it
 * when columns are inserted or removed before it, and sets it to -1 when this column is removed.
 * Custom tags live in a case-insensitive string dictionary stored in the column's Tag object,
 * which AddTag creates on first use.
 */
using FarPoint.Win.Spread;
using System;
using System.Collections.Generic;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// 列
    /// </summary>
    public class KDColumn
    {
        /// <summary>
        /// Position in _sheet.Columns; nothing here checks it, and GetColumn passes it straight to
        /// the Columns indexer.
        /// </summary>
        private int _index;
        private FarPoint.Win.Spread.SheetView _sheet;

        internal KDColumn(FarPoint.Win.Spread.SheetView sheet, int index)
        {
            _sheet = sheet;
            _index = index;
        }

        /// <summary>
        /// Re-reading on each call is what lets a changed Index take effect at once.
        /// </summary>
        private Column GetColumn()
        {
            return _sheet.Columns[_index];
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
                return GetColumn().Locked;
            }
            set
            {
                GetColumn().Locked = value;
            }
        }



        #region Tag

        /// <summary>
        /// 获取列自定义属性
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public object GetTag(string key)
        {
            // If Tag is null or holds anything other than a Dictionary<string, object>, the cast
            // gives null and the key is reported as absent.
            Dictionary<string, object> tags = GetColumn().Tag as Dictionary<string, object>;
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
        /// 创建/更新列自定义属性
        /// </summary>
        /// <param name="keyValue"></param>
        /// <param name="update"></param>
        /// <returns>操作是否成功</returns>
        public bool AddTag(KeyValuePair<string, object> keyValue, bool update = false)
        {
            Dictionary<string, object> tags = GetColumn().Tag as Dictionary<string, object>;

            if (tags == null)
            {
                // OrdinalIgnoreCase makes "Width" and "width" the same key; the new dictionary is
                // attached to the column only if something is actually added.
                tags = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            }

            bool isChange = false;
            // An existing key with update false keeps its value and returns false: AddTag(("A",
            // 1)) then AddTag(("a", 2)) returns false and the value stays 1.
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
                // Needed for a newly created dictionary; for an existing one this assigns back the
                // same object read from Tag.
                GetColumn().Tag = tags;
            }

            return isChange;
        }

        /// <summary>
        /// 删除自定义属性
        /// </summary>
        /// <param name="key"></param>
        public void DeleteTag(string key)
        {
            Dictionary<string, object> tags = GetColumn().Tag as Dictionary<string, object>;
            if (tags != null && tags.ContainsKey(key))
            {
                // Removes from the dictionary object held in Tag, so no write-back is needed.
                tags.Remove(key);
            }
            

        }

        #endregion

    }
}
