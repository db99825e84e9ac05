/*
 * The host's part, and no more: registers the plug-in, opens its admin page, then runs a device
 * session that posts the FML requests in requests/ one after another and prints each response.
 * Start the fax server stand-in first (stubs/start-faxserver.sh).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using calvaRex;
using obleVex;
using WelsaRix;
using Control = System.Windows.Forms.Control;
using Form = System.Windows.Forms.Form;
using License = obleVex.License;

namespace HostExample
{
    public static class Program
    {
        /// <summary>
        /// The data, Data and requests folders are resolved from the executable's folder, so they
        /// must sit beside the build output.
        /// </summary>
        static readonly string Here = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// A single-threaded apartment is needed because the admin page is hosted in a Windows
        /// Forms window.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            Register();
            // The XML saved by Admin is what the device session starts from, so the edits made
            // there reach the device.
            string profiles = Admin(File.ReadAllText(Path.Combine(Here, "data", "profiles.xml")));
            Device(profiles);
            return 0;
        }

        /// <summary>
        /// This is the HKEY_CLASSES_ROOT key that Register prints after registering and checks for
        /// after unregistering.
        /// </summary>
        const string ConnectorKey = @"aldeNexShareScan\Connectors\WelsaRix.MainControl";

        /// <summary>What regasm does: writes the class key, then calls the plug-in's registration functions.</summary>
        public static void Register()
        {
            // The class key is created first because regasm has written it by the time it calls
            // the registration function. Writing to HKEY_CLASSES_ROOT needs rights to change that
            // hive.
            Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(@"CLSID\{" + typeof(MainControl).GUID + "}");
            MainControl.RegisterClass(typeof(MainControl));
            Show("Registered", Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(ConnectorKey));
            // The plug-in is unregistered and registered again to show the key going away and
            // coming back, so it stays registered when the run ends.
            MainControl.UnregisterClass(typeof(MainControl));
            Console.WriteLine("Unregistered: " + (Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(ConnectorKey) == null));
            MainControl.RegisterClass(typeof(MainControl));
        }

        static void Show(string title, Microsoft.Win32.RegistryKey key)
        {
            Console.WriteLine(title + ": " + (key == null ? "nothing" : key.Name));
            // Each value of the key is printed on its own line.
            if (key != null)
                foreach (string name in key.GetValueNames())
                    Console.WriteLine("  " + name + " = " + key.GetValue(name));
        }

        /// <summary>The admin console: shows AdminUI, opens the profile, edits, saves and reopens it.</summary>
        public static string Admin(string profilesXml)
        {
            MainControl control = new MainControl();
            control.SetInitMode((int)InitMode.AdminConsole);
            control.ProfilesXml = profilesXml;
            // The window takes the control's own size before docking, so the admin page shows at
            // the size it was laid out for.
            Form window = new Form { Text = "WelsaRix admin", ClientSize = control.Size };
            control.Dock = DockStyle.Fill;
            window.Controls.Add(control);
            window.Show();
            // No message loop runs here, so DoEvents lets the window and its controls be created
            // and laid out before code drives them.
            Application.DoEvents();

            // Selecting the profile loads its values into the admin controls, which Set then
            // changes by control name.
            control.ProfileSelectionChanged("Office");
            Set(control, "cbEnableNL", true);
            Set(control, "txtUUsername", "alice");
            Set(control, "txtUPassword", "secret");
            // The edits are saved under the same name, and ProfilesXml then returns the updated
            // XML.
            control.SaveProfile("Office", "Office");
            string saved = control.ProfilesXml;
            Console.WriteLine("Saved profiles:\n" + saved);

            // Selecting the profile again reloads it from the saved XML. The next line prints what
            // the admin page puts back into the password box.
            control.ProfileSelectionChanged("Office");
            Console.WriteLine("Reopened password box: " + Find(control, "txtUPassword").Text);
            window.Close();
            return saved;
        }

        static Control Find(Control parent, string name)
        {
            // The search covers all nested controls. First throws InvalidOperationException when
            // no control has that name, so a renamed control stops the run.
            return parent.Controls.Find(name, true).First();
        }

        static void Set(Control parent, string name, object value)
        {
            Control found = Find(parent, name);
            // A CheckBox takes a bool and any other control takes a string as its Text; any other
            // pairing makes the cast throw.
            if (found is System.Windows.Forms.CheckBox box) box.Checked = (bool)value;
            else found.Text = (string)value;
        }

        /// <summary>A device session: publishing data, licence, profile, then the posted requests.</summary>
        public static MainControl CreateDevice(string profilesXml)
        {
            // Forms are read from the plug-in's data folder, where an installer puts them.
            string dataPath = ConnectorInfo.GetDataPath(typeof(MainControl));
            // Existing copies are overwritten, so every run uses the .fml files shipped with the
            // example.
            Directory.CreateDirectory(dataPath);
            foreach (string fml in Directory.GetFiles(Path.Combine(Here, "Data"), "*.fml"))
                File.Copy(fml, Path.Combine(dataPath, Path.GetFileName(fml)), true);

            // This folder replaces {SCANS} in the publishing data below, so the session finds the
            // copied scan image there.
            string scans = Path.Combine(Path.GetTempPath(), "welsarix-scans");
            Directory.CreateDirectory(scans);
            File.Copy(Path.Combine(Here, "data", "scan.tif"), Path.Combine(scans, "norviNexScannedImage_1.tif"), true);

            MainControl control = new MainControl();
            control.SetInitMode((int)InitMode.ShareScanManager);
            control.License = new License(LicenseType.Permanent, DateTime.Now.AddDays(30), new List<ShareScanLicenseFeature>(), "Example Vendor");
            // Printing DaysLeft and IsExpired shows how the control reports the licence it was
            // just given.
            Console.WriteLine("Licence days left: " + control.License.DaysLeft + ", expired: " + control.License.IsExpired());
            control.ConnectorServicesXml = File.ReadAllText(Path.Combine(Here, "data", "services.xml"));
            DataPublishing publishing = new DataPublishing();
            publishing.Initialize(File.ReadAllText(Path.Combine(Here, "data", "datapublishing.xml")).Replace("{SCANS}", scans));
            control.DataPublishing = publishing;
            // Both host callbacks return 0 and leave message unchanged, so the session runs
            // without a real scan job or document builder.
            control.GetScanJobInfo += (ref string message) => 0;
            control.CreateFinalDocument += (ref string message) => 0;
            // Initialize comes last, once the licence, services, publishing data and handlers are
            // all in place.
            control.Initialize(profilesXml);
            return control;
        }

        /// <summary>Posts one FML request; the response, or the error text when it fails.</summary>
        public static string Post(MainControl control, string request, out bool ok)
        {
            object response = null;
            // An exception from Post is caught. Its message becomes the response and ok is false.
            try { ok = control.Post(request, ref response); }
            catch (Exception ex) { ok = false; return ex.Message; }
            // On a false result LastError is shown in place of the response. On success the
            // response is cast to string, so Post must return text.
            return ok ? (string)response : control.LastError;
        }

        public static void Device(string profilesXml)
        {
            MainControl control = CreateDevice(profilesXml);

            // The files are sorted by path, so requests run in name order and 01-x.xml goes before
            // 02-y.xml.
            foreach (string file in Directory.GetFiles(Path.Combine(Here, "requests"), "*.xml").OrderBy(f => f))
            {
                bool ok;
                // A failing request is printed like any other and the loop goes on to the next
                // file.
                string response = Post(control, File.ReadAllText(file), out ok);
                Console.WriteLine("== " + Path.GetFileName(file) + " -> " + ok);
                Console.WriteLine(response);
            }
        }
    }
}
