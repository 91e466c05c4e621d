/*
 * Recursive walks over a WinForms control tree that act on each control implementing one of
 * several interfaces: display, load, clear, the required and read-only flags, and the
 * required-but-empty check. A control that implements the relevant interface is handled as a leaf
 * and its own children are not visited. Only controls without the interface that have children are
 * descended into. FindRequiredErrorControls collects matches depth-first in TabIndex order, and
 * GetNextSelectControl follows the form's tab order past controls that cannot be selected.
 */
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;

namespace Velmeren.FormControl.Utility {
    public static class VelmerenControlUtility {

        public static void DisplayControlControls(Control parent) {
            foreach (Control control in parent.Controls) {
                // The interface check comes before HasChildren, so a container implementing
                // IDisplayControlable must handle its own children; the walk stops at it.
                if (control is IDisplayControlable) { 
                    ((IDisplayControlable)control).DisplayControl();
                } else if(control.HasChildren) {
                    DisplayControlControls(control);
                }
            }
        }

        /// <summary>
        /// Internal, unlike the other walks, so only code in this assembly can trigger loading.
        /// </summary>
        internal static void LoadControls(Control parent) {
            foreach (Control control in parent.Controls) {
                if (control is ILoadable) {
                    ((ILoadable)control).LoadControl();
                } else if (control.HasChildren) {
                    LoadControls(control);
                }
            }
        }

        public static void ClearControls(Control parent) {
            foreach (Control control in parent.Controls) {
                if (control is IClearable) {
                    ((IClearable)control).Clear();
                } else if (control.HasChildren) {
                    ClearControls(control);
                }
            }
        }

        /// <summary>
        /// 指定した親コントロール以下の全コントロールの必須属性(IModeSupport)を任意に変更する
        /// </summary>
        /// <param name="parent">指定した親コントロール</param>
        /// <param name="required">必須属性値</param>
        public static void SetRequiredControls(Control parent, bool required) {
            // Setting the flag on an IModeSupport container does not reach nested IModeSupport
            // controls inside it, because recursion happens only in the else branch.
            foreach (Control control in parent.Controls) {
                if (control is IModeSupport) {
                    ((IModeSupport)control).Required = required;
                } else if (control.HasChildren) {
                    SetRequiredControls(control, required);
                }
            }
        }

        /// <summary>
        /// 指定した親コントロール以下の全コントロールの参照属性(IModeSupport)を任意に変更する
        /// </summary>
        /// <param name="parent">指定した親コントロール</param>
        /// <param name="readOnly">参照属性値</param>
        public static void SetReadOnlyControls(Control parent, bool readOnly) {
            foreach (Control control in parent.Controls) {
                if (control is IModeSupport) {
                    ((IModeSupport)control).ReadOnly = readOnly;
                } else if (control.HasChildren) {
                    SetReadOnlyControls(control, readOnly);
                }
            }
        }

        /// <summary>
        /// 指定した親コントロール以下の全コントロールから必須属性(IModeSupport)で未入力のコントロールをタブ順に検索する
        /// </summary>
        /// <param name="parent">指定した親コントロール</param>
        /// <returns>未入力の必須コントロール</returns>
        public static IList<Control> FindRequiredErrorControls(Control parent) {
            List<Control> controls = new List<Control>();
            // The helper appends into this single list at every recursion level, so the result is
            // one flat list in visit order, and it is empty when nothing is required-but-empty.
            getRequiredErrorControls(parent, controls);
            return controls;
        }
        private static void getRequiredErrorControls(Control parent, IList<Control> controls) {
            // Each level's children are sorted by TabIndex before visiting. For siblings with
            // TabIndex 2 and 0, the TabIndex 0 control and all its descendants are added first.
            // OrderBy is stable, so equal TabIndex values keep their Controls order.
            foreach (Control control in parent.Controls.Cast<Control>().OrderBy(control => control.TabIndex)) {
                if (control is IModeSupport) {
                    // Only IModeSupport controls are asked whether they are empty; other leaf
                    // controls are never added.
                    if (((IModeSupport)control).IsRequiredEmpty()) {
                        controls.Add(control);
                    }
                } else if (control.HasChildren) {
                    getRequiredErrorControls(control, controls);
                }
            }
}
        /// <summary>
        /// Returns null when the form's tab order has no further control in the requested
        /// direction.
        /// </summary>
        public static Control GetNextSelectControl(Form frm, Control ctrl, bool forward) {
            Control nextControl = frm.GetNextControl(ctrl, forward);
            if (nextControl != null) {
                if (nextControl.CanSelect) {
                    return nextControl;
                } else {
                    // Steps one control at a time from the unselectable one, so recursion depth
                    // equals the number of consecutive unselectable controls skipped.
                    return GetNextSelectControl(frm, nextControl, forward);
                }
            } else {
                return null;
            }
        }
    }
}
