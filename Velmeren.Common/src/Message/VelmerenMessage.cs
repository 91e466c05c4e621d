using System;
using System.Configuration;
using System.Resources;
using System.Windows.Forms;
using System.Data.Common;
using Velmeren.Common.Core;
using Velmeren.Common.Exception;
using Velmeren.Common.Log;
using Velmeren.Common.Resources;
using Velmeren.Common.Utility;

namespace Velmeren.Common.Message
{
    #region ShowMessageメソッド

    /// <summary>
    /// メッセージ表示
    /// </summary>
    public class VelmerenMessage
    {

        /// <summary>
        /// メッセージ表示
        /// </summary>
        /// <param name="id">メッセージID</param>
        /// <returns>選択ボタン種別</returns>
        public static DialogResult ShowMessage(string id)
        {
            // Like every ShowMessage overload, this ends in ShowMessage(owner, id, args), here
            // with no owner window and a null argument array.
            return ShowMessage(owner: null, id: id, args: null);
        }

        /// <summary>
        /// メッセージ表示
        /// </summary>
        /// <param name="ex">例外オブジェクト</param>
        /// <returns>選択ボタン種別</returns>
        public static DialogResult ShowMessage(System.Exception ex)
        {
            // No owner window is passed to MessageBox.Show; logging happens in the owner overload,
            // so each call writes one log entry.
            return ShowMessage(owner: null, ex: ex);
        }

        /// <summary>
        /// メッセージ表示
        /// </summary>
        /// <param name="owner">親ウィンドウ</param>
        /// <param name="id">メッセージID</param>
        /// <returns>選択ボタン種別</returns>
        public static DialogResult ShowMessage(IWin32Window owner, string id)
        {
            return ShowMessage(owner: owner, id: id, args: null);
        }

        /// <summary>
        /// メッセージ表示
        /// </summary>
        /// <param name="owner">親ウィンドウ</param>
        /// <param name="ex">例外オブジェクト</param>
        /// <returns>選択ボタン種別</returns>
        public static DialogResult ShowMessage(IWin32Window owner, System.Exception ex)
        {
            // Branches are tried in order, and each writes its log entry before the box appears,
            // so the log is written even if showing the box fails. A LogicException supplies its
            // own message ID and arguments, which are used unchanged.
            if (ex is LogicException logicException)
            {
                VelmerenLogger.Log(logicException.MessageId, logicException.MessageArgs, ex);
                return ShowMessage(owner: owner, id: logicException.MessageId, args: logicException.MessageArgs);
            }
            else if (ex is DbException)
            {
                // Database errors are logged and shown under C0002 with the exception's message as
                // the only argument, so placeholder {0} in the C0002 text receives ex.Message.
                VelmerenLogger.Log(MessageId.DbException, new object[] { ex.Message }, ex);
                return ShowMessage(owner: owner, id: MessageId.DbException, args: ex.Message);
            }
            else if (ex is ConfigurationErrorsException)
            {
                // The ID path reads configuration through ConfigurationManager, so a configuration
                // error is shown directly: its own message, the Critical caption without an ID, OK
                // and the Stop icon.
                VelmerenLogger.Log(ex);
                return MessageBox.Show(owner: owner,
                                       text: ex.Message,
                                       caption: Caption.Critical,
                                       buttons: MessageBoxButtons.OK,
                                       icon: MessageBoxIcon.Stop,
                                       defaultButton: MessageBoxDefaultButton.Button1);
            }
            else
            {
                // Every other exception type is logged and shown under C0001, with ex.Message as
                // the argument.
                VelmerenLogger.Log(MessageId.UnexpectedException, new object[] { ex.Message }, ex);
                return ShowMessage(owner: owner, id: MessageId.UnexpectedException, args: ex.Message);
            }
        }

        /// <summary>
        /// メッセージ表示
        /// </summary>
        /// <param name="id">メッセージID</param>
        /// <param name="arg">メッセージパラメータ</param>
        /// <returns>選択ボタン種別</returns>
        public static DialogResult ShowMessage(string id, object arg)
        {
            // Fixed-arity overloads only pack their arguments into an array for the main overload;
            // a single null arg becomes a one-element array holding null.
            return ShowMessage(owner: null, id: id, args: new object[] { arg });
        }

