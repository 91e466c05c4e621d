/*
 * Extends the FarPoint Spread grid with per-sheet column roles, typed cell reads, row helpers, a
 * header context menu, file export and saving of sort state. Column roles (key, required, locked,
 * hidden) are passed as enum types whose int values are column indexes. Each role is remembered
 * per sheet name, so the next call can undo the previous enum before applying the new one. A
 * right-click on a row or column header refreshes and shows the context menu, whose items lead to
 * Excel or CSV export, sort reset, frozen panes and clipboard copy. Exports go through SaveFile,
 * which writes a flattened copy of the active sheet built by CreateFileExportSpread and then opens
 * the file. Display colors and skins are applied by DisplayControl on EndInit and whenever
 * DisplayControled or Skin is set, and the per-sheet colors are also applied when a sheet is
 * added.
 */
using FarPoint.Excel;
using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using Velmeren.Common.Excel;
using Velmeren.Common.Log;
using Velmeren.Common.Utility;
using Velmeren.FormControl.Extensions;
using Velmeren.FormControl.Perpetuation;
using Velmeren.FormControl.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;

namespace Velmeren.FormControl.Spread
{
    /// <summary>
    /// Velmeren Spread コンポーネント クラスです。
    /// </summary>
    [ToolboxItem(true)]
    public class VelmerenSpread : FpSpread, ISupportInitialize, IDisplayControlable, IClearable, IPerpetuationSupport
    {
        /// <summary>
        /// Excel出力時にＴＲＵＥを出力する文字列を表します。
        /// </summary>
        protected static readonly string ExcelOutputTrue = "1";

        /// <summary>
        /// Excel出力時にＦＡＬＳＥを出力する文字列を表します。
        /// </summary>
        protected static readonly string ExcelOutputFalse = "0";

        /// <summary>
        /// ＢＯＯＬ型表示時【ＴＲＵＥ】のパターンを表します。
        /// </summary>
        protected static readonly string PatternBoolValueTrue = "^[Tt][Rr][Uu][Ee]$";
        /// <summary>
        /// ＢＯＯＬ型表示時【ＦＡＬＳＥ】のパターンを表します。
        /// </summary>
        protected static readonly string PatternBoolValueFalse = "^[Ff][Aa][Ll][Ss][Ee]$";

        /// <summary>
        /// ＥＸＣＥＬ保存用のフィルター文字列を表します。
        /// </summary>
        protected static readonly string SaveDialogFilterExcel = "Excel ブック|*.xlsx|Excel 97-2003 ブック|*.xls";
        /// <summary>
        /// ＣＳＶ保存用のフィルター文字列を表します。
        /// </summary>
        protected static readonly string SaveDialogFilterCsv = "CSV (カンマ区切り)|*.csv";

        /// <summary>
        /// ＥＸＣＥＬファイル拡張子判定用パターン文字列を表します。
        /// </summary>
        protected static readonly string PatternExtensionExcel = "^.[Xx][Ll][Ss][Xx]$";

        /// <summary>
        /// 「セルで固定」メニュー文言を表します。
        /// </summary>
        protected static readonly string FrozenCellText = "セルで固定";

        /// <summary>
        /// 「セルの固定を解除」メニュー文言を表します。
        /// </summary>
        protected static readonly string UnFrozenCellText = "セルの固定を解除";

        /// <summary>
        /// 「列で固定」メニュー文言を表します。
        /// </summary>
        protected static readonly string FrozenColumnText = "列で固定";

        /// <summary>
        /// 「列の固定を解除」メニュー文言を表します。
        /// </summary>
        protected static readonly string UnFrozenColumnText = "列の固定を解除";

        /// <summary>
        /// 「行で固定」メニュー文言を表します。
        /// </summary>
        protected static readonly string FrozenRowText = "行で固定";

        /// <summary>
        /// 「行の固定を解除」メニュー文言を表します。
        /// </summary>
        protected static readonly string UnFrozenRowText = "行の固定を解除";

        /// <summary>
        /// スキン情報を表します。
        /// </summary>
        protected SpreadSkin skin;

        /// <summary>
        /// キーカラム情報を表します。
        /// </summary>
        protected Dictionary<string, Type> keyColumnInfo;

        /// <summary>
        /// 必須カラム情報を表します。
        /// </summary>
        protected Dictionary<string, Type> requiredColumnInfo;

        /// <summary>
        /// ロック済みカラム情報を表します。
        /// </summary>
        protected Dictionary<string, Type> lockedColumnInfo;

        /// <summary>
        /// 非表示カラム情報を表します。
        /// </summary>
        protected Dictionary<string, Type> hiddenColumnInfo;

        /// <summary>
        /// 並び替え情報を表します。
        /// </summary>
        protected Dictionary<string, SortInfo[]> sortInfoDictionary;

        /// <summary>
        /// コントロールの表示制御を行うかどうかを表します。
        /// </summary>
        protected bool displayControled;

        /// <summary>
        /// Container that owns cmsMenu, because the menu is created with it; Dispose releases the
        /// menu through this container.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Header context menu. OnCellClick shows it on a right-click on a row or column header,
        /// after setting which items are visible.
        /// </summary>
        private ContextMenuStrip cmsMenu;
        /// <summary>
        /// Parent item for the two Excel export entries; OnCellClick shows it only when
        /// UseOutputExcel is true.
        /// </summary>
        private ToolStripMenuItem tmiExcel;
        /// <summary>
        /// Writes the Excel file to the desktop under the default file name.
        /// </summary>
        private ToolStripMenuItem tmiExcelDesktop;
        /// <summary>
        /// Lets the user choose the Excel file location through saveFileDialog.
        /// </summary>
        private ToolStripMenuItem tmiExcelAny;
        /// <summary>
        /// Shared by the Excel and CSV "any location" handlers. Each handler sets FileName and
        /// Filter again before showing it, so the last export type does not carry over.
        /// </summary>
        private SaveFileDialog saveFileDialog;
        /// <summary>
        /// Parent item for sort setting and sort reset; shown only when UseSort is true.
        /// </summary>
        private ToolStripMenuItem timSort;
        /// <summary>
        /// Hidden every time the menu opens.
        /// </summary>
        private ToolStripMenuItem timVisible;
        private ToolStripMenuItem timSortSetting;
        /// <summary>
        /// Resets the sort of the active sheet and forgets its stored sort state.
        /// </summary>
        private ToolStripMenuItem timSortClear;
        /// <summary>
        /// Parent item of the three freeze entries; shown only when UseFrozen is true.
        /// </summary>
        private ToolStripMenuItem timFrozen;
        /// <summary>
        /// Its Text is switched between freeze and unfreeze by setFrozenMenuState, and its click
        /// handler reads that Text back to decide what to do.
        /// </summary>
        private ToolStripMenuItem timFrozenCell;
        /// <summary>
        /// Same text-driven toggle as the cell item, for columns only.
        /// </summary>
        private ToolStripMenuItem timFrozenColumn;
        /// <summary>
        /// Same text-driven toggle as the cell item, for rows only.
        /// </summary>
        private ToolStripMenuItem timFrozenRow;
        /// <summary>
        /// Parent item for the two CSV export entries; shown only when UseOutputCsv is true.
        /// </summary>
        private ToolStripMenuItem timCsv;
        /// <summary>
        /// Writes the CSV file to the desktop under the default file name.
        /// </summary>
        private ToolStripMenuItem tmiCsvDesktop;
        /// <summary>
        /// Lets the user choose the CSV file location through saveFileDialog.
        /// </summary>
        private ToolStripMenuItem tmiCsvAny;
        /// <summary>
        /// Copies the whole active sheet with headers to the clipboard.
        /// </summary>
        private ToolStripMenuItem timClipboardCopy;

        /// <summary>
        /// VelmerenSpread コントロールの新しいインスタンスを生成します。
        /// </summary>
        public VelmerenSpread()
        {
            // Builds the context menu and runs the BeginInit/EndInit pair on this control. The
            // EndInit override therefore runs before initializeControl, while displayControled is
            // still false and skin still null, so its display pass applies nothing yet.
            this.InitializeComponent();
            // Creates the role and sort dictionaries, sets property defaults and attaches the
            // sheet-added handler. The dictionaries must exist before any Set...Columns, sort or
            // persistence call.
            this.initializeControl();
        }

        /// <summary>
        /// コントロールの表示制御を行うかどうかを取得または設定します。
        /// </summary>
        [Browsable(true)]
        [Category("Velmeren Library West")]
        [DefaultValue(true)]
        [Description("コントロールの表示制御を行うかどうかを表します。")]
        public bool DisplayControled
        {
            get
            {
                return this.displayControled;
            }
            set
            {
                // Any assignment, even of the same value, reapplies skin and sheet colors and then
                // raises DisplayControledChanged. Handlers therefore see the display already
                // updated.
                this.displayControled = value;
                this.DisplayControl();
                this.OnDisplayControledChanged(new EventArgs());
            }
        }

        /// <summary>
        /// ＤｉｓｐｌａｙＣｏｎｔｒｏｌｄ プロパティをシリアル化するかどうかを示す値を返します。
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeDisplayControled()
        {
            // Pairs with DefaultValue(true): the designer writes the property only when it is
            // false. The other Use... flags follow the same pattern.
            return !this.DisplayControled;
        }

        /// <summary>
        /// ＤｉｓｐｌａｙＣｏｎｔｒｏｌｄ プロパティを既定値にリセットします。
        /// </summary>
        public void ResetDisplayControled()
        {
            // Goes through the setter, so a reset also reapplies the display and raises
            // DisplayControledChanged.
            this.DisplayControled = true;
        }

        /// <summary>
        /// When true, OnPreviewKeyDown lets Tab and Shift+Tab leave the grid while the active sheet
        /// has no rows. initializeControl sets it to true to match its DefaultValue. Unlike the
        /// other Use... flags, it has no ShouldSerialize or Reset method.
        /// </summary>
        [Browsable(true)]
        [Category("Velmeren Library West")]
        [DefaultValue(true)]
        [Description("シートの行数が０の場合にTABキーをキーインすると次のコントロールに移動します。")]
        public bool UsePreviewKeyDown { get; set; }
        /// <summary>
        /// Excel ファイル出力機能を使用するかどうかを取得または設定します。
        /// </summary>
        [Browsable(true)]
        [Category("Velmeren Library West")]
        [DefaultValue(true)]
        [Description("Excel ファイル出力機能を使用するかどうかを表します。")]
        public bool UseOutputExcel { get; set; }

        /// <summary>
        /// ＵｓｅＯｕｔｐｕｔＥｘｃｅｌ プロパティをシリアル化するかどうかを示す値を返します。
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeUseOutputExcel()
        {
            // The flag is read only when the header menu opens, so a change takes effect on the
            // next right-click. ExportExcel and ExportExcelDesktop can still be called from code
            // whatever its value.
            return !this.UseOutputExcel;
        }

        /// <summary>
        /// ＵｓｅＯｕｔｐｕｔＥｘｃｅｌ プロパティを既定値にリセットします。
        /// </summary>
        public void ResetUseOutputExcel()
        {
            // Restores the default value, which shows the Excel menu again on the next
            // right-click.
            this.UseOutputExcel = true;
        }

        /// <summary>
        /// CSV ファイル出力機能を使用するかどうかを取得または設定します。
        /// </summary>
        [Browsable(true)]
        [Category("Velmeren Library West")]
        [DefaultValue(true)]
        [Description("CSV ファイル出力機能を使用するかどうかを表します。")]
        public bool UseOutputCsv { get; set; }

        /// <summary>
        /// ＵｓｅＯｕｔｐｕｔＣｓｖ プロパティをシリアル化するかどうかを示す値を返します。
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeUseOutputCsv()
        {
            // Controls only whether the CSV menu is visible; ExportCsv and ExportCsvDesktop do not
            // check it.
            return !this.UseOutputCsv;
        }

        /// <summary>
        /// ＵｓｅＯｕｔｐｕｔＣｓｖ プロパティを既定値にリセットします。
        /// </summary>
        public void ResetUseOutputCsv()
        {
            // Restores the default value, which shows the CSV menu again on the next right-click.
            this.UseOutputCsv = true;
        }

        /// <summary>
        /// 並び替え機能を使用するかどうかを取得または設定します。
        /// </summary>
        [Browsable(true)]
        [Category("Velmeren Library West")]
        [DefaultValue(true)]
        [Description("並び替え機能を使用するかどうかを表します。")]
        public bool UseSort { get; set; }

        /// <summary>
        /// ＵｓｅＳｏｒｔ プロパティをシリアル化するかどうかを示す値を返します。
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeUseSort()
        {
            // Hides or shows only the sort menu item; the sort dictionary and the persistence
            // methods do not read this flag.
            return !this.UseSort;
        }

        /// <summary>
        /// ＵｓｅＳｏｒｔ プロパティを既定値にリセットします。
        /// </summary>
        public void ResetUseSort()
        {
            // Restores the default value, which shows the sort menu again.
            this.UseSort = true;
        }

        /// <summary>
        /// ウィンドウ枠の固定機能を使用するかどうかを取得または設定します。
        /// </summary>
        [Browsable(true)]
        [Category("Velmeren Library West")]
        [DefaultValue(true)]
        [Description("ウィンドウ枠の固定機能を使用するかどうかを表します。")]
        public bool UseFrozen { get; set; }

        /// <summary>
        /// ＵｓｅＦｒｏｚｅｎ プロパティをシリアル化するかどうかを示す値を返します。
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeUseFrozen()
        {
            // When false, the freeze menu is hidden, but panes already frozen on a sheet stay
            // frozen.
            return !this.UseFrozen;
        }

        /// <summary>
        /// ＵｓｅＦｒｏｚｅｎ プロパティを既定値にリセットします。
        /// </summary>
        public void ResetUseFrozen()
        {
            // Restores the default value, which shows the freeze menu again.
            this.UseFrozen = true;
        }

