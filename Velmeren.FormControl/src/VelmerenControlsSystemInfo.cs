/*
 * A single, lazily created set of default appearance values shared by the controls. It holds fore
 * and back colors and border styles for the form, title labels, input controls and spread grids in
 * normal, read-only, required and disabled states, plus placeholder text for null values. Instance
 * builds the object on first access, and the private constructor fills in every default. Every
 * property has a public setter, so a value changed through Instance is what every later reader of
 * Instance sees.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Velmeren.FormControl {
    #region VelmerenControlsSystemInfoクラス
    /// <summary>
    /// コントロールの既定の表示設定(色、枠線、NULL表示文字列)
    /// 非スレッドセーフ
    /// <remarks>
    /// 実装上の注意事項  <BR />
    /// <LIST TYPE="bullet">
    ///   <ITEM>スレッドセーフでないため、複数スレッドからアクセスする場合は呼び出し側で同期を取ること。</ITEM>
    /// </LIST>
    /// </remarks>
    /// </summary>
    public class VelmerenControlsSystemInfo {

        /// <summary>
        /// Backing field for Instance; it stays null until Instance is first read.
        /// </summary>
        private static VelmerenControlsSystemInfo systemInfo;
        /// <summary>
        /// Private, so Instance is the only way to obtain an object.
        /// </summary>
        private VelmerenControlsSystemInfo() {
            this.FormForeColor = SystemColors.ControlText;
            this.FormBackColor = SystemColors.Control;

            this.TitleForeColor = SystemColors.ControlText;
            // FromArgb takes alpha first, and 255 makes this fully opaque. Normal, read-only and
            // required titles all get this same back color and FixedSingle border, so among titles
            // only the required fore color (red) differs by default.
            this.TitleBackColor = Color.FromArgb(255, 240, 248, 255);
            this.TitleBorderStyle = BorderStyle.FixedSingle;

            this.TitleReadOnlyForeColor = SystemColors.ControlText;
            this.TitleReadOnlyBackColor = Color.FromArgb(255, 240, 248, 255);
            this.TitleReadOnlyBorderStyle = BorderStyle.FixedSingle;

            this.TitleRequiredForeColor = Color.Red;
            this.TitleRequiredBackColor = Color.FromArgb(255, 240, 248, 255);
            this.TitleRequiredBorderStyle = BorderStyle.FixedSingle;

            this.TitleDisabledForeColor = SystemColors.ControlText;

            this.InputForeColor = SystemColors.WindowText;
            // Normal and read-only inputs start with identical fore, back and alternation back
            // colors, so by default they differ only in border style: Fixed3D versus FixedSingle.
            this.InputBackColor = Color.FromArgb(255, 255, 255, 255);
            this.InputAlternationBackColor = Color.FromArgb(255, 255, 235, 205);
            this.InputBorderStyle = BorderStyle.Fixed3D;

            this.InputReadOnlyForeColor = SystemColors.WindowText;
            this.InputReadOnlyBackColor = Color.FromArgb(255, 255, 255, 255);
            this.InputReadOnlyBorderStyle = BorderStyle.FixedSingle;
            this.InputReadOnlyAlternationBackColor = Color.FromArgb(255, 255, 235, 205);

            this.InputRequiredForeColor = SystemColors.WindowText;
            // Required inputs are the only input state given their own back and alternation back
            // colors by default.
            this.InputRequiredBackColor = Color.FromArgb(255, 255, 228, 225);
            this.InputRequiredAlternationBackColor = Color.FromArgb(255, 220, 220, 220);
            this.InputRequiredBorderStyle = BorderStyle.Fixed3D;

            this.InputNegativeColor = Color.FromArgb(255, 255, 0, 0);

            this.InputDisabledForeColor = SystemColors.GrayText;
            this.InputDisabledBackColor = SystemColors.Control;

            this.InputSingleBorderColor = SystemColors.WindowFrame;

            this.InputAlternateDisplayNullForeColor = SystemColors.GrayText;
            // Both null texts start with the same string but are separate properties, so each can
            // be changed without affecting the other.
            this.InputAlternateDisplayNullText = "(必須)";
            this.InputAlternateNullForeColor = SystemColors.GrayText;
            this.InputAlternateNullText = "(必須)";

            this.SpreadGrayAreaBackColor = SystemColors.Control;
            // Color.Empty has IsEmpty true and is distinct from any concrete color. Six spread
            // colors start out this way, while the gray area gets SystemColors.Control.
            this.SpreadForeColor = Color.Empty;
            this.SpreadBackColor = Color.Empty;
            this.SpreadLockForeColor = Color.Empty;
            this.SpreadLockBackColor = Color.Empty;
            this.SpreadNullForeColor = Color.Empty;
            this.SpreadNullBackColor = Color.Empty;
            // Alpha 180 of 255 leaves these three back colors about 71% opaque (180/255 ≈ 0.706),
            // unlike the other explicit colors here, which use 255.
            this.SpreadAddBackColor = Color.FromArgb(180, 128, 255, 255);
            this.SpreadChangeBackColor = Color.FromArgb(180, 255, 255, 192);
            this.SpreadDeleteBackColor = Color.FromArgb(180, 255, 128, 128);
            this.SpreadKeyHedderForeColor = Color.FromArgb(255, 255, 0, 0);
        }
        #region 本プロパティ

        /// <summary>
        /// 本プロパティ
        /// </summary>
        public static VelmerenControlsSystemInfo Instance {
            get {
                // Check-then-create with no lock; once set, the same object is returned on every
                // later read.
                if (systemInfo == null) {
                    systemInfo = new VelmerenControlsSystemInfo();
                }
                return systemInfo;
            }
        }

        #endregion // 本プロパティ
        #region 画面
        public Color FormForeColor { get; set; }
        public Color FormBackColor { get; set; }
        #endregion
        #region タイトルラベル
        #region 通常
        public Color TitleForeColor { get; set; }
        public Color TitleBackColor { get; set; }
        public BorderStyle TitleBorderStyle { get; set; }
        #endregion
        #region 参照
        public Color TitleReadOnlyForeColor { get; set; }
        public Color TitleReadOnlyBackColor { get; set; }
        public BorderStyle TitleReadOnlyBorderStyle { get; set; }
        #endregion
        #region 必須
        public Color TitleRequiredForeColor { get; set; }
        public Color TitleRequiredBackColor { get; set; }
        public BorderStyle TitleRequiredBorderStyle { get; set; }
        #endregion
        /// <summary>
        /// Disabled titles have only a fore color default; no back color or border style exists for
        /// that state.
        /// </summary>
        public Color TitleDisabledForeColor { get; set; }
        #endregion
        #region 入力コントロール
        #region 通常
        public Color InputForeColor { get; set; }
        public Color InputBackColor { get; set; }
        public Color InputAlternationBackColor { get; set; }
        public BorderStyle InputBorderStyle { get; set; }
        #endregion
        #region 参照
        public Color InputReadOnlyForeColor { get; set; }
        public Color InputReadOnlyBackColor { get; set; }
        public Color InputReadOnlyAlternationBackColor { get; set; }
        public BorderStyle InputReadOnlyBorderStyle { get; set; }
        #endregion
        #region 必須
        public Color InputRequiredForeColor { get; set; }
        public Color InputRequiredBackColor { get; set; }
        public Color InputRequiredAlternationBackColor { get; set; }
        public BorderStyle InputRequiredBorderStyle { get; set; }
        #endregion
        /// <summary>
        /// Fully opaque, with only the red channel at 255.
        /// </summary>
        public Color InputNegativeColor { get; set; }
        public Color InputDisabledForeColor { get; set; }
        public Color InputDisabledBackColor { get; set; }
        /// <summary>
        /// A plain color with no matching border-style property; it defaults to
        /// SystemColors.WindowFrame.
        /// </summary>
        public Color InputSingleBorderColor { get; set; }
        #region 表示用NULL
        public Color InputAlternateDisplayNullForeColor { get; set; }
        public string InputAlternateDisplayNullText { get; set; }
        #endregion
        #region NULL
        public Color InputAlternateNullForeColor { get; set; }
        public string InputAlternateNullText { get; set; }
        #endregion // NULL
        #endregion // 入力コントロール
        #region スプレッドコントロール
        public Color SpreadGrayAreaBackColor { get; set; }
        public Color SpreadForeColor { get; set; }
        public Color SpreadBackColor { get; set; }
        public Color SpreadLockForeColor { get; set; }
        public Color SpreadLockBackColor { get; set; }
        public Color SpreadNullForeColor { get; set; }
        public Color SpreadNullBackColor { get; set; }
        public Color SpreadAddBackColor { get; set; }
        public Color SpreadChangeBackColor { get; set; }
        public Color SpreadDeleteBackColor { get; set; }
        /// <summary>
        /// Like the other members of this class, this value is only stored here and can be replaced
        /// at any time through Instance.
        /// </summary>
        public Color SpreadKeyHedderForeColor { get; set; }

        #endregion // スプレッド

    }
    #endregion // VelmerenControlsSystemInfoクラス

}
