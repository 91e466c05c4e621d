/*
 * Exception without a message, thrown by StartUpMailer when the mailto registry key has no default
 * value.
 */
using System;

namespace Velmeren.Common.Mail
{
    /// <summary>
    /// 既定のメーラー未設定例外
    /// </summary>
    public class UnsetDefaultMailerException : System.Exception
    {
        public UnsetDefaultMailerException()
        {

        }
    }
}
