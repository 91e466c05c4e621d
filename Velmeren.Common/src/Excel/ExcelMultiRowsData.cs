/*
 * Packs rows of differing lengths into one rectangular object[,].
 */
using System.Collections.Generic;
using System.Linq;

namespace Velmeren.Common.Excel
{
    /// <summary>
    /// 複数行データ（1要素が1行）
    /// </summary>
    public class ExcelMultiRowsData : List<object[]>
    {
        /// <summary>
        /// 2次元データを取得する
        /// </summary>
        /// <returns>行数×最大列数の2次元データ</returns>
        public object[,] GetData()
        {
            // The width is the longest row, so rows of 3 and 1 items give a 2×3 array with two
            // trailing nulls; an empty list gives 0×0, because Max would throw on no rows.
            object[,] data = new object[this.Count, this.Count == 0 ? 0 : this.Max(row => row.Length)];
            for (int row = 0; row < this.Count; row++)
            {
                for (int column = 0; column < this[row].Length; column++)
                {
                    data[row, column] = this[row][column];
                }
            }
            return data;
        }
    }
}
