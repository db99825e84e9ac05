/*
 * Maps the profiles root element onto a dictionary of profiles, with active-profile and version
 * attributes and a datapublishing child. The profile array is not stored itself. Reading it builds
 * an array from the dictionary values, and assigning it refills the dictionary, which is how
 * XmlSerializer loads the profile elements.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace obleVex
{
	[ComVisible(false)]
	[Serializable]
	[XmlRoot("profiles")]
	public class Profiles : FmlDictionary
	{
		public Profiles()
		{
		}

		/// <summary>
		/// Represents the profile nodes of the profiles node.
		/// </summary>
		[XmlElement(ElementName = "profile")]
		public ProfileBase[] profile
		{
			get { return base.ValuesToArray<ProfileBase>(); }
			set { base.ArrayToDictionary(value); }
		}

		/// <summary>
		/// Represents the active-profile attribute of the profiles node.
		/// </summary>
		[XmlAttribute(AttributeName = "active-profile")]
		public string ActiveProfileName { get; set; }

		/// <summary>
		/// Represents the version attribute of the profiles node.
		/// </summary>
		[XmlAttribute(AttributeName = "version")]
		public string Version { get; set; }

		/// <summary>
		/// Represents the datapublishing node of the profiles node.
		/// </summary>
		[XmlElement("datapublishing")]
		public DataPublishingKeys DpKeys { get; set; }
	}
}
