/*
 * Tests COM registration of the connector, the admin page's profile output and the profiles
 * manager, and the encryption convertor when the 4.x convertor is not there.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using HostExample;
using Microsoft.Win32;
using obleVex;
using WelsaRix;
using Xunit;

namespace Tests
{
    /// <summary>Registration, the admin page and the profiles.</summary>
    public class HostTests
    {
        const string ConnectorKey = @"aldeNexShareScan\Connectors\WelsaRix.MainControl";

        [Fact]
        public void Register_writes_and_unregister_removes_the_connector_key()
        {
            // The class's CLSID key is created first so RegisterClass has a key to work on; the
            // test writes to HKEY_CLASSES_ROOT.
            Registry.ClassesRoot.CreateSubKey(@"CLSID\{" + typeof(MainControl).GUID + "}");
            MainControl.RegisterClass(typeof(MainControl));
            Assert.Equal("WelsaRix Fax Connector", Registry.ClassesRoot.OpenSubKey(ConnectorKey).GetValue("FullName"));
            MainControl.UnregisterClass(typeof(MainControl));
            Assert.Null(Registry.ClassesRoot.OpenSubKey(ConnectorKey));
        }

        [Fact]
        public void Admin_saves_the_password_encrypted_and_reopens_it()
        {
            XElement tab = XElement.Parse(Program.Admin(DeviceTests.Profiles)).Descendants("configuretab").Single();
            // The admin page shows the password encrypted, and decrypting it with the MEDIUM type
            // gives the plain value back.
            Assert.NotEqual("secret", (string)tab.Attribute("txtUPassword"));
            Assert.Equal("secret", aldeNexEncryption.Encryption.GetInstance().DecryptString((string)tab.Attribute("txtUPassword"), aldeNexEncryption.Encryption.EncType.MEDIUM));
            Assert.Equal("http://127.0.0.1:8089/webservices/wfapi.asmx", (string)tab.Attribute("APIUrl"));
            Assert.Equal("true", (string)tab.Attribute("cbNoLogin"));
        }

        [Fact]
        public void Profiles_load_save_as_new_name_delete_and_select()
        {
            ProfilesManager manager = new ProfilesManager();
            manager.SetProfileType(typeof(Profile));
            manager.ProfilesXml = DeviceTests.Profiles;
            // The clone gets a new id before it is stored, so it is added as a second profile and
            // Office stays unchanged.
            Profile copy = (Profile)manager["Office"].Clone();
            copy.Id = "Branch";
            manager["Branch"] = copy;
            Assert.Equal(new object[] { "Office", "Branch" }, manager.ProfileNames);
            // Deleting Office and naming Branch as the new active profile.
            Assert.True(manager.DeleteProfile("Office", "Branch"));
            Assert.Equal("Branch", manager.ActiveProfileName);
            ConfigureTab tab = (ConfigureTab)((Profile)manager["Branch"]).Tab["configure"];
            // The clone keeps the configure tab's settings, such as the server address.
            Assert.Equal("127.0.0.1:54329", tab.ServerIp);
            Assert.Contains("<profile id=\"Branch\"", manager.ProfilesXml);
        }

        [Fact]
        public void Encryption_convertor_without_the_4x_convertor_gives_empty_values()
        {
            EncryptionConvertor convertor = new EncryptionConvertor();
            // Without the 4.x convertor, both conversions return an empty string.
            Assert.Equal(string.Empty, convertor.DecryptFrom4X("old-value"));
            Assert.Equal(string.Empty, convertor.EncryptTo5X("old-value"));
        }
    }
}
