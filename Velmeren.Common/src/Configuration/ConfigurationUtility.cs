/*
 * Looks up string values in the application's appSettings section and falls back to a
 * caller-supplied default, or an empty string, when the key is missing or its value is blank. The
 * path overloads run that same lookup and then pass the result, fallback included, through
 * PathUtility.ConvertSpecialCharacter.
 */
using System.Configuration;
using Velmeren.Common.Utility;

namespace Velmeren.Common.Configuration
{
    public class ConfigurationUtility
    {
        /// <summary>
        /// Key項目がAppSettingsにある場合は値を、存在しない場合もしくは値が空の場合は空文字を返します。
        /// </summary>
        /// <param name="key">検索するキー</param>
        /// <returns></returns>
        public static string GetAppSettingToString(string key)
        {
            return GetAppSettingToString(key, string.Empty);
        }
        /// <summary>
        /// Key項目がAppSettingsにある場合は値を、存在しない場合もしくは値が空の場合はdefaultValue項目を返します。
        /// </summary>
        /// <param name="key">検索するキー</param>
        /// <param name="defaultValue">規定値</param>
        /// <returns></returns>
        public static string GetAppSettingToString(string key, string defaultValue)
        {
            string value = ConfigurationManager.AppSettings[key];
            // A missing key yields null from the indexer, and a value of only spaces is treated
            // the same way; e.g. value "   " with default "x" returns "x".
            if (string.IsNullOrWhiteSpace(value))
            {
                return defaultValue;
            }

            return value;
        }

        /// <summary>
        /// Key項目がAppSettingsにある場合は値を、存在しない場合もしくは値が空の場合は空文字を返します。
        /// その値が特殊フォルダもしくは環境変数にあるかを見極めて最終的なパスを返します。
        /// </summary>
        /// <param name="key">検索するキー</param>
        /// <returns></returns>
        public static string GetAppSettingPath(string key)
        {
            return PathUtility.ConvertSpecialCharacter(GetAppSettingToString(key));
        }
        /// <summary>
        /// Key項目がAppSettingsにある場合は値を、存在しない場合もしくは値が空の場合はdefaultValue項目を返します。
        /// その値が特殊フォルダもしくは環境変数にあるかを見極めて最終的なパスを返します。
        /// </summary>
        /// <param name="key">検索するキー</param>
        /// <param name="defaultValue">規定値</param>
        /// <returns></returns>
        public static string GetAppSettingPath(string key, string defaultValue)
        {
            // The default is converted too, so it can be written in the same form as a configured
            // path.
            return PathUtility.ConvertSpecialCharacter(GetAppSettingToString(key, defaultValue));
        }
    }
}
