using System;
using System.IO;
using System.Linq;

namespace Velmeren.Common.Utility
{
    /// <summary>
    /// Path helpers that expand the {$...} placeholders from PathSpecialCharacter into real folder
    /// paths.
    /// </summary>
    public class PathUtility
    {
        /// <summary>
        /// パス文字列組合せを特殊文字対応版
        /// </summary>
        /// <param name="paths"></param>
        /// <returns></returns>
        public static string CombineSpecialCharacter(params string[] paths)
        {
            // Each segment is expanded before combining (a null one becomes ""), so a segment that
            // expands to a rooted folder discards the earlier ones.
            return Path.Combine(paths.Select(path => ConvertSpecialCharacter(path)).ToArray());
        }

        /// <summary>
        /// パス文字列組合せを特殊文字対応版
        /// </summary>
        /// <param name="path1"></param>
        /// <param name="path2"></param>
        /// <returns></returns>
        public static string CombineSpecialCharacter(string path1, string path2)
        {
            return CombineSpecialCharacter(new string[] { path1, path2 });
        }

        /// <summary>
        /// パス文字列組合せを特殊文字対応版
        /// </summary>
        /// <param name="path1"></param>
        /// <param name="path2"></param>
        /// <param name="path3"></param>
        /// <returns></returns>
        public static string CombineSpecialCharacter(string path1, string path2, string path3)
        {
            return CombineSpecialCharacter(new string[] { path1, path2, path3 });
        }

        /// <summary>
        /// パス文字列組合せを特殊文字対応版
        /// </summary>
        /// <param name="path1"></param>
        /// <param name="path2"></param>
        /// <param name="path3"></param>
        /// <param name="path4"></param>
        /// <returns></returns>
        public static string CombineSpecialCharacter(string path1, string path2, string path3, string path4)
        {
            return CombineSpecialCharacter(new string[] { path1, path2, path3, path4 });
        }

        /// <summary>
        /// パス文字列を特殊文字対応版
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string ConvertSpecialCharacter(string path)
        {
            if (path == null)
            {
                return string.Empty;
            }

            // Only the first matching placeholder, in this order, is expanded. A path with two
            // different placeholders keeps the second one literally. Every occurrence of the
            // matched placeholder is replaced.
            if (path.Contains(PathSpecialCharacter.Desktop))
            {
                // GetFolderPath returns "" for a folder that does not exist for the current user,
                // which leaves the rest of the path relative.
                return path.Replace(PathSpecialCharacter.Desktop, Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            }
            if (path.Contains(PathSpecialCharacter.MyDocuments))
            {
                // SpecialFolder.Personal maps to the user's Documents folder.
                return path.Replace(PathSpecialCharacter.MyDocuments, Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            }
            if (path.Contains(PathSpecialCharacter.DesktopDirectory))
            {
                return path.Replace(PathSpecialCharacter.DesktopDirectory, Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            }
            if (path.Contains(PathSpecialCharacter.ApplicationData))
            {
                return path.Replace(PathSpecialCharacter.ApplicationData, Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            }
            if (path.Contains(PathSpecialCharacter.LocalApplicationData))
            {
                return path.Replace(PathSpecialCharacter.LocalApplicationData, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            }
            if (path.Contains(PathSpecialCharacter.CommonApplicationData))
            {
                return path.Replace(PathSpecialCharacter.CommonApplicationData, Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
            }
            if (path.Contains(PathSpecialCharacter.ProgramFiles))
            {
                return path.Replace(PathSpecialCharacter.ProgramFiles, Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
            }
            if (path.Contains(PathSpecialCharacter.ProgramFilesX86))
            {
                return path.Replace(PathSpecialCharacter.ProgramFilesX86, Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86));
            }

            // Without a placeholder, environment variables such as %TEMP% are expanded.
            return Environment.ExpandEnvironmentVariables(path);
        }
    }

    /// <summary>
    /// Placeholder tokens recognised by ConvertSpecialCharacter. The match is case-sensitive,
    /// because string.Contains is ordinal.
    /// </summary>
    public class PathSpecialCharacter
    {
        /// <summary>
        /// デスクトップ
        /// </summary>
        public static readonly string Desktop = "{$Desktop}";
        /// <summary>
        /// ドキュメント
        /// </summary>
        public static readonly string MyDocuments = "{$MyDocuments}";
        /// <summary>
        /// デスクトップディレクトリ
        /// </summary>
        public static readonly string DesktopDirectory = "{$DesktopDirectory}";
        /// <summary>
        /// アプリケーションデータ
        /// </summary>
        public static readonly string ApplicationData = "{$ApplicationData}";
        /// <summary>
        /// ローカルアプリケーションデータ
        /// </summary>
        public static readonly string LocalApplicationData = "{$LocalApplicationData}";
        /// <summary>
        /// 共通アプリケーションデータ
        /// </summary>
        public static readonly string CommonApplicationData = "{$CommonApplicationData}";
        /// <summary>
        /// Program Files
        /// </summary>
        public static readonly string ProgramFiles = "{$ProgramFiles}";
        /// <summary>
        /// Program Files x86
        /// </summary>
        public static readonly string ProgramFilesX86 = "{$ProgramFilesX86}";
    }
}
