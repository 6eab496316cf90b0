/*
 * Describes one XML-attributed link with an identifier and an optional version that is written and
 * read as text.
 */
using System;
using System.Xml.Serialization;

namespace Fendezo.Awf.Basic
{
    public class AwfLink
    {
        [XmlAttribute]
        public string Id { get; set; }

        [XmlAttribute]
        public string Link { get; set; }

        [XmlIgnore]
        public Version Version { get; set; }

        [XmlAttribute("Version")]
        public string VersionText
        {
            get => Version?.ToString();
            set
            {
                // Text that doesn't parse, including null, leaves Version null, so the attribute
                // is then left out on write.
                Version.TryParse(value, out var version);
                Version = version;
            }
        }
    }
}
