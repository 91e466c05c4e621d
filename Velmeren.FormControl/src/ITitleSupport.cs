/*
 * Contract for a control shown with a title: the title text, whether it is visible, its width, and
 * the spacing between the title and the object. The designer defaults are visible, width 100 and
 * spacing 6.
 */
using System.ComponentModel;

namespace Velmeren.FormControl
{
    public interface ITitleSupport
    {
        [DefaultValue(true)]
        [Category("VELMEREN Library West")]
        [Description("タイトルが表示されているかどうかを表します。")]
        [Browsable(true)]
        bool TitleVisible { get; set; }

        [DefaultValue(6)]
        [Category("VELMEREN Library West")]
        [Description("タイトルとオブジェクトの間隔を取得または設定します。")]
        [Browsable(true)]
        int Spacing { get; set; }

        [DefaultValue(100)]
        [Category("VELMEREN Library West")]
        [Description("タイトルの幅を取得または設定します。")]
        [Browsable(true)]
        int TitleWidth { get; set; }

        [DefaultValue(true)]
        [Category("VELMEREN Library West")]
        [Description("タイトルのテキストを取得または設定します。")]
        [Browsable(true)]
        string Title { get; set; }
    }
}
