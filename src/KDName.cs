/*
 * Gives one named-range entry a typed view over a string-keyed dictionary that a KDNames
 * collection owns. Each field lives under a fixed key: "Name", "RefersTo", "ShortcutKey" or
 * "Visible". Getters return "" or false when the key is missing, and setters write the key
 * directly. Instances hold no data of their own, so several KDName objects created for the same
 * entry all see the same data.
 */
using System;

using System.Collections.Generic;


using Kingdee.BOS.KDSReportEntity.Model;



namespace Kingdee.BOS.WinForm.KDS20Lib

{
    public class KDName

    {

        private KDSWorkBook mKDSWorkBook;    //工作簿对象
        private Dictionary<string, object> mKDSName;      //KDName实体
        /// <summary>
        /// The owning collection, which Delete needs in order to take the entry out of both of its
        /// views.
        /// </summary>
        private KDNames mKDNames;    //所属名称集合

        

        internal KDName(KDSWorkBook vKDSWorkBook, Dictionary<string, object> vKDSName, KDNames vKDNames)

        {

            mKDSWorkBook = vKDSWorkBook;

            mKDSName = vKDSName;

            mKDNames = vKDNames;



        }



        internal Dictionary<string, object> KDSName

        {

            get { return mKDSName; }

        }

        /// <summary>
        /// 删除单元格的范围的指定名称
        /// </summary>
        /// <returns>类型 Boolean</returns>
        public bool Delete()

        {
            // Takes the entry out of the owning collection and clears its fields. Afterwards Name
            // and RefersTo read as "" and Visible reads as false.
            mKDNames.Remove(mKDSName);
            mKDSName.Clear();

            return true;

        }

        /// <summary>
        /// 字符串值，表示单元格或区域名
        /// </summary>
        public string Name
        {

            get

            {

                if (mKDSName.ContainsKey("Name"))

                {

                    return (string)mKDSName["Name"];

                }

                return "";

            }

            set

            {

                // Only the stored field changes. KDNames still files the entry under the key it
                // was added with, and ToKDNames exports that key as the name.
                mKDSName["Name"] = value;

            }

        }



        /// <summary>
        /// 作为单元格引用的范围。用 Range 对象返回该引用
        /// </summary>
        public string RefersTo

        {

            get

            {

                if (mKDSName.ContainsKey("RefersTo"))

                {

                    return (string)mKDSName["RefersTo"];

                }

                return "";

            }

            set

            {

                mKDSName["RefersTo"] = value;

            }

        }
        #region 同步过去
        /// <summary>
        /// 获取或设置快捷键
        /// </summary>
        public string ShortcutKey
        {
            get
            {
                if (mKDSName.ContainsKey("ShortcutKey"))

                {

                    return (string)mKDSName["ShortcutKey"];

                }

                return "";
            }
            set
            {
                mKDSName["ShortcutKey"] = value;
            }
        }
        #endregion
        /// <summary>
        /// 指示名称时是可见的
        /// </summary>
        public bool Visible

        {

            get

            {

                // A missing key and a stored false both read as false. The value is cast to bool,
                // so it must have been stored as one.
                if (mKDSName.ContainsKey("Visible") && (bool)mKDSName["Visible"])

                {

                    return true;

                }

                return false;

            }

            set

            {

                mKDSName["Visible"] = value;

            }

        }

    }

}
