using System.Web.Util;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: TestFramework("Velmeren.Tests.Mail.MonoTestFramework", "Velmeren.Tests")]

namespace Velmeren.Tests.Mail
{
    /// <summary>
    /// On Mono the first HttpUtility.UrlEncode or ParseQueryString (mail address names, C8) reads its
    /// encoder from System.Web's configuration, which then replaces the process's configuration
    /// system. That one finds the config through the entry assembly, which xunit's test domain
    /// lacks, so every later section would read empty. Setting the encoder first avoids it.
    /// </summary>
    public class MonoTestFramework : XunitTestFramework
    {
        public MonoTestFramework(IMessageSink messageSink) : base(messageSink)
        {
            HttpEncoder.Current = HttpEncoder.Default;
        }
    }
}
