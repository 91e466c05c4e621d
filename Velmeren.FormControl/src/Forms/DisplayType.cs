namespace Velmeren.FormControl.Forms
{
    /// <summary>
    /// 処理モードを定義します。
    /// </summary>
    public enum DisplayType
    {
        /// <summary>
        /// コードを表示。
        /// </summary>
        Code,

        /// <summary>
        /// 名称を表示。
        /// </summary>
        Name,

        /// <summary>
        /// コードと名称を表示。
        /// </summary>
        Both
    }
}
