/*
 * Contract used by the load and save walks in VelmerenFormBase. A control takes part only when
 * Perpetuation is true and PerpetuationSerialId is non-empty.
 */
using System;
using System.ComponentModel;

namespace Velmeren.FormControl.Perpetuation
{
    public interface IPerpetuationSupport
    {
        [DefaultValue(false)]
        [Category("VELMEREN Library West")]
        [Description("コントロールが永続化するかどうかを取得または設定します。")]
        [Browsable(true)]
        bool Perpetuation { get; set; }

        [DefaultValue("")]
        [Category("VELMEREN Library West")]
        [Description("コントロールが永続化の設定を行う際に利用するシリアル ID 取得または設定します。")]
        [Browsable(true)]
        string PerpetuationSerialId { get; set; }

        /// <summary>
        /// The type that is serialized for this control. Loading casts the result to
        /// PerpetuationSettings, so it must be that class or one derived from it.
        /// </summary>
        [Browsable(false)]
        Type PerpetuationSettingsType { get; }


        void LoadPerpetuationSettings(PerpetuationSettings settings);

        PerpetuationSettings GetSavePerpetuationSettings();

        void ClearPerpetuation();
    }
}
