/*
 * Deletes a cell range or replaces a named shape's text on excelSheet, adding every intermediate
 * COM object in each call chain to a ComStack scoped to the method.
 */
using System;


using log4net;


using System.Drawing.Imaging;

using System.Windows.Forms;

namespace Velmeren.Common.Excel
{
    /// <summary>
    /// EXCELファイルの操作に関する処理を集約するクラス
    /// </summary>
    public partial class ExcelOperation : IDisposable
    {

        public void DeleteRange(int row1, int column1, int row2, int column2)
        {
            using (ComStack com = new ComStack())
            {
                // Cells is fetched once per corner, and each fetch is added separately; Delete
                // gets no shift argument, so Excel picks the shift direction.
                com.Add(excelSheet.Range[
                    com.Add(com.Add(excelSheet.Cells)[row1, column1]),
                    com.Add(com.Add(excelSheet.Cells)[row2, column2])
                    ]).Delete();
            }
        }

        public void SetSarpeText(string shapeName, string text)
        {
            using (ComStack com = new ComStack())
            {
                // Characters without arguments covers the shape's whole text, so the assignment
                // replaces all of it.
                com.Add(com.Add(com.Add(com.Add(excelSheet.Shapes)[shapeName]).TextFrame).Characters).Text = text;
            }
        }
    }    
}
