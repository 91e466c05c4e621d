/*
 * Bit flags that can be combined; e.g. 3 sets both InsertRow and FirstMatchOnly.
 */
using System;

namespace Velmeren.Common.Excel
{
    [Flags]
    public enum MappingValuesOptions
    {
        None = 0,
        InsertRow = 1,
        FirstMatchOnly = 2
    }
}
