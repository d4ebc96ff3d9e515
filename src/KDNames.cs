/*
 * Keeps the workbook's named ranges as two views of the same entry dictionaries. mNames is keyed
 * by name and shared with whoever supplied it, and listNames holds the same entries in order for
 * integer indexing and enumeration. Add, Remove and ClearAll change both views together. Each
 * indexer or enumeration step wraps the found dictionary in a new KDName, so edits made through it
 * land in the shared entry. ToKDNames turns the keyed view into the report model's KDNameList.
 */
using System;

using System.Collections.Generic;


using System.Collections;

using System.Linq;



using Kingdee.BOS.KDSReportEntity.Model;



namespace Kingdee.BOS.WinForm.KDS20Lib

{
    /// <summary> 
    /// 名称对象 
    /// </summary> 
    public class KDNames : IEnumerable

    {

        private KDSWorkBook mKDSWorkBook;    //工作簿对象
        /// <summary>
        /// The caller's dictionary itself, not a copy, so Add, Remove and ClearAll change it for
        /// every holder of that reference.
        /// </summary>
        private Dictionary<string, Dictionary<string, object>> mNames;    //名称集合
        /// <summary>
        /// Positional view, ordered first by the Values order at construction and then by the order
        /// of Add calls.
        /// </summary>
        private List<Dictionary<string, object>> listNames;

        /// <summary> 
        /// 构造函数 
        /// </summary> 
        internal KDNames(KDSWorkBook vKDSWorkBook, Dictionary<string, Dictionary<string, object>> vNames)

        {

            mKDSWorkBook = vKDSWorkBook;

            mNames = vNames;

            listNames = new List<Dictionary<string, object>>();

            foreach (Dictionary<string, object> entry in vNames.Values)
            {

                listNames.Add(entry);

            }

        }



        /// <summary>
        /// 取
        /// </summary>
        internal Dictionary<string, Dictionary<string, object>> KDSNames
        {

            get { return mNames; }

        }



        /// <summary> 
        /// 索引 
        /// </summary> 
        /// <param name="index"></param> 
        /// <returns></returns> 
        public KDName this[int index]

        {

            get

            {

                // Positions follow listNames, so an index out of range throws
                // ArgumentOutOfRangeException from the List indexer.
                return new KDName(this.mKDSWorkBook, listNames[index], this);

            }

        }



        /// <summary> 
        /// 索引 
        /// </summary> 
        /// <param name="sKey"></param> 
        /// <returns></returns> 
        public KDName this[string sKey]

        {

            get

            {

                Dictionary<string, object> vKDName = null;

                // A null key makes ContainsKey throw ArgumentNullException. An unknown key, or one
                // stored with a null entry, returns null instead of throwing.
                if (mNames.ContainsKey(sKey))

                {

                    vKDName = mNames[sKey];

                }



                if (null == vKDName)

                {

                    return null;

                }



                return new KDName(this.mKDSWorkBook,vKDName, this);

            }

        }



        /// <summary> 
        /// 索引 
        /// </summary> 
        /// <param name="sKey"></param> 
        /// <param name="bCreate"></param> 
        /// <returns></returns> 
        public KDName this[string sKey, bool bCreate]  //设置名称的scope为缺省的所有页

        {

            get

            {

                KDName vKDName = this[sKey];

                if (null == vKDName)

                {

                    //如果不存在需要创建，则创建 
                    if (bCreate)

                    {

                        // Creates an invisible entry with an empty RefersTo. For example,
                        // this["Total", true] on a collection without "Total" adds that name and
                        // returns its wrapper, and a second call finds it and adds nothing.
                        return this.Add(sKey, "", false);

                    }

                    return null;

                }

                return vKDName;

            }

        }



        /// <summary> 
        /// ADD 
        /// </summary> 
        /// <param name="vName"></param> 
        /// <param name="Value"></param> 
        /// <param name="bVisible"></param> 
        /// <returns></returns> 
        public KDName Add(string vName, object Value, bool bVisible)

        {

            Dictionary<string, object> vDicKDName = new Dictionary<string, object>();
            vDicKDName["Name"] = vName;
            // Style and Command are written with fixed values next to the four fields KDName
            // exposes.
            vDicKDName["Style"] = "A1";
            vDicKDName["Visible"] = bVisible;
            vDicKDName["ShortcutKey"] = "";
            vDicKDName["Command"] = "Command";
            // Value.ToString() runs before either collection is touched, so a null Value throws
            // NullReferenceException and leaves both views unchanged.
            vDicKDName["RefersTo"] = Value.ToString();
            // Dictionary.Add throws ArgumentException when the name is already present, again
            // before listNames changes, so the two views stay in step.
            mNames.Add(vName, vDicKDName);
            listNames.Add(vDicKDName);
            return new KDName(mKDSWorkBook, vDicKDName, this);

        }

        /// <summary>
        /// 返回 Names 集合中的项目数。
        /// </summary>
        public int Count
        {
            get
            {
                // Counts the keyed view. It matches listNames as long as entries change only
                // through Add, Remove and ClearAll.
                return mNames.Count;
            }
        }

        /// <summary>
        /// Takes one entry out of both views; used by KDName.Delete.
        /// </summary>
        internal void Remove(Dictionary<string, object> vKDName)
        {
            // The match compares dictionary references, so only the exact entry object is found.
            // With no match, FirstOrDefault yields a default pair whose Key is null, which the
            // check below skips.
            string sKey = mNames.FirstOrDefault(p => p.Value == vKDName).Key;
            if (sKey != null)
            {
                mNames.Remove(sKey);
            }
            // List.Remove also compares references, and it returns false without error when the
            // entry is absent.
            listNames.Remove(vKDName);
        }

        public void ClearAll()
        {
            mNames.Clear();
            listNames.Clear();
        }

        #region IEnumerable 成员

        /// <summary> 
        /// 遍历名称对象 
        /// </summary> 
        /// <returns></returns> 
        public IEnumerator GetEnumerator()

        {

            // The count is read from mNames when enumeration starts, and the loop then indexes
            // listNames by position.
            int iCount = mNames.Count;

            for (int iInd = 0; iInd < iCount; iInd++)

            {

                yield return new KDName(mKDSWorkBook, listNames[iInd], this);

            }

        }



        public Kingdee.BOS.KDSReportEntity.Model.KDNameList ToKDNames()
        {
            Kingdee.BOS.KDSReportEntity.Model.KDNameList kdNames = new Kingdee.BOS.KDSReportEntity.Model.KDNameList();
            Kingdee.BOS.KDSReportEntity.Model.KDName kdName = null;
            Dictionary<string, object> dicName = null;
            object value = null;

            foreach (string sKey in mNames.Keys)
            {
                dicName = mNames[sKey];
                kdName = new Kingdee.BOS.KDSReportEntity.Model.KDName(sKey);
                kdName.Name = sKey;
                // Every exported name is marked Hidden with MacroType 1, whatever its Visible
                // field says.
                kdName.Hidden = true;
                kdName.MacroType = 1;
                // A missing or null RefersTo becomes an empty string. Any other value is exported
                // through ToString.
                dicName.TryGetValue("RefersTo", out value);
                kdName.RefersTo = (value == null ? "" : value.ToString());
                kdNames.Add(sKey, kdName);
            }
            return kdNames;
        }
        #endregion

    }

}
