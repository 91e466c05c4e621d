using System;
using System.ComponentModel;
using System.Diagnostics;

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
                // The arguments are joined with single spaces and nothing is quoted, so an
                // argument that contains spaces splits into several when the started program
                // parses its command line.
                startInfo.Arguments = string.Join(" ", args);
            }
            // The Process returned by Process.Start is dropped without waiting or disposing, so
            // the call returns immediately.
            try
            {
                Process.Start(startInfo);
            }
            catch (Win32Exception) when (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // Mono's shell start opens no document or URL (it never calls xdg-open): call it here
                Process.Start("xdg-open", "\"" + fileName + "\"");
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
                startInfo.Arguments = string.Join(" ", args);
            }
            // Process.Start can return null when no new process is started, and then WaitForExit
            // throws NullReferenceException.
            Process proc = Process.Start(startInfo);
            // This blocks the calling thread until the process ends, with no timeout.
            proc.WaitForExit();
            return proc.ExitCode;
        }
    }
}