        /// <summary>
        /// メッセージ表示
        /// </summary>
        /// <param name="id">メッセージID</param>
        /// <param name="args">メッセージパラメータ</param>
        /// <returns>選択ボタン種別</returns>
        public static DialogResult ShowMessage(string id, params object[] args)
        {
            // An object[] passed here binds as the whole argument array, not as one argument.
            return ShowMessage(owner: null, id: id, args: args);
        }

        /// <summary>
        /// メッセージ表示
        /// </summary>
        /// <param name="owner">親ウィンドウ</param>
        /// <param name="id">メッセージID</param>
        /// <param name="arg">メッセージパラメータ</param>
        /// <returns>選択ボタン種別</returns>
        public static DialogResult ShowMessage(IWin32Window owner, string id, object arg)
        {
            return ShowMessage(owner: owner, id: id, args: new object[] { arg });
        }

        /// <summary>
        /// メッセージ表示
        /// </summary>
        /// <param name="owner">親ウィンドウ</param>
        /// <param name="id">メッセージID</param>
        /// <param name="args">メッセージパラメータ</param>
        /// <returns>選択ボタン種別</returns>
        public static DialogResult ShowMessage(IWin32Window owner, string id, params object[] args)
        {
            try
            {
                // Both lookups run inside the try. A missing section (GetSection returns null), an
                // entry that cannot be read, or any exception from MessageBox.Show itself sends
                // control to the catch below.
                MessageConfigurationSectionHandler messageConfigurationSectionHandler = (MessageConfigurationSectionHandler)ConfigurationManager.GetSection("messageSettings");
                MessageElement message = messageConfigurationSectionHandler.Messages[id];
                // GetMessage reads the same entry again to build the text. Caption and icon follow
                // only the ID prefix, while buttons and default button prefer the entry's Buttons
                // and DefaultButton strings. For Q1001 with both blank, the box shows OK/Cancel
                // with Cancel preselected.
                return MessageBox.Show(owner: owner, text: GetMessage(id: id, args: args),
                                       caption: GetCaption(id: id),
                                       buttons: GetButtons(id: id, buttons: message.Buttons),
                                       icon: GetIcon(id: id),
                                       defaultButton: GetDefaultButton(id: id, defaultButton: message.DefaultButton));
            }
            catch
            {
                // The fallback uses MessageResourceManager, so the two built-in IDs can still be
                // shown with their arguments when configuration is missing; both use the Critical
                // caption, OK and the Stop icon.
                if (ConvertUtility.EqualsToString(id, MessageId.UnexpectedException))
                {
                    return MessageBox.Show(owner: owner,
                                           text: MessageResourceManager.GetMessage(id, args),
                                           caption: Caption.Critical,
                                           buttons: MessageBoxButtons.OK,
                                           icon: MessageBoxIcon.Stop,
                                           defaultButton: MessageBoxDefaultButton.Button1);
                }
                else if (ConvertUtility.EqualsToString(id, MessageId.DbException))
                {
                    return MessageBox.Show(owner: owner,
                                           text: MessageResourceManager.GetMessage(id, args),
                                           caption: Caption.Critical,
                                           buttons: MessageBoxButtons.OK,
                                           icon: MessageBoxIcon.Stop,
                                           defaultButton: MessageBoxDefaultButton.Button1);
                }
                else
                {
                    // Any other ID falls back to a "MessageNotFound" resource text that is
                    // formatted with the missing ID. That box answers no question, so None is
                    // returned and ShowQuestionMessage gives false.
                    MessageBox.Show(owner: owner,
                                    text: MessageResourceManager.GetMessage("MessageNotFound", new object[] { id }),
                                    caption: Caption.Critical,
                                    buttons: MessageBoxButtons.OK,
                                    icon: MessageBoxIcon.Stop,
                                    defaultButton: MessageBoxDefaultButton.Button1);
                    return DialogResult.None;
                }
            }
        }

        /// <summary>
        /// メッセージ表示
        /// </summary>
        /// <param name="id">メッセージID</param>
        /// <param name="arg1">メッセージパラメータ1</param>
        /// <param name="arg2">メッセージパラメータ2</param>
        /// <returns>選択ボタン種別</returns>
        public static DialogResult ShowMessage(string id, object arg1, object arg2)
        {
            // The two arguments become a two-element array in placeholder order, so arg1 fills {0}
            // and arg2 fills {1}.
            return ShowMessage(owner: null, id: id, args: new object[] { arg1, arg2 });
        }

