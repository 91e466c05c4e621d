/*
 * Sends mail over SMTP or opens a mailto: URL, both built from VelmerenMailAddress values. Every
 * SendMail overload ends in the eight-argument SendMail. That overload looks up host and port for
 * a server ID in the "VelmerenMailServer" configuration section, builds a MailMessage with an
 * ISO-2022-JP subject and a 7-bit ISO-2022-JP plain-text body, and sends it synchronously.
 * StartUpMailer first checks the registry for a mailto handler, then assembles a mailto: URL with
 * percent-escaped subject and body and passes it to ProcessUtility.ProcessStart. No fields are
 * kept, so each call does its own configuration or registry lookup.
 */
using Microsoft.Win32;
using Velmeren.Common.Utility;
using System;
using System.Configuration;
using System.Net.Mail;
using System.Text;
using System.Web;

namespace Velmeren.Common.Mail
{
    /// <summary>
    /// 標準メーラー起動クラス
    /// </summary>
    public class VelmerenMailClient
    {
        /// <summary>
        /// 標準のSMTPサーバー構成ID
        /// </summary>
        public const string DefaultServer = "DefaultServer";

        /// <summary>
        /// メール送信
        /// </summary>
        /// <param name="amdrFrom">送信元</param>
        /// <param name="amdrTo">送信先</param>
        /// <param name="astrSubject">件名</param>
        /// <param name="astrBody">本文</param>
        /// <returns>メール送信成功時はtrue、失敗時はfalse</returns>
        public static bool SendMail(VelmerenMailAddress amdrFrom, VelmerenMailAddress[] amdrTo, string astrSubject, string astrBody )
        {
            // Uses the "DefaultServer" entry, so that entry must exist in the "VelmerenMailServer"
            // section.
            return SendMail(VelmerenMailClient.DefaultServer, amdrFrom, amdrTo, null, null, astrSubject, astrBody, null);
        }

        /// <summary>
        /// メール送信
        /// </summary>
        /// <param name="amdrFrom">送信元</param>
        /// <param name="amdrTo">送信先</param>
        /// <param name="astrSubject">件名</param>
        /// <param name="astrBody">本文</param>
        /// <param name="astrAttachmentFile">添付ファイル</param>
        /// <returns>メール送信成功時はtrue、失敗時はfalse</returns>
        public static bool SendMail(VelmerenMailAddress amdrFrom, VelmerenMailAddress[] amdrTo, string astrSubject, string astrBody, string astrAttachmentFile)
        {
            // The single path is wrapped in a one-element array, so a null path is still passed on
            // as an array holding null rather than as a missing attachment list.
            return SendMail(VelmerenMailClient.DefaultServer, amdrFrom, amdrTo, null, null, astrSubject, astrBody, new string[] { astrAttachmentFile });
        }

        /// <summary>
        /// メール送信
        /// </summary>
        /// <param name="amdrFrom">送信元</param>
        /// <param name="amdrTo">送信先</param>
        /// <param name="astrSubject">件名</param>
        /// <param name="astrBody">本文</param>
        /// <param name="astrAttachmentFile">添付ファイル</param>
        /// <returns>メール送信成功時はtrue、失敗時はfalse</returns>
        public static bool SendMail(VelmerenMailAddress amdrFrom, VelmerenMailAddress[] amdrTo, string astrSubject, string astrBody, string[] astrAttachmentFile)
        {
            return SendMail(VelmerenMailClient.DefaultServer, amdrFrom, amdrTo, null, null, astrSubject, astrBody, astrAttachmentFile);
        }

        /// <summary>
        /// メール送信
        /// </summary>
        /// <param name="amdrFrom">送信元</param>
        /// <param name="amdrTo">送信先</param>
        /// <param name="amdrCC">Cc</param>
        /// <param name="astrSubject">件名</param>
        /// <param name="astrBody">本文</param>
        /// <returns>メール送信成功時はtrue、失敗時はfalse</returns>
        public static bool SendMail(VelmerenMailAddress amdrFrom, VelmerenMailAddress[] amdrTo, VelmerenMailAddress[] amdrCC, string astrSubject, string astrBody)
        {
            // Carbon copies are passed on, while blind copies and attachments go as null and are
            // skipped by the null checks in the full overload.
            return SendMail(VelmerenMailClient.DefaultServer, amdrFrom, amdrTo, amdrCC, null, astrSubject, astrBody, null);
        }

