/*
 * Binds one server entry of the mail configuration collection. It has a required id attribute
 * marked as the key, plus required server and port attributes that VelmerenMailClient copies into
 * SmtpClient.Host and Port. Values are stored and read through the ConfigurationElement indexer,
 * so port comes back as the int converted from configuration. ToString writes all three values as
 * "id=..., server=..., port=..." followed by a trailing space.
 */
using System.Configuration;

namespace Velmeren.Common.Mail
{
    /// <summary>
    /// メールサーバ設定要素
    /// </summary>
    public class VelmerenMailServerElement : System.Configuration.ConfigurationElement
    {
        #region プロパティ

        /// <summary>
        /// ID
        /// </summary>
        [ConfigurationProperty("id", IsRequired = true, IsKey = true)]
        public string Id
        {
            get { return (string)this["id"]; }
            set { this["id"] = value; }
        }

        /// <summary>
        /// メールサーバアドレス
        /// </summary>
        [ConfigurationProperty("server", IsRequired = true)]
        public string Server
        {
            get { return (string)this["server"]; }
            set { this["server"] = value; }
        }

        /// <summary>
        /// ポート
        /// </summary>
        [ConfigurationProperty("port", IsRequired = true)]
        public int Port
        {
            get { return (int)this["port"]; }
            set { this["port"] = value; }
        }

        #endregion

        #region 機能

        /// <summary>
        /// 文字列に変換
        /// </summary>
        /// <returns>文字列</returns>
        public override string ToString()
        {
            return $"id={Id}, server={Server}, port={Port} ";
        }

        #endregion
    }
}
