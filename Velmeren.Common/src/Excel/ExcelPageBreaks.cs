/*
 * Holds horizontal and vertical page-break positions as two integer lists, and reads each count
 * straight from its list. The Serializable attribute lets the object pass through .NET
 * serialization.
 */
using System;
using System.Collections.Generic;

namespace Velmeren.Common.Excel
{
    [Serializable]
    public class ExcelPageBreaks
    {
        #region Property

        /// <summary>
        /// 水平改ページ設定
        /// </summary>
        public List<int> HPageBreaks { get; set; }

        /// <summary>
        /// 垂直改ページ設定
        /// </summary>
        public List<int> VPageBreaks { get; set; }

        /// <summary>
        /// 水平改ページ数
        /// </summary>
        public int HPageBreaksCount
        {
            // Throws NullReferenceException if HPageBreaks has been set to null; VPageBreaksCount
            // behaves the same way for its list.
            get { return HPageBreaks.Count; }
        }

        /// <summary>
        /// 垂直改ページ数
        /// </summary>
        public int VPageBreaksCount
        {
            get { return VPageBreaks.Count; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// ExcelPageBreaksのデフォルトコンストラクタ
        /// </summary>
        public ExcelPageBreaks()
        {
            HPageBreaks = new List<int>();
            VPageBreaks = new List<int>();
        }

        /// <summary>
        /// ExcelPageBreaksの初期化コンストラクタ
        /// </summary>
        /// <param name="hPageBreaks">水平改ページ行</param>
        /// <param name="vPageBreaks">垂直改ページ列</param>
        public ExcelPageBreaks(List<int> hPageBreaks, List<int> vPageBreaks)
        {
            // The lists are kept by reference, not copied, so later changes made through the
            // caller's lists show in both the properties and the counts.
            HPageBreaks = hPageBreaks;
            VPageBreaks = vPageBreaks;
        }
        #endregion Constructor
    }
}
