/*
 * Tests that VelmerenMailClient.StartUpMailer builds a mailto URL and hands it to xdg-open. One
 * temporary folder per run holds both a fake xdg-open and the registry store. The constructor
 * redirects PATH and the registry to that folder, and each test registers HKCR mailto where needed
 * and calls the mailer. The test then polls for the file the opener wrote, and Dispose undoes
 * everything.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using Velmeren.Common.Mail;
using Xunit;

namespace Velmeren.Tests.Mail
{
    /// <summary>
    /// Mono keeps HKCR in its machine store (/etc/mono/registry) unless MONO_REGISTRY_PATH names
    /// another folder; it reads the variable once, at the process's first registry access, so the
    /// folder is fixed for the whole run. A fake xdg-open first on PATH records the URL it is given.
    /// </summary>
    public class StartUpMailerTests : IDisposable
    {
        /// <summary>
        /// Static so every test in the run shares one folder: the registry folder set from it is
        /// fixed at the first registry access, so a per-test folder would be ignored after the
        /// first test.
        /// </summary>
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "velmeren-mailer-" + Guid.NewGuid().ToString("N"));
        private readonly string path = Environment.GetEnvironmentVariable("PATH");
        private readonly string registryPath = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");

        public StartUpMailerTests()
        {
            string opener = Path.Combine(Root, "bin", "xdg-open");
            Directory.CreateDirectory(Path.GetDirectoryName(opener));
            // The script writes to a temporary name and then renames it, so OpenedUrl never reads
            // a half-written url.txt.
            File.WriteAllText(opener, "#!/bin/sh\nd=$(dirname \"$0\")/..\nprintf '%s' \"$1\" > \"$d/url.tmp\" && mv \"$d/url.tmp\" \"$d/url.txt\"\n");
            // Waits for chmod so the script is executable before any test starts the mailer.
            Process.Start("chmod", "+x " + opener).WaitForExit();
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            Environment.SetEnvironmentVariable("PATH", Path.GetDirectoryName(opener) + ":" + path);
        }

        public void Dispose()
        {
            // False makes this a no-op for tests that never registered the key.
            Registry.ClassesRoot.DeleteSubKeyTree("mailto", false);
            Environment.SetEnvironmentVariable("PATH", path);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registryPath);
            Directory.Delete(Root, true);
        }

        private static void RegisterMailer()
        {
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey("mailto"))
            {
                key.SetValue(string.Empty, "URL:MailTo Protocol");
            }
            // Fails the test instead of writing to the machine store if HKCR was not redirected
            // under Root.
            Assert.True(Directory.Exists(Path.Combine(Root, "registry", "ClassesRoot", "mailto")), "HKCR is outside the test's registry folder");
        }

        private static string OpenedUrl()
        {
            string file = Path.Combine(Root, "url.txt");
            // Polls up to 100 times at 50 ms, about five seconds, and returns null if the opener
            // never ran.
            for (int i = 0; i < 100 && !File.Exists(file); i++)
            {
                Thread.Sleep(50);
            }
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }

        [Fact]
        public void StartUpMailerOpensMailtoUrl()
        {
            RegisterMailer();

            VelmerenMailClient.StartUpMailer(new[] { new VelmerenMailAddress("to@example.com") }, "件名", "本文");

            Assert.Equal("mailto:to@example.com?subject=件名&body=本文", OpenedUrl());
        }

        [Fact]
        public void UrlSeparatesAddressesEscapesTextAndLeavesOutBlankBody()
        {
            RegisterMailer();

            VelmerenMailClient.StartUpMailer(new VelmerenMailAddress("山田", "from@example.com"),
                new[] { new VelmerenMailAddress("a@example.com"), new VelmerenMailAddress("b@example.com") },
                new[] { new VelmerenMailAddress("c@example.com"), new VelmerenMailAddress("d@example.com") },
                new[] { new VelmerenMailAddress("e@example.com") }, "100% ok? a&b,c;\"d\"\r\ne\nf#g", " ");

            // Reserved characters and CR/LF in the subject are escaped with lowercase hex, and the
            // whitespace-only body is left out. The parts follow in the order to, subject, from,
            // cc, bcc, with addresses joined by commas.
            Assert.Equal("mailto:a@example.com,b@example.com?subject=100%25%20ok%3f%20a%26b%2cc%3b%22d%22%0d%0ae%0af%23g"
                + "&from=%8eR%93c<from@example.com>&cc=c@example.com,d@example.com&bcc=e@example.com", OpenedUrl());
        }

        [Theory]
        [InlineData(false, typeof(UnsetDefaultMailerException))]
        [InlineData(true, typeof(NotImplementedException))]
        public void UnregisteredMailerOrMissingRecipientThrows(bool registered, Type expected)
        {
            if (registered)
            {
                RegisterMailer();
            }

            // Unregistered, the missing mailer is reported before the null recipients; once the
            // key is registered, null recipients throw NotImplementedException.
            Assert.Throws(expected, () => VelmerenMailClient.StartUpMailer(null, "s", "b"));
        }
    }
}
