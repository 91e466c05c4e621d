namespace Velmeren.FormControl.Spread
{
    /// <summary>出力形式</summary>
    public enum SaveFileType
    {
        /// <summary>Excel</summary>
        Excel,

        /// <summary>CSV</summary>
        Csv
    }
}
