/*
 * Resizes and repositions shapes, releases COM objects, and runs Excel macros by name. The second
 * ReleaseCom overload never throws: it records only the first failure in a caller-supplied
 * variable, so several releases can run in a row and the error can be handled once at the end.
 * ExecuteMacro calls Run on excelApplication through late binding.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Velmeren.Common.Exception;

namespace Velmeren.Common.Excel
{
    /// <summary>
    /// Excel操作実装クラスです。
    /// </summary>
    public partial class ExcelOperation : IDisposable
    {
        #region Internal定数

        /// <summary>Excel操作対象COMプログラムID</summary>
        private static readonly string ExcelProgramID = "Excel.Application";

        #endregion

        #region コントロール関連

        /// <summary>
        /// 図形の位置やサイズを調整する。
        /// </summary>
        /// <param name="shape">図形</param>
        /// <param name="top">図形の上端</param>
        /// <param name="left">図形の左端</param>
        /// <param name="width">図形の幅</param>
        /// <param name="height">図形の高さ</param>
        protected void SetShapeAlignment(dynamic shape, double left, double top, double width, double height)
        {
            // 現行ロックを取得し、保留
            object locking = shape.LockAspectRatio;
            // 比例を強制的に外す
            shape.LockAspectRatio = MsoTriState.msoFalse;
            // 図形のサイズを調整する
            shape.Width = width;
            // Width and height are set while the aspect lock is off, so setting one does not
            // rescale the other. The saved lock state is restored afterwards.
            shape.Height = height;
            // 図形の位置調整を行う
            shape.Left = left;
            shape.Top = top;
            // ロックを戻す。
            shape.LockAspectRatio = locking;
        }

        #endregion

        /// <summary>
        /// 外部プログラム利用後に、COM外部プログラムを解放するための処理を実施する。
        /// </summary>
        /// <param name="com">解放対象プログラム</param>
        protected void ReleaseCom(dynamic com)
        {
            // Null or non-COM values are skipped. FinalReleaseComObject drops every wrapper
            // reference at once, so com must not be used afterwards.
            if (com != null && Marshal.IsComObject(com))
            {
                Marshal.FinalReleaseComObject(com);
            }
        }

        /// <summary>
        /// 外部プログラム利用後に、COM外部プログラムを解放するための処理を実施する。２回目以降の例外は無視する。
        /// </summary>
        /// <param name="com">解放対象プログラム</param>
        /// <param name="ex">例外</param>
        /// <param name="preAction">解放前アクション</param>
        protected void ReleaseCom(dynamic com, ref System.Exception ex, Action preAction = null)
        {
            try
            {
                // A null com skips both preAction and the release.
                if (com != null)
                {
                    if (preAction != null)
                    {
                        // If preAction throws, the release is skipped and the exception is caught
                        // below.
                        preAction();
                    }

                    if (Marshal.IsComObject(com))
                    {
                        Marshal.FinalReleaseComObject(com);
                    }
                }
            }
            catch (System.Exception e)
            {
                // 最初の例外のみ退避
                if (ex == null)
                {
                    // Passing the same variable through several calls keeps only the earliest
                    // failure.
                    ex = e;
                }
            }
        }

        /// <summary>
        /// Excel上に定義されたマクロを動作させます。
        /// </summary>
        /// <param name="macro">マクロ</param>
        /// <param name="args">引数</param>
        public void ExecuteMacro(string macro, object[] args = null)
        {
            // A closed instance returns without doing anything.
            if (IsClosed)
            {
                return;
            }

            // Excel's Run accepts at most 30 macro arguments, so 31 arguments throws here.
            if (args != null && args.Count() > 30)
            {
                throw new VelmerenCommonException("macro argument count over!!");
            }

            // The macro name goes first, followed by the arguments. A null args sends only the
            // name.
            Microsoft.VisualBasic.Interaction.CallByName(this.excelApplication, "Run", Microsoft.VisualBasic.CallType.Method, new object[] { macro }.Concat(args ?? new object[0]).ToArray());
        }
    }
}
