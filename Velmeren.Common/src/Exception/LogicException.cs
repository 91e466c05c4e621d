namespace Velmeren.Common.Exception
{
    /// <summary>
    /// 業務ロジック例外（表示するメッセージのIDとパラメータを持つ）
    /// </summary>
    public class LogicException : System.Exception
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="messageId">メッセージID</param>
        /// <param name="messageArgs">メッセージパラメータ</param>
        public LogicException(string messageId, params object[] messageArgs)
            : base(messageId)
        {
            this.MessageId = messageId;
            this.MessageArgs = messageArgs;
        }

        /// <summary>
        /// メッセージID
        /// </summary>
        public string MessageId { get; }

        /// <summary>
        /// メッセージパラメータ
        /// </summary>
        public object[] MessageArgs { get; }
    }
}
