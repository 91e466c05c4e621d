/*
 * Tests of the base form and the control utilities, with each test body run on its own STA thread
 * through WinFormsCollection.Run. EditingForm lets a test set the editing and close-confirmation
 * answers that the base form reads on close, and open a child that must be disposed along with it.
 * The grid tests save a sort when one GridForm closes and expect it restored when a second one
 * loads. They delete the settings file before and after, so one run does not leak into the next.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using Velmeren.FormControl;
using Velmeren.FormControl.Forms;
using Velmeren.FormControl.Utility;
using Xunit;

namespace Velmeren.Tests.FormControl
{
    /// <summary>
    /// The base form reads IsDataEditing and IsConfirmClosing when it closes, so Editing and
    /// Confirm decide whether a close goes through. OpenChild returns the Form that ShowForm opens.
    /// </summary>
    public class EditingForm : VelmerenFormBase
    {
        public bool Editing { get; set; }
        public bool Confirm { get; set; }
        protected override bool IsDataEditing { get { return this.Editing; } }
        protected override bool IsConfirmClosing() { return this.Confirm; }
        public Form OpenChild() { return this.ShowForm(typeof(Form)); }
    }

    [Collection("WinForms")]
    public class FormBaseTests
    {
        [Fact]
        public void F1_FormLoadsItsControlsRaisesShowedAndClosesItsChildren()
        {
            WinFormsCollection.Run(() =>
            {
                var form = new EditingForm();
                var panel = new Panel();
                var box = new ModeBox();
                panel.Controls.Add(box);
                form.Controls.Add(panel);
                Assert.Equal(VelmerenControlsSystemInfo.Instance.FormBackColor, ((Form)form).BackColor);
                // With DisplayControled off, a colour set directly stays, instead of being
                // replaced by the shared system colour.
                form.DisplayControled = false;
                form.BackColor = Color.Azure;
                Assert.Equal(Color.Azure, ((Form)form).BackColor);

                Form child = null;
                var showed = 0;
                // Closing from inside Showed ends Application.Run, so the asserts below see one
                // full load, show and close.
                form.Showed += (sender, e) =>
                {
                    showed++;
                    child = form.OpenChild();
                    form.Close();
                };
                Application.Run(form);

                // The ModeBox sits inside a Panel, so Loaded being 1 shows that the load walk
                // reaches nested controls, once each.
                Assert.Equal(1, box.Loaded);
                Assert.Equal(1, showed);
                Assert.True(child.IsDisposed);
            });
        }

        /// <summary>
        /// Cases: a form that is not editing closes; an editing form without confirmation keeps
        /// itself and its child open; an editing form with confirmation closes both.
        /// </summary>
        [Theory]
        [InlineData(false, false, true)]
        [InlineData(true, false, false)]
        [InlineData(true, true, true)]
        public void CloseIsCancelledOnlyWhileEditingAndNotConfirmed(bool editing, bool confirm, bool closes)
        {
            WinFormsCollection.Run(() =>
            {
                var form = new EditingForm { Editing = editing, Confirm = confirm };
                form.Show();
                var child = form.OpenChild();
                form.Close();
                Assert.Equal(closes, form.IsDisposed);
                Assert.Equal(closes, child.IsDisposed);
                // Clearing Editing lets the form kept open by the second case close before the
                // thread ends.
                form.Editing = false;
                form.Close();
            });
        }

        [Fact]
        public void F2_GridSortIsSavedOnClosingAndRestoredOnLoading()
        {
            File.Delete(GridForm.SettingsFile);
            WinFormsCollection.Run(() =>
            {
                var first = new GridForm(true, "v1");
                first.Show();
                first.Grid.Sort(new SortInfo((int)Col.Code, true));
                // Closing writes the grid's sort to SettingsFile, a path built from the form type
                // and the grid's Name.
                first.Close();
                Assert.True(File.Exists(GridForm.SettingsFile));

                // A grid with no settings file yet, walked first, leaves the other grid restored.
                var second = new GridForm(true, "v1");
                var added = TestSpread.Create();
                added.Name = "added";
                added.Perpetuation = true;
                added.PerpetuationSerialId = "v1";
                second.Controls.Add(added);
                second.Controls.SetChildIndex(added, 0);
                // Before Show the view is in creation order. Show applies the saved ascending
                // sort, so the first shown row turns to A1, while GetString, which reads model
                // rows, still gives B2.
                Assert.Equal("B2", second.Grid.ActiveSheet.GetText(0, (int)Col.Code));
                second.Show();
                Assert.Equal("A1", second.Grid.ActiveSheet.GetText(0, (int)Col.Code));
                Assert.Equal("B2", second.Grid.GetString(0, Col.Code));
                second.Close();
            });
            File.Delete(GridForm.SettingsFile);
            // The added grid keeps a file of its own, named with its control name where
            // SettingsFile has grid.
            File.Delete(GridForm.SettingsFile.Replace(".grid.", ".added."));
        }

        /// <summary>
        /// Cases: perpetuation off saves nothing; an empty serial id saves nothing; a layout saved
        /// as v1 is not applied to a grid loading v2. Each time the second form keeps creation
        /// order.
        /// </summary>
        [Theory]
        [InlineData(false, "v1", "v1")]
        [InlineData(true, "", "")]
        [InlineData(true, "v1", "v2")]
        public void LayoutNeedsPerpetuationASerialIdAndTheSameId(bool perpetuation, string savedId, string loadedId)
        {
            File.Delete(GridForm.SettingsFile);
            WinFormsCollection.Run(() =>
            {
                var first = new GridForm(perpetuation, savedId);
                first.Show();
                first.Grid.Sort(new SortInfo((int)Col.Code, true));
                first.Close();
                // A file is expected only when perpetuation is on and the id is not empty, as in
                // the third case.
                Assert.Equal(perpetuation && savedId != "", File.Exists(GridForm.SettingsFile));

                var second = new GridForm(true, loadedId);
                second.Show();
                Assert.Equal("B2", second.Grid.ActiveSheet.GetText(0, (int)Col.Code));
                second.Close();
            });
            File.Delete(GridForm.SettingsFile);
        }

        [Fact]
        public void F3_ControlWalksSetClearShowAndFindRequiredFieldsInTabOrder()
        {
            WinFormsCollection.Run(() =>
            {
                var form = new Form();
                // Tab order decides the walks. group (0) holds first (0) and second (1), then
                // comes last (1), so the order is first, second, last, although second and last
                // were added before their siblings.
                var group = new Panel { TabIndex = 0 };
                var second = new ModeBox { TabIndex = 1, Text = "x" };
                var first = new ModeBox { TabIndex = 0 };
                var last = new ModeBox { TabIndex = 1 };
                group.Controls.AddRange(new Control[] { second, first });
                form.Controls.AddRange(new Control[] { last, group });

                VelmerenControlUtility.SetRequiredControls(form, true);
                VelmerenControlUtility.SetReadOnlyControls(form, true);
                Assert.True(last.Required && second.Required && second.ReadOnly);
                // second holds text, so only the empty required boxes, first and last, are
                // reported.
                Assert.Equal(new Control[] { first, last }, VelmerenControlUtility.FindRequiredErrorControls(form));

                // ClearControls empties second and DisplayControlControls calls DisplayControl
                // once per box, so all three are now reported.
                VelmerenControlUtility.ClearControls(form);
                VelmerenControlUtility.DisplayControlControls(form);
                Assert.Equal("", second.Text);
                Assert.Equal(1, second.Displayed);
                Assert.Equal(new Control[] { first, second, last }, VelmerenControlUtility.FindRequiredErrorControls(form));
            });
        }

        [Fact]
        public void NextSelectControlSkipsControlsThatCannotBeSelected()
        {
            WinFormsCollection.Run(() =>
            {
                var form = new Form();
                var start = new TextBox { TabIndex = 0 };
                var disabled = new TextBox { TabIndex = 1, Enabled = false };
                var hidden = new TextBox { TabIndex = 2, Visible = false };
                var next = new TextBox { TabIndex = 3 };
                form.Controls.AddRange(new Control[] { start, disabled, hidden, next });
                // The form is shown because a child counts as visible and selectable only while
                // its form is; otherwise every box would be skipped.
                form.Show();

                // Forward from start skips the disabled and hidden boxes. Backward from next
                // returns to start. Forward from the last box gives null, with no wrap.
                Assert.Same(next, VelmerenControlUtility.GetNextSelectControl(form, start, true));
                Assert.Same(start, VelmerenControlUtility.GetNextSelectControl(form, next, false));
                Assert.Null(VelmerenControlUtility.GetNextSelectControl(form, next, true));
                form.Close();
            });
        }
    }
}
