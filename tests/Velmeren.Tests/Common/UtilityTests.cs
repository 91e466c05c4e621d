/*
 * Tests three small helpers. ConfigurationUtility reads application settings and expands
 * special-folder placeholders and environment variables in paths. VelmerenHttpUtility parses query
 * strings and URL-decodes with a chosen encoding. ProcessUtility starts a process and either waits
 * for its exit code or returns immediately. The configuration tests depend on keys in the test
 * run's application settings, and the process tests need /bin/sh.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using Velmeren.Common.Configuration;
using Velmeren.Common.Utility;
using Xunit;

namespace Velmeren.Tests.Common
{
    public class ConfigurationUtilityTests
    {
        [Fact]
        public void AppSettingPathExpandsSpecialFolder()
        {
            // The setting's special-folder placeholder is expanded into the Personal folder path.
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/out", ConfigurationUtility.GetAppSettingPath("OutputFolder"));
        }

        [Theory]
        [InlineData("Missing")]
        [InlineData("BlankValue")]
        public void AbsentOrBlankSettingGivesDefault(string key)
        {
            // An absent key and a blank value both return "" or the default the caller passes.
            Assert.Equal("", ConfigurationUtility.GetAppSettingToString(key));
            Assert.Equal("def", ConfigurationUtility.GetAppSettingToString(key, "def"));
        }

        [Fact]
        public void PathWithoutPlaceholderExpandsEnvironmentVariables()
        {
            // The variable is set for this process before the setting is read, so the expansion
            // can see it.
            Environment.SetEnvironmentVariable("VELMEREN_TEST_HOME", "/srv/velmeren");
            Assert.Equal("/srv/velmeren/work", ConfigurationUtility.GetAppSettingPath("HomeFolder"));
        }

        [Fact]
        public void CombineExpandsEachSegmentAndSkipsNull()
        {
            string documents = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // Each segment is expanded and the null one skipped; as with Path.Combine, the rooted
            // documents path discards "/base".
            Assert.Equal(Path.Combine(documents, "a"), PathUtility.CombineSpecialCharacter("/base", null, "{$MyDocuments}", "a"));
        }
    }

    public class VelmerenHttpUtilityTests
    {
        [Fact]
        public void GetParametersDecodesQuery()
        {
            var parameters = VelmerenHttpUtility.GetParameters("http://localhost/page?id=10&name=%E5%B1%B1%E7%94%B0+%E5%A4%AA%E9%83%8E&id=11");
            // A repeated key has its values joined with a comma, and "+" decodes to a space.
            Assert.Equal("10,11", parameters["id"]);
            Assert.Equal("山田 太郎", parameters["name"]);
        }

        [Fact]
        public void UrlDecodeUsesGivenEncoding()
        {
            Assert.Equal("あ b", VelmerenHttpUtility.UrlDecode("%E3%81%82+b"));
            // The same character decodes from its Shift_JIS bytes when that encoding is passed.
            Assert.Equal("あ", VelmerenHttpUtility.UrlDecode("%82%A0", Encoding.GetEncoding("Shift_JIS")));
        }
    }

    public class ProcessUtilityTests
    {
        [Fact]
        public void ProcessStartWaitForExitReturnsExitCode()
        {
            // The shell exits with 3, and the method returns that code after the process ends.
            Assert.Equal(3, ProcessUtility.ProcessStartWaitForExit("/bin/sh", new[] { "-c", "exit 3" }));
        }

        [Fact]
        public void ProcessStartRunsWithoutWaiting()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            ProcessUtility.ProcessStart("/bin/sh", new[] { "-c", "echo started > " + file });
            // ProcessStart returns without waiting, so the test polls for the file for up to 100 ×
            // 50 ms, which is 5 seconds.
            for (int i = 0; i < 100 && !File.Exists(file); i++)
            {
                Thread.Sleep(50);
            }
            Assert.True(File.Exists(file));
            File.Delete(file);
        }
    }
}