        /// <summary>
        /// クリップボードコピー機能を使用するかどうかを取得または設定します。
        /// </summary>
        [Browsable(true)]
        [Category("Velmeren Library West")]
        [DefaultValue(true)]
        [Description("クリップボードコピー機能を使用するかどうかを表します。")]
        public bool UseClipboardCopy { get; set; }

        /// <summary>
        /// ＵｓｅＣｌｉｐｂｏａｒｄＣｏｐｙ プロパティをシリアル化するかどうかを示す値を返します。
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeUseClipboardCopy()
        {
            // Affects only the visibility of the clipboard menu item.
            return !this.UseClipboardCopy;
        }

        /// <summary>
        /// ＵｓｅＣｌｉｐｂｏａｒｄＣｏｐｙ プロパティを既定値にリセットします。
        /// </summary>
        public void ResetUseClipboardCopy()
        {
            // Restores the default value, which shows the clipboard menu item again.
            this.UseClipboardCopy = true;
        }

        /// <summary>
        /// このコンポーネントで、セルが編集モードになったときにそのセルの既存の内容を選択するかどうかを取得または設定します。
        /// </summary>
        [Category("Velmeren Library West")]
        [DefaultValue(true)]
        [Description("このコンポーネントで、セルが編集モードになったときにそのセルの既存の内容を選択するかどうかを取得または設定します。")]
        public new bool EditModeReplace
        {
            get
            {
                // Redeclared with new so that this class can give it its own designer category and
                // default; the stored value stays in the base property.
                return base.EditModeReplace;
            }
            set
            {
                base.EditModeReplace = value;
            }
        }

        /// <summary>
        /// ＥｄｉｔＭｏｄｅＲｅｐｌａｃｅ プロパティをシリアル化するかどうかを示す値を返します。
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeEditModeReplace()
        {
            // initializeControl sets true, so only false is written by the designer.
            return !this.EditModeReplace;
        }

        /// <summary>
        /// ＥｄｉｔＭｏｄｅＲｅｐｌａｃｅ プロパティを既定値にリセットします。
        /// </summary>
        public void ResetEditModeReplace()
        {
            // Resets to true, the same value initializeControl sets.
            this.EditModeReplace = true;
        }

        /// <summary>
        /// このコンポーネントで、水平スクロールバーをいつ表示するかを取得または設定します。
        /// </summary>
        [Category("Velmeren Library West")]
        [DefaultValue(typeof(ScrollBarPolicy), "AsNeeded")]
        [Description("このコンポーネントで、水平スクロールバーをいつ表示するかを取得します。")]
        public new ScrollBarPolicy HorizontalScrollBarPolicy
        {
            get
            {
                return base.HorizontalScrollBarPolicy;
            }
            set
            {
                base.HorizontalScrollBarPolicy = value;
            }
        }

        /// <summary>
        /// ＨｏｒｉｚｏｎｔａｌＳｃｒｏｌｌＢａｒＰｏｌｉｃｙ プロパティをシリアル化するかどうかを示す値を返します。
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeHorizontalScrollBarPolicy()
        {
            // Written by the designer only when the policy differs from AsNeeded, which is what
            // initializeControl sets.
            return this.HorizontalScrollBarPolicy != ScrollBarPolicy.AsNeeded;
        }

        /// <summary>
        /// ＨｏｒｉｚｏｎｔａｌＳｃｒｏｌｌＢａｒＰｏｌｉｃｙ プロパティを既定値にリセットします。
        /// </summary>
        public void ResetHorizontalScrollBarPolicy()
        {
            // Restores AsNeeded, matching the DefaultValue attribute.
            this.HorizontalScrollBarPolicy = ScrollBarPolicy.AsNeeded;
        }

        /// <summary>
        /// このコンポーネントで、垂直スクロールバーをいつ表示するかを取得または設定します。
        /// </summary>
        [Category("Velmeren Library West")]
        [DefaultValue(typeof(ScrollBarPolicy), "AsNeeded")]
        [Description("このコンポーネントで、垂直スクロールバーをいつ表示するかを取得します。")]
        public new ScrollBarPolicy VerticalScrollBarPolicy
        {
            get
            {
                return base.VerticalScrollBarPolicy;
            }
            set
            {
                base.VerticalScrollBarPolicy = value;
            }
        }

        /// <summary>
        /// ＶｅｒｔｉｃａｌＳｃｒｏｌｌＢａｒＰｏｌｉｃｙ プロパティをシリアル化するかどうかを示す値を返します。
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeVerticalScrollBarPolicy()
        {
            // Same rule as the horizontal policy: only values other than AsNeeded are written.
            return this.VerticalScrollBarPolicy != ScrollBarPolicy.AsNeeded;
        }

        /// <summary>
        /// ＶｅｒｔｉｃａｌＳｃｒｏｌｌＢａｒＰｏｌｉｃｙ プロパティを既定値にリセットします。
        /// </summary>
        public void ResetVerticalScrollBarPolicy()
        {
            // Restores AsNeeded, matching the DefaultValue attribute.
            this.VerticalScrollBarPolicy = ScrollBarPolicy.AsNeeded;
        }

        /// <summary>
        /// Spread のスキンを取得または設定します。
        /// </summary>
        /// <value>The skin.</value>
        [Category("Velmeren Library West")]
        [DefaultValue(typeof(SpreadSkin), "Default")]
        [Description("Spread のスキンを取得または設定します。")]
        public new SpreadSkin Skin
        {
            get
            {
                return this.skin;
            }
            set
            {
                // Stores a new SpreadSkin built from the given skin and then reapplies the
                // display. DisplayControlSkin applies this stored skin only while DisplayControled
                // is false. With the default of true, the assigned skin is kept but the enhanced
                // skin built by DisplayControlSkin is the one shown.
                this.skin = new SpreadSkin(value);
                this.DisplayControl();
            }
        }

        /// <summary>
        /// コントロールが永続化するかどうかを取得または設定します。
        /// </summary>
        [Browsable(true)]
        [Category("Velmeren Library West")]
        [DefaultValue(false)]
        [Description("コントロールが永続化するかどうかを取得または設定します。")]
        public bool Perpetuation { get; set; }

        /// <summary>
        /// コントロールが永続化の設定を行う際に利用するシリアル ID 取得または設定します。
        /// </summary>
        [Browsable(true)]
        [Category("Velmeren Library West")]
        [DefaultValue("")]
        [Description("コントロールが永続化の設定を行う際に利用するシリアル ID 取得または設定します。")]
        public string PerpetuationSerialId { get; set; }

        /// <summary>
        /// Reports SpreadPerpetuationSettings as the settings type. This is the type that
        /// LoadPerpetuationSettings casts to and GetSavePerpetuationSettings creates.
        /// </summary>
        [Browsable(false)]
        public Type PerpetuationSettingsType
        {
            get
            {
                return typeof(SpreadPerpetuationSettings);
            }
        }

        /// <summary>
        ///  CanSelect メソッドのオーバーライド（単体でセルが選択不能なケースを理解し、適切なハンドリングを追加）
        /// </summary>
        /// <value><c>true</c> if this instance can select; otherwise, <c>false</c>.</value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool CanSelect
        {
            get
            {
                // With no active sheet, or an active sheet without rows, the control reports
                // false. This is the same state in which OnPreviewKeyDown passes Tab focus on;
                // otherwise the base rule decides.
                if (this.ActiveSheet == null || this.ActiveSheet.RowCount == 0)
                {
                    return false;
                }

                return base.CanSelect;
            }
        }

        /// <summary>
        /// DisplayControled プロパティの値が変更されたときに発生します。
        /// </summary>
        [Browsable(true)]
        [Category("Velmeren Library West")]
        [Description("DisplayControled プロパティの値が変更されたときに発生します。")]
        public event EventHandler DisplayControledChanged;

        /// <summary>
        /// ユーザーがセルの選択ボックスから選択フォームを開き、値を選択したときに発生します。
        /// </summary>
        [Browsable(true)]
        [Category("Velmeren Library West")]
        [Description("ユーザーがセルの選択ボックスから選択フォームを開き、値を選択したときに発生します。")]
        public event SelectionBoxSelectedNotifyEventHandler SelectionBoxSelected;

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        protected virtual void initializeControl()
        {
            // One dictionary per column role, keyed by sheet name and holding the enum type last
            // applied to that sheet. The Set...Columns methods read the old entry to undo it
            // before storing the new one.
            this.keyColumnInfo = new Dictionary<string, Type>();
            this.requiredColumnInfo = new Dictionary<string, Type>();
            this.lockedColumnInfo = new Dictionary<string, Type>();
            this.hiddenColumnInfo = new Dictionary<string, Type>();
            // Sort state per sheet name. sortInfoDictionary is replaced as a whole by
            // LoadPerpetuationSettings and handed out as a whole by GetSavePerpetuationSettings.
            this.sortInfoDictionary = new Dictionary<string, SortInfo[]>();

            // These three go through the redeclared properties and give them the values that their
            // DefaultValue attributes and ShouldSerialize methods treat as the default.
            this.EditModeReplace = true;
            this.HorizontalScrollBarPolicy = ScrollBarPolicy.AsNeeded;
            this.VerticalScrollBarPolicy = ScrollBarPolicy.AsNeeded;

            // Sets the field directly rather than the property, so no display pass runs and no
            // changed event is raised during construction.
            this.displayControled = true;
            // Default skin that DisplayControlSkin falls back to once DisplayControled is turned
            // off.
            this.skin = DefaultSpreadSkins.Default;
            this.UseOutputExcel = true;
            this.UseOutputCsv = true;
            this.UseSort = true;
            this.UseFrozen = true;
            this.UseClipboardCopy = true;
            // Matches the DefaultValue(true) on UsePreviewKeyDown.
            this.UsePreviewKeyDown = true;

            // Sheets added after this point reach sheetChanged and get display colors and disabled
            // auto generation. Sheets present before this line do not pass through that handler.
            base.Sheets.Changed += new CollectionChangeEventHandler(this.sheetChanged);
        }

        /// <summary>
        /// コントロールの初期化処理を実施します。
        /// </summary>
        public virtual void BeginInit()
        {
        }

        /// <summary>
        /// コントロールの初期化処理を終了します。
        /// </summary>
        public virtual void EndInit()
        {
            // At run time, finishing initialization empties every sheet and applies the display
            // settings. In the designer, the sheets are left as designed.
            if (!this.IsDesignMode())
            {
                this.Clear();
                this.DisplayControl();
            }
        }

