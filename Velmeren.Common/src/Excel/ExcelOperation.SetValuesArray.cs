/*
 * Writes a two-dimensional array into one worksheet block that starts at (row, column), then
 * places a picture at the cell of each ExcelImageInfo element. SetValues does both steps, and
 * SetImageValues can also be called alone.
 */
using System;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        public void SetValues(int row, int column, object[,] data)
        {
            // Empty data has no cells to write; its range would end above or left of its start.
            if (data.Length == 0)
            {
                return;
            }

            using (ComStack c = new ComStack())
            {
                dynamic cells = c.Add(excelSheet.Cells);
                // The block's far corner is the start plus each dimension minus one. For example,
                // 3x2 data at (5, 2) spans cells (5, 2) to (7, 3).
                c.Add(excelSheet.Range[
                    c.Add(cells.Item[row, column]),
                    c.Add(cells.Item[row + data.GetLength(0) - 1, column + data.GetLength(1) - 1])]).Value = data;
                SetImageValues(row, column, data);
            }
        }

        /// <summary>
        /// 2次元データのうち画像情報の要素を、そのセルに画像として貼り付ける
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号</param>
        /// <param name="data">2次元データ</param>
        public void SetImageValues(int row, int column, object[,] data)
        {
            for (int i = 0; i < data.GetLength(0); i++)
            {
                for (int j = 0; j < data.GetLength(1); j++)
                {
                    if (data[i, j] is ExcelImageInfo imageInfo)
                    {
                        // Array indices offset the start cell, so data[1, 0] lands at (row + 1,
                        // column).
                        AddPicture(imageInfo, row + i, column + j);
                    }
                }
            }
        }
    }
}