        /// <summary>
        /// メッセージ表示
        /// </summary>
        /// <param name="owner">親ウィンドウ</param>
        /// <param name="id">メッセージID</param>
        /// <param name="arg1">メッセージパラメータ1</param>
        /// <param name="arg2">メッセージパラメータ2</param>
        /// <returns>選択ボタン種別</returns>
        public static DialogResult ShowMessage(IWin32Window owner, string id, object arg1, object arg2)
        {
            return ShowMessage(owner: owner, id: id, args: new object[] { arg1, arg2 });
        }

        /// <summary>
        /// メッセージ表示
        /// </summary>
        /// <param name="id">メッセージID</param>
        /// <param name="arg1">メッセージパラメータ1</param>
        /// <param name="arg2">メッセージパラメータ2</param>
        /// <param name="arg3">メッセージパラメータ3</param>
        /// <returns>選択ボタン種別</returns>
        public static DialogResult ShowMessage(string id, object arg1, object arg2, object arg3)
        {
            return ShowMessage(owner: null, id: id, args: new object[] { arg1, arg2, arg3 });
        }

        /// <summary>
        /// メッセージ表示
        /// </summary>
        /// <param name="owner">親ウィンドウ</param>
        /// <param name="id">メッセージID</param>
        /// <param name="arg1">メッセージパラメータ1</param>
        /// <param name="arg2">メッセージパラメータ2</param>
        /// <param name="arg3">メッセージパラメータ3</param>
        /// <returns>選択ボタン種別</returns>
        public static DialogResult ShowMessage(IWin32Window owner, string id, object arg1, object arg2, object arg3)
        {
            return ShowMessage(owner: owner, id: id, args: new object[] { arg1, arg2, arg3 });
        }

        /// <summary>
        /// メッセージ表示
        /// </summary>
        /// <param name="id">メッセージID</param>
        /// <param name="arg1">メッセージパラメータ1</param>
        /// <param name="arg2">メッセージパラメータ2</param>
        /// <param name="arg3">メッセージパラメータ3</param>
        /// <param name="arg4">メッセージパラメータ4</param>
        /// <returns>選択ボタン種別</returns>
        public static DialogResult ShowMessage(string id, object arg1, object arg2, object arg3, object arg4)
        {
            return ShowMessage(owner: null, id: id, args: new object[] { arg1, arg2, arg3, arg4 });
        }

        /// <summary>
        /// メッセージ表示
        /// </summary>
        /// <param name="owner">親ウィンドウ</param>
        /// <param name="id">メッセージID</param>
        /// <param name="arg1">メッセージパラメータ1</param>
        /// <param name="arg2">メッセージパラメータ2</param>
        /// <param name="arg3">メッセージパラメータ3</param>
        /// <param name="arg4">メッセージパラメータ4</param>
        /// <returns>選択ボタン種別</returns>
        public static DialogResult ShowMessage(IWin32Window owner, string id, object arg1, object arg2, object arg3, object arg4)
        {
            return ShowMessage(owner: owner, id: id, args: new object[] { arg1, arg2, arg3, arg4 });
        }
        
        /// <summary>
        /// メッセージ表示(問い合わせダイアログだと仮定してYES/NO型にして返す)
        /// </summary>
        /// <param name="id">メッセージID</param>
        /// <returns>true (Yes/OK選択時),false(それ以外)</returns>
        public static bool ShowQuestionMessage(string id)
        {
            // Question overloads reduce the result to a bool: Yes or OK gives true, and every
            // other result, including Cancel, No and None, gives false.
            return ShowQuestionMessage(owner: null, id: id);
        }

        /// <summary>
        /// メッセージ表示(問い合わせダイアログだと仮定してYES/NO型にして返す)
        /// </summary>
        /// <param name="owner">親ウィンドウ</param>
        /// <param name="id">メッセージID</param>
        /// <returns>true (Yes/OK選択時),false(それ以外)</returns>
        public static bool ShowQuestionMessage(IWin32Window owner, string id)
        {
            // For a Q-prefixed ID with no configured buttons, the box is OK/Cancel with Cancel as
            // default, so pressing Enter answers false.
            DialogResult result = ShowMessage(owner: owner, id: id);
            return result == DialogResult.Yes || result == DialogResult.OK;
        }

        /// <summary>
        /// メッセージ表示(問い合わせダイアログだと仮定してYES/NO型にして返す)
        /// </summary>
        /// <param name="id">メッセージID</param>
        /// <param name="arg">メッセージパラメータ</param>
        /// <returns>true (Yes/OK選択時),false(それ以外)</returns>
        public static bool ShowQuestionMessage(string id, object arg)
        {
            return ShowQuestionMessage(owner: null, id: id, arg: arg);
        }

