/*
 * Deserialization target for version.info.xml: root element VersionInfo, with each property read
 * from the child element of the same name.
 */
using System;
using System.Xml.Serialization;
namespace Fendezo.Muitine.Core.Application.Update
{
	[XmlRoot("VersionInfo")]
	public class VersionUpdateInfo
	{
		public string Version { get; set; }
		public string Type { get; set; }
		public string OldVersion { get; set; }
		public string User { get; set; }
	}
}
