/*
 * Reads the text of a range's cell comment through late-bound COM calls, passing every
 * intermediate object to com.Add.
 */
using System;
using log4net;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        private string getComment(ComStack com, object range)
        {
            dynamic comment = com.Add(((dynamic)range).Comment);
            // A range without a comment yields null, which the method returns.
            if (comment != null)
            {
                return com.Add(com.Add(com.Add(comment.Shape).TextFrame).Characters).Text;
            }
            return null;
        }
    }
}