        /// <summary>
        /// メッセージ表示(問い合わせダイアログだと仮定してYES/NO型にして返す)
        /// </summary>
        /// <param name="id">メッセージID</param>
        /// <param name="args">メッセージパラメータ</param>
        /// <returns>true (Yes/OK選択時),false(それ以外)</returns>
        public static bool ShowQuestionMessage(string id, params object[] args)
        {
            return ShowQuestionMessage(owner: null, id: id, args: args);
        }

        /// <summary>
        /// メッセージ表示(問い合わせダイアログだと仮定してYES/NO型にして返す)
        /// </summary>
        /// <param name="owner">親ウィンドウ</param>
        /// <param name="id">メッセージID</param>
        /// <param name="arg">メッセージパラメータ</param>
        /// <returns>true (Yes/OK選択時),false(それ以外)</returns>
        public static bool ShowQuestionMessage(IWin32Window owner, string id, object arg)
        {
            // Goes through the single-argument ShowMessage overload, which wraps arg in a
            // one-element array.
            DialogResult result = ShowMessage(owner: owner, id: id, arg: arg);
            return result == DialogResult.Yes || result == DialogResult.OK;
        }

        /// <summary>
        /// メッセージ表示(問い合わせダイアログだと仮定してYES/NO型にして返す)
        /// </summary>
        /// <param name="owner">親ウィンドウ</param>
        /// <param name="id">メッセージID</param>
        /// <param name="args">メッセージパラメータ</param>
        /// <returns>true (Yes/OK選択時),false(それ以外)</returns>
        public static bool ShowQuestionMessage(IWin32Window owner, string id, params object[] args)
        {
            // The argument array, null or not, goes straight to the main ShowMessage overload.
            DialogResult result = ShowMessage(owner: owner, id: id, args: args);
            return result == DialogResult.Yes || result == DialogResult.OK;
        }

        /// <summary>
        /// メッセージ表示
        /// </summary>
        /// <param name="id">メッセージID</param>
        /// <param name="arg1">メッセージパラメータ1</param>
        /// <param name="arg2">メッセージパラメータ2</param>
        /// <returns>true (Yes/OK選択時),false(それ以外)</returns>
        public static bool ShowQuestionMessage(string id, object arg1, object arg2)
        {
            // Routes through the array-taking question overload instead of the two-argument one;
            // both end in the same main ShowMessage call.
            return ShowQuestionMessage(owner: null, id: id, args: new object[] { arg1, arg2 });
        }

        /// <summary>
        /// メッセージ表示
        /// </summary>
        /// <param name="owner">親ウィンドウ</param>
        /// <param name="id">メッセージID</param>
        /// <param name="arg1">メッセージパラメータ1</param>
        /// <param name="arg2">メッセージパラメータ2</param>
        /// <returns>true (Yes/OK選択時),false(それ以外)</returns>
        public static bool ShowQuestionMessage(IWin32Window owner, string id, object arg1, object arg2)
        {
            // Uses the two-argument ShowMessage overload instead of building the array here; both
            // paths reach the same main overload.
            DialogResult result = ShowMessage(owner: owner, id: id, arg1: arg1, arg2: arg2);
            return result == DialogResult.Yes || result == DialogResult.OK;
        }

        /// <summary>
        /// メッセージ表示
        /// </summary>
        /// <param name="id">メッセージID</param>
        /// <param name="arg1">メッセージパラメータ1</param>
        /// <param name="arg2">メッセージパラメータ2</param>
        /// <param name="arg3">メッセージパラメータ3</param>
        /// <returns>true (Yes/OK選択時),false(それ以外)</returns>
        public static bool ShowQuestionMessage(string id, object arg1, object arg2, object arg3)
        {
            return ShowQuestionMessage(owner: null, id: id, args: new object[] { arg1, arg2, arg3 });
        }

        /// <summary>
        /// メッセージ表示
        /// </summary>
        /// <param name="owner">親ウィンドウ</param>
        /// <param name="id">メッセージID</param>
        /// <param name="arg1">メッセージパラメータ1</param>
        /// <param name="arg2">メッセージパラメータ2</param>
        /// <param name="arg3">メッセージパラメータ3</param>
        /// <returns>true (Yes/OK選択時),false(それ以外)</returns>
        public static bool ShowQuestionMessage(IWin32Window owner, string id, object arg1, object arg2, object arg3)
        {
            DialogResult result = ShowMessage(owner: owner, id: id, arg1: arg1, arg2: arg2, arg3: arg3);
            return result == DialogResult.Yes || result == DialogResult.OK;
        }

