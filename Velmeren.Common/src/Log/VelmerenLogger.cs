using log4net;
using Velmeren.Common.Message;

namespace Velmeren.Common.Log
{
    /// <summary>
    /// ログ出力（log4net）
    /// </summary>
    public static class VelmerenLogger
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(VelmerenLogger));

        /// <summary>
        /// デバッグログが有効かどうか
        /// </summary>
        public static bool IsDebugEnabled => logger.IsDebugEnabled;

        /// <summary>
        /// 例外をエラーログに出力する
        /// </summary>
        /// <param name="ex">例外</param>
        public static void Log(System.Exception ex)
        {
            logger.Error(ex.Message, ex);
        }

        /// <summary>
        /// メッセージIDのメッセージと例外をエラーログに出力する
        /// </summary>
        /// <param name="id">メッセージID</param>
        /// <param name="args">メッセージパラメータ</param>
        /// <param name="ex">例外</param>
        public static void Log(string id, object[] args, System.Exception ex)
        {
            logger.Error(VelmerenMessage.GetMessageWithId(id, args), ex);
        }

        /// <summary>
        /// デバッグログを出力する
        /// </summary>
        /// <param name="message">メッセージ</param>
        public static void Debug(string message)
        {
            logger.Debug(message);
        }

        /// <summary>
        /// デバッグログを書式指定で出力する
        /// </summary>
        /// <param name="format">書式</param>
        /// <param name="args">パラメータ</param>
        public static void DebugFormat(string format, params object[] args)
        {
            logger.DebugFormat(format, args);
        }

        /// <summary>
        /// 情報ログを書式指定で出力する
        /// </summary>
        /// <param name="format">書式</param>
        /// <param name="args">パラメータ</param>
        public static void InfoFormat(string format, params object[] args)
        {
            logger.InfoFormat(format, args);
        }
    }
}
