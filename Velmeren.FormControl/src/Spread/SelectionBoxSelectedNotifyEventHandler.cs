using System;

namespace Velmeren.FormControl.Spread
{
    /// <summary>
    /// 選択ボックスで選択された時の選択モードを通知する EventHandler です。
    /// </summary>
    /// <param name="sender">イベントの送信元。</param>
    /// <param name="e">Selected イベントのデータを含む SelectionBoxSelectedNotifyEventArgs。</param>
    public delegate void SelectionBoxSelectedNotifyEventHandler(object sender, SelectionBoxSelectedNotifyEventArgs e);
}