        /// <summary>
        /// メッセージ表示
        /// </summary>
        /// <param name="id">メッセージID</param>
        /// <param name="arg1">メッセージパラメータ1</param>
        /// <param name="arg2">メッセージパラメータ2</param>
        /// <param name="arg3">メッセージパラメータ3</param>
        /// <param name="arg4">メッセージパラメータ4</param>
        /// <returns>true (Yes/OK選択時),false(それ以外)</returns>
        public static bool ShowQuestionMessage(string id, object arg1, object arg2, object arg3, object arg4)
        {
            return ShowQuestionMessage(owner: null, id: id, args: new object[] { arg1, arg2, arg3, arg4 });
        }

        /// <summary>
        /// メッセージ表示
        /// </summary>
        /// <param name="owner">親ウィンドウ</param>
        /// <param name="id">メッセージID</param>
        /// <param name="arg1">メッセージパラメータ1</param>
        /// <param name="arg2">メッセージパラメータ2</param>
        /// <param name="arg3">メッセージパラメータ3</param>
        /// <param name="arg4">メッセージパラメータ4</param>
        /// <returns>true (Yes/OK選択時),false(それ以外)</returns>
        public static bool ShowQuestionMessage(IWin32Window owner, string id, object arg1, object arg2, object arg3, object arg4)
        {
            // Builds the four-element array itself instead of calling the four-argument
            // ShowMessage overload; the result is the same.
            DialogResult result = ShowMessage(owner: owner, id: id, args: new object[] { arg1, arg2, arg3, arg4 });
            return result == DialogResult.Yes || result == DialogResult.OK;
        }

        #endregion

        #region メッセージID

        /// <summary>
        /// Built-in IDs. Their leading C gives them the Critical caption and Stop icon, and they
        /// are the only IDs with resource-text fallbacks when configuration cannot be read.
        /// </summary>
        internal class MessageId
        {
            /// <summary>
            /// 不明なエラー
            /// </summary>
            public static readonly string UnexpectedException = "C0001";

            /// <summary>
            /// データベースエラー
            /// </summary>
            public static readonly string DbException = "C0002";
        }

        #endregion

        #region メッセージ区分・キャプション

        /// <summary>
        /// メッセージの区分分け用キー
        /// </summary>
        private class MessageKbn
        {
            /// <summary>
            /// 重要
            /// </summary>
            public static readonly string Critical = "C";

            /// <summary>
            /// 強注意
            /// </summary>
            public static readonly string Exclamation = "E";

            /// <summary>
            /// 注意
            /// </summary>
            public static readonly string Warning = "W";

            /// <summary>
            /// 情報
            /// </summary>
            public static readonly string Information = "I";

            /// <summary>
            /// 問い合わせ
            /// </summary>
            public static readonly string Question = "Q";
        }

        /// <summary>
        /// メッセージキャプション
        /// </summary>
        private class Caption
        {
            /// <summary>
            /// 重要
            /// </summary>
            public static readonly string Critical = MessageResource.Critical;

            /// <summary>
            /// 強注意
            /// </summary>
            public static readonly string Exclamation = MessageResource.Exclamation;

            /// <summary>
            /// 注意
            /// </summary>
            public static readonly string Warning = MessageResource.Warning;

            /// <summary>
            /// 情報
            /// </summary>
            public static readonly string Information = MessageResource.Information;

            /// <summary>
            /// 問い合わせ
            /// </summary>
            public static readonly string Question = MessageResource.Question;
        }

        #endregion

        #region メッセージの種別を調べるプロパティ
               
        /// <summary>
        /// An ID is critical when it starts with "C". StartsWith(string) compares case-sensitively
        /// under the current culture, so "c0001" is not critical.
        /// </summary>
        public static bool IsCritical(string id)
        {
            // The blank check keeps a null ID from reaching id.StartsWith, which would throw
            // NullReferenceException, so null or blank IDs match no kind.
            if (string.IsNullOrWhiteSpace(value: id))
            {
                return false;
            }

            return id.StartsWith(value: MessageKbn.Critical);
        }

