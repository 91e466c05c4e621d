using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Velmeren.Common.Utility
{
    /// <summary>
    /// 文字列操作
    /// </summary>
    public static class StringUtility
    {
        /// <summary>
        /// 文字列を置換する（null・空文字はそのまま返す）
        /// </summary>
        /// <param name="value">対象文字列</param>
        /// <param name="oldValue">置換前文字列</param>
        /// <param name="newValue">置換後文字列</param>
        /// <returns>置換後の文字列</returns>
        public static string Replace(string value, string oldValue, string newValue)
        {
            return string.IsNullOrEmpty(value) ? value : value.Replace(oldValue, newValue);
        }

        /// <summary>
        /// 指定したエンコーディングでのバイト数を取得する
        /// </summary>
        /// <param name="value">対象文字列</param>
        /// <param name="encoding">エンコーディング</param>
        /// <returns>バイト数</returns>
        public static int GetByteLength(string value, Encoding encoding)
        {
            return encoding.GetByteCount(value);
        }

        /// <summary>
        /// Shift_JISのバイト位置で部分文字列を取得する（開始位置は1から）
        /// </summary>
        /// <param name="value">対象文字列</param>
        /// <param name="byteOffset">開始バイト位置（1から）</param>
        /// <param name="byteLength">バイト数</param>
        /// <returns>部分文字列</returns>
        public static string MidByte(string value, int byteOffset, int byteLength)
        {
            Encoding encoding = Encoding.GetEncoding("Shift_JIS");
            byte[] bytes = encoding.GetBytes(value);
            int start = Math.Min(byteOffset - 1, bytes.Length);
            return encoding.GetString(bytes, start, Math.Min(byteLength, bytes.Length - start));
        }

        /// <summary>
        /// 正規表現に一致するかどうか（nullは一致しない）
        /// </summary>
        /// <param name="input">対象文字列</param>
        /// <param name="pattern">正規表現</param>
        /// <returns>一致する場合true</returns>
        public static bool IsMatch(string input, string pattern)
        {
            return input != null && Regex.IsMatch(input, pattern);
        }
    }
}
