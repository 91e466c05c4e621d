/*
 * Holds MessageElement entries read from configuration, keyed by each element's Id, with lookup by
 * that key.
 */
using System.Configuration;
using System.Linq;

namespace Velmeren.Common.Message
{
    public class MessageElementCollection : ConfigurationElementCollection
    {
        public string[] AllKeys
        {
            get
            {
                // Base keys are objects, so each is turned into a string.
                return BaseGetAllKeys().Select(o => o.ToString()).ToArray();
            }
        }

        public MessageElement this[string name] => (MessageElement)BaseGet(name);

        protected override ConfigurationElement CreateNewElement()
        {
            return new MessageElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // The Id is the key that the string indexer looks up.
            return (element as MessageElement).Id;
        }
    }
}
