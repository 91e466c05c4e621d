using System;

namespace Velmeren.Common.Utility
{
    /// <summary>
    /// This is null-aware ordering over IComparable. Null sorts before any non-null value, and two
    /// nulls compare as equal.
    /// </summary>
    public static class Compare
    {
        /// <summary>
        /// 等値比較
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <returns></returns>
        public static bool Equals(IComparable value1, IComparable value2)
        {
            // This static Equals hides object.Equals(object, object) for calls made through the
            // type name.
            return CompareTo(value1, value2) == 0;
        }

        /// <summary>
        /// 以下比較
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <returns></returns>
        public static bool IsSmallOrEquals(IComparable value1, IComparable value2)
        {
            return CompareTo(value1, value2) <= 0;
        }

        /// <summary>
        /// より小比較
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <returns></returns>
        public static bool IsSmall(IComparable value1, IComparable value2)
        {
            return CompareTo(value1, value2) < 0;
        }

        /// <summary>
        /// 以上比較
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <returns></returns>
        public static bool IsLargeOrEquals(IComparable value1, IComparable value2)
        {
            return CompareTo(value1, value2) >= 0;
        }

        /// <summary>
        /// より大比較
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <returns></returns>
        public static bool IsLarge(IComparable value1, IComparable value2)
        {
            return CompareTo(value1, value2) > 0;
        }

        /// <summary>
        /// 大小比較
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <returns>負:小, 0:等, 正:大</returns>
        public static int CompareTo(IComparable value1, IComparable value2)
        {
            if (value1 == null && value2 == null)
            {
                return 0;
            }
            if (value1 == null && value2 != null)
            {
                return -1;
            }
            if (value1 != null && value2 == null)
            {
                return 1;
            }

            // Both values are non-null here. CompareTo on mixed types, such as an int and a
            // string, usually throws ArgumentException.
            return value1.CompareTo(value2);
        }
    }
}
