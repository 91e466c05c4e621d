using Velmeren.Common.Core;

namespace Velmeren.Common.Exception
{
    /// <summary>
    /// 共通ライブラリ例外（メッセージはキーに対応するメッセージリソースの文字列）
    /// </summary>
    public class VelmerenCommonException : System.Exception
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="key">メッセージリソースのキー</param>
        public VelmerenCommonException(string key)
            : base(MessageResourceManager.GetMessage(key) ?? key)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="key">メッセージリソースのキー</param>
        /// <param name="innerException">内部例外</param>
        public VelmerenCommonException(string key, System.Exception innerException)
            : base(MessageResourceManager.GetMessage(key) ?? key, innerException)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="key">メッセージリソースのキー</param>
        /// <param name="args">メッセージパラメータ</param>
        public VelmerenCommonException(string key, object[] args)
            : base(MessageResourceManager.GetMessage(key, args) ?? key)
        {
        }
    }
}
