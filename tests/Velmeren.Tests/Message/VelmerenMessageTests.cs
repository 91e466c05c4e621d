/*
 * Tests VelmerenMessage on several fronts: looking up messages by id with formatting and
 * fallbacks, reading a category from an id's first letter, and logging exceptions. They also check
 * message boxes whose caption, buttons, default and icon follow that category. Show drives each
 * modal box from the test thread itself by letting a WinForms timer read it and press its default
 * button. Every test logs into one static MemoryAppender.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using log4net.Appender;
using log4net.Config;
using Velmeren.Common.Exception;
using Velmeren.Common.Message;
using Xunit;

namespace Velmeren.Tests.Message
{
    /// <summary>
    /// The messages come from the "messageSettings" section of the test assembly's App.config.
    /// C0001 and C0002 are left out of it, so they take the resource fallback.
    /// </summary>
    public class VelmerenMessageTests
    {
        /// <summary>
        /// Static so log4net is configured once; events from all tests pile up in this one
        /// appender.
        /// </summary>
        private static readonly MemoryAppender Logged = ConfigureLog();

        private static MemoryAppender ConfigureLog()
        {
            var appender = new MemoryAppender();
            BasicConfigurator.Configure(appender);
            return appender;
        }

        /// <summary>
        /// DbException is abstract, so a subclass is needed to build one.
        /// </summary>
        private sealed class TestDbException : DbException
        {
            public TestDbException(string message) : base(message) { }
        }

        /// <summary>What the shown box held when its default button was pressed.</summary>
        private sealed class Box
        {
            public string Caption, Text, Buttons, DefaultButton, Icon;
        }

        /// <summary>
        /// Runs <paramref name="show"/>, which opens a MessageBox on this thread; a timer on the same
        /// thread reads the box and presses its default button. Mono's MessageBoxForm keeps the text
        /// and icon in private fields: they are read from there.
        /// </summary>
        private static T Show<T>(Func<T> show, out Box box)
        {
            Box seen = null;
            // A Windows Forms timer ticks through this thread's message loop, which the modal box
            // keeps pumping while show() blocks.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // Matched by type name, and only a box owned by this thread.
                    Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && !f.InvokeRequired);
                    // A box without a focused button is not ready yet; the next tick tries again.
                    if (form == null || form.ActiveControl == null)
                    {
                        return;
                    }
                    // Stopped before the click so no later tick handles another form.
                    timer.Stop();
                    // Buttons keeps the controls' order, the default button is the focused one and
                    // Icon is the enum member's name.
                    seen = new Box
                    {
                        Caption = form.Text,
                        Text = (string)Field(form, "msgbox_text"),
                        Buttons = string.Join(",", form.Controls.OfType<Button>().Select(b => b.Text)),
                        DefaultButton = form.ActiveControl.Text,
                        Icon = Field(form, "alert_type").ToString(),
                    };
                    ((Button)form.ActiveControl).PerformClick();
                };
                timer.Start();
                T result = show();
                // An out parameter cannot be assigned inside a lambda, so the handler fills a
                // local copied here; it stays null if no box was seen.
                box = seen;
                return result;
            }
        }

        private static object Field(Form form, string name)
        {
            // GetField returns null for an unknown name, so a renamed private field surfaces as a
            // NullReferenceException.
            return form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void ShowMessageShowsConfiguredMessageWithArguments()
        {
            DialogResult result = Show(() => VelmerenMessage.ShowMessage("I0001", 3), out Box box);

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("情報 [I0001]", box.Caption);
            Assert.Equal("3件を保存しました。", box.Text);
        }

        /// <summary>
        /// Pressing the default button gives true for OK or Yes and false for Cancel. The missing
        /// id X9999 returns false even though OK is pressed, and its caption has no id. The unknown
        /// letter Z gets the Error icon.
        /// </summary>
        [Theory]
        [InlineData("I0001", "情報 [I0001]", "{0}件を保存しました。", "OK", "OK", "Information", true)]
        [InlineData("Q0001", "問い合わせ [Q0001]", "削除しますか？", "OK,Cancel", "Cancel", "Question", false)]
        [InlineData("Q0002", "問い合わせ [Q0002]", "終了しますか？", "Yes,No", "Yes", "Question", true)]
        [InlineData("W0001", "注意 [W0001]", "注意", "Yes,No,Cancel", "Cancel", "Warning", false)]
        [InlineData("E0001", "強注意 [E0001]", "強注意", "OK", "OK", "Warning", true)]
        [InlineData("Z0001", "重要 [Z0001]", "区分なし", "OK", "OK", "Error", true)]
        [InlineData("X9999", "重要", "メッセージが見つかりません。（メッセージID：X9999）", "OK", "OK", "Error", false)]
        public void BoxFollowsCategoryAndConfiguredButtons(string id, string caption, string text, string buttons, string defaultButton, string icon, bool answer)
        {
            // No arguments are passed, so the I0001 text keeps its {0} placeholder.
            bool result = Show(() => VelmerenMessage.ShowQuestionMessage(id), out Box box);

            Assert.Equal(new[] { caption, text, buttons, defaultButton, icon }, new[] { box.Caption, box.Text, box.Buttons, box.DefaultButton, box.Icon });
            Assert.Equal(answer, result);
        }

        /// <summary>
        /// A LogicException is shown and logged under its own id and arguments. A DbException falls
        /// back to C0002 and any other exception to C0001, each formatted with its message. A
        /// ConfigurationErrorsException appears as its bare message.
        /// </summary>
        public static IEnumerable<object[]> Exceptions => new[]
        {
            new object[] { new LogicException("I0002", "東京", "大阪"), "情報 [I0002]", "東京から大阪へ", "Information", "[I0002] 東京から大阪へ" },
            new object[] { new TestDbException("timeout"), "重要", "データベースエラーが発生しました。timeout", "Error", "[C0002] データベースエラーが発生しました。timeout" },
            new object[] { new ConfigurationErrorsException("bad section"), "重要", "bad section", "Error", "bad section" },
            new object[] { new InvalidOperationException("boom"), "重要", "予期しないエラーが発生しました。boom", "Error", "[C0001] 予期しないエラーが発生しました。boom" },
        };

        [Theory]
        [MemberData(nameof(Exceptions))]
        public void ExceptionIsLoggedAndShownByType(System.Exception ex, string caption, string text, string icon, string logged)
        {
            Show(() => VelmerenMessage.ShowMessage(ex), out Box box);

            Assert.Equal(new[] { caption, text, icon }, new[] { box.Caption, box.Text, box.Icon });
            // Matched by exception reference because the shared appender also holds other tests'
            // events.
            Assert.Contains(Logged.GetEvents(), e => e.ExceptionObject == ex && e.RenderedMessage == logged);
        }

        [Fact]
        public void GetMessageWithIdPrefixesId()
        {
            Assert.Equal("[I0001] 3件を保存しました。", VelmerenMessage.GetMessageWithId("I0001", new object[] { 3 }));
        }

        /// <summary>
        /// Null arguments, or too few of them (one for {0}{1}), return the template unformatted
        /// rather than throwing; an unknown id returns the id itself.
        /// </summary>
        [Theory]
        [InlineData("I0001", null, "{0}件を保存しました。")]
        [InlineData("I0002", new object[] { "東京" }, "{0}から{1}へ")]
        [InlineData("X9999", new object[] { 1 }, "X9999")]
        [InlineData("C0001", new object[] { "boom" }, "予期しないエラーが発生しました。boom")]
        [InlineData("C0002", null, "データベースエラーが発生しました。{0}")]
        public void GetMessageFallsBack(string id, object[] args, string expected)
        {
            Assert.Equal(expected, VelmerenMessage.GetMessage(id, args));
        }

        /// <summary>
        /// Only an uppercase first letter counts; lowercase, blank and null ids match no category.
        /// </summary>
        [Theory]
        [InlineData("C0001", "C")]
        [InlineData("E0001", "E")]
        [InlineData("W0001", "W")]
        [InlineData("I0001", "I")]
        [InlineData("Q0001", "Q")]
        [InlineData("q0001", "")]
        [InlineData(" ", "")]
        [InlineData(null, "")]
        public void CategoryIsTheIdsFirstLetter(string id, string category)
        {
            // One letter per true predicate shows that each id matches at most one category.
            string actual = (VelmerenMessage.IsCritical(id) ? "C" : "") + (VelmerenMessage.IsExclamation(id) ? "E" : "")
                + (VelmerenMessage.IsWarning(id) ? "W" : "") + (VelmerenMessage.IsInformation(id) ? "I" : "")
                + (VelmerenMessage.IsQuestion(id) ? "Q" : "");
            Assert.Equal(category, actual);
        }
    }
}
