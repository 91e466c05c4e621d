/*
 * Describes one message entry in configuration, keyed by id. Id and message text are required, and
 * buttons and default button are optional names read as plain strings.
 */
using System.Configuration;

namespace Velmeren.Common.Message
{
    /// <summary>
    /// メッセージ設定要素
    /// </summary>
    public class MessageElement : ConfigurationElement
    {
        /// <summary>
        /// メッセージID
        /// </summary>
        [ConfigurationProperty("id", IsRequired = true, IsKey = true)]
        public string Id
        {
            // The value is stored in the base property bag under the attribute name, so each
            // string key must match its ConfigurationProperty name.
            get { return (string)this["id"]; }
            set { this["id"] = value; }
        }

        /// <summary>
        /// メッセージ
        /// </summary>
        [ConfigurationProperty("message", IsRequired = true)]
        public string Message
        {
            get { return (string)this["message"]; }
            set { this["message"] = value; }
        }

        /// <summary>
        /// ボタン（MessageBoxButtonsの名前）
        /// </summary>
        [ConfigurationProperty("buttons")]
        public string Buttons
        {
            // Kept as raw text; nothing here checks that it names a MessageBoxButtons member.
            get { return (string)this["buttons"]; }
            set { this["buttons"] = value; }
        }

        /// <summary>
        /// 既定のボタン（Button1～Button3）
        /// </summary>
        [ConfigurationProperty("defaultButton")]
        public string DefaultButton
        {
            get { return (string)this["defaultButton"]; }
            set { this["defaultButton"] = value; }
        }
    }
}
