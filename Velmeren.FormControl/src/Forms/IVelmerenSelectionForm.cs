/*
 * Contract for a disposable selection dialog. It takes an InitialValue, shows itself with or
 * without an owner, and exposes the selected value, name and data.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Velmeren.FormControl.Forms
{
    public interface IVelmerenSelectionForm : IDisposable
    {
        bool IsSelectMode { get; } 


        object InitialValue { get; set; }

        object SelectedValue { get; }

        string SelectedName { get; }

        Dictionary<string, object> SelectedData { get; }


        DialogResult ShowSelectDialog();

        DialogResult ShowSelectDialog(IWin32Window owner);
    }
}
