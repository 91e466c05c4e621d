using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;

namespace Velmeren.Common.Utility
{
    /// <summary>
    /// <![CDATA[
    /// プロセスの実行を制御するクラス
    /// ]]>
    /// </summary>
    public class ProcessUtility
    {
        /// <summary>
        /// プロセス実行
        /// </summary>
        /// <param name="fileName"></param>
        public static void ProcessStart(string fileName)
        {
            ProcessStart(fileName, null);
        }

        /// <summary>
        /// プロセス実行
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="args"></param>
        public static void ProcessStart(string fileName, string[] args)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(fileName);
            if (!ArrayUtility.IsNullOrEmpty(args))
            {
                // Each argument is quoted as needed, so one that contains spaces reaches the
                // started program as one argument.
                startInfo.Arguments = string.Join(" ", args.Select(quoteArgument));
            }
            // The Process returned by Process.Start is disposed without waiting, so the call
            // returns immediately.
            try
            {
                Process.Start(startInfo)?.Dispose();
            }
            catch (Win32Exception) when (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // Mono's shell start opens no document or URL (it never calls xdg-open): call it here
                Process.Start("xdg-open", "\"" + fileName + "\"").Dispose();
            }
        }

        /// <summary>
        /// プロセス実行
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static int ProcessStartWaitForExit(string fileName)
        {
            return ProcessStartWaitForExit(fileName, null);
        }

        /// <summary>
        /// プロセス実行
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public static int ProcessStartWaitForExit(string fileName, string[] args)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(fileName);
            if (!ArrayUtility.IsNullOrEmpty(args))
            {
                startInfo.Arguments = string.Join(" ", args.Select(quoteArgument));
            }
            using (Process proc = Process.Start(startInfo))
            {
                // Process.Start returns null when the file went to a program that is already
                // running; no new process started, so there is nothing to wait for.
                if (proc == null)
                {
                    return 0;
                }
                // This blocks the calling thread until the process ends, with no timeout.
                proc.WaitForExit();
                return proc.ExitCode;
            }
        }

        /// <summary>
        /// 引数が1つの引数として渡るように、必要なら引用符で囲む
        /// </summary>
        /// <param name="arg">引数</param>
        /// <returns>コマンドラインに置く引数</returns>
        private static string quoteArgument(string arg)
        {
            if (!string.IsNullOrEmpty(arg) && arg.IndexOfAny(new[] { ' ', '\t', '"' }) == -1)
            {
                return arg;
            }
            // Quotes are escaped, and backslashes before a quote or the closing quote doubled.
            return "\"" + Regex.Replace(Regex.Replace(arg ?? string.Empty, @"(\\*)""", @"$1$1\"""), @"(\\+)$", "$1$1") + "\"";
        }
    }
}
