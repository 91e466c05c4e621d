using System;
using System.ComponentModel;
using System.Deployment.Application;

namespace Velmeren.FormControl.Extensions
{
    /// <summary>
    /// Extension methods shared by the form controls.
    /// </summary>
    public static class ComponentExtensions
    {
        /// <summary>
        /// デザインモードかどうかを判定します。
        /// </summary>
        public static bool IsDesignMode(this Component target)
        {
            // Treated as design mode only when not a ClickOnce deployment and running in the
            // default AppDomain; a non-ClickOnce run in that domain also counts.
            return
                !ApplicationDeployment.IsNetworkDeployed &&
                AppDomain.CurrentDomain.FriendlyName == "DefaultDomain";
        }
    }
}
