/*
 * Keeps the connector's profiles in a Profiles dictionary and converts it to and from XML with an
 * XmlSerializer built for the current profile type. SetProfileType rebuilds that serializer so
 * that profile elements map to the chosen class, so it has to run before ProfilesXml or
 * DeviceProfileXml is used with a derived profile type. Setting XML replaces the whole dictionary.
 * Active and device profiles are looked up by name in whatever dictionary is current at that
 * moment, and null is returned when the name is absent.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace obleVex
{
	[ComVisible(false)]
	public class ProfilesManager
	{
		private XmlSerializer _profilesSerializer;
		private static readonly System.Collections.Generic.Dictionary<Type, XmlSerializer> _serializers = new System.Collections.Generic.Dictionary<Type, XmlSerializer>();
		private XmlSerializerNamespaces _serializerNamespace;
		private Type _profileType = null;
		public ProfilesManager()
		{
			ProfilesDictionary = new Profiles();
			_serializerNamespace = new XmlSerializerNamespaces();
			// Mapping an empty prefix to an empty namespace stops the serializer from writing the
			// default xsi and xsd declarations on the root element.
			_serializerNamespace.Add("", "");
			SetProfileType(typeof(ProfileBase));
		}

		/// <summary>
		/// Overrides the "profile" member of Profiles so that each profile element is read and
		/// written as profileType. Without this, fields declared only on a derived profile class
		/// would be dropped. The type is also kept for ProfilesXmlFilePath, which uses it to find
		/// the connector ID and data folder.
		/// </summary>
		public virtual void SetProfileType(Type profileType)
		{
			//No need for profile node. Instead element name will be profile.
			XmlElementAttribute xmlArrayAttribute = new XmlElementAttribute("profile", profileType);
			XmlAttributes attributes = new XmlAttributes();
			attributes.XmlElements.Add(xmlArrayAttribute);
			XmlAttributeOverrides attributeOverrides = new XmlAttributeOverrides();
			attributeOverrides.Add(typeof(Profiles), "profile", attributes);
			// A serializer built with overrides generates a new assembly each time, so one is
			// kept per profile type.
			lock (_serializers)
				if (!_serializers.TryGetValue(profileType, out _profilesSerializer))
					_serializers[profileType] = _profilesSerializer = new XmlSerializer(typeof(Profiles), attributeOverrides);
			_profileType = profileType;

		}

		/// <summary>
		/// Returns true even when profiletoDelete is not in the dictionary. A null or empty
		/// replacement makes "default" the active name, whether or not a profile with that key
		/// exists.
		/// </summary>
		public virtual bool DeleteProfile(string profiletoDelete, string newSelectedProfile)
		{
			//Remove profile
			ProfilesDictionary.Remove(profiletoDelete);
			//Select new profile
			if (!string.IsNullOrEmpty(newSelectedProfile))
				ProfilesDictionary.ActiveProfileName = newSelectedProfile;
			else
				ProfilesDictionary.ActiveProfileName = "default";
			return true;
		}

		public virtual object[] ProfileNames
		{
			get
			{
				return ProfilesDictionary.KeysToArray();
			}
		}

		public virtual string ActiveProfileName
		{
			get
			{
				return ProfilesDictionary.ActiveProfileName;
			}
		}

		public virtual ProfileBase ActiveProfile
		{
			get
			{
				if (ProfilesDictionary.ContainsKey(ActiveProfileName))
					return (ProfileBase)ProfilesDictionary[ActiveProfileName];
				return null;
			}
		}

		public virtual string DeviceProfileName { get; set; }

		public virtual ProfileBase DeviceProfile
		{
			get
			{
				if (ProfilesDictionary.ContainsKey(DeviceProfileName))
					return (ProfileBase)ProfilesDictionary[DeviceProfileName];
				return null;
			}
		}

		public virtual string DeviceProfileXml
		{
			set
			{
				// The dictionary is replaced before the count check, so when the exception below
				// is thrown the manager already holds the empty profiles that were read. Only the
				// first profile element becomes the device profile; the others are kept but not
				// selected.
				ProfilesXml = value;
				if (ProfilesDictionary.Count < 1)
				{	
					DeviceProfileName = string.Empty;
					throw new ApplicationException("No Device Profile passed from ShareScan Manager.");
				}
				DeviceProfileName = ProfilesDictionary.profile[0].Id;
			}
		}


		public virtual ProfileBase this[string profileName]
		{
			get
			{
				if (ProfilesDictionary.ContainsKey(profileName))
					return (ProfileBase)ProfilesDictionary[profileName];
				return null;
			}
			set
			{
				// Only null is rejected, so an empty string is accepted as a key. Assigning a
				// profile also makes it the active profile.
				if (profileName == null)
					throw new ApplicationException("Empty Profile name");
				ProfilesDictionary.ActiveProfileName = profileName;
				ProfilesDictionary[profileName] = value;
			}

		}

		public virtual string ProfilesXmlFilePath
		{
			get
			{
				// For example, an ID of "Abc" gives the file name "AbcProfiles.xml" inside the
				// connector's data folder.
				string profileFileName = string.Format("{0}{1}", ConnectorInfo.GetID(_profileType), "Profiles.xml");
				return System.IO.Path.Combine(ConnectorInfo.GetDataPath(_profileType), profileFileName);
			}
		}
		
		public virtual string ProfilesXml
		{
			get
			{
				try
				{
					StringWriter swProfilesXml = new StringWriter();
					_profilesSerializer.Serialize(swProfilesXml, ProfilesDictionary, _serializerNamespace);
					string strDeviceProfile = swProfilesXml.ToString();
					swProfilesXml.Close();
					return strDeviceProfile;
				}
				catch (Exception e)
				{
					// Only the inner message is carried into the new exception, so the original
					// exception object and its stack trace are not kept.
					throw new Exception(string.Format("Error while writing profiles xml: {0}", e.Message));
				}
			}
			set
			{
				try
				{
					StringReader swProfilesXml = new StringReader(value);
					ProfilesDictionary = (Profiles)_profilesSerializer.Deserialize(swProfilesXml);
					swProfilesXml.Close();
				}
				catch (Exception e)
				{
					throw new Exception(string.Format("Error while reading profiles xml: {0}", e.Message));
				}
			}
		}
		public Profiles ProfilesDictionary { get; protected set;}

	}
}
