/*
 * Builds the supported-extension map from an XML resource embedded in the assembly. Every
 * FileExtension element, at any depth, becomes one entry filed under the content type named by its
 * parent element. Attributes that are absent become empty strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using ZALNETRO.DiskScanLib.Extensions;
using ZALNETRO.Enums;

namespace ZALNETRO.DiskScanLib.Extensions
{
	public static class FileExtensionParser
	{
		public static IDictionary<ContentType, IList<FileExtension>> GetExtensionItemsFromXML()
		{
			var extensions = new Dictionary<ContentType, IList<FileExtension>>();
			
			XDocument doc;
			using (
				Stream containerStream = Assembly.GetExecutingAssembly()
					.GetManifestResourceStream("ZALNETRO.DiskScanLib.Extensions.PhotorecFileExtensions.xml"))
			{
				doc = XDocument.Load(XmlReader.Create(containerStream));
			}

			foreach (var extNode in doc.Descendants().Where(d => d.Name == "FileExtension"))
			{
				var name = string.Empty;
				var photorecArg = string.Empty;

				var description = string.Empty;
				// The parent element's name must match a ContentType member exactly, because
				// Enum.Parse without ignoreCase is case-sensitive; otherwise it throws and the
				// whole load fails.
				var type = (ContentType)Enum.Parse(typeof (ContentType), extNode.Parent.Name.LocalName);

				var nameAttribute = extNode.Attribute("name");
				if (nameAttribute != null)
					name = nameAttribute.Value;

				var photorecArgAttribute = extNode.Attribute("photorecArg");
				if (photorecArgAttribute != null)
					photorecArg = photorecArgAttribute.Value;

				var descriptionAttribute = extNode.Attribute("description");
				if (descriptionAttribute != null)
					description = descriptionAttribute.Value;

				var fileExtension = new FileExtension
				{
					Name = name,
					PhotoRecArg = photorecArg,
					Description = description
				};

				// Entries keep document order within each type, and duplicates are kept.
				if (extensions.ContainsKey(type))
				{
					extensions[type].Add(fileExtension);
				}
				else
				{
					extensions.Add(type, new List<FileExtension> { fileExtension });
				}
			}

			return extensions;
		}
	}	
}