        /// <summary>
        /// メール送信
        /// </summary>
        /// <param name="astrServerId">SMTPサーバー構成ID</param>
        /// <param name="amdrFrom">送信元</param>
        /// <param name="amdrTo">送信先</param>
        /// <param name="amdrCC">Cc</param>
        /// <param name="amdrBCC">Bcc</param>
        /// <param name="astrSubject">件名</param>
        /// <param name="astrBody">本文</param>
        /// <param name="astrAttachmentFile">添付ファイル</param>
        /// <returns>メール送信成功時はtrue、失敗時はfalse</returns>
        public static bool SendMail(string astrServerId, VelmerenMailAddress amdrFrom, VelmerenMailAddress[] amdrTo, VelmerenMailAddress[] amdrCC, VelmerenMailAddress[] amdrBCC, string astrSubject, string astrBody, string[] astrAttachmentFile)
        {
            // Set to true only after Send returns; failures reach the caller as exceptions
            // rethrown by the catch below.
            bool blRet = false;

            try
            {
                // Sender and recipient list are checked before any configuration is read; an empty
                // To array passes, since only null is rejected.
                if (amdrFrom == null)
                {
                    throw new NotImplementedException("送信元を設定して下さい。");
                }

                if (amdrTo == null)
                {
                    throw new NotImplementedException("送信先を設定して下さい。");
                }


                // GetSection returns null for an undeclared section, which makes the next line
                // throw NullReferenceException. The entry is then picked by server ID, which is
                // DefaultServer for all the short overloads.
                MailServerConfigurationSectionHandler section = (MailServerConfigurationSectionHandler)ConfigurationManager.GetSection("VelmerenMailServer");
                VelmerenMailServerElement mailServer = section.VelmerenMailServer[astrServerId];

                // Disposing the message also disposes its views and attachments, so any attachment
                // files opened below are released.
                using (MailMessage msg = new MailMessage())
                {
                    msg.From = amdrFrom.ToMailAddress();

                    // Each recipient is converted with ToMailAddress; a null element in the array
                    // throws NullReferenceException here.
                    foreach (VelmerenMailAddress mdr in amdrTo)
                    {
                        msg.To.Add(mdr.ToMailAddress());
                    }

                    if (amdrCC != null)
                    {
                        foreach (VelmerenMailAddress mdr in amdrCC)
                        {
                            msg.CC.Add(mdr.ToMailAddress());
                        }
                    }

                    if (amdrBCC != null)
                    {
                        foreach (VelmerenMailAddress mdr in amdrBCC)
                        {
                            msg.Bcc.Add(mdr.ToMailAddress());
                        }
                    }

                    // The subject is handed over already in RFC 2047 encoded-word form, as
                    // produced by EncodeMailHeader.
                    msg.Subject = EncodeMailHeader(astrSubject);

                    // The body goes into a text/plain view encoded as ISO-2022-JP; that encoding
                    // produces only 7-bit bytes, which is why SevenBit transfer encoding can be
                    // set on the next line.
                    AlternateView view = AlternateView.CreateAlternateViewFromString(astrBody, Encoding.GetEncoding("iso-2022-jp"), "text/plain");
                    view.TransferEncoding = System.Net.Mime.TransferEncoding.SevenBit;
                    msg.AlternateViews.Add(view);
                    // Mono writes a lone view beside attachments outside any MIME part; with a Body,
                    // even an empty one, it nests the view in a multipart/alternative part.
                    msg.Body = string.Empty;

                    if (astrAttachmentFile != null)
                    {
                        foreach (string attachmentFile in astrAttachmentFile)
                        {
                            msg.Attachments.Add(new Attachment(attachmentFile));
                        }
                    }

                    using (SmtpClient client = new SmtpClient())
                    {
                        // Only host, port and network delivery are set on the client; all other
                        // SmtpClient settings keep their defaults.
                        client.Host = mailServer.Server;
                        client.Port = mailServer.Port;
                        client.DeliveryMethod = SmtpDeliveryMethod.Network;

                        client.Send(msg);
                    }

                }

                blRet = true;
            }
            catch
            {
                throw;
            }

            return blRet;
        }

