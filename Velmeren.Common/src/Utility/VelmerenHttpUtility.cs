using System;
using System.Collections.Specialized;
using System.Text;

namespace Velmeren.Common.Utility
{
    /// <summary>
    /// HTTPアプリケーション HTTPリクエスト情報
    /// </summary>
    public class VelmerenHttpUtility
    {
        /// <summary>
        /// クエリパラメータ(?以下)を全て取得
        /// </summary>
        /// <param name="url">文字列url</param>
        /// <returns></returns>
        public static NameValueCollection GetParameters(string url)
        {
            // new Uri(url) throws UriFormatException for relative or malformed URLs, so only
            // absolute URLs are accepted.
            return GetParameters(new Uri(url));
        }

        /// <summary>
        /// クエリパラメータ(?以下)を全て取得
        /// </summary>
        /// <param name="uri">オブジェクトを指定する url</param>
        /// <returns></returns>
        public static NameValueCollection GetParameters(Uri uri)
        {
            // The query is taken still escaped and without the leading '?'. ParseQueryString then
            // decodes it as UTF-8, and repeated keys are kept as multiple values under one name.
            return System.Web.HttpUtility.ParseQueryString(uri.GetComponents(UriComponents.Query, UriFormat.UriEscaped));
        }

        /// <summary>
        /// URLデコードして返します。
        /// </summary>
        /// <param name="str">デコードする文字列</param>
        /// <returns></returns>
        public static string UrlDecode(string str)
        {
            // UTF-8 is the default decoding. '+' decodes to a space, and %XX sequences are
            // interpreted as UTF-8 bytes.
            return UrlDecode(str, Encoding.UTF8);
        }

        /// <summary>
        /// URLデコードして返します。
        /// </summary>
        /// <param name="str">デコードする文字列</param>
        /// <param name="encoding">等エンコーディング</param>
        /// <returns></returns>
        public static string UrlDecode(string str, Encoding encoding)
        {
            return System.Web.HttpUtility.UrlDecode(str, encoding);
        }
    }
}
