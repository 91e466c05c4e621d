/*
 * Data contract base for a control's saved settings. It carries only the serial ID, which
 * VelmerenFormBase stamps on save and compares on load; derived types can add their own members.
 */
using System.Runtime.Serialization;

namespace Velmeren.FormControl.Perpetuation
{
    /// <summary>
    /// 永続化設定クラスです。
    /// </summary>
    [DataContract]
    public class PerpetuationSettings
    {
        /// <summary>
        /// IsRequired makes deserialization fail when this element is missing, and Order 0 writes
        /// it first.
        /// </summary>
        [DataMember(Name="PerpetuationSerialId", IsRequired= true, Order = 0)]
        private string perpetuationSerialId;


        /// <summary>
        /// PerpetuationSettings クラスのインスタンスを初期化します。
        /// </summary>
        public PerpetuationSettings()
        {
            // Starts empty; saving in VelmerenFormBase replaces it with the control's own ID.
            this.perpetuationSerialId = string.Empty;
        }


        /// <summary>
        /// コントロールが永続化の設定を行う際に利用するシリアル ID 取得または設定します。
        /// </summary>
        public string PerpetuationSerialId
        {
            get
            {
                return this.perpetuationSerialId;
            }

            set
            {
                this.perpetuationSerialId = value;
            }
        }
    }
}
