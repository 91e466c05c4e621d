using System;
using System.Globalization;

namespace Velmeren.Common.Utility
{
    /// <summary>
    /// Helpers that parse and re-emit date strings in an exact format. A provider of null means the
    /// current culture.
    /// </summary>
    public class DateTimeUtility
    {
        /// <summary>
        /// DateTime構造体に変換できるかどうか判定
        /// </summary>
        /// <param name="value">日付値</param>
        /// <param name="format">日付値の書式</param>
        /// <returns></returns>
        public static bool IsParseExact(string value, string format)
        {
            return IsParseExact(value, format, null, DateTimeStyles.None);
        }

        /// <summary>
        /// DateTime構造体に変換できるかどうか判定
        /// </summary>
        /// <param name="value">日付値</param>
        /// <param name="format">日付値の書式</param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public static bool IsParseExact(string value, string format, IFormatProvider provider)
        {
            return IsParseExact(value, format, provider, DateTimeStyles.None);
        }

        /// <summary>
        /// DateTime構造体に変換できるかどうか判定
        /// </summary>
        /// <param name="value">日付値</param>
        /// <param name="format">日付値の書式</param>
        /// <param name="provider"></param>
        /// <param name="style"></param>
        /// <returns></returns>
        public static bool IsParseExact(string value, string format, IFormatProvider provider, DateTimeStyles style)
        {
            try
            {
                // ParseExact requires the whole string to match the format, so "2024/3/5" does not
                // match "yyyy/MM/dd". A null value or a null format throws and is reported as
                // false.
                DateTime result = DateTime.ParseExact(value, format, provider, style);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 書式形式変換
        /// </summary>
        /// <param name="value"></param>
        /// <param name="fromFormat"></param>
        /// <param name="toFormat"></param>
        /// <returns></returns>
        public static string ConvertFormatString(string value, string fromFormat, string toFormat)
        {
            // A string that does not match fromFormat is returned unchanged instead of throwing,
            // so callers cannot tell that it failed without checking the result.
            if (IsParseExact(value, fromFormat))
            {
                // The string is parsed a second time. This cannot fail, because IsParseExact has
                // just succeeded with the same arguments.
                return DateTime.ParseExact(value, fromFormat, null, DateTimeStyles.None).ToString(toFormat);
            }
            return value;
        }

        /// <summary>
        /// 指定月の前月取得
        /// </summary>
        /// <param name="value"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static string GetPreviousMonth(string value, string format)
        {
            return AddMonthsToString(value, format, -1);
        }

        /// <summary>
        /// 指定月の翌月取得
        /// </summary>
        /// <param name="value"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static string GetNextMonth(string value, string format)
        {
            return AddMonthsToString(value, format, 1);
        }

        /// <summary>
        /// 指定月に指定月数加算
        /// </summary>
        /// <param name="value"></param>
        /// <param name="format"></param>
        /// <param name="months"></param>
        /// <returns></returns>
        public static string AddMonthsToString(string value, string format, int months)
        {
            if (IsParseExact(value, format))
            {
                DateTime dt = DateTime.ParseExact(value, format, null,
                    DateTimeStyles.None);
                // AddMonths clamps to the last day of the month, so 2024/01/31 plus 1 month gives
                // 2024/02/29. With the YM format, the day is 1, so no clamping applies.
                dt = dt.AddMonths(months);
                // The output uses the same format as the input, so any component missing from the
                // format (for example, the time with YMD) is dropped.
                return dt.ToString(format);
            }
            return value;
        }

        /// <summary>
        /// 指定日に指定日数加算
        /// </summary>
        /// <param name="value"></param>
        /// <param name="format"></param>
        /// <param name="days"></param>
        /// <returns></returns>
        public static string AddDaysToString(string value, string format, int days)
        {
            if (IsParseExact(value, format))
            {
                DateTime dt = DateTime.ParseExact(value, format, null,
                    DateTimeStyles.None);
                dt = dt.AddDays(days);
                return dt.ToString(format);
            }
            return value;
        }

        /// <summary>
        /// Exact format strings for ParseExact and ToString. The "yy" forms take their century from
        /// the culture calendar's TwoDigitYearMax.
        /// </summary>
        public class DateFormat
        {
            /// <summary>
            /// 年月 199803
            /// </summary>
            public static readonly string YM = "yyyyMM";
            /// <summary>
            /// 年月 9803
            /// </summary>
            public static readonly string Y2M = "yyMM";
            /// <summary>
            /// 年月 1998/03
            /// </summary>
            public static readonly string YMSlash = @"yyyy/MM";
            /// <summary>
            /// 年月 98/03
            /// </summary>
            public static readonly string Y2MSlash = @"yy/MM";
            /// <summary>
            /// 年月 1998.03
            /// </summary>
            public static readonly string YMDot = @"yyyy.MM";
            /// <summary>
            /// 年月 98.03
            /// </summary>
            public static readonly string Y2MDot = @"yy.MM";
            /// <summary>
            /// 年月 1998年03月
            /// </summary>
            public static readonly string YMJapanese = @"yyyy年MM月";
            /// <summary>
            /// 年月 98年03月
            /// </summary>
            public static readonly string Y2MJapanese = @"yy年MM月";

            /// <summary>
            /// 年月日 19980315
            /// </summary>
            public static readonly string YMD = "yyyyMMdd";
            /// <summary>
            /// 年月日 980315
            /// </summary>
            public static readonly string Y2MD = "yyMMdd";
            /// <summary>
            /// 年月日 1998/03/15
            /// </summary>
            public static readonly string YMDSlash = @"yyyy/MM/dd";
            /// <summary>
            /// 年月日 98/03/15
            /// </summary>
            public static readonly string Y2MDSlash = @"yy/MM/dd";
            /// <summary>
            /// 年月日 1998.03.15
            /// </summary>
            public static readonly string YMDDot = @"yyyy.MM.dd";
            /// <summary>
            /// 年月日 98.03.15
            /// </summary>
            public static readonly string Y2MDDot = @"yy.MM.dd";
            /// <summary>
            /// 年月日 1998年03月15日
            /// </summary>
            public static readonly string YMDJapanese = @"yyyy年MM月dd日";
            /// <summary>
            /// 年月日 98年03月15日
            /// </summary>
            public static readonly string Y2MDJapanese = @"yy年MM月dd日";

            /// <summary>
            /// 月日 0315
            /// </summary>
            public static readonly string MD = "MMdd";
            /// <summary>
            /// 月日 03/15
            /// </summary>
            public static readonly string MDSlash = @"MM/dd";
            /// <summary>
            /// 月日 03.15
            /// </summary>
            public static readonly string MDDot = @"MM.dd";
            /// <summary>
            /// 月日 03月15日
            /// </summary>
            public static readonly string MDJapanese = @"MM月dd日";

            /// <summary>
            /// 年月日 時分秒 19980315144030
            /// </summary>
            public static readonly string YMDHMIS = "yyyyMMddHHmmss";
            /// <summary>
            /// 年月日 時分秒 980315144030
            /// </summary>
            public static readonly string Y2MDHMIS = "yyMMddHHmmss";
            /// <summary>
            /// 年月日 時分秒 1998/03/15 14:40:30
            /// </summary>
            public static readonly string YMDHMISSlash = @"yyyy/MM/dd HH:mm:ss";
            /// <summary>
            /// 年月日 時分秒 98/03/15 14:40:30
            /// </summary>
            public static readonly string Y2MDHMISSlash = @"yy/MM/dd HH:mm:ss";
            /// <summary>
            /// 年月日 時分秒 1998.03.15 14:40:30
            /// </summary>
            public static readonly string YMDHMISDot = @"yyyy.MM.dd HH:mm:ss";
            /// <summary>
            /// 年月日 時分秒 98.03.15 14:40:30
            /// </summary>
            public static readonly string Y2MDHMISDot = @"yy.MM.dd HH:mm:ss";
            /// <summary>
            /// 年月日 時分秒 1998年03月15日 14時40分30秒
            /// </summary>
            public static readonly string YMDHMISJapanese = @"yyyy年MM月dd日 HH時mm分ss秒";
            /// <summary>
            /// 年月日 時分秒 98年03月15日 14時40分30秒
            /// </summary>
            public static readonly string Y2MDHMISJapanese = @"yy年MM月dd日 HH時mm分ss秒";
        }
    }
}
