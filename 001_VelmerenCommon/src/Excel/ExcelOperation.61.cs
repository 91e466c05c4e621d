using System;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
    }
}