        /// <summary>
        /// Starts with "E". The five prefixes are distinct single letters, so at most one of these
        /// checks is true for a given ID, and an ID like "X0001" matches none.
        /// </summary>
        public static bool IsExclamation(string id)
        {
            if (string.IsNullOrWhiteSpace(value: id))
            {
                return false;
            }

            return id.StartsWith(value: MessageKbn.Exclamation);
        }

        public static bool IsWarning(string id)
        {
            if (string.IsNullOrWhiteSpace(value: id))
            {
                return false;
            }

            return id.StartsWith(value: MessageKbn.Warning);
        }

        public static bool IsInformation(string id)
        {
            if (string.IsNullOrWhiteSpace(value: id))
            {
                return false;
            }

            return id.StartsWith(value: MessageKbn.Information);
        }

        /// <summary>
        /// Q-prefixed IDs are the only kind whose default buttons are OK/Cancel with the second
        /// button preselected.
        /// </summary>
        public static bool IsQuestion(string id)
        {
            if (string.IsNullOrWhiteSpace(value: id))
            {
                return false;
            }

            return id.StartsWith(value: MessageKbn.Question);
        }

        #endregion

        #region private
        /// <summary>
        /// Builds "&lt;kind caption&gt; [id]" from the prefix, so "W2001" gives the Warning caption
        /// followed by " [W2001]". IDs with no known prefix, blank ones included, get the Critical
        /// caption, so "X1" shows as Critical.
        /// </summary>
        private static string GetCaption(string id)
        {
            if (IsCritical(id: id))
            {
                return $"{Caption.Critical} [{id}]";
            }
            else if (IsExclamation(id: id))
            {
                return $"{Caption.Exclamation} [{id}]";
            }
            else if (IsWarning(id: id))
            {
                return $"{Caption.Warning} [{id}]";
            }
            else if (IsInformation(id: id))
            {
                return $"{Caption.Information} [{id}]";
            }
            else if (IsQuestion(id: id))
            {
                return $"{Caption.Question} [{id}]";
            }

            return $"{Caption.Critical} [{id}]";
        }

        /// <summary>
        /// A non-blank Buttons value from configuration wins and is matched case-sensitively
        /// against the MessageBoxButtons names; anything else, such as "yesno", falls back to OK
        /// rather than to the prefix default.
        /// </summary>
        private static MessageBoxButtons GetButtons(string id, string buttons)
        {
            // When configuration leaves the value blank, the prefix decides: only Q gives
            // OKCancel, and every other prefix, known or not, gives OK.
            if (string.IsNullOrWhiteSpace(buttons))
            {
                if (IsCritical(id: id))
                {
                    return MessageBoxButtons.OK;
                }
                else if (IsExclamation(id: id))
                {
                    return MessageBoxButtons.OK;
                }
                else if (IsWarning(id: id))
                {
                    return MessageBoxButtons.OK;
                }
                else if (IsInformation(id: id))
                {
                    return MessageBoxButtons.OK;
                }
                else if (IsQuestion(id: id))
                {
                    return MessageBoxButtons.OKCancel;
                }
                else
                {
                    return MessageBoxButtons.OK;
                }
            }
            else
            {
                switch (buttons)
                {
                    case "OK": return MessageBoxButtons.OK;
                    case "OKCancel": return MessageBoxButtons.OKCancel;
                    case "AbortRetryIgnore": return MessageBoxButtons.AbortRetryIgnore;
                    case "YesNoCancel": return MessageBoxButtons.YesNoCancel;
                    case "YesNo": return MessageBoxButtons.YesNo;
                    case "RetryCancel": return MessageBoxButtons.RetryCancel;
                    default: return MessageBoxButtons.OK;
                }
            }
        }

        /// <summary>
        /// The icon depends only on the prefix: E and W both give Exclamation, and unknown prefixes
        /// get Stop like C.
        /// </summary>
        private static MessageBoxIcon GetIcon(string id)
        {
            if (IsCritical(id: id))
            {
                return MessageBoxIcon.Stop;
            }
            else if (IsExclamation(id: id))
            {
                return MessageBoxIcon.Exclamation;
            }
            else if (IsWarning(id: id))
            {
                return MessageBoxIcon.Exclamation;
            }
            else if (IsInformation(id: id))
            {
                return MessageBoxIcon.Information;
            }
            else if (IsQuestion(id: id))
            {
                return MessageBoxIcon.Question;
            }

            return MessageBoxIcon.Stop;
        }

