/*
 * Looks up a message by key in MessageResource for its Culture, filling placeholders with
 * string.Format only when arguments are given.
 */
using Velmeren.Common.Resources;

namespace Velmeren.Common.Core
{
    /// <summary>
    /// メッセージリソースからメッセージを取得する
    /// </summary>
    public static class MessageResourceManager
    {
        /// <summary>
        /// メッセージを取得する
        /// </summary>
        /// <param name="id">メッセージリソースのキー</param>
        /// <param name="args">メッセージパラメータ</param>
        /// <returns>メッセージ文字列（キーがない場合null）</returns>
        public static string GetMessage(string id, params object[] args)
        {
            string message = MessageResource.ResourceManager.GetString(id, MessageResource.Culture);
            // A missing key gives null; with no arguments the text comes back unformatted, so
            // literal braces in it are kept.
            return message == null || args == null || args.Length == 0 ? message : string.Format(message, args);
        }
    }
}
