/*
 * Contract for required and read-only modes, both false by default in the designer.
 * IsRequiredEmpty lets a caller check whether a required control has been left empty.
 */
using System.ComponentModel;

namespace Velmeren.FormControl
{
    public interface IModeSupport
    {
        [DefaultValue(false)]
        [Category("VELMEREN Library West")]
        [Description("コントロールを必須モードにするかどうかを取得または設定します。")]
        [Browsable(true)]
        bool Required { get; set; }

        [DefaultValue(false)]
        [Category("VELMEREN Library West")]
        [Description("コントロールを読み込み専用モードにするかどうかを取得または設定します。")]
        [Browsable(true)]
        bool ReadOnly { get; set; }

        bool IsRequiredEmpty();
    }
}
