using System.IO;
using System.Xml;
using System.Xml.Xsl;
using Fendezo.Framework.Core.Application;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// Turns a customs message (XML) into text (HTML) with an XSLT file.
    /// </summary>
    public class MessageTranformator
    {
        private readonly XslCompiledTransform transform = new XslCompiledTransform();
        private XmlReader source;

        public MessageTranformator(ApplicationEnvironmentCore environment)
        {
            Environment = environment;
        }

        public ApplicationEnvironmentCore Environment { get; }

        /// <summary>
        /// The folder of the files the transformation refers to (pictures, styles).
        /// </summary>
        public string ResourcesDirectory { get; private set; }

        public string Result { get; private set; }

        public void SetTransform(string xsltPath, string resourcesDirectory)
        {
            ResourcesDirectory = resourcesDirectory;
            transform.Load(xsltPath, new XsltSettings(true, false), new XmlUrlResolver());
        }

        public void SetSource(XmlReader reader)
        {
            source = reader;
        }

        public void Run()
        {
            using (var writer = new StringWriter())
            {
                transform.Transform(source, null, writer);
                Result = writer.ToString();
            }
        }
    }
}
