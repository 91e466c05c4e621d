/*
 * Exposes the default, unnamed element collection of a configuration section as
 * VelmerenMailServer; VelmerenMailClient reads the section named "VelmerenMailServer" and indexes
 * this collection by server ID.
 */
using System.Configuration;

namespace Velmeren.Common.Mail
{
    /// <summary>
    /// メールサーバ設定セクションハンドラ
    /// </summary>
    public class MailServerConfigurationSectionHandler : ConfigurationSection
    {
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public VelmerenMailServerElementCollection VelmerenMailServer
        {
            get
            {
                return (VelmerenMailServerElementCollection)base[""];
            }
        }
    }
}
