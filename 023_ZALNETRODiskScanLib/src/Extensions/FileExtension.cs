/*
 * One recoverable extension, the recovery-tool argument that enables it and a description, read
 * from XML attributes.
 */
using System.Xml.Serialization;

namespace ZALNETRO.DiskScanLib.Extensions
{
	public class FileExtension
	{
		[XmlAttribute("name")]
		public string Name { get; set; }

		[XmlAttribute("photorecArg")]
		public string PhotoRecArg { get; set; }

		[XmlAttribute("description")]
		public string Description { get; set; }
	}
}
