/*
 * Keeps a list of KDNamedStyle wrappers in step with the NamedStyles collection of the workbook's
 * control. The constructor wraps each style already there, and Add and Remove change both the list
 * and that collection, so styles added to or removed from the control's collection directly later
 * are not seen here. Enumeration walks the wrapper list.
 */
using FarPoint.Win.Spread;
using System.Collections;
using System.Collections.Generic;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// 将命名样式添加到 KDSWorkBook。 然后可以将命名样式应用于单元格、行和列。
    /// </summary>
    public class KDNamedStyles : IEnumerable
    {
        private List<KDNamedStyle> _namedStyles;

        /// <summary>
        /// KDSpreadWorkBook对象
        /// </summary>
        public KDSWorkBook WorkBook { get; private set; }

        /// <param name="workbook"></param>
        public KDNamedStyles(KDSWorkBook workbook)
        {
            WorkBook = workbook;
            _namedStyles = new List<KDNamedStyle>();
            // Each existing style is wrapped without a copy, so edits through the wrappers change
            // the control's styles.
            foreach (NamedStyle style in workbook.KDSCtrl.NamedStyles)
            {
                _namedStyles.Add(new KDNamedStyle(style));
            }
        }

        /// <summary>
        /// 样式数
        /// </summary>
        public int Count
        {
            get
            {
                return this._namedStyles.Count;
            }
        }

        /// <summary>
        /// 添加一个单元格样式
        /// </summary>
        /// <param name="style"></param>
        public void Add(KDNamedStyle style)
        {
            // No duplicate check: adding the same wrapper twice adds it twice to both collections.
            _namedStyles.Add(style);
            WorkBook.KDSCtrl.NamedStyles.Add(style.NamedStyle);
        }

        /// <summary>
        /// 移除样式
        /// </summary>
        /// <param name="style"></param>
        public void Remove(KDNamedStyle style)
        {
            // The list match is by wrapper reference, as KDNamedStyle does not override Equals, so
            // pass the same instance that was added or enumerated.
            WorkBook.KDSCtrl.NamedStyles.Remove(style.NamedStyle);
            _namedStyles.Remove(style);
        }

        public IEnumerator GetEnumerator()
        {
            foreach (var style in _namedStyles)
                yield return style;
        }
    }
}
