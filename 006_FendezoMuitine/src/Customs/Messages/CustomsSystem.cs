using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Fendezo.Muitine.Customs.Messages
{
    /// <summary>
    /// What the programs share about the customs systems they talk to.
    /// </summary>
    public static class CustomsSystem
    {
        /// <summary>
        /// The customs services are reached over TLS; the protocols are set once, before the first
        /// connection is made.
        /// </summary>
        public static void ConfigureSecurityProtocols()
        {
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
        }

        /// <summary>
        /// The name a system is stored under (EXTSYST): SystemMdas is "MDAS", SystemUrm "URM",
        /// the other names as they are spelt.
        /// </summary>
        public static string SystemNameToString(CustomsSystemName systemName)
        {
            string name = systemName.ToString();
            if (name.StartsWith("System"))
                return name.Substring("System".Length).ToUpperInvariant();
            return name;
        }

        /// <summary>
        /// The message serialized as XML, indented when indent is set.
        /// </summary>
        public static string ToXmlString(object message, bool indent)
        {
            if (message == null) return null;
            var serializer = new XmlSerializer(message.GetType());
            var settings = new XmlWriterSettings { Indent = indent, Encoding = new UTF8Encoding(false) };
            using (var stream = new MemoryStream())
            {
                using (var writer = XmlWriter.Create(stream, settings))
                {
                    serializer.Serialize(writer, message);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }
}
