using System.Configuration;

namespace Velmeren.Common.Message
{
    /// <summary>
    /// メッセージ設定セクションハンドラ（"messageSettings"）
    /// </summary>
    public class MessageConfigurationSectionHandler : ConfigurationSection
    {
        /// <summary>
        /// Message entries sit directly under the section element.
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public MessageElementCollection Messages
        {
            get
            {
                return (MessageElementCollection)base[""];
            }
        }
    }
}