        /// <summary>
        /// Follows the same scheme as GetButtons. A configured Button1, Button2 or Button3 is used
        /// as given, and any other non-blank text gives Button1. When the value is blank, only Q
        /// gives Button2, which with OKCancel preselects Cancel.
        /// </summary>
        private static MessageBoxDefaultButton GetDefaultButton(string id, string defaultButton)
        {
            if (string.IsNullOrWhiteSpace(defaultButton))
            {
                if (IsCritical(id: id))
                {
                    return MessageBoxDefaultButton.Button1;
                }
                else if (IsExclamation(id: id))
                {
                    return MessageBoxDefaultButton.Button1;
                }
                else if (IsWarning(id: id))
                {
                    return MessageBoxDefaultButton.Button1;
                }
                else if (IsInformation(id: id))
                {
                    return MessageBoxDefaultButton.Button1;
                }
                else if (IsQuestion(id: id))
                {
                    return MessageBoxDefaultButton.Button2;
                }
                else
                {
                    return MessageBoxDefaultButton.Button1;
                }
            }
            else
            {
                switch (defaultButton)
                {
                    case "Button1": return MessageBoxDefaultButton.Button1;
                    case "Button2": return MessageBoxDefaultButton.Button2;
                    case "Button3": return MessageBoxDefaultButton.Button3;
                    default: return MessageBoxDefaultButton.Button1;
                }
            }
        }
        #endregion

        #region 文字列取得

        /// <summary>
        /// メッセージIDを付加したメッセージの文字列を取得
        /// </summary>
        /// <param name="id">メッセージID</param>
        /// <returns>メッセージ文字列</returns>
        public static string GetMessageWithId(string id)
        {
            // Puts the ID in brackets before the text, so "I0001" with text "Saved." gives
            // "[I0001] Saved."; when the text cannot be read, GetMessage's fallback is bracketed
            // the same way.
            return GetMessageWithId(id, args: null);
        }

        /// <summary>
        /// メッセージIDを付加したメッセージの文字列を取得
        /// </summary>
        /// <param name="id">メッセージID</param>
        /// <param name="args">メッセージパラメータ</param>
        /// <returns>メッセージ文字列</returns>
        public static string GetMessageWithId(string id, object[] args)
        {
            return $"[{id}] {GetMessage(id: id, args: args)}";
        }

        /// <summary>
        /// メッセージの文字列を取得
        /// </summary>
        /// <param name="id">メッセージID</param>
        /// <returns>メッセージ文字列</returns>
        public static string GetMessage(string id)
        {
            // With no arguments, placeholders such as {0} stay in the returned text.
            return GetMessage(id, args: null);
        }

        /// <summary>
        /// メッセージの文字列を取得
        /// </summary>
        /// <param name="id">メッセージID</param>
        /// <param name="args">メッセージパラメータ</param>
        /// <returns>メッセージ文字列</returns>
        public static string GetMessage(string id, object[] args)
        {
            // Looks up the entry's text in the "messageSettings" section and formats it only when
            // args has elements. For text "{0} of {1}" and args {3, 5}, the result is "3 of 5".
            try
            {
                MessageConfigurationSectionHandler messageConfigurationSectionHandler = (MessageConfigurationSectionHandler)ConfigurationManager.GetSection("messageSettings");
                string message = messageConfigurationSectionHandler.Messages[id].Message;

                if (!ArrayUtility.IsNullOrEmpty(args))
                {
                    try
                    {
                        // A FormatException, for example text "{2}" with only two arguments, makes
                        // the inner catch return the text unformatted, placeholders included.
                        message = string.Format(format: message, args: args);
                    }
                    catch
                    {
                        return message;
                    }
                }

                return message;
            }
            catch
            {
                // Reached when the section or entry cannot be read. C0001 and C0002 come from
                // MessageResourceManager with the same arguments, and any other ID is returned as
                // its own text, so a caller sees "E1234" instead of a message.
                if (ConvertUtility.EqualsToString(id, MessageId.UnexpectedException))
                {
                    return MessageResourceManager.GetMessage(MessageId.UnexpectedException, args);
                }
                else if (ConvertUtility.EqualsToString(id, MessageId.DbException))
                {
                    return MessageResourceManager.GetMessage(MessageId.DbException, args);
                }
                else
                {
                    return id;
                }
            }
        }

        #endregion
    }
}
