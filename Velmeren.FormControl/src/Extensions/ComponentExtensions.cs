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
            // Treated as design mode only when running in the default AppDomain and not a ClickOnce
            // deployment. ClickOnce is asked in a method of its own, reached only in that domain,
            // because Mono lacks it and fails to compile any method naming it.
            return
                AppDomain.CurrentDomain.FriendlyName == "DefaultDomain" &&
                !isNetworkDeployed();
        }

        private static bool isNetworkDeployed()
        {
            return ApplicationDeployment.IsNetworkDeployed;
        }
    }
}
