using System.IO;
using System.Text;
using System.Xml;

namespace Fendezo.Klevas.Core.Utilities
{
    public static class XmlUtilities
    {
        /// <summary>
        /// The XML indented, one element a line; text that is not XML comes back as it was.
        /// </summary>
        public static string BeutifyXML(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml)) return xml;

            var document = new XmlDocument();
            try
            {
                document.LoadXml(xml);
            }
            catch (XmlException)
            {
                return xml;
            }

            var builder = new StringBuilder();
            var settings = new XmlWriterSettings { Indent = true, IndentChars = "  ", OmitXmlDeclaration = document.FirstChild?.NodeType != XmlNodeType.XmlDeclaration };
            using (var writer = XmlWriter.Create(new StringWriter(builder), settings))
            {
                document.Save(writer);
            }
            return builder.ToString();
        }
    }
}
