/*
 * Contract for a DisplayControled flag and a DisplayControl method. VelmerenFormBase offers the
 * same pair of members.
 */
using System.ComponentModel;

namespace Velmeren.FormControl
{
    public interface IDisplayControlable
    {
        [DefaultValue(true)]
        [Category("VELMEREN Library West")]
        [Description("コントロールの表示制御を行うかどうかかを表します。")]
        [Browsable(true)]
        bool DisplayControled { get; set; }

        void DisplayControl();
    }
}
