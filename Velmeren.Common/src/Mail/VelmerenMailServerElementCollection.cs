/*
 * Collects mail server configuration elements, creating each as a VelmerenMailServerElement keyed
 * by its Id.
 */
using System.Configuration;
using System.Linq;

namespace Velmeren.Common.Mail
{
    public class VelmerenMailServerElementCollection : ConfigurationElementCollection
    {
        public string[] AllKeys => BaseGetAllKeys().Select(o => o.ToString()).ToArray();

        /// <summary>
        /// The name argument is matched against the Id key that GetElementKey assigns to each
        /// element.
        /// </summary>
        public VelmerenMailServerElement this[string name] => (VelmerenMailServerElement)BaseGet(name);

        protected override ConfigurationElement CreateNewElement() => new VelmerenMailServerElement();

        protected override object GetElementKey(ConfigurationElement element) => (element as VelmerenMailServerElement).Id;
    }
}
