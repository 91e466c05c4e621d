using System.Drawing;

namespace Velmeren.Common.Excel
{
    /// <summary>
    /// セルに貼り付ける画像の情報
    /// </summary>
    public class ExcelImageInfo
    {
        /// <summary>
        /// 画像
        /// </summary>
        public Image Image { get; set; }

        /// <summary>
        /// ファイルにリンクするかどうか
        /// </summary>
        public MsoTriState LinkToFile { get; set; } = MsoTriState.msoFalse;

        /// <summary>
        /// ドキュメントと一緒に保存するかどうか
        /// </summary>
        public MsoTriState SaveWithDocument { get; set; } = MsoTriState.msoTrue;

        /// <summary>
        /// 画像サイズ
        /// </summary>
        public PictureSize PictureSize { get; set; }

        /// <summary>
        /// 画像の配置
        /// </summary>
        public PictureAlignment PictureAlignment { get; set; }
    }
}
