/*
 * A base form that keeps its colours in line with system info while DisplayControled is true,
 * creates and tracks the forms it opens, and saves and restores per-control settings as XML files.
 * OnLoad resets controls and loads saved settings, but only outside design mode. OnShown waits for
 * one Application.Idle pass and then raises Showed. OnFormClosing may cancel for unsaved edits,
 * closes the tracked forms and then saves settings. If load or shown throws, a flag is set so that
 * the form closes itself on the next idle pass and skips the edit check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Velmeren.Common.Log;
using Velmeren.FormControl.Extensions;
using Velmeren.FormControl.Perpetuation;
using Velmeren.FormControl.Utility;

namespace Velmeren.FormControl.Forms
{
    /// <summary>
    /// スーパークラスのフォームを表します。
    /// </summary>
    public class VelmerenFormBase : System.Windows.Forms.Form
    {
        /// <summary>
        /// When true, DisplayControl ignores backColor and foreColor and shows the colours from
        /// VelmerenControlsSystemInfo instead. initializeControl starts it as true.
        /// </summary>
        private bool displayControled;                  // DisplayControlになっているか
        /// <summary>
        /// Holds the colour set through the property even while system colours are on screen; it
        /// reaches base.BackColor only when DisplayControled is false.
        /// </summary>
        private Color backColor;                        // 背景色
        private Color foreColor;                        // 文字色

        /// <summary>
        /// Holds the forms made by CreateFormInstance with handle true. DisposedCreatedForms closes
        /// them when this form is closing.
        /// </summary>
        private List<Form> createdForms;

        /// <summary>
        /// Set when OnLoad or OnShown throws. OnFormClosing then neither asks for confirmation nor
        /// cancels.
        /// </summary>
        private bool hasLoadException;


        // ======================================================[ イベントハンドラ ]======================================================
        /// <summary>
        /// フォームが最初に表示されたときに発生します。Shown イベントの後(フォームが完全に描画された後)に発生します。
        /// </summary>
        [Browsable(true)]
        [Category("VELMEREN Library West")]
        [Description("フォームが最初に表示されたときに発生します。Shown イベントの後(フォームが完全に描画された後)に発生します。")]
        public event EventHandler Showed;

        /// <summary>
        /// DisplayControled プロパティの値が変更されたときに発生します。
        /// </summary>
        [Browsable(true)]
        [Category("VELMEREN Library West")]
        [Description("DisplayControled プロパティの値が変更されたときに発生します。")]
        public event EventHandler DisplayControledChanged;



        // ======================================================[ コンストラクタ ]======================================================
        /// <summary>
        /// VelmerenFormBaseクラスのインスタンスを初期化します。
        /// </summary>
        public VelmerenFormBase()
        {
            this.hasLoadException = false;
            // initializeControl ends by calling DisplayControl, so the base colours are set as
            // soon as the form is built.
            this.initializeControl();
        }


        // ======================================================[ public プロパティ ]======================================================

        #region プロパティ DisplayControled

        /// <summary>
        /// コントロールの表示制御を行うかどうかを表します。
        /// </summary>
        [DefaultValue(true)]
        [Category("VELMEREN Library West")]
        [Description("コントロールの表示制御を行うかどうかを表します。")]
        [Browsable(true)]
        public bool DisplayControled
        {
            // The setter has no check for an unchanged value, so every assignment reapplies the
            // colours and raises DisplayControledChanged.
            set
            {
                this.displayControled = value;
                this.DisplayControl();
                this.OnDisplayControledChanged(new EventArgs());
            }

            get
            {
                return this.displayControled;
            }
        }

        /// <summary>
        /// DisplayControled プロパティを初期値にリセットするかどうかを判断します。
        /// </summary>
        /// <returns>DisplayControl プロパティを変更する場合は true。それ以外の場合は false。</returns>
        public bool ShouldSerializeDisplayControled()
        {
            // The designer writes this property only when it is false, which matches
            // DefaultValue(true).
            return !(this.DisplayControled);
        }

        /// <summary>
        /// DisplayControled プロパティを初期値にリセットします。
        /// </summary>
        public void ResetDisplayControled()
        {
            this.DisplayControled = true;
        }
        #endregion


        #region プロパティ BackColor

        /// <summary>
        /// コントロールの背景色を取得または設定します。
        /// </summary>
        [DefaultValue(typeof(System.Drawing.Color), "Control")]
        [Description("コントロールの背景色を取得または設定します。")]
        [Category("VELMEREN Library West")]
        public new Color BackColor
        {
            get
            {
                // Returns the stored colour, not base.BackColor. While DisplayControled is true
                // the two can differ, because the screen shows info.FormBackColor.
                return this.backColor;
            }

            set
            {
                this.backColor = value;
                // While DisplayControled is true, a newly set colour is stored but shows nothing
                // until DisplayControled is turned off.
                this.DisplayControl();
            }
        }

        /// <summary>
        /// BackColor プロパティを初期値にリセットするかどうかを判断します。
        /// </summary>
        /// <returns>BackColor プロパティを変更する場合は true。それ以外の場合は false。</returns>
        public bool ShouldSerializeBackColor()
        {
            // Serialized only when it differs from SystemColors.Control, the value
            // initializeControl starts with.
            return !this.BackColor.Equals(System.Drawing.SystemColors.Control);
        }

        /// <summary>
        /// BackColor プロパティを初期値にリセットします。
        /// </summary>
        public override void ResetBackColor()
        {
            // Goes through the new BackColor property, so the stored field is reset as well as the
            // displayed colour.
            this.BackColor = SystemColors.Control;
        }
        #endregion


        #region プロパティ ForeColor

        /// <summary>
        /// コントロールの前景色を取得または設定します。
        /// </summary>
        [DefaultValue(typeof(System.Drawing.Color), "ControlText")]
        [Description("コントロールの前景色を取得または設定します。")]
        [Category("VELMEREN Library West")]
        public new Color ForeColor
        {
            get
            {
                return this.foreColor;
            }

            set
            {
                this.foreColor = value;
                this.DisplayControl();
            }
        }

        /// <summary>
        /// ForeColor プロパティを初期値にリセットするかどうかを判断します。
        /// </summary>
        /// <returns>ForeColor プロパティを変更する場合は true。それ以外の場合は false。</returns>
        public bool ShouldSerializeForeColor()
        {
            return !this.ForeColor.Equals(System.Drawing.SystemColors.ControlText);
        }

        /// <summary>
        /// ForeColor プロパティを初期値にリセットします。
        /// </summary>
        public override void ResetForeColor()
        {
            // Like ResetBackColor, this resets the stored field through the new property.
            this.ForeColor = SystemColors.ControlText;
        }
        #endregion


        // ======================================================[ protected プロパティ ]======================================================

        #region プロパティ IsDataEditing

        /// <summary>
        /// データが編集状態かどうかを取得します。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected virtual bool IsDataEditing
        {
            get
            {
                // Defaults to false, so OnFormClosing never calls IsConfirmClosing unless a
                // derived form overrides this.
                return false;
            }
        }

        #endregion


        // ======================================================[ private メソッド ]======================================================

        /// <summary>
        /// このフォームをコントロールを使用できるように初期化を行います。
        /// </summary>
        private void initializeControl()
        {
            // デフォルト値の設定
            this.backColor = SystemColors.Control;                      // 背景色
            // The fields are filled before DisplayControl runs, because its else branch reads
            // them.
            this.foreColor = SystemColors.ControlText;                  // 文字色

            // メンバ変数の初期化
            this.displayControled = true;                               // コントロールの制御を行うかどうか
            // The list is created here, before any form can be tracked.
            this.createdForms = new List<Form>();
            
            this.DisplayControl();
        }


        // ======================================================[ public メソッド ]======================================================

        /// <summary>
        /// コントロールの表示状態で、制御を行う場合はシステム情報のコントロール色を取得し、制御を行わない場合は指定された表示色で表示します。
        /// </summary>
        public void DisplayControl()
        {
            // The system info colours take precedence. The stored fields are used only when
            // display control is off.
            if (this.DisplayControled)
            {
                // システム情報の色を取得し表示色を決める

                VelmerenControlsSystemInfo info = VelmerenControlsSystemInfo.Instance;

                // 以下のようにすることで、ベースクラスのプロパティセッターを呼び出し
                // デザイナによるこっそり処理を回避する。
                base.ForeColor = info.FormForeColor;
                base.BackColor = info.FormBackColor;
            }
            else
            {
                // These assignments bypass the new properties so the stored fields stay as they
                // are.
                base.ForeColor = this.foreColor;
                base.BackColor = this.backColor;
            }
        }


        /// <summary>
        /// Creates the form through its parameterless constructor. The cast throws if type is not a
        /// Form. With handle true, the form is tracked so that it is closed together with this
        /// form.
        /// </summary>
        protected Form CreateFormInstance(Type type, bool handle = true)
        {
            Form form = (Form)Activator.CreateInstance(type);
            debugLogCreateForm(type, null);

            if (handle)
            {
                // Forms already closed and disposed leave the list, so it does not keep growing.
                this.createdForms.RemoveAll(created => created.IsDisposed);
                // The new form is added only after the disposed ones have been removed.
                this.createdForms.Add(form);
            }

            return form;
        }

        /// <summary>
        /// Activator picks the constructor that matches args. A null args calls the parameterless
        /// constructor, which is how the ShowForm overload without arguments reaches this method.
        /// </summary>
        protected Form CreateFormInstance(Type type, object[] args, bool handle = true)
        {
            Form form = (Form)Activator.CreateInstance(type, args);
            debugLogCreateForm(type, args);
            
            if (handle)
            {
                // Forms already closed and disposed leave the list, so it does not keep growing.
                this.createdForms.RemoveAll(created => created.IsDisposed);
                this.createdForms.Add(form);
            }

            return form;
        }


        /// <summary>
        /// Passes null args, so the form is built with its parameterless constructor.
        /// </summary>
        protected Form ShowForm(Type type, bool handle = true)
        {
            return ShowForm(type, null, handle);
        }

        protected Form ShowForm(Type type, object[] args, bool handle = true)
        {
            Form form = this.CreateFormInstance(type, args, handle);

            // The form is shown modeless and returned, so the caller can keep working with it.
            form.Show();

            return form;
        }


        /// <summary>
        /// Dialog forms are never added to createdForms. Each one is disposed by the using block
        /// after ShowDialog returns.
        /// </summary>
        protected DialogResult ShowDialogForm(Type type, bool ownerHide = false)
        {
            return ShowDialogForm(type, null, ownerHide);
        }

        protected DialogResult ShowDialogForm(Type type, object[] args, bool ownerHide = false)
        {
            using (Form form = (Form)Activator.CreateInstance(type, args))
            {
                // Records the visibility first so the finally block can restore it. An owner that
                // was already hidden stays hidden.
                bool parentVisible = this.Visible;

                try
                {
                    debugLogCreateForm(type, args);

                    if (ownerHide)
                    {
                        // The owner is hidden only once the dialog has appeared, so at least one
                        // of the two windows is always on screen.
                        form.Shown += new EventHandler((sender, e) => this.Visible = false);
                    }

                    return form.ShowDialog(this);
                }
                finally
                {
                    if (ownerHide)
                    {
                        // Runs even if ShowDialog throws, so the owner is never left hidden.
                        this.Visible = parentVisible;
                    }
                }
            }
        }


        /// <summary>
        /// Called only when IsDataEditing is true. Returning false cancels the close. The default
        /// of true lets the close go ahead.
        /// </summary>
        protected virtual bool IsConfirmClosing()
        {
            return true;
        }

        
        /// <summary>
        /// Works only on forms that implement IPerpetuationSupportForm. Any exception is logged and
        /// swallowed, so one bad settings file stops the rest of the walk but does not stop the
        /// form from loading.
        /// </summary>
        protected void LoadPerpetuation()
        {
            try
            {
                if (this is IPerpetuationSupportForm)
                {
                    loadPerpetuationControls(this);
                }
            }
            catch (Exception e)
            {
                VelmerenLogger.Log(e);
            }
        }


        /// <summary>
        /// Recursive walk over the child controls. A control that implements IPerpetuationSupport
        /// is handled itself and its own children are not searched. It is loaded only when
        /// Perpetuation is true and its serial ID is non-empty.
        /// </summary>
        private void loadPerpetuationControls(Control parent)
        {
            foreach (Control ctl in parent.Controls)
            {
                if (ctl is IPerpetuationSupport)
                {
                    IPerpetuationSupport perpetuationCtl = (IPerpetuationSupport)ctl;

                    if (perpetuationCtl.Perpetuation)
                    {
                        if (!string.IsNullOrEmpty(perpetuationCtl.PerpetuationSerialId))
                        {
                            string fileName = getPerpetuationSettingsFileName(ctl);

                            // A control with no settings file yet is passed over, and the walk
                            // goes on with the remaining controls.
                            if (!File.Exists(fileName))
                            {
                                continue;
                            }

                            // The serializer is built for the control's own settings type, so a
                            // derived settings class is read back in full.
                            DataContractSerializer serializer = new DataContractSerializer(perpetuationCtl.PerpetuationSettingsType);

                            using (XmlReader reader = XmlReader.Create(fileName))
                            {
                                // The cast to PerpetuationSettings only works for that type or one
                                // derived from it. For example, a file saved under ID "A" is
                                // ignored once the control's ID has changed to "B".
                                PerpetuationSettings settings = (PerpetuationSettings)serializer.ReadObject(reader);
                                if (perpetuationCtl.PerpetuationSerialId == settings.PerpetuationSerialId)
                                {
                                    perpetuationCtl.LoadPerpetuationSettings(settings);
                                }
                            }
                        }
                    }
                }
                else if (ctl.HasChildren)
                {
                    // Plain containers are searched so that supporting controls nested in panels
                    // are found.
                    loadPerpetuationControls(ctl);
                }
            }
        }


        /// <summary>
        /// Uses the same guard and the same log-and-swallow handling as LoadPerpetuation.
        /// </summary>
        protected void SavePerpetuation()
        {
            try
            {
                if (this is IPerpetuationSupportForm)
                {
                    savePerpetuationControls(this);
                }
            }
            catch (Exception e)
            {
                VelmerenLogger.Log(e);
            }
        }


        private void savePerpetuationControls(Control parent)
        {
            foreach (Control ctl in parent.Controls)
            {
                if (ctl is IPerpetuationSupport)
                {
                    IPerpetuationSupport perpetuationCtl = (IPerpetuationSupport)ctl;

                    // Called before the Perpetuation check, so it runs for every supporting
                    // control, even one whose settings are never written.
                    PerpetuationSettings settings = perpetuationCtl.GetSavePerpetuationSettings();

                    if (perpetuationCtl.Perpetuation)
                    {
                        if (!string.IsNullOrEmpty(perpetuationCtl.PerpetuationSerialId))
                        {
                            // A null result writes nothing and leaves any earlier file in place.
                            if (settings != null)
                            {
                                string fileName = getPerpetuationSettingsFileName(ctl);

                                DataContractSerializer serializer = new DataContractSerializer(perpetuationCtl.PerpetuationSettingsType);

                                XmlWriterSettings xws = new XmlWriterSettings();
                                xws.Encoding = Encoding.UTF8;
                                xws.Indent = true;

                                // Stamps the current ID into the settings so the comparison on
                                // load matches this control.
                                settings.PerpetuationSerialId = perpetuationCtl.PerpetuationSerialId;

                                // XmlWriter.Create replaces any file already at this path.
                                using (XmlWriter writer = XmlWriter.Create(fileName, xws))
                                {
                                    serializer.WriteObject(writer, settings);
                                }
                            }
                        }
                    }
                }
                else if (ctl.HasChildren)
                {
                    savePerpetuationControls(ctl);
                }
            }
        }


        /// <summary>
        /// Builds the path as UserAppDataPath, a backslash, the form's full type name, a dot, the
        /// control name and ".Settings.config". For example, form type A.MainForm with control
        /// grid1 gives ...\A.MainForm.grid1.Settings.config.
        /// </summary>
        private string getPerpetuationSettingsFileName(Control ctl)
        {
            return Application.UserAppDataPath + @"\" +
                this.GetType().ToString() + "." +
                ctl.Name + ".Settings.config";
        }


        /// <summary>
        /// Writes only when debug logging is enabled. Each argument is listed by index between two
        /// rule lines. With null args, only the header and the rules are written.
        /// </summary>
        private static void debugLogCreateForm(Type type, object[] args)
        {
            if (VelmerenLogger.IsDebugEnabled)
            {
                VelmerenLogger.DebugFormat("Create form type : {0}", type);

                VelmerenLogger.Debug("Create form args :");
                VelmerenLogger.Debug("**************************************************");

                if (args != null)
                {
                    for (int i = 0; i < args.Length; i++)
                    {
                        VelmerenLogger.DebugFormat("arg {0} : {1}", i, args[i]);
                    }
                }

                VelmerenLogger.Debug("**************************************************");
            }
        }


        /// <summary>
        /// Closes each tracked form that is not yet disposed. It returns false at the first form
        /// still undisposed after Close, for example one whose own closing was cancelled, and
        /// leaves any later forms untouched.
        /// </summary>
        protected bool DisposedCreatedForms()
        {
            if (this.createdForms != null)
            {
                foreach (Form form in this.createdForms)
                {
                    if (form != null && !form.IsDisposed)
                    {
                        form.Close();

                        if (!form.IsDisposed)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }


        // ======================================================[ protected メソッド ]======================================================
        /// <summary>
        /// Loadイベントの発生前にコントロールをコントロールライブラリィの内容に従い再設定をおこないます。
        /// </summary>
        /// <param name="e">イベントデータを格納している EventArgs</param>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                VelmerenLogger.InfoFormat("↓↓ Form load event start : {0} ({1})",
                        this.Name, this.Text);

                // In the designer, control loading and settings restore are both skipped.
                if (!this.IsDesignMode())
                {
                    // Runs before base.OnLoad, so Load event handlers already see the reset
                    // controls.
                    VelmerenControlUtility.LoadControls(this);
                    // Settings are applied before the Load handlers run and again after them, so
                    // saved values override whatever the handlers set.
                    LoadPerpetuation();
                }

                base.OnLoad(e);
                            
                if (!this.IsDesignMode())
                {
                    LoadPerpetuation();
                }

                VelmerenLogger.InfoFormat("↑↑ Form load event end   : {0} ({1})",
                        this.Name, this.Text);
            }
            catch
            {
                // Flags the failure and schedules a self-close for the next idle pass, then
                // rethrows so the caller still sees the exception.
                hasLoadException = true;
                Application.Idle += new EventHandler(application_IdleError);

                throw;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            try
            {
                VelmerenLogger.InfoFormat("↓↓↓ Form shown event start : {0} ({1})",
                        this.Name, this.Text);

                base.OnShown(e);

                // The handler runs on the first idle pass after Shown, once pending messages such
                // as painting have been handled, and then raises Showed.
                Application.Idle += new EventHandler(application_Idle);

                VelmerenLogger.InfoFormat("↑↑↑ Form shown event end   : {0} ({1})",
                        this.Name, this.Text);
            }
            catch
            {
                hasLoadException = true;
                Application.Idle += new EventHandler(application_IdleError);

                throw;
            }
        }

        /// <summary>
        /// Raises Showed, bracketed by start and end log lines.
        /// </summary>
        protected virtual void OnShowed(EventArgs e)
        {
            VelmerenLogger.InfoFormat("↓↓↓↓ Form showed event start : {0} ({1})",
                    this.Name, this.Text);

            if (this.Showed != null)
            {
                this.Showed(this, e);
            }

            VelmerenLogger.InfoFormat("↑↑↑↑ Form showed event end   : {0} ({1})",
                    this.Name, this.Text);
        }


        /// <summary>
        /// FormClosingイベントを発生をおこないます。
        /// </summary>
        /// <param name="e">イベントデータを格納している FormClosingEventArgs</param>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // クライアントのusing使用時に例外処理がおきた場合の回避策
            if (hasLoadException)
            {
                // After a load failure, only the tracked forms are closed. This method does not
                // cancel, so the form is not held open.
                this.DisposedCreatedForms();
            }
            else
            {
                // Cancels when edits are pending and confirmation is refused. In that case the
                // tracked forms stay open.
                if (this.IsDataEditing && !this.IsConfirmClosing())
                {
                    e.Cancel = true;
                }
                // 自動生成されたフォームの削除
                else if (!this.DisposedCreatedForms())
                {
                    // Cancels when a tracked form would not close.
                    e.Cancel = true;
                }
            }

            VelmerenLogger.InfoFormat("↓↓↓ Form closing event start : {0} ({1})",
                    this.Name, this.Text);

            // The FormClosing handlers run after the cancel decision, so they see e.Cancel as set
            // above.
            base.OnFormClosing(e);

            // Settings are saved even when e.Cancel is true, so a cancelled close still writes
            // them.
            this.SavePerpetuation();

            VelmerenLogger.InfoFormat("↑↑↑ Form closing event end   : {0} ({1})",
                    this.Name, this.Text);
        }


        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            VelmerenLogger.InfoFormat("↓↓ Form closed event start : {0} ({1})",
                    this.Name, this.Text);

            base.OnFormClosed(e);

            VelmerenLogger.InfoFormat("↑↑ Form closed event end   : {0} ({1})",
                    this.Name, this.Text);
        }

        /// <summary>
        /// Raises DisplayControledChanged. The DisplayControled setter calls this on every
        /// assignment.
        /// </summary>
        protected virtual void OnDisplayControledChanged(EventArgs e)
        {
            if (this.DisplayControledChanged != null)
            {
                this.DisplayControledChanged(this, e);
            }
        }
        
        
        private void application_Idle(object sender, EventArgs e)
        {
            // Unsubscribing with a new delegate works because delegates compare equal by target
            // and method. Removing first makes the handler run only once.
            Application.Idle -= new EventHandler(application_Idle);

            OnShowed(e);
        }

        private void application_IdleError(object sender, EventArgs e)
        {
            Application.Idle -= new EventHandler(application_IdleError);

            // The form may already be disposed by the time the idle pass arrives.
            if (!this.IsDisposed)
            {
                this.Close();
            }
        }
    }
}