        /// <summary>
        /// メーラーを起動して任意のProcess起動
        /// </summary>
        /// <param name="amdrTo">送信先</param>
        /// <param name="astrSubject">件名</param>
        /// <param name="astrBody">本文</param>
        public static void StartUpMailer(VelmerenMailAddress[] amdrTo, string astrSubject = "", string astrBody = "", VelmerenMailAddress amdrFrom = null, VelmerenMailAddress[] amdrCC = null, VelmerenMailAddress[] amdrBCC = null, bool isConvertJIS = true)
        {
            // Maps the optional-parameter form onto the positional overload; with only recipients
            // given, the subject is empty and the body is left out of the URL.
            StartUpMailer(amdrFrom, amdrTo, amdrCC, amdrBCC, astrSubject, astrBody, isConvertJIS);
        }

        /// <summary>
        /// メーラーを起動して任意のProcess起動
        /// </summary>
        /// <param name="amdrTo">送信先</param>
        /// <param name="amdrCC">Cc</param>
        /// <param name="amdrBCC">Bcc</param>
        /// <param name="astrSubject">件名</param>
        /// <param name="astrBody">本文</param>
        public static void StartUpMailer(VelmerenMailAddress amdrFrom, VelmerenMailAddress[] amdrTo, VelmerenMailAddress[] amdrCC, VelmerenMailAddress[] amdrBCC, string astrSubject, string astrBody, bool isConvertJIS = true)
        {
            StringBuilder sb = new StringBuilder();
            // True means the next address is the first in its list and gets no leading comma; the
            // flag is reset before each of the To, CC and BCC lists.
            bool blIsCheckDelimiter = true;

            try
            {
                // The registry check runs before the recipient check, so with no mailto handler
                // the caller gets UnsetDefaultMailerException even when amdrTo is null.
                if (!isSetDefaultMailer())
                {
                    throw new UnsetDefaultMailerException();
                }

                if (amdrTo == null)
                {
                    throw new NotImplementedException("送信先が設定されていません。");
                }

                // URLスキーマ設定
                sb.Append("mailto:");

                // 送信先
                blIsCheckDelimiter = true;
                // Addresses are joined by commas, so two nameless addresses a@x and b@y give
                // mailto:a@x,b@y. Named addresses come out as the Shift-JIS URL-encoded name
                // followed by <address>.
                foreach (VelmerenMailAddress mdr in amdrTo)
                {
                    if (!blIsCheckDelimiter)
                    {
                        sb.Append(",");
                    }
                    sb.Append(mdr.ToString(true));
                    blIsCheckDelimiter = false;
                }

                // 件名
                sb.AppendFormat("?subject={0}", convertSpecialCharacter(astrSubject, isConvertJIS));

                // The sender, like all addresses here, goes in through ToString(true) and not
                // through convertSpecialCharacter.
                if (amdrFrom != null)
                {
                    //送信元
                    sb.AppendFormat("&from={0}", amdrFrom.ToString(true));
                }

                // Cc設定
                if (amdrCC != null)
                {
                    // The key is written even for an empty array, which gives &cc= with no
                    // addresses.
                    sb.AppendFormat("&cc=");
                    blIsCheckDelimiter = true;
                    foreach (VelmerenMailAddress mdr in amdrCC)
                    {
                        if (!blIsCheckDelimiter)
                        {
                            sb.Append(",");
                        }
                        sb.Append(mdr.ToString(true));
                        blIsCheckDelimiter = false;
                    }
                }

                // Bcc設定
                if (amdrBCC != null)
                {
                    // The list is joined the same way as CC, so an empty array leaves a bare
                    // &bcc=.
                    sb.AppendFormat("&bcc=");
                    blIsCheckDelimiter = true;
                    foreach (VelmerenMailAddress mdr in amdrBCC)
                    {
                        if (!blIsCheckDelimiter)
                        {
                            sb.Append(",");
                        }
                        sb.Append(mdr.ToString(true));
                        blIsCheckDelimiter = false;
                    }
                }

                // 本文設定
                if (!string.IsNullOrWhiteSpace(astrBody))
                {
                    // The subject is always written, as ?subject= when empty, but the body
                    // parameter is left out when the body is blank or whitespace.
                    sb.AppendFormat("&body={0}", convertSpecialCharacter(astrBody, isConvertJIS));
                }

                // プロセス起動
                ProcessUtility.ProcessStart(sb.ToString());
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 特殊文字コード変換
        /// </summary>
        /// <param name="astr">変換したい文字列</param>
        /// <returns>変換された文字列</returns>
        static string convertSpecialCharacter(string astr, bool aisConvertJIS)
        {
            // Escapes characters that would end or split a mailto: header value, then optionally
            // round-trips the text through ISO-2022-JP.
            string strRet = astr;
            string strRet2 = string.Empty;

            Encoding JISEncoding = Encoding.GetEncoding("iso-2022-jp");
            Encoding Utf16Encoding = Encoding.Unicode;

            try
            {

                // '%' is escaped first so that the '%' of later escapes is not escaped again; if
                // it came last, a space would end up as %2520 instead of %20.
                strRet = StringUtility.Replace(strRet, "%", "%25");
                // CRLF is replaced before a lone LF, so "a\r\nb" becomes a%0d%0ab instead of
                // keeping the carriage return in front of %0a.
                strRet = StringUtility.Replace(strRet, "\r\n", "%0d%0a");
                strRet = StringUtility.Replace(strRet, "\n", "%0a");
                strRet = StringUtility.Replace(strRet, "#", "%23");
                strRet = StringUtility.Replace(strRet, " ", "%20");
                strRet = StringUtility.Replace(strRet, "?", "%3f");
                strRet = StringUtility.Replace(strRet, "&", "%26");
                strRet = StringUtility.Replace(strRet, ",", "%2c");
                strRet = StringUtility.Replace(strRet, ";", "%3b");
                strRet = StringUtility.Replace(strRet, "\"", "%22");

                // Encoding to ISO-2022-JP bytes and decoding them again keeps only characters that
                // encoding can represent, and its fallback replaces the rest. ASCII text such as
                // Hi%20there passes through unchanged.
                if (aisConvertJIS)
                {
                    // Unicode文字列をUTF-16のbyte配列に変換
                    byte[] Utf16Bytes = Utf16Encoding.GetBytes(strRet);

                    // UTF-16のbyte配列をJISコードのbyte配列に変換
                    byte[] JISBytes = Encoding.Convert(Utf16Encoding, JISEncoding, Utf16Bytes);

                    // JISコードのbyte配列を文字列に変換
                    char[] JISChars = new char[JISEncoding.GetCharCount(JISBytes, 0, JISBytes.Length)];
                    JISEncoding.GetChars(JISBytes, 0, JISBytes.Length, JISChars, 0);
                    strRet2 = new string(JISChars);
                }
                else
                {
                    strRet2 = strRet;
                }
            }
            catch
            {
                throw;
            }

            return strRet2;
        }

        /// <summary>
        /// メールヘッダ エンコード処理
        /// </summary>
        /// <param name="subject">件名</param>
        /// <returns>ISO-2022-JPでBase64エンコードしたヘッダ文字列</returns>
        static string EncodeMailHeader(string subject)
        {
            // The subject's ISO-2022-JP bytes are Base64-encoded into an RFC 2047 encoded word:
            // "Hi" gives bytes 48 69, then Base64 SGk=, then =?iso-2022-jp?B?SGk=?=. A null
            // subject makes GetBytes throw ArgumentNullException.
            string b64 = Convert.ToBase64String(Encoding.GetEncoding("iso-2022-jp").GetBytes(subject));
            return string.Format("=?{0}?B?{1}?=", "iso-2022-jp", b64);
        }

        /// <summary>
        /// デフォルトのメーラーが設定されているかチェックする
        /// </summary>
        /// <returns>設定されている場合はtrue</returns>
        static bool isSetDefaultMailer()
        {
            bool blRet = false;

            try
            {
                // Reads HKEY_CLASSES_ROOT\mailto. When that key is absent, OpenSubKey returns
                // null, the GetValue call throws NullReferenceException, and the empty catch below
                // turns this into false.
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey("mailto"))
                {
                    // The key's default value must be a non-blank string; a missing default value
                    // reads as null and gives false, and a non-string value makes the cast throw
                    // InvalidCastException, which the last catch rethrows.
                    blRet = !string.IsNullOrWhiteSpace((string)key.GetValue(string.Empty));
                }
            }
            catch (NullReferenceException)
            {
            }
            catch
            {
                throw;
            }

            return blRet;
        }
    }
}
