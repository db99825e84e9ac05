/*
 * Exposes the connector as a COM class under a fixed ProgId and Guid, and chooses what to build
 * for each run mode. Agent mode builds nothing, manager mode creates an SSManagerComm bound to
 * this control, and admin mode lays out the control and creates the AdminUI. The COM register and
 * unregister hooks pass the type to the registry helper. Dispose first deletes the cached inbox
 * images in the images folder, then disposes the container.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using obleVex;
using log4net;


namespace WelsaRix
{
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId(MainControl.ProgId)]
    [Guid("ed2f28d8-9bf3-4dad-8dc2-a96a28281e60")]
    [ComVisible(true)]
    public class MainControl : MainUserControl
    {
        public const string ProgId = "WelsaRix.MainControl";

        private System.ComponentModel.IContainer components = null;

        public MainControl()
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Runs on every Dispose call, whether disposing is true or false.
            clearInboxImage();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MainControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Name = "MainControl";
            this.Size = new System.Drawing.Size(627, 503);
            this.ResumeLayout(false);
        }

        public override bool InitAgentMode()
        {
            return true;
        }

        public override bool InitShareScanManagerMode()
        {
            ShareScanManagerComm = new SSManagerComm(this);
            return true;
        }

        /// <summary>
        /// Only this mode applies the local layout; the other modes never call InitializeComponent.
        /// </summary>
        public override bool InitAdminUIMode()
        {
            InitializeComponent();
            AdminUIControl = new AdminUI();
            return true;
        }

        /// <summary>
        /// Called by COM registration with the type being registered.
        /// </summary>
        [ComRegisterFunction]
        public static void RegisterClass(Type classtoRegisterType)
        {
            AldenexRegistry.RegisterClass(classtoRegisterType, ConnectorInfo.GetAssemblyType(classtoRegisterType));
        }

        [ComUnregisterFunction]
        public static void UnregisterClass(Type classtoUnregisterType)
        {
            AldenexRegistry.UnregisterClass(classtoUnregisterType, ConnectorInfo.GetAssemblyType(classtoUnregisterType));
        }

        /// <summary>
        /// For each .tif in the images folder, deletes every file whose name contains that file's
        /// base name. For example, fax12.tif matches *fax12*, which removes fax12.tif and any other
        /// file with fax12 in its name, such as fax123.tif. The first exception ends the whole pass
        /// and only its message is logged.
        /// </summary>
        private void clearInboxImage()
        {
            ILog log = LogManager.GetLogger("WelsaRix");
            try
            {
                log.Debug("[MainControl.Designer.cs: clearInboxImage]Start");

                string directoryPath = ConnectorInfo.GetImagesPath(typeof(MainControl));
                string[] files = Directory.GetFiles(directoryPath, "*.tif");

                for (int i = 0; i < files.Length; i++)
                {
                    // Takes the name without folder and extension, e.g. C:\P\Images\fax12.tif gives fax12.
                    string shortFileName = Path.GetFileNameWithoutExtension(files[i]);


                    // This is a fresh listing, so .tif names gathered earlier may already be gone;
                    // the Exists check below skips paths that no longer exist.
                    string[] fileArray = Directory.GetFiles(directoryPath, "*" + shortFileName + "*");
                    for (int j = 0; j < fileArray.Length; j++)
                    {
                        if (File.Exists(fileArray[j]))
                        {
                            File.Delete(fileArray[j]);
                            log.DebugFormat("[MainControl.Designer.cs: clearInboxImage]File Deleted : {0}", fileArray[j]);
                        }
                    }

                }
            }
            catch (System.Exception ex)
            {
                log.ErrorFormat("[MainControl.Designer.cs: clearInboxImage]Exception: {0}", ex.Message);
            }
            finally{
                log.Debug("[MainControl.Designer.cs: clearInboxImage]End");
            }
        }
    }

}
