/*
 * Event arguments for a selection made in an editor inside a FarPoint Spread cell. The base class
 * receives the view, editing control, row and column, and this class adds the selected value, name
 * and data. The three values are set only in the constructor and are then exposed through getters
 * with no setters.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Velmeren.FormControl.Spread {
    /// <summary>
    /// VelmerenSelectionBoxが選択したときのイベント引数
    /// </summary>
    public class SelectionBoxSelectedNotifyEventArgs : FarPoint.Win.Spread.EditorNotifyEventArgs {

        // 選択値
        private object selectedValue;
        // 選択名称
        private string selectedName;
        // 選択データ
        private Dictionary<string, object> selectedData;

        #region SelectionBoxSelectedNotifyEventArgsメソッド

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="view"></param>
        /// <param name="editingControl"></param>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="selectedValue"></param>
        /// <param name="selectedName"></param>
        /// <param name="selectedData"></param>
        public SelectionBoxSelectedNotifyEventArgs(FarPoint.Win.Spread.SpreadView view, System.Windows.Forms.Control editingControl,
            int row, int column, object selectedValue, string selectedName, Dictionary<string, object> selectedData) : base(view, editingControl, row, column) {
            this.selectedValue = selectedValue;
            this.selectedName = selectedName;
            // The caller's dictionary reference is stored directly, so later changes to that
            // dictionary show through SelectedData, and a null argument is kept as null.
            this.selectedData = selectedData;
        }

        /// <summary>選択値</summary>
        [Browsable(false)]
        public object SelectedValue {
            get { return selectedValue; }
        }

        /// <summary>選択名称</summary>
        [Browsable(false)]
        public object SelectedName {
            // Declared as object although the backing field is a string, so callers must cast to
            // string to use string members.
            get { return selectedName; }
        }

        /// <summary>選択データ</summary>
        [Browsable(false)]
        public Dictionary<string, object> SelectedData {
            get { return selectedData; }
        }

        #endregion // SelectionBoxSelectedNotifyEventArgsメソッド
    }
}