        /// <summary>
        /// シートの行数が０の場合に TAB キーで次のコントロールへ移動します。
        /// </summary>
        /// <param name="e">キー情報</param>
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            // The base handling runs first. The Tab redirect below only adds a focus move and does
            // not mark the key as handled.
            base.OnPreviewKeyDown(e);
            if (UsePreviewKeyDown)
            {
                // The redirect applies only to an absent or empty active sheet, the same state in
                // which CanSelect reports false.
                if (this.ActiveSheet == null || this.ActiveSheet.RowCount == 0)
                {
                    var frm = this.FindForm();
                    if (frm != null)
                    {
                        // Shift+Tab moves focus backward; plain Tab moves it forward.
                        var forward = !e.Shift;
                        // Acts only for the Tab key and only while the form's ActiveControl is
                        // this grid.
                        if (e.KeyCode == Keys.Tab
                            && frm.ActiveControl == this)
                        {
                            // Moves to the next control in tab order, counting only tab stops,
                            // going into nested containers and wrapping around at the end.
                            frm.SelectNextControl(
                                this, forward, true, true, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A right-click on a row or column header sets each menu item's visibility from the Use...
        /// flags, sets the freeze item texts and shows the menu at the click point. Clicks on data
        /// cells, and clicks with other buttons, only reach the base handler.
        /// </summary>
        protected override void OnCellClick(CellClickEventArgs e)
        {
            if (e.ColumnHeader || e.RowHeader)
            {
                if (e.Button == MouseButtons.Right)
                {
                    // Excel出力は機能を使用する場合のみ表示する
                    this.tmiExcel.Visible = this.UseOutputExcel;

                    // CSV出力は機能を使用する場合のみ表示する
                    this.timCsv.Visible = this.UseOutputCsv;

                    // 並び替え機能は機能を使用する場合のみ表示する
                    this.timSort.Visible = this.UseSort;

                    // ウィンドウ枠の固定機能は機能を使用する場合のみ表示する
                    this.timFrozen.Visible = this.UseFrozen;
                    // Must run before the menu opens. The freeze click handlers choose between
                    // freezing and unfreezing by comparing their own Text, and this call is what
                    // sets that Text.
                    this.setFrozenMenuState();

                    // 表示・非表示は未実装なので非表示
                    this.timVisible.Visible = false;

                    // クリップボードコピー機能は機能を使用する場合のみ表示する
                    this.timClipboardCopy.Visible = this.UseClipboardCopy;

                    // The menu opens at the click position, given in this control's coordinates.
                    this.cmsMenu.Show(this, e.X, e.Y);
                }
            }

            // The base click handling runs after the menu is shown, for header clicks as well as
            // data cells.
            base.OnCellClick(e);
        }

        protected virtual void OnDisplayControledChanged(EventArgs e)
        {
            if (this.DisplayControledChanged != null)
            {
                // The event is raised only when at least one handler is attached.
                this.DisplayControledChanged(this, e);
            }
        }

        /// <summary>
        /// Handles the EditModeOn event of the VelmerenSpread control.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnEditModeOn(EventArgs e)
        {
            // Adds nothing to the base behavior.
            base.OnEditModeOn(e);
        }

        protected virtual void OnSelectionBoxSelected(SelectionBoxSelectedNotifyEventArgs e)
        {
            if (this.SelectionBoxSelected != null)
            {
                // Raised only when at least one handler is attached; nothing in this class calls
                // this method itself.
                this.SelectionBoxSelected(this, e);
            }
        }

        /// <summary>
        /// シートが追加された時（タブ作成時）に呼ばれる
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">コレクションチェンジイベントパラメータ</param>
        protected virtual void sheetChanged(object sender, CollectionChangeEventArgs e)
        {
            // Only additions are handled. Removing a sheet leaves its entries in the role and sort
            // dictionaries.
            if (e.Action == CollectionChangeAction.Add)
            {
                // For an Add action, the changed element is the added SheetView.
                var sheet = (SheetView)e.Element;
                // Applies the shared sheet colors to the new sheet, subject to the same run-time
                // and DisplayControled checks as DisplayControl.
                this.displayControlSheetView(sheet);
                // With these three switched off, assigning a DataSource does not generate columns,
                // pick cell types or resize widths. The column layout then comes from the sheet's
                // own setup and from BindDataColumns.
                sheet.AutoGenerateColumns = false;
                sheet.DataAutoCellTypes = false;
                sheet.DataAutoSizeColumns = false;
            }
        }

        /// <summary>
        /// Excel（デスクトップ）出力メニューが押された時
        /// </summary>
        protected virtual void tmiExcelDesktop_Click(object sender, EventArgs e)
        {
            // Writes to the desktop under the default .xlsx name; the boolean result is not used
            // here.
            this.ExportExcelDesktop();
        }

        /// <summary>
        /// Excel（任意の場所）出力メニューが押された時
        /// </summary>
        protected virtual void tmiExcelAny_Click(object sender, EventArgs e)
        {
            // 保存ファイルダイアログの初期化
            this.saveFileDialog.FileName = this.getExcelDefaultFileName();
            // The dialog is shared with the CSV handler, so the suggested .xlsx name and the Excel
            // filter are set again each time it opens.
            this.saveFileDialog.Filter = SaveDialogFilterExcel;

            // 保存ファイルダイアログの呼び出し
            var dialogResult = this.saveFileDialog.ShowDialog();

            // OKが押されている場合
            if (dialogResult == DialogResult.OK)
            {
                // ExportExcel opens the file after a successful save. A failed save returns false,
                // which this handler does not report.
                this.ExportExcel(this.saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// ＣＳＶ（デスクトップ）出力メニューが押された時
        /// </summary>
        protected virtual void tmiCsvDesktop_Click(object sender, EventArgs e)
        {
            // Writes to the desktop under the default .csv name; the boolean result is not used.
            this.ExportCsvDesktop();
        }

        /// <summary>
        /// Counterpart of the Excel "any location" handler: sets the suggested .csv name and the
        /// CSV filter on the shared dialog, then exports only if the user confirms.
        /// </summary>
        public void tmiCsvAny_Click(object sender, EventArgs e)
        {
            // 保存ファイルダイアログの初期化
            this.saveFileDialog.FileName = this.getCsvDefaultFileName();
            // Replaces any Excel filter left on the shared dialog by an earlier export.
            this.saveFileDialog.Filter = SaveDialogFilterCsv;

            // 保存ファイルダイアログの呼び出し
            var dialogResult = this.saveFileDialog.ShowDialog();

            // OKが押されている場合
            if (dialogResult == DialogResult.OK)
            {
                // The path chosen in the dialog is written as CSV whatever extension the user
                // typed.
                this.ExportCsv(this.saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// 並び替えリセットボタンが押された時
        /// </summary>
        protected virtual void timSortClear_Click(object sender, EventArgs e)
        {
            // Removes the sort arrow from every column of the active sheet.
            for (int i = 0; i < this.ActiveSheet.ColumnCount; i++)
            {
                this.ActiveSheet.Columns[i].SortIndicator = SortIndicator.None;
            }

            // Puts the view rows back in data-model order, undoing any sort applied to the view.
            this.ActiveSheet.Models.ResetViewRowIndexes();
            // Forgets the sheet's stored sort, so it no longer appears in the settings returned by
            // GetSavePerpetuationSettings.
            this.removeSortInfo(this.ActiveSheet.SheetName);
        }

        /// <summary>
        /// ウィンドウ枠の固定「セルの固定」OR「セルの固定を解除」が押された時
        /// </summary>
        protected virtual void timFrozenCell_Click(object sender, EventArgs e)
        {
            // メニューの文字列で固定または解除を判定
            if (((ToolStripMenuItem)sender).Text == FrozenCellText)
            {
                // 現在の【行】【列】を取得
                var row = this.ActiveSheet.ActiveRowIndex;
                // The handler reads its own Text, set by setFrozenMenuState when the menu opened.
                // That Text decides between freezing at the active cell and releasing all frozen
                // panes.
                var column = this.ActiveSheet.ActiveColumnIndex;

                // 現在の【行】【列】が固定できない場合何もせず終了
                if (!(IsValidRangeRow(this.ActiveSheet, row) && IsValidRangeColumn(this.ActiveSheet, column)))
                {
                    // An active row or column outside the sheet, for example on a sheet with no
                    // rows, leaves the frozen state unchanged.
                    return;
                }

                // 固定
                this.ActiveSheet.FrozenRowCount = row;
                // The frozen counts equal the active indexes, so the active cell's own row and
                // column stay scrollable. Example: an active cell at row 3, column 2 freezes rows
                // 0 to 2 and columns 0 to 1. An active cell in row 0 or column 0 gives a count of
                // 0 on that axis, so nothing is frozen there.
                this.ActiveSheet.FrozenColumnCount = column;
            }
            else
            {
                // 解除
                this.ActiveSheet.FrozenRowCount = 0;
                // Unfreezing clears both axes.
                this.ActiveSheet.FrozenColumnCount = 0;
            }
        }

        /// <summary>
        /// ウィンドウ枠の固定「列まで固定」OR「列の固定を解除」が押された時
        /// </summary>
        protected virtual void timFrozenColumn_Click(object sender, EventArgs e)
        {
            // メニューの文字列で固定または解除を判定
            if (((ToolStripMenuItem)sender).Text == FrozenColumnText)
            {
                // 現在の【列】を取得
                var column = this.ActiveSheet.ActiveColumnIndex;

                // 現在の【列】が固定できない場合何もせず終了
                if (!(IsValidRangeColumn(this.ActiveSheet, column)))
                {
                    // Freezing by column uses the active column index as the frozen column count
                    // and then clears any row freeze, so only columns stay fixed. An invalid
                    // active column leaves everything as it is.
                    return;
                }

                // 固定
                this.ActiveSheet.FrozenColumnCount = column;

                // 【行】固定解除
                this.ActiveSheet.FrozenRowCount = 0;
            }
            else
            {
                // 解除
                this.ActiveSheet.FrozenColumnCount = 0;
                // Both axes are cleared on unfreeze, whichever freeze mode was active.
                this.ActiveSheet.FrozenRowCount = 0;
            }
        }

        /// <summary>
        /// ウィンドウ枠の固定「行まで固定」OR「行の固定を解除」が押された時
        /// </summary>
        protected virtual void timFrozenRow_Click(object sender, EventArgs e)
        {
            // メニューの文字列で固定または解除を判定
            if (((ToolStripMenuItem)sender).Text == FrozenRowText)
            {
                // 現在の【行】を取得
                var row = this.ActiveSheet.ActiveRowIndex;

                // 現在の【行】が固定できない場合何もせず終了
                if (!(IsValidRangeRow(this.ActiveSheet, row)))
                {
                    // Freezing by row uses the active row index as the frozen row count and then
                    // clears any column freeze. Example: active row 5 fixes rows 0 to 4. An
                    // invalid active row, such as on an empty sheet, changes nothing.
                    return;
                }

                // 固定
                this.ActiveSheet.FrozenRowCount = row;

                // 【列】固定解除
                this.ActiveSheet.FrozenColumnCount = 0;
            }
            else
            {
                // 解除
                this.ActiveSheet.FrozenRowCount = 0;
                // Both axes are cleared on unfreeze.
                this.ActiveSheet.FrozenColumnCount = 0;
            }
        }

        /// <summary>
        /// クリップボードへコピーボタンが押された時
        /// </summary>
        protected virtual void timClipboardCopy_Click(object sender, EventArgs e)
        {
            // 操作モードを【Normal】へ変更
            var operationMode = this.ActiveSheet.OperationMode;
            // The current operation mode is saved and the sheet is switched to Normal while the
            // selection is added and copied. The saved mode is put back afterward.
            this.ActiveSheet.OperationMode = OperationMode.Normal;

            // As in RemoveRows, a row of -1 stands for all rows. Across all columns, this selects
            // the whole sheet whatever the user had selected. The range is added to the existing
            // selections rather than replacing them.
            this.ActiveSheet.AddSelection(-1, 0, this.ActiveSheet.RowCount, this.ActiveSheet.ColumnCount);

            // クリップボードへコピー
            this.ActiveSheet.ClipboardCopy(ClipboardCopyOptions.ColumnHeaders | ClipboardCopyOptions.RowHeaders);

            // 操作モードを【戻す】
            this.ActiveSheet.OperationMode = operationMode;
        }

        /// <summary>
        /// キーカラム情報を設定します。
        /// </summary>
        /// <param name="enumType">カラム情報を列挙した列挙型</param>
        public void SetKeyColumns(Type enumType)
        {
            // Targets the active sheet.
            this.SetKeyColumns(this.ActiveSheetIndex, enumType);
        }

        /// <summary>
        /// キーカラム情報を設定します。
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        /// <param name="enumType">カラム情報を列挙した列挙型</param>
        public void SetKeyColumns(int sheetIndex, Type enumType)
        {
            if (!this.IsValidRangeSheetIndex(sheetIndex))
            {
                // An out-of-range index is ignored without error, and nothing is stored.
                return;
            }

            // The sheet is looked up by index and then handled by name inside the SheetView
            // overload.
            this.SetKeyColumns(this.Sheets[sheetIndex], enumType);
        }

        /// <summary>
        /// キーカラム情報を設定します。
        /// </summary>
        /// <param name="sheet">シートオブジェクト</param>
        /// <param name="enumType">カラム情報を列挙した列挙型</param>
        public void SetKeyColumns(SheetView sheet, Type enumType)
        {
            // 設定を解除するキーカラムを取得
            Type tmpEnum = this.getColumnInfo(this.keyColumnInfo, sheet.SheetName);

            // The enum last stored for this sheet is undone first: header color back to default
            // and column unlocked. Values are unboxed with (int), so the enum's underlying type
            // must be int, and each value is a column index. Example: enum { Code = 0, Branch = 3
            // } marks columns 0 and 3.
            if (tmpEnum != null)
            {
                foreach (var type in Enum.GetValues(tmpEnum))
                {
                    // データリストの【前景色】を既定に戻す
                    sheet.ColumnHeader.Columns[(int)type].ForeColor = System.Drawing.Color.Empty;
                    // Key and locked roles both write Column.Locked, so whichever of SetKeyColumns
                    // and LockedColumns last touches a column decides its lock state.
                    sheet.Columns[(int)type].Locked = false;
                }
            }

            // A null enumType is stored too. The next call then has nothing to undo, and
            // GetKeyColumns returns null for the sheet.
            this.addColumnInfo(this.keyColumnInfo, sheet.SheetName, enumType);

            if (enumType != null)
            {
                // Enum.GetValues throws ArgumentException if enumType is not an enum type.
                foreach (var type in Enum.GetValues(enumType))
                {
                    // データリストの【前景色】を統一する
                    sheet.ColumnHeader.Columns[(int)type].ForeColor = VelmerenControlsSystemInfo.Instance.SpreadKeyHedderForeColor;
                    // Key columns are locked for the whole column. AddRows unlocks these cells on
                    // newly added rows, so key values can be typed only there.
                    sheet.Columns[(int)type].Locked = true;
                }
            }
        }

        /// <summary>
        /// キーカラム情報を取得します。
        /// </summary>
        /// <param name="sheetName">シート名</param>
        /// <returns>カラム情報を列挙した列挙型</returns>
        public Type GetKeyColumns(string sheetName)
        {
            // Lookup is by sheet name as it was when SetKeyColumns ran, so renaming a sheet
            // afterward loses the association. The result is null when nothing is stored.
            if (this.keyColumnInfo.ContainsKey(sheetName))
            {
                return this.keyColumnInfo[sheetName];
            }

            return null;
        }

        /// <summary>
        /// 必須カラム情報を設定します。
        /// </summary>
        /// <param name="enumType">カラム情報を列挙した列挙型</param>
        public void SetRequiredColumns(Type enumType)
        {
            // Targets the active sheet.
            this.SetRequiredColumns(this.ActiveSheetIndex, enumType);
        }

        /// <summary>
        /// 必須カラム情報を設定します。
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        /// <param name="enumType">カラム情報を列挙した列挙型</param>
        public void SetRequiredColumns(int sheetIndex, Type enumType)
        {
            if (!this.IsValidRangeSheetIndex(sheetIndex))
            {
                // An out-of-range index is ignored without error.
                return;
            }

            // Delegates to the SheetView overload, which reads the sheet's name.
            this.SetRequiredColumns(this.Sheets[sheetIndex], enumType);
        }

        /// <summary>
        /// 必須カラム情報を設定します。
        /// </summary>
        /// <param name="sheet">シートオブジェクト</param>
        /// <param name="enumType">カラム情報を列挙した列挙型</param>
        public void SetRequiredColumns(SheetView sheet, Type enumType)
        {
            // 今まで設定を解除するキーカラムを取得
            Type tmpEnum = this.getColumnInfo(this.requiredColumnInfo, sheet.SheetName);

            // Required columns only change header text color; nothing is locked. Headers of the
            // previously stored required enum go back to the default color first.
            if (tmpEnum != null)
            {
                foreach (var type in Enum.GetValues(tmpEnum))
                {
                    // データリストの【前景色】を既定に戻す
                    sheet.ColumnHeader.Columns[(int)type].ForeColor = System.Drawing.Color.Empty;
                }
            }

            // Stores the new enum, or null, under the sheet name for the next call to undo.
            this.addColumnInfo(this.requiredColumnInfo, sheet.SheetName, enumType);

            if (enumType != null)
            {
                foreach (var type in Enum.GetValues(enumType))
                {
                    // データリストの【前景色】を統一する
                    sheet.ColumnHeader.Columns[(int)type].ForeColor = VelmerenControlsSystemInfo.Instance.SpreadKeyHedderForeColor;
                }
            }
        }

        /// <summary>
        /// ロック済みカラム情報を設定します。
        /// </summary>
        /// <param name="enumType">カラム情報を列挙した列挙型</param>
        public void LockedColumns(Type enumType)
        {
            // Targets the active sheet.
            this.LockedColumns(this.ActiveSheetIndex, enumType);
        }

        /// <summary>
        /// ロック済みカラム情報を設定します。
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        /// <param name="enumType">カラム情報を列挙した列挙型</param>
        public void LockedColumns(int sheetIndex, Type enumType)
        {
            if (!this.IsValidRangeSheetIndex(sheetIndex))
            {
                // An out-of-range index is ignored without error.
                return;
            }

            // Delegates to the SheetView overload.
            this.LockedColumns(this.Sheets[sheetIndex], enumType);
        }

        /// <summary>
        /// ロック済みカラム情報を設定します。
        /// </summary>
        /// <param name="sheet">シートオブジェクト</param>
        /// <param name="enumType">カラム情報を列挙した列挙型</param>
        public void LockedColumns(SheetView sheet, Type enumType)
        {
            // Columns of the previously stored locked enum are unlocked, and then the new set is
            // locked. Only column-level locks are changed, so cell locks set by AddRows stay as
            // they are.
            Type tmpEnum = this.getColumnInfo(this.lockedColumnInfo, sheet.SheetName);

            if (tmpEnum != null)
            {
                foreach (var type in Enum.GetValues(tmpEnum))
                {
                    sheet.Columns[(int)type].Locked = false;
                }
            }

            // A null enumType stores an empty role for the sheet, so only the unlock step above
            // takes effect.
            this.addColumnInfo(this.lockedColumnInfo, sheet.SheetName, enumType);

            if (enumType != null)
            {
                foreach (var type in Enum.GetValues(enumType))
                {
                    // Unboxing to int requires an enum with an int underlying type; each value is
                    // a column index.
                    sheet.Columns[(int)type].Locked = true;
                }
            }
        }

        /// <summary>
        /// 非表示カラム情報を設定します。
        /// </summary>
        /// <param name="enumType">カラム情報を列挙した列挙型</param>
        public void HiddenColumns(Type enumType)
        {
            // Targets the active sheet.
            this.HiddenColumns(this.ActiveSheetIndex, enumType);
        }

        /// <summary>
        /// 非表示カラム情報を設定します。
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        /// <param name="enumType">カラム情報を列挙した列挙型</param>
        public void HiddenColumns(int sheetIndex, Type enumType)
        {
            if (!this.IsValidRangeSheetIndex(sheetIndex))
            {
                // An out-of-range index is ignored without error.
                return;
            }

            // Delegates to the SheetView overload.
            this.HiddenColumns(this.Sheets[sheetIndex], enumType);
        }

        /// <summary>
        /// 非表示カラム情報を設定します。
        /// </summary>
        /// <param name="sheet">シートオブジェクト</param>
        /// <param name="enumType">カラム情報を列挙した列挙型</param>
        public void HiddenColumns(SheetView sheet, Type enumType)
        {
            // Columns hidden by the previous call are shown again before the new set is hidden.
            // Passing null therefore shows them all again.
            Type tmpEnum = this.getColumnInfo(this.hiddenColumnInfo, sheet.SheetName);

            if (tmpEnum != null)
            {
                foreach (var type in Enum.GetValues(tmpEnum))
                {
                    sheet.Columns[(int)type].Visible = true;
                }
            }

            this.addColumnInfo(this.hiddenColumnInfo, sheet.SheetName, enumType);

            if (enumType != null)
            {
                foreach (var type in Enum.GetValues(enumType))
                {
                    // Hidden columns are left out of Excel and CSV exports, because
                    // CreateFileExportSpread removes every invisible column from its copy.
                    sheet.Columns[(int)type].Visible = false;
                }
            }
        }

        /// <summary>
        /// データバインド情報を設定します。
        /// </summary>
        /// <param name="enumType">カラム情報を列挙した列挙型</param>
        public void BindDataColumns(Type enumType)
        {
            // Targets the active sheet.
            this.BindDataColumns(this.ActiveSheetIndex, enumType);
        }

        /// <summary>
        /// データバインド情報を設定します。
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        /// <param name="enumType">カラム情報を列挙した列挙型</param>
        public void BindDataColumns(int sheetIndex, Type enumType)
        {
            if (!this.IsValidRangeSheetIndex(sheetIndex))
            {
                // An out-of-range index is ignored without error.
                return;
            }

            // Delegates to the SheetView overload.
            this.BindDataColumns(this.Sheets[sheetIndex], enumType);
        }

        /// <summary>
        /// データバインド情報を設定します。
        /// </summary>
        /// <param name="sheet">シートオブジェクト</param>
        /// <param name="enumType">カラム情報を列挙した列挙型</param>
        public void BindDataColumns(SheetView sheet, Type enumType)
        {
            // Bindings are not remembered per sheet and have no undo step. A null enumType changes
            // nothing.
            if (enumType != null)
            {
                foreach (var type in Enum.GetValues(enumType))
                {
                    // Binds column (int)value to the data field named after the enum member.
                    // Example: a member Amount = 4 binds column 4 to the field "Amount".
                    sheet.BindDataColumn((int)type, type.ToString());
                }
            }
        }

        /// <summary>
        /// カラム情報を設定します。
        /// </summary>
        /// <param name="keyEnumType">Keyカラムを列挙した列挙型</param>
        /// <param name="requiredEnumType">必須カラムを列挙した列挙型</param>
        /// <param name="lockedEnumType">ロック済みカラムを列挙した列挙型</param>
        /// <param name="hiddenEnumType">非表示カラムを列挙した列挙型</param>
        /// <param name="dataEnumType">データカラムを列挙した列挙型</param>
        public void SettingColumns(
            Type keyEnumType,
            Type requiredEnumType,
            Type lockedEnumType,
            Type hiddenEnumType,
            Type dataEnumType)
        {
            // Targets the active sheet by index.
            this.SettingColumns(this.ActiveSheetIndex, keyEnumType, requiredEnumType, lockedEnumType, hiddenEnumType, dataEnumType);
        }

        /// <summary>
        /// カラム情報を設定します。
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        /// <param name="keyEnumType">Keyカラムを列挙した列挙型</param>
        /// <param name="requiredEnumType">必須カラムを列挙した列挙型</param>
        /// <param name="lockedEnumType">ロック済みカラムを列挙した列挙型</param>
        /// <param name="hiddenEnumType">非表示カラムを列挙した列挙型</param>
        /// <param name="dataEnumType">データカラムを列挙した列挙型</param>
        public void SettingColumns(
            int sheetIndex,
            Type keyEnumType,
            Type requiredEnumType,
            Type lockedEnumType,
            Type hiddenEnumType,
            Type dataEnumType)
        {
            // Each step checks sheetIndex itself and returns silently if it is out of range. The
            // order is key, required, locked, hidden, then binding. A null argument clears that
            // role for the sheet, except binding, which null leaves untouched. Because locked runs
            // after key, a column listed in both roles ends up locked.
            this.SetKeyColumns(sheetIndex, keyEnumType);
            this.SetRequiredColumns(sheetIndex, requiredEnumType);
            this.LockedColumns(sheetIndex, lockedEnumType);
            this.HiddenColumns(sheetIndex, hiddenEnumType);
            this.BindDataColumns(sheetIndex, dataEnumType);
        }

        /// <summary>
        /// カラム情報を設定します。
        /// </summary>
        /// <param name="sheet">シートオブジェクト</param>
        /// <param name="keyEnumType">Keyカラムを列挙した列挙型</param>
        /// <param name="requiredEnumType">必須カラムを列挙した列挙型</param>
        /// <param name="lockedEnumType">ロック済みカラムを列挙した列挙型</param>
        /// <param name="hiddenEnumType">非表示カラムを列挙した列挙型</param>
        /// <param name="dataEnumType">データカラムを列挙した列挙型</param>
        public void SettingColumns(
            SheetView sheet,
            Type keyEnumType,
            Type requiredEnumType,
            Type lockedEnumType,
            Type hiddenEnumType,
            Type dataEnumType)
        {
            // Same order without an index check. Every step reads sheet.SheetName, so a null sheet
            // throws.
            this.SetKeyColumns(sheet, keyEnumType);
            this.SetRequiredColumns(sheet, requiredEnumType);
            this.LockedColumns(sheet, lockedEnumType);
            this.HiddenColumns(sheet, hiddenEnumType);
            this.BindDataColumns(sheet, dataEnumType);
        }

        /// <summary>
        /// シートデータから文字列を取得します。
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>文字列</returns>
        public string GetString(int row, Enum column)
        {
            // Reads from the active sheet.
            return this.GetString(this.ActiveSheetIndex, row, column);
        }

        /// <summary>
        /// シートデータから文字列を取得します。
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>文字列</returns>
        public string GetString(int sheetIndex, int row, Enum column)
        {
            // For an invalid sheet index GetValue returns null, and the conversion extension then
            // receives null.
            return this.GetValue(sheetIndex, row, column).ToString("");
        }

        /// <summary>
        /// シートデータから整数を取得します。
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>整数（失敗かnullの場合0）</returns>
        public int GetInt(int row, Enum column)
        {
            // Reads from the active sheet.
            return this.GetInt(this.ActiveSheetIndex, row, column);
        }

        /// <summary>
        /// シートデータから整数を取得します。
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>整数（失敗かnullの場合0）</returns>
        public int GetInt(int sheetIndex, int row, Enum column)
        {
            // The value goes through the ToInt extension with 0 as the fallback.
            return this.GetValue(sheetIndex, row, column).ToInt(0);
        }

        /// <summary>
        /// シートデータから整数を取得します。
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>整数型ヌーラブル（失敗かnullの場合null）</returns>
        public int? GetIntNullable(int row, Enum column)
        {
            // Reads from the active sheet.
            return this.GetIntNullable(this.ActiveSheetIndex, row, column);
        }

        /// <summary>
        /// シートデータから整数を取得します。
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>整数型ヌーラブル（失敗かnullの場合null）</returns>
        public int? GetIntNullable(int sheetIndex, int row, Enum column)
        {
            // The nullable form keeps a missing or unconvertible value apart from a stored 0.
            return this.GetValue(sheetIndex, row, column).ToIntNullable();
        }

        /// <summary>
        /// シートデータから整数を取得します。
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>整数（失敗かnullの場合0）</returns>
        public long GetLong(int row, Enum column)
        {
            // Reads from the active sheet.
            return this.GetLong(this.ActiveSheetIndex, row, column);
        }

        /// <summary>
        /// シートデータから整数を取得します。
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>整数（失敗かnullの場合0）</returns>
        public long GetLong(int sheetIndex, int row, Enum column)
        {
            // Converted with the ToLong extension, with 0 as the fallback.
            return this.GetValue(sheetIndex, row, column).ToLong(0);
        }

        /// <summary>
        /// シートデータから整数を取得します。
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>整数型ヌーラブル（失敗かnullの場合null）</returns>
        public long? GetLongNullable(int row, Enum column)
        {
            // Reads from the active sheet.
            return this.GetLongNullable(this.ActiveSheetIndex, row, column);
        }

        /// <summary>
        /// シートデータから整数を取得します。
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>整数型ヌーラブル（失敗かnullの場合null）</returns>
        public long? GetLongNullable(int sheetIndex, int row, Enum column)
        {
            // Converted with ToLongNullable; the conversion rules live in that extension.
            return this.GetValue(sheetIndex, row, column).ToLongNullable();
        }

        /// <summary>
        /// シートデータから浮動小数点数を取得します。
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>浮動小数点数（失敗かnullの場合0）</returns>
        public float GetFloat(int row, Enum column)
        {
            // Reads from the active sheet.
            return this.GetFloat(this.ActiveSheetIndex, row, column);
        }

        /// <summary>
        /// シートデータから浮動小数点数を取得します。
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>浮動小数点数（失敗かnullの場合0）</returns>
        public float GetFloat(int sheetIndex, int row, Enum column)
        {
            // Converted with ToFloat, with 0 as the fallback.
            return this.GetValue(sheetIndex, row, column).ToFloat(0);
        }

        /// <summary>
        /// シートデータから浮動小数点数を取得します。
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>浮動小数点数型ヌルラブル（失敗かnullの場合null）</returns>
        public float? GetFloatNullable(int row, Enum column)
        {
            // Reads from the active sheet.
            return this.GetFloatNullable(this.ActiveSheetIndex, row, column);
        }

        /// <summary>
        /// シートデータから浮動小数点数を取得します。
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>浮動小数点数型ヌルラブル（失敗かnullの場合null）</returns>
        public float? GetFloatNullable(int sheetIndex, int row, Enum column)
        {
            // Converted with ToFloatNullable.
            return this.GetValue(sheetIndex, row, column).ToFloatNullable();
        }

        /// <summary>
        /// シートデータから浮動小数点数を取得します。
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>浮動小数点数（失敗かnullの場合0）</returns>
        public double GetDouble(int row, Enum column)
        {
            // Reads from the active sheet.
            return this.GetDouble(this.ActiveSheetIndex, row, column);
        }

        /// <summary>
        /// シートデータから浮動小数点数を取得します。
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>浮動小数点数（失敗かnullの場合0）</returns>
        public double GetDouble(int sheetIndex, int row, Enum column)
        {
            return this.GetValue(sheetIndex, row, column).ToDouble(0);
        }

        /// <summary>
        /// シートデータから浮動小数点数を取得します。
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>浮動小数点数型ヌルラブル（失敗かnullの場合null）</returns>
        public double? GetDoubleNullable(int row, Enum column)
        {
            // Reads from the active sheet.
            return this.GetDoubleNullable(this.ActiveSheetIndex, row, column);
        }

        /// <summary>
        /// シートデータから浮動小数点数を取得します。
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>浮動小数点数型ヌルラブル（失敗かnullの場合null）</returns>
        public double? GetDoubleNullable(int sheetIndex, int row, Enum column)
        {
            return this.GetValue(sheetIndex, row, column).ToDoubleNullable();
        }

        /// <summary>
        /// シートデータから符号無し整数を取得します。
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>浮動小数点数（失敗かnullの場合0）</returns>
        public uint GetUInt(int row, Enum column)
        {
            // Reads from the active sheet.
            return this.GetUInt(this.ActiveSheetIndex, row, column);
        }

        /// <summary>
        /// シートデータから符号無し整数を取得します。
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>符号無し整数（失敗かnullの場合0）</returns>
        public uint GetUInt(int sheetIndex, int row, Enum column)
        {
            // Converted with ToUInt, with 0 as the fallback.
            return this.GetValue(sheetIndex, row, column).ToUInt(0);
        }

        /// <summary>
        /// シートデータから符号無し整数を取得します。
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>浮動小数点数型ヌルラブル（失敗かnullの場合null）</returns>
        public uint? GetUIntNullable(int row, Enum column)
        {
            // Reads from the active sheet.
            return this.GetUIntNullable(this.ActiveSheetIndex, row, column);
        }

        /// <summary>
        /// シートデータから符号無し整数を取得します
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>符号無し整数型ヌーラブル（失敗かnullの場合null）</returns>
        public uint? GetUIntNullable(int sheetIndex, int row, Enum column)
        {
            // Converted with ToUIntNullable.
            return this.GetValue(sheetIndex, row, column).ToUIntNullable();
        }

        /// <summary>
        /// シートデータから符号無し整数を取得します。
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>浮動小数点数（失敗かnullの場合0）</returns>
        public ulong GetULong(int row, Enum column)
        {
            // Reads from the active sheet.
            return this.GetULong(this.ActiveSheetIndex, row, column);
        }

        /// <summary>
        /// シートデータから符号無し整数を取得します。
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>符号無し整数（失敗かnullの場合0）</returns>
        public ulong GetULong(int sheetIndex, int row, Enum column)
        {
            // Converted with ToULong, with 0 as the fallback.
            return this.GetValue(sheetIndex, row, column).ToULong(0);
        }

        /// <summary>
        /// シートデータから符号無し整数を取得します。
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>浮動小数点数型ヌルラブル（失敗かnullの場合null）</returns>
        public ulong? GetULongNullable(int row, Enum column)
        {
            // Reads from the active sheet.
            return this.GetULongNullable(this.ActiveSheetIndex, row, column);
        }

        /// <summary>
        /// シートデータから符号無し整数を取得します
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>符号無し整数型ヌーラブル（失敗かnullの場合null）</returns>
        public ulong? GetULongNullable(int sheetIndex, int row, Enum column)
        {
            // Converted with ToULongNullable.
            return this.GetValue(sheetIndex, row, column).ToULongNullable();
        }

        /// <summary>
        /// シートデータから固定少数点数を取得します。
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>浮動小数点数（失敗かnullの場合0）</returns>
        public decimal GetDecimal(int row, Enum column)
        {
            // Reads from the active sheet.
            return this.GetDecimal(this.ActiveSheetIndex, row, column);
        }

        /// <summary>
        /// シートデータから固定少数点数を取得します。
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>浮動小数点数（失敗かnullの場合0）</returns>
        public decimal GetDecimal(int sheetIndex, int row, Enum column)
        {
            // Converted with ToDecimal, with 0 as the fallback.
            return this.GetValue(sheetIndex, row, column).ToDecimal(0);
        }

        /// <summary>
        /// シートデータから固定少数点数を取得します。
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>浮動小数点数型ヌルラブル（失敗かnullの場合null）</returns>
        public decimal? GetDecimalNullable(int row, Enum column)
        {
            // Reads from the active sheet.
            return this.GetDecimalNullable(this.ActiveSheetIndex, row, column);
        }

        /// <summary>
        /// シートデータから固定少数点数を取得します。
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>浮動小数点数型ヌルラブル（失敗かnullの場合null）</returns>
        public decimal? GetDecimalNullable(int sheetIndex, int row, Enum column)
        {
            // Converted with ToDecimalNullable.
            return this.GetValue(sheetIndex, row, column).ToDecimalNullable();
        }

        /// <summary>
        /// シートデータから日時を取得します。
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>日時（失敗かnullの場合既定値）</returns>
        public DateTime GetDateTime(int row, Enum column)
        {
            // Reads from the active sheet.
            return this.GetDateTime(this.ActiveSheetIndex, row, column);
        }

        /// <summary>
        /// シートデータから日時を取得します。
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>日時（失敗かnullの場合既定値）</returns>
        public DateTime GetDateTime(int sheetIndex, int row, Enum column)
        {
            // DateTime.MinValue is passed as the fallback, so a missing or unconvertible value
            // compares equal to DateTime.MinValue.
            return this.GetValue(sheetIndex, row, column).ToDateTime(DateTime.MinValue);
        }

        /// <summary>
        /// シートデータから日時を取得します。
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>日時型ヌルラブル（失敗かnullの場合null）</returns>
        public DateTime? GetDateTimeNullable(int row, Enum column)
        {
            // Reads from the active sheet.
            return this.GetDateTimeNullable(this.ActiveSheetIndex, row, column);
        }

        /// <summary>
        /// シートデータから日時を取得します。
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>日時型ヌルラブル（失敗かnullの場合null）</returns>
        public DateTime? GetDateTimeNullable(int sheetIndex, int row, Enum column)
        {
            // Converted with ToDateTimeNullable.
            return this.GetValue(sheetIndex, row, column).ToDateTimeNullable();
        }

        /// <summary>
        /// シートデータから値を取得します。
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>値</returns>
        public object GetValue(int row, Enum column)
        {
            // Reads from the active sheet; every typed getter in this class ends up in the
            // sheet-index overload below.
            return this.GetValue(this.ActiveSheetIndex, row, column);
        }

        /// <summary>
        /// シートデータから値を取得します。
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号（列挙型）</param>
        /// <returns>値</returns>
        public object GetValue(int sheetIndex, int row, Enum column)
        {
            // Only the sheet index is checked here; row and column go to the data model as given.
            if (!this.IsValidRangeSheetIndex(sheetIndex))
            {
                return null;
            }

            // Reads the stored value from the sheet's data model, not the formatted text. The
            // column enum is converted with the ToInt extension, and row is a data-model index,
            // which can differ from the displayed position after a view sort.
            return this.Sheets[sheetIndex].Models.Data.GetValue(row, column.ToInt());
        }

        /// <summary>
        /// （基本）指定したパスにＥＸＣＥＬファイルを出力します。
        /// </summary>
        /// <param name="path">出力先のパス（フルパス）</param>
        /// <returns>true：出力成功、false：出力失敗</returns>
        public bool ExportExcel(string path)
        {
            // A blank or whitespace path fails before anything is written.
            if (string.IsNullOrWhiteSpace(path))
            {
                return false;
            }

            // SaveFile reports failure by returning false instead of throwing, and the file is
            // opened only after a successful save.
            if (this.SaveFile(path, SaveFileType.Excel))
            {
                // openFile waits up to 10 seconds for the started process before this method
                // returns true.
                this.openFile(path);
                return true;
            }

            return false;
        }

        /// <summary>
        /// （簡易）デスクトップへＥＸＣＥＬファイルを出力します。
        /// </summary>
        /// <param name="fileName">出力先のファイル名（省略可能）</param>
        /// <returns>true：出力成功、false：出力失敗</returns>
        public bool ExportExcelDesktop(string fileName = null)
        {
            // With no fileName, the name is the title, an underscore, a 14-digit timestamp and
            // ".xlsx". A given name is used as it is, and its extension decides the Excel format
            // inside SaveFile.
            var path = Path.Combine(this.getDesktopDirectory(), string.IsNullOrWhiteSpace(fileName) ? this.getExcelDefaultFileName() : fileName);

            // All checks, the save and the opening happen in ExportExcel.
            return this.ExportExcel(path);
        }

        /// <summary>
        /// （基本）指定したパスにＣＳＶファイルを出力します。
        /// </summary>
        /// <param name="path">出力先のパス（フルパス）</param>
        /// <returns>true：出力成功、false：出力失敗</returns>
        public bool ExportCsv(string path)
        {
            // A blank or whitespace path fails before anything is written.
            if (string.IsNullOrWhiteSpace(path))
            {
                return false;
            }

            // Same flow as ExportExcel, but without the Excel post-processing step in SaveFile.
            if (this.SaveFile(path, SaveFileType.Csv))
            {
                // The written CSV is opened right away, with the same 10-second wait.
                this.openFile(path);
                return true;
            }

            return false;
        }

        /// <summary>
        /// （簡易）デスクトップへＣＳＶファイルを出力します。
        /// </summary>
        /// <param name="fileName">出力先のファイル名（省略可能）</param>
        /// <returns>true：出力成功、false：出力失敗</returns>
        public bool ExportCsvDesktop(string fileName = null)
        {
            // With no fileName, the default name ends in ".csv". A given name is used without
            // checking its extension.
            var path = Path.Combine(this.getDesktopDirectory(), string.IsNullOrWhiteSpace(fileName) ? this.getCsvDefaultFileName() : fileName);

            // All checks, the save and the opening happen in ExportCsv.
            return this.ExportCsv(path);
        }

        /// <summary>
        /// Excel 出力処理を行います。
        /// </summary>
        /// <param name="path">保存ファイルパス</param>
        /// <param name="saveFileType">保存ファイルタイプ</param>
        /// <returns>成功 = true、失敗 = false</returns>
        protected bool SaveFile(string path, SaveFileType saveFileType)
        {
            // Any exception from building, saving or post-processing is logged and turned into
            // false. The finally block restores the cursor in every case.
            try
            {
                // Shows the wait cursor for the whole export, including the Excel post-processing.
                Cursor.Current = Cursors.WaitCursor;

                // 処理成功のフラグ
                var isSuccess = false;
                // Holds the number of column header rows of the export sheet. It is used below as
                // the range for the auto filter and the print title rows. With one header row, the
                // print titles become "$1:$1".
                var lastRow = 1;

                // The export spread comes from CreateFileExportSpread and is disposed at the end
                // of this block, before the Excel post-processing reopens the written file.
                using (var tmpSpread = this.CreateFileExportSpread())
                {
                    lastRow = tmpSpread.ActiveSheet.ColumnHeaderRowCount;

                    // Excel ファイルの場合
                    if (saveFileType == SaveFileType.Excel)
                    {
                        // .xlsxファイルの場合
                        if (StringUtility.IsMatch(Path.GetExtension(path), PatternExtensionExcel))
                        {
                            // An extension of ".xlsx" in any letter case is written in Office Open
                            // XML form, as viewed and with filters applied.
                            isSuccess = tmpSpread.SaveExcel(path, ExcelSaveFlags.SaveAsViewed | ExcelSaveFlags.UseOOXMLFormat | ExcelSaveFlags.SaveAsFiltered);
                        }
                        else
                        {
                            // Any other extension, ".xls" included, is written without the OOXML
                            // flag.
                            isSuccess = tmpSpread.SaveExcel(path, ExcelSaveFlags.SaveAsViewed | ExcelSaveFlags.SaveAsFiltered);
                        }
                    }
                    // Csv ファイルの場合
                    else
                    {
                        // The CSV covers every row and column of the export sheet, with custom
                        // column headers only. Fields are separated by commas and delimited by
                        // double quotes, and the file is encoded as UTF-8 with a byte order mark.
                        isSuccess = tmpSpread.ActiveSheet.SaveTextFileRange(
                            0,
                            0,
                            tmpSpread.ActiveSheet.RowCount,
                            tmpSpread.ActiveSheet.ColumnCount,
                            path,
                            TextFileFlags.AsViewed,
                            IncludeHeaders.ColumnHeadersCustomOnly,
                            null, // rowDelimiter
                            ",", // columnDelimiter
                            "\"", // cellDelimiter
                            new UTF8Encoding(true));
                    }
                }

                // Runs after the export spread is disposed and before the Excel file is reopened.
                GC.Collect();

                // Post-processing runs only for a successful Excel save whose file exists. It
                // reopens the file, sets an auto filter on the header rows, makes rows 1 to
                // lastRow repeat as print titles, and saves.
                if (isSuccess && saveFileType == SaveFileType.Excel && File.Exists(path))
                {
                    using (var excel = new ExcelOperation())
                    {
                        // The file is opened, changed and saved inside one using block, so the
                        // ExcelOperation instance is disposed even if a step throws.
                        excel.Open(path);
                        // ヘッダーフィルター設定
                        excel.AutoFilter(lastRow);

                        // 印刷ページ設定
                        excel.SetPrintTitleRows($"$1:${lastRow}");

                        // 保存
                        excel.Save();
                    }
                    // Runs after the ExcelOperation instance has been disposed.
                    GC.Collect();
                }

                // The result is the outcome of the save call. An exception during post-processing
                // instead ends in the catch block, which returns false.
                return isSuccess;
            }
            catch (Exception ex)
            {
                // The exception is logged, and the caller only sees false.
                VelmerenLogger.Log(ex);
                return false;
            }
            finally
            {
                // Restores the default cursor whether the export succeeded, failed or threw.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Excel 出力用スプレッドを作成します。
        /// </summary>
        /// <returns>作成したスプレッド</returns>
        protected virtual FpSpread CreateFileExportSpread()
        {
            // Only the active sheet is exported. It is copied into a fresh spread that the caller
            // disposes.
            var spread = new FpSpread();
            // The copy is detached from the data source, so the values written below into it are
            // plain cell values.
            var sheet = this.ActiveSheet.Clone();
            sheet.DataSource = null;

            // Styling also appends the footer rows to the copy before the column loop. The loop's
            // row count therefore comes from the original sheet, not the enlarged copy.
            this.setSaveExcelStyle(sheet);

            // Columns are walked from last to first. Removing a hidden column only shifts the
            // columns to its right, which are already done, so index i still names the same column
            // in the copy and in the original sheet.
            for (int i = (this.ActiveSheet.ColumnCount - 1); i >= 0; i--)
            {
                // 列が 非表示 の場合
                if (!sheet.Columns[i].Visible)
                {
                    // Hidden columns are removed from the export, so columns set by HiddenColumns
                    // do not reach the file.
                    sheet.Columns[i].Remove();
                    continue;
                }

                // Number, currency and percent columns keep their cell type, so Excel receives
                // numbers for them.
                var cellType = sheet.Columns[i].CellType;

                // 数値ではない場合 文字列型にして保存する
                if (!(cellType is NumberCellType)
                    && !(cellType is CurrencyCellType)
                    && !(cellType is PercentCellType))
                {
                    // Every other column is exported as text, keeping shrink-to-fit and word wrap
                    // where the old cell type supports them.
                    var textCellType = new TextCellType();

                    if (cellType is IShrinkToFitSupport)
                    {
                        textCellType.ShrinkToFit = ((IShrinkToFitSupport)cellType).ShrinkToFit;
                    }
                    if (cellType is IWordWrapSupport)
                    {
                        textCellType.WordWrap = ((IWordWrapSupport)cellType).WordWrap;
                    }

                    sheet.Columns[i].CellType = textCellType;
                }

                for (int j = 0; j < this.ActiveSheet.RowCount; j++)
                {
                    // 値が bool 型 の場合
                    if (this.ActiveSheet.GetValue(j, i) is bool)
                    {
                        // A stored bool is exported as "1" or "0".
                        if ((bool)this.ActiveSheet.GetValue(j, i))
                        {
                            sheet.SetValue(j, i, VelmerenSpread.ExcelOutputTrue);
                        }
                        else
                        {
                            sheet.SetValue(j, i, VelmerenSpread.ExcelOutputFalse);
                        }
                    }
                    // 値が DisplayStringBool型 の場合
                    else if (StringUtility.IsMatch(this.ActiveSheet.GetText(j, i), PatternBoolValueTrue))
                    {
                        // Text "true" in any letter case also becomes "1".
                        sheet.SetValue(j, i, VelmerenSpread.ExcelOutputTrue);
                    }
                    else if (StringUtility.IsMatch(this.ActiveSheet.GetText(j, i), PatternBoolValueFalse))
                    {
                        // Text "false" in any letter case becomes "0".
                        sheet.SetValue(j, i, VelmerenSpread.ExcelOutputFalse);
                    }
                    // 通常値の場合
                    else
                    {
                        // Every other cell is exported as its formatted display text rather than
                        // its stored value.
                        sheet.SetValue(j, i, this.ActiveSheet.GetText(j, i));
                    }
                }
                // Footer row j is copied to row RowCount + j + 1, leaving the row at RowCount
                // blank. Example: with 10 data rows and 2 footer rows, row 10 stays empty and the
                // footer lands on rows 11 and 12, which setSaveExcelStyle has already added.
                if (this.ActiveSheet.ColumnFooter.Visible)
                {
                    for (int j = 0; j < this.ActiveSheet.ColumnFooter.RowCount; j++)
                    {
                        var oldC = this.ActiveSheet.ColumnFooter.Cells[j, i];
                        // The target row is counted from the original sheet's row count, which
                        // does not include the rows added to the copy.
                        var newC = sheet.Cells[this.ActiveSheet.RowCount + j + 1, i];

                        newC.BackColor = oldC.BackColor;
                        newC.ForeColor = oldC.ForeColor;
                        newC.ColumnSpan = oldC.ColumnSpan;
                        newC.RowSpan = oldC.RowSpan;
                        newC.HorizontalAlignment = oldC.HorizontalAlignment;
                        newC.VerticalAlignment = oldC.VerticalAlignment;
                        newC.VisualStyles = oldC.VisualStyles;
                        // The footer's value is copied together with its colors, spans, alignment
                        // and visual style.
                        newC.Value = oldC.Value;
                    }
                }
            }

            // The written sheet is unprotected, has nothing selected and has its first cell
            // active.
            sheet.Protect = false;
            sheet.ClearSelection();
            sheet.SetActiveCell(0, 0);

            // Page setup for the file comes from GetExcelOutputPrintInfo, so the title and time
            // are those at the moment of export.
            sheet.PrintInfo = this.GetExcelOutputPrintInfo();

            // The caller owns the returned spread and must dispose it, as SaveFile does with
            // using.
            spread.Sheets.Add(sheet);

            return spread;
        }

        /// <summary>
        /// エクセル保存時のスタイル設定を行います。
        /// </summary>
        /// <param name="sheet">シートオブジェクト</param>
        protected virtual void setSaveExcelStyle(SheetView sheet)
        {
            // Each default is filled in only where the sheet still has General alignment, an empty
            // color or no border. Styles set on the grid itself therefore carry through to the
            // file.
            if (sheet.ColumnHeader.DefaultStyle.HorizontalAlignment == CellHorizontalAlignment.General)
            {
                sheet.ColumnHeader.DefaultStyle.HorizontalAlignment = CellHorizontalAlignment.Center;
            }

            if (sheet.ColumnHeader.DefaultStyle.VerticalAlignment == CellVerticalAlignment.General)
            {
                sheet.ColumnHeader.DefaultStyle.VerticalAlignment = CellVerticalAlignment.Center;
            }

            if (sheet.ColumnHeader.DefaultStyle.BackColor == System.Drawing.Color.Empty)
            {
                // Fixed header background color, used when the header has none.
                sheet.ColumnHeader.DefaultStyle.BackColor = System.Drawing.Color.FromArgb(unchecked((int)0xFFDDE6F3));
            }

            if (sheet.ColumnHeader.DefaultStyle.Border == null)
            {
                // Fixed header border line, used when the header has no border.
                sheet.ColumnHeader.DefaultStyle.Border = new LineBorder(System.Drawing.Color.FromArgb(unchecked((int)0xFFABABAB)));
            }

            // Footer styling and the extra rows are added only when the column footer is visible,
            // the same condition CreateFileExportSpread checks before copying footer cells.
            if (sheet.ColumnFooter.Visible)
            {
                if (sheet.ColumnFooter.DefaultStyle.HorizontalAlignment == CellHorizontalAlignment.General)
                {
                    sheet.ColumnFooter.DefaultStyle.HorizontalAlignment = CellHorizontalAlignment.Center;
                }

                if (sheet.ColumnFooter.DefaultStyle.VerticalAlignment == CellVerticalAlignment.General)
                {
                    sheet.ColumnFooter.DefaultStyle.VerticalAlignment = CellVerticalAlignment.Center;
                }

                if (sheet.ColumnFooter.DefaultStyle.BackColor == System.Drawing.Color.Empty)
                {
                    sheet.ColumnFooter.DefaultStyle.BackColor = System.Drawing.Color.FromArgb(unchecked((int)0xFFDDE6F3));
                }

                if (sheet.ColumnFooter.DefaultStyle.Border == null)
                {
                    sheet.ColumnFooter.DefaultStyle.Border = new LineBorder(System.Drawing.Color.FromArgb(unchecked((int)0xFFABABAB)));
                }

                // Adds one blank separator row plus one row per footer row. Example: 10 data rows
                // with a 2-row footer become 13 rows.
                sheet.RowCount += sheet.ColumnFooter.RowCount + 1;  // 列フッターの行数分 + 区切り

                for (int i = 0; i < sheet.ColumnFooter.RowCount; i++)
                {
                    var oldRow = sheet.ColumnFooter.Rows[i];
                    // The footer rows sit at the end of the enlarged sheet. With 13 rows and 2
                    // footer rows, footer row 0 maps to row 11 and footer row 1 to row 12.
                    var newRow = sheet.Rows[sheet.RowCount - sheet.ColumnFooter.RowCount + i];

                    // Each row-level setting still at its default falls back to the footer's
                    // default style, so the copied rows look like the footer.
                    newRow.BackColor = oldRow.BackColor == System.Drawing.Color.Empty ? sheet.ColumnFooter.DefaultStyle.BackColor : oldRow.BackColor;
                    newRow.ForeColor = oldRow.ForeColor == System.Drawing.Color.Empty ? sheet.ColumnFooter.DefaultStyle.ForeColor : oldRow.ForeColor;
                    newRow.HorizontalAlignment = oldRow.HorizontalAlignment == CellHorizontalAlignment.General ? sheet.ColumnFooter.DefaultStyle.HorizontalAlignment : oldRow.HorizontalAlignment;
                    newRow.VerticalAlignment = oldRow.VerticalAlignment == CellVerticalAlignment.General ? sheet.ColumnFooter.DefaultStyle.VerticalAlignment : oldRow.VerticalAlignment;
                    newRow.VisualStyles = oldRow.VisualStyles == VisualStyles.Auto ? sheet.ColumnFooter.DefaultStyle.VisualStyles : oldRow.VisualStyles;
                }
            }

            // Data cells default to left alignment, vertical centering and the same fixed border
            // line as the headers.
            if (sheet.DefaultStyle.HorizontalAlignment == CellHorizontalAlignment.General)
            {
                sheet.DefaultStyle.HorizontalAlignment = CellHorizontalAlignment.Left;
            }

            if (sheet.DefaultStyle.VerticalAlignment == CellVerticalAlignment.General)
            {
                sheet.DefaultStyle.VerticalAlignment = CellVerticalAlignment.Center;
            }

            if (sheet.DefaultStyle.Border == null)
            {
                sheet.DefaultStyle.Border = new LineBorder(System.Drawing.Color.FromArgb(unchecked((int)0xFFABABAB)));
            }
        }

        /// <summary>
        /// Excel 出力時のオプションを設定します。
        /// </summary>
        /// <returns>Spread の印刷情報</returns>
        protected PrintInfo GetExcelOutputPrintInfo()
        {
            // Landscape page with fixed margins. The header combines GetExcelTitle and the current
            // time as yyyy/MM/dd HH:mm:ss, and the footer shows page numbers; both are written
            // with Spread print codes. Smart print fits the columns to one page wide and lets the
            // rows run over as many pages as needed, and row and column headers print on every
            // page.
            return new PrintInfo()
            {
                Orientation = PrintOrientation.Landscape,
                Margin =
                {
                    Header = 50,
                    Footer = 20,
                    Top = 80,
                    Left = 40,
                    Right = 40,
                    Bottom = 50
                },
                Header = string.Format(
                                @"/c /fz""12"" {0} /r /fz""9"" {1}",
                                this.GetExcelTitle(),
                                DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")),
                Footer = "/c- /p / /pc -",
                ShowColor = true,
                ShowColumnHeader = PrintHeader.OnAllPages,
                ShowRowHeader = PrintHeader.OnAllPages,
                SmartPrintPagesTall = 1000000,
                SmartPrintPagesWide = 1,
                UseSmartPrint = true,
            };
        }

        /// <summary>
        /// Excel タイトルを取得します。
        /// </summary>
        /// <returns>Excel タイトル</returns>
        protected string GetExcelTitle()
        {
            // タイトルを取得
            var title = this.TitleInfo.Text;

            // タイトルが空欄の場合
            if (string.IsNullOrWhiteSpace(title) && this.FindForm() != null)
            {
                // Falls back in order: Spread title text, then the containing form's caption, then
                // the control's Name. Example: an empty title inside a form captioned "Orders"
                // yields "Orders".
                title = this.FindForm().Text;
            }

            // タイトルが空欄の場合
            if (string.IsNullOrWhiteSpace(title))
            {
                // Reached when there is no form, or when the form caption is also blank.
                title = this.Name;
            }

            return title;
        }

        /// <summary>
        /// デフォルトのＥＸＣＥＬファイル名を取得します。
        /// ※　タイトル + フォーマット済み日付
        /// </summary>
        /// <returns>デフォルトのＥＸＣＥＬファイル名</returns>
        protected virtual string getExcelDefaultFileName()
        {
            // Title from GetExcelTitle, an underscore, a 14-digit local timestamp (year through
            // seconds) and ".xlsx". The title is used unchanged.
            return string.Format("{0}_{1:yyyyMMddHHmmss}{2}", this.GetExcelTitle(), DateTime.Now, ".xlsx");
        }

        /// <summary>
        /// デフォルトのＣＳＶファイル名を取得します。
        /// ※　タイトル + フォーマット済み日付
        /// </summary>
        /// <returns>デフォルトのＣＳＶファイル名</returns>
        protected virtual string getCsvDefaultFileName()
        {
            // Same pattern as the Excel name, ending in ".csv".
            return string.Format("{0}_{1:yyyyMMddHHmmss}{2}", this.GetExcelTitle(), DateTime.Now, ".csv");
        }

        /// <summary>
        /// デスクトップのパスを取得します。
        /// </summary>
        /// <returns>デスクトップのパス</returns>
        protected virtual string getDesktopDirectory()
        {
            // The current user's desktop folder; both desktop exports combine it with the file
            // name.
            return Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        }

        /// <summary>
        /// Excel ファイルを開きます
        /// </summary>
        /// <param name="path">ファイルパス</param>
        protected virtual void openFile(string path)
        {
            // Mono opens no document by itself, so on Unix the file goes to xdg-open.
            var process = Environment.OSVersion.Platform == PlatformID.Unix ? Process.Start("xdg-open", "\"" + path + "\"") : Process.Start(path);
            // Process.Start can return null when no new process is started, and the wait is then
            // skipped.
            if (process != null)
            {
                // Blocks the caller for up to 10 seconds, or until the started process exits.
                process.WaitForExit(10000);
                process.Dispose();
            }
        }

        /// <summary>
        /// シートインデックスが有効範囲か判定します。
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        /// <returns>有効範囲 = true、無効範囲 = false</returns>
        protected bool IsValidRangeSheetIndex(int sheetIndex)
        {
            // With no sheet collection, every index is invalid.
            if (this.Sheets == null)
            {
                return false;
            }

            // Valid indexes run from 0 to Count - 1. With 3 sheets, index 3 gives 4 > 3 and is
            // rejected.
            if (sheetIndex < 0 || (sheetIndex + 1) > this.Sheets.Count)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 行が有効範囲か判定します。
        /// </summary>
        /// <param name="sheet">シートオブジェクト</param>
        /// <param name="row">行番号</param>
        /// <returns>有効範囲 = true、無効範囲 = false</returns>
        protected bool IsValidRangeRow(SheetView sheet, int row)
        {
            // The same 0-to-Count-1 rule, applied to the sheet's rows; every row is invalid on an
            // empty sheet.
            if (row < 0 || (row + 1) > sheet.Rows.Count)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 列が有効範囲か判定します。
        /// </summary>
        /// <param name="sheet">シートオブジェクト</param>
        /// <param name="column">列番号</param>
        /// <returns>有効範囲 = true、無効範囲 = false</returns>
        protected bool IsValidRangeColumn(SheetView sheet, int column)
        {
            // The same 0-to-Count-1 rule, applied to the sheet's columns.
            if (column < 0 || (column + 1) > sheet.Columns.Count)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 最終行に行を１行追加します。
        /// </summary>
        public void AddRow()
        {
            // Appends one row after the current last row of the active sheet.
            this.AddRows(this.ActiveSheet.RowCount, 1);
        }

        /// <summary>
        /// 最終行に行を指定した数追加します。
        /// </summary>
        /// <param name="count">データ行数を法上するデータ ビュー内の行数</param>
        public void AddRows(int count)
        {
            // Appends count rows after the current last row.
            this.AddRows(this.ActiveSheet.RowCount, count);
        }

        /// <summary>
        /// 指定した行から行を指定した数追加します。
        /// </summary>
        /// <param name="count">データ行数を法上するデータ ビュー内の行数</param>
        public void AddRows(int row, int count)
        {
            // Inserts count rows at the given position; rows from that position onward move down.
            this.ActiveSheet.AddRows(row, count);

            // Same sheet as ActiveSheet, reached through the sheet collection.
            var sheet = this.Sheets[this.ActiveSheetIndex];
            // Puts the active cell on the first new row.
            sheet.SetActiveCell(row, 0);

            // Scrolls so that the new active cell shows at the top left.
            this.ShowActiveCell(VerticalPosition.Top, HorizontalPosition.Left);

            // キー列情報を取得して、追加したレコードに対して、ロックを解除します。
            var colEnum = this.GetKeyColumns(this.ActiveSheet.SheetName);
            // Key columns are locked column-wide by SetKeyColumns, and clearing the lock on each
            // new cell allows key entry on the added rows only. Example: adding 2 rows at row 5
            // with key columns 0 and 3 unlocks cells (5,0), (5,3), (6,0) and (6,3).
            if (colEnum != null)
            {
                // 複数行をコピーする場合、すべての行のロック解除
                for (int i = row; i < row + count; i++)
                {
                    foreach (var col in Enum.GetValues(colEnum))
                    {
                        sheet.Cells[i, (int)col].Locked = false;
                    }
                }
            }
        }

        /// <summary>
        /// 選択行の行を削除します。
        /// </summary>
        public void RemoveRows()
        {
            // The active sheet, reached through the sheet collection.
            var sheet = this.Sheets[this.ActiveSheetIndex];

            // シートが行を含んでいる場合
            if (sheet.RowCount > 0)
            {
                // 列選択が行われている場合
                if (sheet.GetSelections().Length > 0)
                {
                    // Ranges are removed from the bottom up, so a removal does not shift the rows
                    // of a range still to be removed.
                    foreach (var cellRange in sheet.GetSelections().OrderByDescending(r => r.Row))
                    {
                        // 行ヘッダー全選択の場合
                        if (cellRange.Row < 0)
                        {
                            // A range with Row below zero covers all rows. Sorted in descending
                            // order, such a range comes last, after any row ranges have been
                            // removed.
                            this.RemoveRows(0, sheet.RowCount);
                        }
                        else
                        {
                            // Removes exactly the selected block of rows.
                            this.RemoveRows(cellRange.Row, cellRange.RowCount);
                        }
                    }
                }
                else
                {
                    // With no selection, only the active row is removed.
                    this.RemoveRows(sheet.ActiveRowIndex);
                }
            }
        }

        /// <summary>
        /// 指定した行から、指定した行数分行を削除します。
        /// </summary>
        /// <param name="row">削除する最初レコード</param>
        public void RemoveRows(int row)
        {
            // Removes a single row.
            this.RemoveRows(row, 1);
        }

        /// <summary>
        /// 指定した行から、指定した行数分行を削除します。
        /// </summary>
        /// <param name="row">削除する最初レコード</param>
        /// <param name="count">削除するレコード</param>
        public virtual void RemoveRows(int row, int count)
        {
            // Every removal made through these RemoveRows overloads ends here, so an override sees
            // all of them.
            this.ActiveSheet.RemoveRows(row, count);
        }

        /// <summary>
        /// 表示制御を行います。
        /// </summary>
        public void DisplayControl()
        {
            // Layout is suspended while the skin and per-sheet passes run, and it is resumed with
            // a layout pass even if one of them throws.
            try
            {
                base.SuspendLayout();
                this.DisplayControlSkin();
                // The per-sheet colors apply only at run time with DisplayControled true; see
                // displayControlSheetView.
                foreach (SheetView view in this.Sheets)
                {
                    this.displayControlSheetView(view);
                }
            }
            finally
            {
                base.ResumeLayout(true);
            }
        }

        /// <summary>
        /// Spread の表示制御を行います。
        /// </summary>
        public void DisplayControlSkin()
        {
            // With DisplayControled true, a new enhanced skin is built and applied on every call,
            // ignoring the Skin property. With false, the stored skin is applied and also set as
            // the base Skin. A null stored skin leaves the current look unchanged.
            if (this.DisplayControled)
            {
                IInterfaceRenderer defaultRenderer = new EnhancedInterfaceRenderer();
                IScrollBarRenderer defaultScrollBarRenderer = new EnhancedScrollBarRenderer();
                // The focus indicator is a solid deep sky blue line two pixels wide.
                IFocusIndicatorRenderer defaultFocusIndicatorRenderer = new SolidFocusIndicatorRenderer(System.Drawing.Color.DeepSkyBlue, 2);
                ISelectionRenderer defaultSelectionRenderer = new DefaultSelectionRenderer();

                // Named styles for the data area, row headers, column headers and corner, each
                // with an empty StyleInfo on top of the listed parent style.
                var defaultStyle = new NamedStyle("Default", "DataAreaDefault", new StyleInfo());
                var rowHeaderStyle = new NamedStyle("RowHeaders", "RowHeaderEnhanced", new StyleInfo());
                var columnHeaderStyle = new NamedStyle("ColumnHeaders", "ColumnHeaderEnhanced", new StyleInfo());
                var cornerHeaderStyle = new NamedStyle("CornerHeaders", "CornerEnhanced", new StyleInfo());

                // Skin name, the four renderers and the four named styles are combined into one
                // skin and applied to this control.
                var velmerenGridSkin = new SpreadSkin("MySkin", defaultRenderer, defaultScrollBarRenderer, defaultFocusIndicatorRenderer, defaultSelectionRenderer, defaultStyle, columnHeaderStyle, rowHeaderStyle, cornerHeaderStyle);

                velmerenGridSkin.Apply(this);
            }
            else
            {
                if (this.skin != null)
                {
                    this.skin.Apply(this);
                    // Also sets the base property, so the base Skin reflects the stored skin.
                    base.Skin = this.skin;
                }
            }
        }

        /// <summary>
        /// 表示制御を行います。
        /// </summary>
        /// <param name="sheetIndex">シートインデックス</param>
        public void DisplayControlSheetView(int sheetIndex)
        {
            // Layout is suspended before the index check, so the finally block also resumes it on
            // the early return.
            try
            {
                base.SuspendLayout();
                if (!this.IsValidRangeSheetIndex(sheetIndex))
                {
                    return;
                }

                // The colors are applied only under the run-time and DisplayControled checks of
                // displayControlSheetView.
                this.displayControlSheetView(this.Sheets[sheetIndex]);
            }
            finally
            {
                base.ResumeLayout(true);
            }
        }

        /// <summary>
        /// 表示制御を行います。
        /// </summary>
        /// <param name="sheet">シートオブジェクト</param>
        public void displayControlSheetView(SheetView sheet)
        {
            // Sheet colors come from the shared VelmerenControlsSystemInfo settings and are
            // applied only at run time with DisplayControled true. Turning DisplayControled off
            // later does not restore the earlier colors.
            if (!this.IsDesignMode() && this.DisplayControled)
            {
                sheet.GrayAreaBackColor = VelmerenControlsSystemInfo.Instance.SpreadGrayAreaBackColor;
                sheet.LockForeColor = VelmerenControlsSystemInfo.Instance.SpreadLockForeColor;
                sheet.LockBackColor = VelmerenControlsSystemInfo.Instance.SpreadLockBackColor;
                sheet.NullForeColor = VelmerenControlsSystemInfo.Instance.SpreadNullForeColor;
                sheet.NullBackColor = VelmerenControlsSystemInfo.Instance.SpreadNullBackColor;
                // Only the first alternating-row style is set, with the shared fore and back
                // colors.
                sheet.AlternatingRows[0].ForeColor = VelmerenControlsSystemInfo.Instance.SpreadForeColor;
                sheet.AlternatingRows[0].BackColor = VelmerenControlsSystemInfo.Instance.SpreadBackColor;
            }
        }

        /// <summary>
        /// Clear メソッドです。
        /// </summary>
        public virtual void Clear()
        {
            // Every sheet is emptied through clearSheetView; columns, role dictionaries and sort
            // state stay as they are.
            try
            {
                base.SuspendLayout();
                foreach (SheetView view in this.Sheets)
                {
                    this.clearSheetView(view);
                }
            }
            finally
            {
                base.ResumeLayout(true);
            }
        }

        /// <summary>
        /// Clear メソッドです。
        /// </summary>
        public void ClearSheetView(int sheetIndex)
        {
            // An out-of-range index returns before layout is suspended, so nothing needs resuming.
            if (!this.IsValidRangeSheetIndex(sheetIndex))
            {
                return;
            }

            try
            {
                base.SuspendLayout();
                this.clearSheetView(this.Sheets[sheetIndex]);
            }
            finally
            {
                base.ResumeLayout(true);
            }
        }

        /// <summary>
        /// Clear メソッドです。
        /// </summary>
        protected virtual void clearSheetView(SheetView sheet)
        {
            // The data source is detached before the row count is set to zero.
            sheet.DataSource = null;
            sheet.RowCount = 0;
        }

        /// <summary>
        /// 表示メニューの固定切り替えを処理します。
        /// </summary>
        public void setFrozenMenuState()
        {
            // All three items are reset to their freeze text and icon. Then at most one item is
            // switched to unfreeze, based on the active sheet's frozen counts. Rows and columns
            // both frozen switch the cell item, columns only switch the column item, and rows only
            // switch the row item. With nothing frozen, all three stay as freeze.
            var activeSheet = this.ActiveSheet;

            // 全て固定用の文言とアイコンを設定
            this.timFrozenCell.Text = FrozenCellText;
            this.timFrozenCell.Image = Resources.Freeze_16x16;
            this.timFrozenColumn.Text = FrozenColumnText;
            this.timFrozenColumn.Image = Resources.Freeze_16x16;
            this.timFrozenRow.Text = FrozenRowText;
            this.timFrozenRow.Image = Resources.Freeze_16x16;

            if (activeSheet.FrozenRowCount > 0 && activeSheet.FrozenColumnCount > 0)
            {
                // セルで固定済み
                this.timFrozenCell.Text = UnFrozenCellText;
                this.timFrozenCell.Image = Resources.UnFreeze_16x16;
            }
            else if (activeSheet.FrozenRowCount == 0 && activeSheet.FrozenColumnCount > 0)
            {
                // 列で固定済み
                this.timFrozenColumn.Text = UnFrozenColumnText;
                this.timFrozenColumn.Image = Resources.UnFreeze_16x16;
            }
            else if (activeSheet.FrozenRowCount > 0 && activeSheet.FrozenColumnCount == 0)
            {
                // 行で固定済み
                this.timFrozenRow.Text = UnFrozenRowText;
                this.timFrozenRow.Image = Resources.UnFreeze_16x16;
            }
        }

        /// <summary>
        /// 並び替えトグル状態を取得する。
        /// </summary>
        /// <param name="sheetName">シート名</param>
        /// <returns>トグル情報</returns>
        protected virtual SortInfo[] getSortInfo(string sheetName)
        {
            // Returns null when no sort is stored for the sheet name.
            if (this.sortInfoDictionary.ContainsKey(sheetName))
            {
                return this.sortInfoDictionary[sheetName];
            }

            return null;
        }

        /// <summary>
        /// 並び替えトグル状態を設定する。
        /// </summary>
        /// <param name="sheetName">シート名</param>
        /// <param name="sortInfos">トグル情報</param>
        protected virtual void setSortInfo(string sheetName, SortInfo[] sortInfos)
        {
            // Adds or replaces the entry for the sheet name.
            if (this.sortInfoDictionary.ContainsKey(sheetName))
            {
                this.sortInfoDictionary[sheetName] = sortInfos;
            }
            else
            {
                this.sortInfoDictionary.Add(sheetName, sortInfos);
            }
        }

        /// <summary>
        /// 並び替えトグル状態を削除する。
        /// </summary>
        /// <param name="sheetName">シート名</param>
        protected virtual void removeSortInfo(string sheetName)
        {
            // Removing a name that is not present does nothing.
            if (this.sortInfoDictionary.ContainsKey(sheetName))
            {
                this.sortInfoDictionary.Remove(sheetName);
            }
        }

        /// <summary>
        /// データリストを取得します。
        /// </summary>
        /// <returns>データリスト</returns>
        public List<Dictionary<string, object>> GetData()
        {
            // Uses the active sheet.
            return this.GetData(this.ActiveSheet);
        }

        /// <summary>
        /// データリストを取得します。
        /// </summary>
        /// <returns>データリスト</returns>
        public List<Dictionary<string, object>> GetData(int sheetIndex)
        {
            if (!this.IsValidRangeSheetIndex(sheetIndex))
            {
                // An invalid index yields an empty list rather than null.
                return new List<Dictionary<string, object>>();
            }

            return this.GetData(this.Sheets[sheetIndex]);
        }

        /// <summary>
        /// データリストを取得します。
        /// </summary>
        /// <returns>データリスト</returns>
        public List<Dictionary<string, object>> GetData(SheetView sheet)
        {
            var result = new List<Dictionary<string, object>>();

            // A null sheet also yields an empty list.
            if (sheet != null)
            {
                // The cast assumes the default data model; any other model type throws
                // InvalidCastException.
                var sheetData = (DefaultSheetDataModel)sheet.Models.Data;

                // 行ループ
                for (int i = 0; i < sheetData.RowCount; i++)
                {
                    // One dictionary per data-model row, keyed by data column name. Example:
                    // columns bound to Code and Name give records with the keys "Code" and "Name".
                    var record = new Dictionary<string, object>();

                    // 列ループ
                    for (int j = 0; j < sheetData.ColumnCount; j++)
                    {
                        // Dictionary.Add throws if two columns report the same data column name.
                        record.Add(sheetData.GetDataColumnName(j), sheetData.GetValue(i, j));
                    }

                    result.Add(record);
                }
            }

            // Rows are listed in data-model order.
            return result;
        }

        /// <summary>
        /// 永続化設定を読み込みを行います。
        /// </summary>
        /// <param name="settings">永続化で保存されている設定値</param>
        public void LoadPerpetuationSettings(PerpetuationSettings settings)
        {
            // The cast requires a SpreadPerpetuationSettings; any other settings type throws
            // InvalidCastException. After the next statement the control keeps the settings
            // object's dictionary itself as its sort state.
            var tmpSettings = (SpreadPerpetuationSettings)settings;

            // 並び替え情報読込
            this.sortInfoDictionary = tmpSettings.SortInfo;

            // Sort entries are reapplied over all rows of each saved sheet; a saved sheet name
            // that no longer exists in Sheets is passed over.
            foreach (var kvp in this.sortInfoDictionary)
            {
                // Looks the sheet up by its saved name.
                var tmpSheet = this.Sheets[kvp.Key];
                if (tmpSheet != null)
                {
                    // Sorts all current rows of the sheet by the saved SortInfo array.
                    tmpSheet.SortRows(0, tmpSheet.RowCount, kvp.Value);
                }
            }
        }

        /// <summary>
        /// 永続化設定を取得します。
        /// </summary>
        /// <returns>永続化するための Spread 設定</returns>
        public PerpetuationSettings GetSavePerpetuationSettings()
        {
            // 永続化設定の作成
            var perpetuationSettings = new SpreadPerpetuationSettings()
            {
                SortInfo = this.sortInfoDictionary,
            };

            // The returned settings hold the control's own dictionary, not a copy, so later sort
            // changes also appear in it.
            return perpetuationSettings;
        }

        /// <summary>
        ///  永続化設定を削除ます。
        /// </summary>
        public void ClearPerpetuation()
        {

        }

        /// <summary>
        /// Returns the enum type stored for the sheet in the given role dictionary. The result is
        /// null when the dictionary is null or has no entry for the sheet.
        /// </summary>
        protected virtual Type getColumnInfo(Dictionary<string, Type> columnInfo, string sheetName)
        {
            if (columnInfo != null && columnInfo.ContainsKey(sheetName))
            {
                return columnInfo[sheetName];
            }

            return null;
        }

        /// <summary>
        /// Adds or overwrites the sheet's entry. A null dictionary makes it a no-op, and a null
        /// enumType is stored as an entry like any other value.
        /// </summary>
        protected virtual void addColumnInfo(Dictionary<string, Type> columnInfo, string sheetName, Type enumType)
        {
            if (columnInfo != null)
            {
                if (columnInfo.ContainsKey(sheetName))
                {
                    columnInfo[sheetName] = enumType;
                }
                else
                {
                    columnInfo.Add(sheetName, enumType);
                }
            }
        }

        /// <summary>
        /// Removes the sheet's entry if present; a null dictionary or a missing name is ignored.
        /// </summary>
        protected virtual void removetColumnInfo(Dictionary<string, Type> columnInfo, string sheetName)
        {
            if (columnInfo != null && columnInfo.ContainsKey(sheetName))
            {
                columnInfo.Remove(sheetName);
            }
        }

        protected virtual int[] getHiddenColumnInfoArray(string sheetName)
        {
            // A null sheetName means the active sheet.
            var tmpEnum = this.getColumnInfo(this.hiddenColumnInfo, sheetName ?? this.ActiveSheet.SheetName);
            if (tmpEnum == null)
            {
                // Null, rather than an empty array, when no hidden enum is stored for the sheet.
                return null;
            }

            var tmpList = new List<int>();
            foreach (var type in Enum.GetValues(tmpEnum))
            {
                tmpList.Add((int)type);
            }

            // The values of the stored hidden enum as column indexes. Example: hidden members with
            // values 1 and 4 give the array {1, 4}.
            return tmpList.ToArray();
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the context menu, so disposing it releases the menu. The base Spread
            // cleanup runs afterward either way.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// コンテキストメニューなどの構成部品を初期化します。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmsMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tmiExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.tmiExcelDesktop = new System.Windows.Forms.ToolStripMenuItem();
            this.tmiExcelAny = new System.Windows.Forms.ToolStripMenuItem();
            this.timCsv = new System.Windows.Forms.ToolStripMenuItem();
            this.tmiCsvDesktop = new System.Windows.Forms.ToolStripMenuItem();
            this.tmiCsvAny = new System.Windows.Forms.ToolStripMenuItem();
            this.timSort = new System.Windows.Forms.ToolStripMenuItem();
            this.timSortSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.timSortClear = new System.Windows.Forms.ToolStripMenuItem();
            this.timVisible = new System.Windows.Forms.ToolStripMenuItem();
            this.timFrozen = new System.Windows.Forms.ToolStripMenuItem();
            this.timFrozenCell = new System.Windows.Forms.ToolStripMenuItem();
            this.timFrozenColumn = new System.Windows.Forms.ToolStripMenuItem();
            this.timFrozenRow = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.timClipboardCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // cmsMenu
            // 
            this.cmsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmiExcel,
            this.timCsv,
            this.timSort,
            this.timVisible,
            this.timFrozen,
            this.timClipboardCopy});
            this.cmsMenu.Name = "cmsMenu";
            this.cmsMenu.Size = new System.Drawing.Size(209, 136);
            // 
            // tmiExcel
            // 
            this.tmiExcel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmiExcelDesktop,
            this.tmiExcelAny});
            this.tmiExcel.Image = Resources.Excel_16x16;
            this.tmiExcel.Name = "tmiExcel";
            this.tmiExcel.Size = new System.Drawing.Size(208, 22);
            this.tmiExcel.Text = "Excelへ出力";
            // 
            // tmiExcelDesktop
            // 
            this.tmiExcelDesktop.Name = "tmiExcelDesktop";
            this.tmiExcelDesktop.Size = new System.Drawing.Size(184, 22);
            this.tmiExcelDesktop.Text = "デスクトップに出力";
            this.tmiExcelDesktop.Click += new System.EventHandler(this.tmiExcelDesktop_Click);
            // 
            // tmiExcelAny
            // 
            this.tmiExcelAny.Name = "tmiExcelAny";
            this.tmiExcelAny.Size = new System.Drawing.Size(184, 22);
            this.tmiExcelAny.Text = "任意の場所に出力";
            this.tmiExcelAny.Click += new System.EventHandler(this.tmiExcelAny_Click);
            // 
            // timCsv
            // 
            this.timCsv.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmiCsvDesktop,
            this.tmiCsvAny});
            this.timCsv.Image = Resources.TextFile_16x16;
            this.timCsv.Name = "timCsv";
            this.timCsv.Size = new System.Drawing.Size(208, 22);
            this.timCsv.Text = "CSVへ出力";
            // 
            // tmiCsvDesktop
            // 
            this.tmiCsvDesktop.Name = "tmiCsvDesktop";
            this.tmiCsvDesktop.Size = new System.Drawing.Size(184, 22);
            this.tmiCsvDesktop.Text = "デスクトップに出力";
            this.tmiCsvDesktop.Click += new System.EventHandler(this.tmiCsvDesktop_Click);
            // 
            // tmiCsvAny
            // 
            this.tmiCsvAny.Name = "tmiCsvAny";
            this.tmiCsvAny.Size = new System.Drawing.Size(184, 22);
            this.tmiCsvAny.Text = "任意の場所に出力";
            this.tmiCsvAny.Click += new System.EventHandler(this.tmiCsvAny_Click);
            // 
            // timSort
            // 
            this.timSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.timSortSetting,
            this.timSortClear});
            this.timSort.Image = Resources.SortAscending_16x16;
            this.timSort.Name = "timSort";
            this.timSort.Size = new System.Drawing.Size(208, 22);
            this.timSort.Text = "並び替え";
            // 
            // timSortClear
            // 
            this.timSortClear.Image = Resources.SortClear_16x16;
            this.timSortClear.Name = "timSortClear";
            this.timSortClear.Size = new System.Drawing.Size(124, 22);
            this.timSortClear.Text = "リセット";
            this.timSortClear.Click += new System.EventHandler(this.timSortClear_Click);
            // 
            // timFrozen
            // 
            this.timFrozen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.timFrozenCell,
            this.timFrozenColumn,
            this.timFrozenRow});
            this.timFrozen.Name = "timFrozen";
            this.timFrozen.Size = new System.Drawing.Size(208, 22);
            this.timFrozen.Text = "ウィンドウ枠の固定";
            // 
            // timFrozenCell
            // 
            this.timFrozenCell.Name = "timFrozenCell";
            this.timFrozenCell.Size = new System.Drawing.Size(136, 22);
            this.timFrozenCell.Text = "セルで固定";
            this.timFrozenCell.Click += new System.EventHandler(this.timFrozenCell_Click);
            // 
            // timFrozenColumn
            // 
            this.timFrozenColumn.Name = "timFrozenColumn";
            this.timFrozenColumn.Size = new System.Drawing.Size(136, 22);
            this.timFrozenColumn.Text = "列で固定";
            this.timFrozenColumn.Click += new System.EventHandler(this.timFrozenColumn_Click);
            // 
            // timFrozenRow
            // 
            this.timFrozenRow.Name = "timFrozenRow";
            this.timFrozenRow.Size = new System.Drawing.Size(136, 22);
            this.timFrozenRow.Text = "行で固定";
            this.timFrozenRow.Click += new System.EventHandler(this.timFrozenRow_Click);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "Excel ブック|*.xlsx|Excel 97-2003 ブック|*.xls";
            // 
            // timClipboardCopy
            // 
            this.timClipboardCopy.Image = Resources.Copy_16x16;
            this.timClipboardCopy.Name = "timClipboardCopy";
            this.timClipboardCopy.Size = new System.Drawing.Size(208, 22);
            this.timClipboardCopy.Text = "クリップボードにコピー";
            this.timClipboardCopy.Click += new System.EventHandler(this.timClipboardCopy_Click);
            this.cmsMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 永続化のための Spread 情報保持用コントロールクラスです。
        /// </summary>
        public class SpreadPerpetuationSettings : PerpetuationSettings
        {
            /// <summary>
            /// Serialized under the name "SortInfo" as the first member: sheet name mapped to the
            /// SortInfo array for that sheet.
            /// </summary>
            [DataMember(IsRequired = false, Name = "SortInfo", Order = 1)]
            protected Dictionary<string, SortInfo[]> sortInfo;

            /// <summary>
            /// Serialized under the name "Visible" as the second member, keyed by sheet name.
            /// </summary>
            [DataMember(IsRequired = false, Name = "Visible", Order = 2)]
            protected Dictionary<string, Type> visible;

            public SpreadPerpetuationSettings()
            {
                // Starts with empty dictionaries, so a settings object created with this
                // constructor has a non-null SortInfo.
                this.sortInfo = new Dictionary<string, SortInfo[]>();
                this.visible = new Dictionary<string, Type>();
            }

            /// <summary>
            /// 並び替え順を取得または設定します。
            /// </summary>
            public Dictionary<string, SortInfo[]> SortInfo
            {
                get
                {
                    return this.sortInfo;
                }

                set
                {
                    // Stores the given reference as it is; GetSavePerpetuationSettings puts the
                    // control's own dictionary here.
                    this.sortInfo = value;
                }
            }
        }
    }
}
