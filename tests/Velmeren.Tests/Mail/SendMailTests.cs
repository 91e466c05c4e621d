/*
 * Sends a mail through VelmerenMailClient to an in-process SMTP responder on the loopback port
 * configured for DefaultServer, then checks what arrived. ReceiveOneMail starts listening before
 * SendMail runs, records the envelope and the DATA text, and answers with plain success codes. The
 * first test decodes the ISO-2022-JP subject and body and finds the attachment among the multipart
 * parts. The second checks that SendMail refuses a missing sender or a missing recipient list with
 * an exception message.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Velmeren.Common.Mail;
using Xunit;

namespace Velmeren.Tests.Mail
{
    /// <summary>
    /// SendMail talks to a minimal SMTP server on the 127.0.0.1 port of the App.config's "DefaultServer".
    /// </summary>
    public class SendMailTests
    {
        /// <summary>
        /// Used to decode the subject and body, which SendMail is expected to write in ISO-2022-JP.
        /// </summary>
        private static readonly Encoding Jis = Encoding.GetEncoding("iso-2022-jp");

        private sealed class Received
        {
            public string MailFrom;
            public List<string> RcptTo = new List<string>();
            public string Data;
        }

        /// <summary>
        /// Answers one SMTP session and stops: it gives up after 10 seconds without a client or a line.
        /// The session is read as Latin-1, so each byte stays one char.
        /// </summary>
        private static Task<Received> ReceiveOneMail()
        {
            var section = (MailServerConfigurationSectionHandler)ConfigurationManager.GetSection("VelmerenMailServer");
            // The port comes from the VelmerenMailServer section's entry for DefaultServer, where
            // the client connects. Start runs before the task, so the listener is already up when
            // SendMail connects.
            var listener = new TcpListener(IPAddress.Loopback, section.VelmerenMailServer[VelmerenMailClient.DefaultServer].Port);
            listener.Start();
            return Task.Run(() =>
            {
                try
                {
                    Task<TcpClient> accept = listener.AcceptTcpClientAsync();
                    // A null result means no client came within 10 seconds.
                    if (!accept.Wait(10000))
                    {
                        return null;
                    }
                    using (TcpClient client = accept.Result)
                    using (NetworkStream stream = client.GetStream())
                    {
                        stream.ReadTimeout = 10000;
                        var reader = new StreamReader(stream, Encoding.GetEncoding(28591));
                        // AutoFlush sends each reply at once; without it, a reply would stay in
                        // the buffer while the client waits for it.
                        var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                        var mail = new Received();
                        writer.WriteLine("220 localhost");
                        for (string line; (line = reader.ReadLine()) != null; )
                        {
                            if (line.StartsWith("MAIL FROM:"))
                            {
                                // Substring drops the 10-character command and keeps the bracketed
                                // address.
                                mail.MailFrom = line.Substring(10);
                            }
                            else if (line.StartsWith("RCPT TO:"))
                            {
                                mail.RcptTo.Add(line.Substring(8));
                            }
                            else if (line == "DATA")
                            {
                                // After 354, the lines up to a lone dot are the message. They are
                                // joined with \n, so the mail's CRLF pairs become \n in Data.
                                writer.WriteLine("354 end with .");
                                var data = new StringBuilder();
                                while ((line = reader.ReadLine()) != ".")
                                {
                                    data.Append(line).Append('\n');
                                }
                                mail.Data = data.ToString();
                            }
                            else if (line == "QUIT")
                            {
                                writer.WriteLine("221 bye");
                                break;
                            }
                            // Every other command, the end of DATA included, gets 250 OK; only
                            // QUIT breaks out before this reply.
                            writer.WriteLine("250 OK");
                        }
                        return mail;
                    }
                }
                finally
                {
                    // Stopping the listener frees the port for the next test.
                    listener.Stop();
                }
            });
        }

        [Fact]
        public async Task SendMailDeliversAddressesJisTextAndAttachment()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            File.WriteAllText(file, "id,name\n1,abc\n");
            Task<Received> server = ReceiveOneMail();

            bool sent = VelmerenMailClient.SendMail(VelmerenMailClient.DefaultServer, new VelmerenMailAddress("営業部", "from@example.com"),
                new[] { new VelmerenMailAddress("to1@example.com"), new VelmerenMailAddress("to2@example.com") },
                new[] { new VelmerenMailAddress("cc@example.com") }, new[] { new VelmerenMailAddress("bcc@example.com") },
                "月次報告", "本文です。\r\nよろしく。", new[] { file });
            Received mail = await server;
            File.Delete(file);

            Assert.True(sent);
            Assert.Equal("<from@example.com>", mail.MailFrom);
            // Bcc shows up in the envelope's RCPT TO list after To and Cc, but never among the
            // headers.
            Assert.Equal(new[] { "<to1@example.com>", "<to2@example.com>", "<cc@example.com>", "<bcc@example.com>" }, mail.RcptTo);
            // The headers are the lines before the first blank line of Data.
            string[] headers = mail.Data.Substring(0, mail.Data.IndexOf("\n\n")).Split('\n');
            // Mono writes the sender's name 営業部 as an RFC 2047 word in UTF-8.
            Assert.Contains("From: \"=?utf-8?Q?=E5=96=B6=E6=A5=AD=E9=83=A8?=\" <from@example.com>", headers);
            Assert.Contains("To: to1@example.com, to2@example.com", headers);
            Assert.Contains("Cc: cc@example.com", headers);
            Assert.DoesNotContain(headers, h => h.StartsWith("Bcc:"));
            // The subject is a single B-encoded word, whose base64 text is decoded with
            // ISO-2022-JP.
            string subject = Regex.Match(mail.Data, @"^Subject: =\?iso-2022-jp\?B\?(.*)\?=$", RegexOptions.Multiline).Groups[1].Value;
            Assert.Equal("月次報告", Jis.GetString(Convert.FromBase64String(subject)));

            // The text and the attachment must each sit in a part of the top multipart, not before its first boundary.
            string boundary = Regex.Match(mail.Data, "boundary=(\\S+)").Groups[1].Value;
            // Splitting on the dashed boundary and skipping the first piece drops the preamble, so
            // a match must come from a real part.
            string[] parts = mail.Data.Split(new[] { "--" + boundary }, StringSplitOptions.None).Skip(1).ToArray();
            // The part is turned back into its Latin-1 bytes and decoded as ISO-2022-JP. Its line
            // break reads \n because Data joins lines that way.
            Assert.Contains(parts, p => p.Contains("charset=iso-2022-jp") && Jis.GetString(Encoding.GetEncoding(28591).GetBytes(p)).Contains("本文です。\nよろしく。"));
            // The attachment part must carry the file name and the base64 form of the contents
            // written above.
            Assert.Contains(parts, p => p.Contains("filename=" + Path.GetFileName(file)) && p.Contains("aWQsbmFtZQoxLGFiYwo="));
        }

        [Theory]
        [InlineData(false, "送信元を設定して下さい。")]
        [InlineData(true, "送信先を設定して下さい。")]
        public void MissingSenderOrRecipientIsRefused(bool hasSender, string message)
        {
            VelmerenMailAddress address = new VelmerenMailAddress("a@example.com");

            // The overload without a server is expected to throw NotImplementedException: a null
            // sender gives the first message, and a sender with null recipients gives the second.
            var ex = Assert.Throws<NotImplementedException>(() => VelmerenMailClient.SendMail(hasSender ? address : null, hasSender ? null : new[] { address }, "s", "b"));
            Assert.Equal(message, ex.Message);
        }
    }
}
