/*
 * Null-or-empty tests for object arrays, 2-D arrays and any IEnumerable, plus copying between a
 * 1-D array and a single-row 2-D array. Every element test goes through Convert.ToString, which
 * turns a null element into an empty string, so null cells count as empty. The Empty checks use
 * string.IsNullOrEmpty and the Blank checks use string.IsNullOrWhiteSpace, so a cell of only
 * spaces is not empty but is blank. A null array argument is treated as empty or blank, never as
 * an error.
 */
using System;
using System.Collections;

namespace Velmeren.Common.Utility {
    /// <summary>
    /// 配列を操作するユーティリティを提供します。
    /// </summary>
    public class ArrayUtility {
        /// <summary>
        /// 多次元配列が null か、空であるかを判定します。
        /// </summary>
        /// <param name="arrays">判定する多次元配列。</param>
        /// <returns>
        /// arrays が null または空の場合は true、それ以外は false。
        /// </returns>
        public static bool IsNullOrEmpty(IEnumerable arrays) {
            if (arrays == null) {
                return true;
            }

            // The loop returns on the first element, so only one element is pulled, and a sequence
            // whose first element is null still counts as non-empty.
            foreach (var array in arrays) {
                return false;
            }
            return true;
        }

        public static bool Is1DArrayEmpty(object[] arrays) {

            if (arrays == null) {
                return true;
            }

            for (var c = 0; c < arrays.Length; c++) {
                // Returns as soon as one element has text; {null, "", "x"} returns false at index
                // 2.
                if (!string.IsNullOrEmpty(Convert.ToString(arrays[c]))) {
                    return false;
                }
            }
            return true;
        }

        public static bool Is1DArrayBlank(object[] array) {

            if (array == null) {
                return true;
            }

            for (var column = 0; column < array.Length; column++) {
                if (!string.IsNullOrWhiteSpace(Convert.ToString(array[column]))) {
                    return false;
                }
            }
            return true;
        }

        public static object[,] Convert1DTo2D(object[] array) {
            if (array == null) {
                // A null input yields a 0×0 array rather than null.
                return new object[0, 0];
            }

            // The result always has exactly one row; {"a","b"} becomes a 1×2 array with [0,0]="a"
            // and [0,1]="b".
            var resultArray = new object[1, array.Length];
            for (var column = 0; column < array.Length; column++) {
                resultArray[0, column] = array[column];
            }

            return resultArray;
        }

        public static object[] Get2DArrayLine(object[,] arrays, int x) {
            if (arrays == null) {
                return new object[0];
            }

            // x is the row index and is not range-checked, so an out-of-range x throws on the
            // first element read unless the array has no columns.
            var arrayLine = new object[arrays.GetLength(1)];
            for (var column = 0; column < arrays.GetLength(1); column++) {
                arrayLine[column] = arrays[x, column];
            }
            return arrayLine;
        }

        /// <summary>
        /// 多次元配列の行が null か、空であるかを判定します。
        /// </summary>
        /// <param name="arrays">判定する多次元配列を含む 2 次元配列。</param>
        /// <param name="x">判定する行。</param>
        /// <returns>
        /// arrays が null または空の場合は true、それ以外は false。
        /// </returns>
        public static bool Is2DArrayLineEmpty(object[,] arrays, int x) {
            if (arrays == null) {
                return true;
            }

            for (var column = 0; column < arrays.GetLength(1); column++) {
                if (!string.IsNullOrEmpty(Convert.ToString(arrays[x, column]))) {
                    return false;
                }
            }
            return true;
        }

        public static bool Is2DArrayLineBlank(object[,] arrays, int x) {
            if (arrays == null) {
                return true;
            }

            for (var column = 0; column < arrays.GetLength(1); column++) {
                if (!string.IsNullOrWhiteSpace(Convert.ToString(arrays[x, column]))) {
                    return false;
                }
            }
            return true;
        }
    }
}
