using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Fendezo.Muitine.Updates
{
    /// <summary>
    /// Description of a program or classification update, as the update site and the Muitine
    /// server give it (XML).
    /// </summary>
    [XmlRoot("UpdateInfo")]
    public class UpdateInfo
    {
        [XmlElement("Version")]
        public string VersionText { get; set; }

        [XmlIgnore]
        public Version Version
        {
            get { return Version.TryParse(VersionText, out Version version) ? version : null; }
            set { VersionText = value?.ToString(); }
        }

        /// <summary>
        /// File name of the installer (or of the classification archive).
        /// </summary>
        public string FileName { get; set; }

        public DateTime? Date { get; set; }

        public string WhatsNew { get; set; }

        public static UpdateInfo FromXml(byte[] data)
        {
            if (data == null || data.Length == 0) return null;
            using (var stream = new MemoryStream(data))
                return (UpdateInfo)new XmlSerializer(typeof(UpdateInfo)).Deserialize(stream);
        }

        public string ToXml()
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(UpdateInfo)).Serialize(writer, this);
                return writer.ToString();
            }
        }
    }
}
