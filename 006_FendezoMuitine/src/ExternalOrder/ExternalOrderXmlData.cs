using System.Xml;
using System.Xml.Linq;

namespace Fendezo.Muitine.ExternalOrder
{
    /// <summary>
    /// The XML of a declaration an external order holds, with the identity it is opened by.
    /// </summary>
    public class ExternalOrderXmlData
    {
        public object Identity { get; set; }

        public XElement Content { get; set; }

        public void Serialize(XmlWriter writer)
        {
            Content?.WriteTo(writer);
        }
    }
}
