/*
 * Collects COM objects as they are obtained and releases them in reverse order on Dispose, so
 * objects taken from a parent are freed before that parent when added in the order obtained. Add
 * returns its argument, so a call can be wrapped inline.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Velmeren.Common.Excel
{
    /// <summary>
    /// 取得したCOMオブジェクトを積み、破棄時に後入れ先出しで解放するクラス
    /// </summary>
    internal class ComStack : IDisposable
    {
        private readonly Stack<object> comObjects = new Stack<object>();

        /// <summary>
        /// COMオブジェクトを積む
        /// </summary>
        /// <param name="com">COMオブジェクト</param>
        /// <returns>引数のCOMオブジェクト</returns>
        public dynamic Add(dynamic com)
        {
            comObjects.Push((object)com);
            return com;
        }

        /// <summary>
        /// 積んだCOMオブジェクトを解放する
        /// </summary>
        public void Dispose()
        {
            while (comObjects.Count > 0)
            {
                object com = comObjects.Pop();
                // Nulls and non-COM values may be pushed; they are popped and dropped without any
                // release.
                if (com != null && Marshal.IsComObject(com))
                {
                    Marshal.FinalReleaseComObject(com);
                }
            }
        }
    }
}
