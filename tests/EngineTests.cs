/*
 * Tests the form engine's answers to requests, image encoding, loading and cleaning up publishing
 * data, key mapping, the licence holder and the trace and Ajax log files. Several tests load
 * data\datapublishing.xml, with its scan folder placeholder replaced, through the Published
 * helper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using calvaRex;
using HostExample;
using obleVex;
using WelsaRix;
using Xunit;

namespace Tests
{
    /// <summary>Form engine, data publishing, licence and tracing.</summary>
    public class EngineTests
    {
        static readonly string DataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

        [Fact]
        public void Request_for_a_form_that_is_not_loaded_fails_and_known_forms_answer_with_changes()
        {
            MainControl control = Program.CreateDevice(DeviceTests.Profiles);
            // Before PostScan_Get has loaded the forms, a request for any other form returns an
            // error message.
            Assert.Equal("Form 'Inbox' not found.", DeviceTests.Post(control, "<request id=\"Form_Load\"><form id=\"Inbox\" /></request>"));
            Assert.Contains("<response>", DeviceTests.Post(control, "<request id=\"PostScan_Get\"><form id=\"main\" /></request>"));
            // A known form with an unknown handler gives an empty response with only the XML
            // declaration. The expected line break is changed to the platform's own.
            Assert.Equal("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<response />".Replace("\r\n", Environment.NewLine),
                DeviceTests.Post(control, "<request id=\"NoSuchHandler\"><form id=\"Login\" /></request>"));
            Navigation navigation = new Navigation();
            navigation[NavButtonIds.Home] = new Navbutton("home");
            Assert.Equal("home", navigation[NavButtonIds.Home].Id);
        }

        [Fact]
        public void Image_files_are_sent_base64_and_unknown_device_formats_as_bmp()
        {
            DataPublishing data = new DataPublishing();
            string tif = Path.Combine(DataDir, "scan.tif");
            ImageFile image = ImageFile.CreateFmlNode(tif, data.Publishing);
            Assert.Equal("scan.tif", image.Id);
            // TIFF is not a format the device shows, so the image is converted to BMP first; BMP
            // data starts with the byte 'B'.
            Assert.Equal((byte)'B', Convert.FromBase64String(image.Data)[0]);
            // A file that does not exist gives no node.
            Assert.Null(ImageFile.CreateFmlNode(Path.Combine(DataDir, "missing.png"), data.Publishing));
        }

        static DataPublishing Published(string scans)
        {
            DataPublishing data = new DataPublishing();
            // The {SCANS} placeholder becomes the folder where the publishing XML points for
            // scanned files.
            data.Initialize(File.ReadAllText(Path.Combine(DataDir, "datapublishing.xml")).Replace("{SCANS}", scans));
            return data;
        }

        [Fact]
        public void Host_publishing_xml_fills_publishing_credentials_and_key_mapping()
        {
            string scans = Path.Combine(Path.GetTempPath(), "welsarix-test-scans");
            Directory.CreateDirectory(scans);
            // The file is copied under the scanned-image name the publishing data looks for, so
            // exactly one scanned document is found.
            File.Copy(Path.Combine(DataDir, "scan.tif"), Path.Combine(scans, "norviNexScannedImage_1.tif"), true);
            DataPublishing data = Published(scans);

            Assert.Equal(1, data.Publishing.ScannedDocuments.Count);
            Assert.Equal("Lobby MFP", data.Publishing.DeviceName);
            Assert.Equal("alice", data.Credentials.UserName);
            Assert.Equal("C042", data.Publishing.GetItem("ClientId"));
            // The host key ALDENEX_CLIENT_ID maps to the item ClientId, and GetXml writes the item
            // back under the host key.
            Assert.Contains("<item name=\"ALDENEX_CLIENT_ID\" value=\"C042\" />", data.Publishing.GetXml());

            List<string> destinations = data.Publishing.DestinationList;
            destinations.Add("fax");
            // The list that is read out has to be set back for the change to be kept.
            data.Publishing.DestinationList = destinations;
            Assert.Equal(new[] { "fax" }, data.Publishing.DestinationList);

            data.DocumentServicePublishing.FinalDocumentCount = 3;
            // Both publishing views share the same count, so a value set through one can be read
            // through the other.
            Assert.Equal(3, data.Publishing.FinalDocumentCount);

            data.CleanUp();
            data.CleanUpCredentials();
            // CleanUp removes the scanned documents and the mapped items; CleanUpCredentials sets
            // the user name to empty.
            Assert.Empty(data.Publishing.ScannedDocuments);
            Assert.Null(data.Publishing.GetItem("ClientId"));
            Assert.Equal(string.Empty, data.Credentials.UserName);
        }

        [Fact]
        public void Credentials_cleanup_clears_cost_recovery_and_email()
        {
            DataPublishing data = new DataPublishing();
            data.Initialize("<datapublishing><item name=\"CostRecovery\" value=\"true\" /><item name=\"EmailAddress\" value=\"a@b.c\" /></datapublishing>");
            data.CleanUpCredentials();
            Assert.False(data.Credentials.CostRecovery);
            Assert.Equal(string.Empty, data.Credentials.EmailAddress);
        }

        [Fact]
        public void Key_mapping_checks_formats_and_uses_the_hex_format_language()
        {
            DataPublishing data = Published(Path.GetTempPath());
            data.Publishing.AddItem("ALDENEX_MATTER_NUMBER", "12a");
            // A value that fails the matter number's format check is not stored.
            Assert.Null(data.Publishing.GetItem("MatterNumber"));
            data.Publishing.AddItem("ALDENEX_CLIENT_ID", new DateTime(2026, 12, 24));
            // A date is stored as text, formatted with the culture given by this LCID.
            Assert.Equal(new DateTime(2026, 12, 24).ToString(new System.Globalization.CultureInfo(0x0409)), data.Publishing.GetItem("ClientId"));
        }

        [Fact]
        public void Licence_handed_in_reports_days_left_and_expiry()
        {
            MainControl control = new MainControl();
            // The expiry date is two days in the past, so the licence is already expired.
            control.License = new License(LicenseType.Evaluation, DateTime.Now.AddDays(-2), new List<ShareScanLicenseFeature>(), "Example Vendor");
            // Setting the licence on the control also stores it in LicenseHolder.
            Assert.Same(control.License, LicenseHolder.LicenseObject);
            Assert.True(control.License.IsExpired());
            Assert.True(control.License.DaysLeft <= -1);
            Assert.Equal(LicenseType.Evaluation, control.License.LicenseType);
        }

        [Fact]
        public void Trace_and_log_files_are_written()
        {
            MainControl control = Program.CreateDevice(DeviceTests.Profiles);
            DeviceTests.Post(control, "<request id=\"PostScan_Get\"><form id=\"main\" /></request>");
            "trace line from test".WriteLine();
            Assert.Contains("trace line from test", File.ReadAllText(Path.Combine(aldeNexTracing.Trace.LogFolder, "Connector.trace.log")));
            Assert.True(AdminTrace.Init(typeof(MainControl).Assembly));
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AjaxLogs", "fxcEv5.ajax.log");
            DeviceTests.Post(control, "<request id=\"Form_Load\" target=\"Login\"><form id=\"Login\" /></request>");
            // Once AdminTrace.Init has run, later requests write this Ajax log in the AjaxLogs
            // folder.
            Assert.True(File.Exists(log));
        }
    }
}
