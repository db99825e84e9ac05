using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using obleVex;

namespace WelsaRix
{
    /// <summary>
    /// The plug-in's profile: the base profile values plus its tabs, kept by tab id.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot("profile")]
    public class Profile : ProfileBase
    {
        public Profile()
        {
            Tab = new Tabs();
        }

        [XmlElement("tabs")]
        public Tabs Tab { get; set; }
    }

    /// <summary>
    /// The tabs of a profile, keyed by tab id.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class Tabs : FmlDictionary
    {
        [XmlElement(ProfileConstants.ConfigureTabElement, typeof(ConfigureTab))]
        public FmlElementBase[] tab
        {
            get { return base.ValuesToArray<FmlElementBase>(); }
            set { base.ArrayToDictionary(value); }
        }
    }

    /// <summary>
    /// The fax server settings edited on the admin page's configure tab.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class ConfigureTab : FmlElementBase
    {
        [XmlAttribute(ProfileConstants.ServerIptbxId)]
        public string ServerIp { get; set; }

        [XmlAttribute(ProfileConstants.ExchangeServerUrltbxId)]
        public string ExchangeServerUrl { get; set; }

        [XmlAttribute("APIIP")]
        public string APIIP { get; set; }

        [XmlAttribute(ProfileConstants.APIUrltbxId)]
        public string APIUrl { get; set; }

        [XmlAttribute(ProfileConstants.SSLCheckBoxId)]
        public bool SSLCheckBox { get; set; }

        [XmlAttribute(ProfileConstants.cbNoLogin)]
        public bool cbNoLogin { get; set; }

        [XmlAttribute(ProfileConstants.UserUsernametbxId)]
        public string UserUsername { get; set; }

        [XmlAttribute(ProfileConstants.UserPasswordtbxId)]
        public string UserPassword { get; set; }
    }
}
