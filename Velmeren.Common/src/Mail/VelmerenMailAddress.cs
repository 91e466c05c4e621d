using System.Net.Mail;
using System.Text;
using System.Web;

namespace Velmeren.Common.Mail
{
    /// <summary>
    /// メールアドレス
    /// </summary>
    public class VelmerenMailAddress
    {
        /// <summary>
        /// 名前
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// アドレス
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="astrName">名前</param>
        /// <param name="astrAddress">アドレス</param>
        public VelmerenMailAddress(string astrName, string astrAddress)
        {
            Name = astrName;
            Address = astrAddress;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="astrAddress">アドレス</param>
        public VelmerenMailAddress(string astrAddress)
        {
            Address = astrAddress;
        }

        /// <summary>
        /// メールアドレス文字列へ出力
        /// </summary>
        /// <returns>メールアドレス文字列</returns>
        public string ToString(bool isEncodeing = true)
        {
            StringBuilder sb = new StringBuilder();

            Encoding SJISEncode = Encoding.GetEncoding("Shift-JIS");

            if (string.IsNullOrWhiteSpace(Name))
            {
                sb.AppendFormat("{0}", Address);
            }
            else
            {
                if (isEncodeing)
                {
                    sb.AppendFormat("{0}<{1}>", HttpUtility.UrlEncode(Name, SJISEncode), Address);
                }
                else
                {
                    sb.AppendFormat("{0}<{1}>", Name, Address);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// MailAddressへ変換
        /// </summary>
        /// <returns>MailAddress</returns>
        public MailAddress ToMailAddress()
        {
            MailAddress mailAddress = null;

            if (string.IsNullOrWhiteSpace(Name))
            {
                mailAddress = new MailAddress(Address);
            }
            else
            {
                // The display name is taken as it is and encoded as ISO-2022-JP, like the rest of the
                // mail; URL encoding belongs to the mailto: URL built by ToString.
                mailAddress = new MailAddress(Address, Name, Encoding.GetEncoding("iso-2022-jp"));
            }

            return mailAddress;
        }
    }
}
