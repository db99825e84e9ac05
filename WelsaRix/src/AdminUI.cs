/*
 * Provides the administrator settings panel for one connector profile: a single tab of text boxes
 * and check boxes holding a server address, an Exchange server URL, an API host, an SSL flag and
 * an optional fixed username and password. The profile framework calls PopulateUIwithProfileData
 * to copy a stored ConfigureTab into the controls, SaveProfile to build a fresh ConfigureTab from
 * them, and ResetProfile to blank the stored values and redisplay them. The password is decrypted
 * when shown and encrypted when saved, using the same level both ways. Every edit handler sets the
 * inherited Dirty flag, which load and save then clear.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

using eCopyEncryption;
using obleVex;
using log4net;
using DevComponents.DotNetBar;
using TextBox = System.Windows.Forms.TextBox;
using Label = System.Windows.Forms.Label;
using CheckBox = System.Windows.Forms.CheckBox;



namespace WelsaRix
{
    class AdminUI : AdminUIControl
    {
        private PanelEx panelEx1;
        private DevComponents.DotNetBar.TabControl tabControl2;
        private TabControlPanel configureTabCtlPnl;
        private TabItem configureTab;
        private TextBox txtServerIp;
        private Label lblServerIp;
        private GroupBox gbServerConfigure;
        private GroupBox groupBox1;
        private TextBox txtExServerURL;
        private Label lblExServerUrl;
        private Label label1;
        private TextBox txtAPIIP;
        private CheckBox cbSSL;
        private TextBox txtUPassword;
        private TextBox txtUUsername;
        private Label lblUPassword;
        private Label lblUUsername;
        private GroupBox groupBox2;
        /// <summary>
        /// Its CheckedChanged handler enables the username and password boxes only while it is
        /// checked.
        /// </summary>
        private CheckBox cbEnableNL;
        private Label lblEnableNL;

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base class disposes the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Positions, sizes and texts come from the AdminUI resource file through ApplyResources.
        /// The layout of each container is suspended until every child is added.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdminUI));
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.tabControl2 = new DevComponents.DotNetBar.TabControl();
            this.configureTabCtlPnl = new DevComponents.DotNetBar.TabControlPanel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbEnableNL = new System.Windows.Forms.CheckBox();
            this.lblEnableNL = new System.Windows.Forms.Label();
            this.txtUPassword = new System.Windows.Forms.TextBox();
            this.txtUUsername = new System.Windows.Forms.TextBox();
            this.lblUUsername = new System.Windows.Forms.Label();
            this.lblUPassword = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtExServerURL = new System.Windows.Forms.TextBox();
            this.lblExServerUrl = new System.Windows.Forms.Label();
            this.txtServerIp = new System.Windows.Forms.TextBox();
            this.gbServerConfigure = new System.Windows.Forms.GroupBox();
            this.cbSSL = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblServerIp = new System.Windows.Forms.Label();
            this.txtAPIIP = new System.Windows.Forms.TextBox();
            this.configureTab = new DevComponents.DotNetBar.TabItem(this.components);
            this.panelEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl2)).BeginInit();
            this.tabControl2.SuspendLayout();
            this.configureTabCtlPnl.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbServerConfigure.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.Controls.Add(this.tabControl2);
            resources.ApplyResources(this.panelEx1, "panelEx1");
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.Color = System.Drawing.Color.Gainsboro;
            this.panelEx1.Style.BackColor2.Color = System.Drawing.Color.Gainsboro;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            // 
            // tabControl2
            // 
            resources.ApplyResources(this.tabControl2, "tabControl2");
            this.tabControl2.BackColor = System.Drawing.Color.Transparent;
            this.tabControl2.CanReorderTabs = false;
            // 
            // 
            // 
            this.tabControl2.ColorScheme.TabBackground = System.Drawing.Color.Gainsboro;
            this.tabControl2.ColorScheme.TabBackground2 = System.Drawing.Color.Gainsboro;
            this.tabControl2.ColorScheme.TabBorder = System.Drawing.Color.Transparent;
            this.tabControl2.ColorScheme.TabItemBackground2 = System.Drawing.Color.Transparent;
            this.tabControl2.ColorScheme.TabItemBackgroundColorBlend.AddRange(new DevComponents.DotNetBar.BackgroundColorBlend[] {
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(230)))), ((int)(((byte)(249))))), 0F),
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(220)))), ((int)(((byte)(248))))), 0.45F),
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(((int)(((byte)(179)))), ((int)(((byte)(208)))), ((int)(((byte)(245))))), 0.45F),
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(229)))), ((int)(((byte)(247))))), 1F)});
            this.tabControl2.ColorScheme.TabItemBorderDark = System.Drawing.Color.Transparent;
            this.tabControl2.ColorScheme.TabItemHotBackground2 = System.Drawing.Color.Silver;
            this.tabControl2.ColorScheme.TabItemHotBackgroundColorBlend.AddRange(new DevComponents.DotNetBar.BackgroundColorBlend[] {
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(253)))), ((int)(((byte)(235))))), 0F),
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(236)))), ((int)(((byte)(168))))), 0.45F),
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(218)))), ((int)(((byte)(89))))), 0.45F),
            new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(230)))), ((int)(((byte)(141))))), 1F)});
            this.tabControl2.ColorScheme.TabItemSelectedBackground = System.Drawing.Color.Orange;
            this.tabControl2.ColorScheme.TabItemSelectedBackground2 = System.Drawing.Color.WhiteSmoke;
            this.tabControl2.ColorScheme.TabItemSelectedText = System.Drawing.Color.Black;
            this.tabControl2.ColorScheme.TabPanelBackground = System.Drawing.Color.Gainsboro;
            this.tabControl2.ColorScheme.TabPanelBackground2 = System.Drawing.Color.WhiteSmoke;
            this.tabControl2.Controls.Add(this.configureTabCtlPnl);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.tabControl2.SelectedTabIndex = 0;
            this.tabControl2.Style = DevComponents.DotNetBar.eTabStripStyle.Office2007Document;
            this.tabControl2.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            this.tabControl2.Tabs.Add(this.configureTab);
            // 
            // configureTabCtlPnl
            // 
            // 
            // 
            // 
            this.configureTabCtlPnl.Style.BackColor1.Color = System.Drawing.Color.WhiteSmoke;
            this.configureTabCtlPnl.Style.BackColor2.Color = System.Drawing.Color.WhiteSmoke;
            this.configureTabCtlPnl.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.configureTabCtlPnl.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.configureTabCtlPnl.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
                        | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.configureTabCtlPnl.Style.GradientAngle = 90;
            this.configureTabCtlPnl.CanvasColor = System.Drawing.Color.Transparent;
            this.configureTabCtlPnl.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.configureTabCtlPnl.Controls.Add(this.groupBox2);
            this.configureTabCtlPnl.Controls.Add(this.groupBox1);
            this.configureTabCtlPnl.Controls.Add(this.txtServerIp);
            this.configureTabCtlPnl.Controls.Add(this.gbServerConfigure);
            resources.ApplyResources(this.configureTabCtlPnl, "configureTabCtlPnl");
            this.configureTabCtlPnl.Name = "configureTabCtlPnl";
            this.configureTabCtlPnl.TabItem = this.configureTab;
            this.configureTabCtlPnl.UseCustomStyle = true;
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.cbEnableNL);
            this.groupBox2.Controls.Add(this.lblEnableNL);
            this.groupBox2.Controls.Add(this.txtUPassword);
            this.groupBox2.Controls.Add(this.txtUUsername);
            this.groupBox2.Controls.Add(this.lblUUsername);
            this.groupBox2.Controls.Add(this.lblUPassword);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // cbEnableNL
            // 
            resources.ApplyResources(this.cbEnableNL, "cbEnableNL");
            this.cbEnableNL.Name = "cbEnableNL";
            this.cbEnableNL.TabStop = false;
            this.cbEnableNL.UseVisualStyleBackColor = true;
            this.cbEnableNL.CheckedChanged += new System.EventHandler(this.cbEnableNL_CheckedChanged);
            // 
            // lblEnableNL
            // 
            resources.ApplyResources(this.lblEnableNL, "lblEnableNL");
            this.lblEnableNL.Name = "lblEnableNL";
            // 
            // txtUPassword
            // 
            resources.ApplyResources(this.txtUPassword, "txtUPassword");
            this.txtUPassword.Name = "txtUPassword";
            this.txtUPassword.UseSystemPasswordChar = true;
            this.txtUPassword.TextChanged += new System.EventHandler(this.UserPasswordTxtBox_TextChanged);
            // 
            // txtUUsername
            // 
            resources.ApplyResources(this.txtUUsername, "txtUUsername");
            this.txtUUsername.Name = "txtUUsername";
            this.txtUUsername.TextChanged += new System.EventHandler(this.UserUsernameTxtBox_TextChanged);
            // 
            // lblUUsername
            // 
            resources.ApplyResources(this.lblUUsername, "lblUUsername");
            this.lblUUsername.Name = "lblUUsername";
            // 
            // lblUPassword
            // 
            resources.ApplyResources(this.lblUPassword, "lblUPassword");
            this.lblUPassword.Name = "lblUPassword";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.txtExServerURL);
            this.groupBox1.Controls.Add(this.lblExServerUrl);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // txtExServerURL
            // 
            resources.ApplyResources(this.txtExServerURL, "txtExServerURL");
            this.txtExServerURL.Name = "txtExServerURL";
            this.txtExServerURL.TextChanged += new System.EventHandler(this.ExServerURLTxtBox_TextChanged);
            // 
            // lblExServerUrl
            // 
            resources.ApplyResources(this.lblExServerUrl, "lblExServerUrl");
            this.lblExServerUrl.BackColor = System.Drawing.Color.Transparent;
            this.lblExServerUrl.Name = "lblExServerUrl";
            // 
            // txtServerIp
            // 
            resources.ApplyResources(this.txtServerIp, "txtServerIp");
            this.txtServerIp.Name = "txtServerIp";
            this.txtServerIp.TextChanged += new System.EventHandler(this.ServerIpTxtBox_TextChanged);
            // 
            // gbServerConfigure
            // 
            this.gbServerConfigure.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.gbServerConfigure, "gbServerConfigure");
            this.gbServerConfigure.Controls.Add(this.cbSSL);
            this.gbServerConfigure.Controls.Add(this.label1);
            this.gbServerConfigure.Controls.Add(this.lblServerIp);
            this.gbServerConfigure.Controls.Add(this.txtAPIIP);
            this.gbServerConfigure.Name = "gbServerConfigure";
            this.gbServerConfigure.TabStop = false;
            // 
            // cbSSL
            // 
            resources.ApplyResources(this.cbSSL, "cbSSL");
            this.cbSSL.Name = "cbSSL";
            this.cbSSL.TabStop = false;
            this.cbSSL.UseVisualStyleBackColor = true;
            this.cbSSL.CheckedChanged += new System.EventHandler(this.cbSSL_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // lblServerIp
            // 
            resources.ApplyResources(this.lblServerIp, "lblServerIp");
            this.lblServerIp.BackColor = System.Drawing.Color.Transparent;
            this.lblServerIp.Name = "lblServerIp";
            // 
            // txtAPIIP
            // 
            resources.ApplyResources(this.txtAPIIP, "txtAPIIP");
            this.txtAPIIP.Name = "txtAPIIP";
            this.txtAPIIP.TextChanged += new System.EventHandler(this.APIIPTxtBox_TextChanged);
            // 
            // configureTab
            // 
            this.configureTab.AttachedControl = this.configureTabCtlPnl;
            this.configureTab.Name = "configureTab";
            resources.ApplyResources(this.configureTab, "configureTab");
            // 
            // AdminUI
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panelEx1);
            this.Name = "AdminUI";
            this.panelEx1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl2)).EndInit();
            this.tabControl2.ResumeLayout(false);
            this.configureTabCtlPnl.ResumeLayout(false);
            this.configureTabCtlPnl.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbServerConfigure.ResumeLayout(false);
            this.gbServerConfigure.PerformLayout();
            this.ResumeLayout(false);

        }

        #region Internal Methods

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Any failure in building the controls or setting the profile type is written to Trace and
        /// swallowed, so the control may still be created half built.
        /// </summary>
        public AdminUI()
        {
            try
            {
                this.InitializeComponent();
                ProfilesManager.SetProfileType(typeof(Profile));
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Gets called when the selected index changes in the profiles
        /// combo box.
        /// </summary>
        protected override bool PopulateUIwithProfileData(string profileName)
        {
            // Stays false only for a null name; every other failure is logged and rethrown.
            bool rtnVal = false;

            if (profileName == null) return rtnVal;

            try
            {
                // get profile object that corresponds to the selected profile
                Profile profile = (Profile)ProfilesManager[profileName];

                // get Configure Tab object
                ConfigureTab confTab = (ConfigureTab)profile.Tab[ProfileConstants.ConfigureIdVal];

                // Decrypt password string
                string tmpPass = confTab.UserPassword;
                // Reverses the MEDIUM encryption that SaveProfile applies, so both levels must
                // match.
                string decPass = Encryption.GetInstance().DecryptString(tmpPass, Encryption.EncType.MEDIUM);
                
                // Setting Text and Checked raises the change handlers, which set Dirty to true;
                // Dirty is cleared only after all the fields are filled.
                txtUPassword.Text = decPass;
                txtUUsername.Text = confTab.UserUsername;
                txtServerIp.Text = confTab.ServerIp;
                txtExServerURL.Text = confTab.ExchangeServerUrl;
                txtAPIIP.Text = confTab.APIIP;
                cbSSL.Checked = confTab.SSLCheckBox;
                cbEnableNL.Checked = confTab.cbNoLogin;

                //user defined password and username textbox will only be enable if cbNoLogin is checked
                if (cbEnableNL.Checked)
                {
                    txtUPassword.Enabled = true;
                    txtUUsername.Enabled = true;
                }
                else
                {
                    txtUPassword.Enabled = false;
                    txtUUsername.Enabled = false;
                }

                Dirty = false;
                rtnVal = true;
            }
            catch (System.Exception ex)
            {
                LogException(ex);
                throw;
            }
            return rtnVal;
        }

        /// <summary>
        /// Gets called when the data changes and we need to save the profile.
        /// </summary>
        public override bool SaveProfile(string newProfileName, string oldProfileName)
        {
            bool rtnVal = false;
            string baseUrl = "<HTTP>://<SERVER_IP>/webservices/wfapi.asmx";

            if (newProfileName == null) return rtnVal;

            try
            {
                // get profile object that corresponds to the selected profile
                Profile kProfile = (Profile)ProfilesManager[newProfileName];

                // Create a new profile if not found
                if (kProfile == null)
                    kProfile = new Profile();

                kProfile.Id = newProfileName;

                // Configured or not Configured.
                kProfile.Configured = BoolOptions.True;

                // Create a new configuryre tab. We always overwrite the tab. We don't add to it.
                ConfigureTab confTab = new ConfigureTab();

                confTab.Id = ProfileConstants.ConfigureIdVal;

                // Encrypt password string
                string tmpPass = txtUPassword.Text;
                // The password is stored only in encrypted form; the other text fields are stored
                // trimmed and the password is not.
                string encPass = Encryption.GetInstance().EncryptString(tmpPass, Encryption.EncType.MEDIUM);

                confTab.UserPassword = encPass;
                confTab.UserUsername = txtUUsername.Text.Trim();
                confTab.ServerIp = txtServerIp.Text.Trim();
                confTab.ExchangeServerUrl = txtExServerURL.Text.Trim();
                confTab.SSLCheckBox = cbSSL.Checked;
                confTab.cbNoLogin = cbEnableNL.Checked;
                confTab.APIIP = txtAPIIP.Text.Trim();

                if (confTab.SSLCheckBox == true)
                {
                    baseUrl = baseUrl.Replace("<HTTP>", "https");
                }
                else
                {
                    baseUrl = baseUrl.Replace("<HTTP>", "http");
                }

                // The host text is inserted as typed, so an empty API host gives a URL with an
                // empty host part.
                baseUrl = baseUrl.Replace("<SERVER_IP>", confTab.APIIP);

                confTab.APIUrl = baseUrl;

                // Set the in the profile
                kProfile.Tab[confTab.Id] = confTab;

                // Storing the profile back under the new name makes the change visible to the
                // profile manager.
                ProfilesManager[newProfileName] = kProfile;

                Dirty = false;
                rtnVal = true;
            }
            catch (System.Exception ex)
            {
                LogException(ex);
                throw;
            }
            return rtnVal;
        }

        /// <summary>
        /// Gets called when the reset button is hit or when the profile is new.
        /// </summary>
        public override bool ResetProfile(string profileName)
        {
            // get Profile that corresponds to the selected profile
            if (string.IsNullOrEmpty(profileName)) return false;

            // The profile must already exist and hold a configure tab; an empty name returns false
            // with nothing changed.
            Profile profile = (Profile)ProfilesManager[profileName];

            // Get Configure Tab 
            ConfigureTab confTab = (ConfigureTab)profile.Tab[ProfileConstants.ConfigureIdVal];

            // Clear items
            confTab.ServerIp = string.Empty;
            confTab.UserUsername = string.Empty;
            confTab.UserPassword = string.Empty;
            confTab.ExchangeServerUrl = string.Empty;
            // APIIP is not among the cleared values, so the API host box keeps its stored text.
            confTab.APIUrl = string.Empty;

            confTab.cbNoLogin = false;
            confTab.SSLCheckBox = false;

            // Populate the UI and return
            PopulateUIwithProfileData(profileName);

            // Set after the reload, because PopulateUIwithProfileData clears Dirty; this leaves
            // the blanked values marked as unsaved.
            Dirty = true;

            return true;
        }

        private void ServerIpTxtBox_TextChanged(object sender, EventArgs e)
        {
            Dirty = true;
        }
        private void UserUsernameTxtBox_TextChanged(object sender, EventArgs e)
        {
            Dirty = true;
        }
        private void UserPasswordTxtBox_TextChanged(object sender, EventArgs e)
        {
            Dirty = true;
        }
        private void ExServerURLTxtBox_TextChanged(object sender, EventArgs e)
        {
            Dirty = true;
        }
        private void APIIPTxtBox_TextChanged(object sender, EventArgs e)
        {
            Dirty = true;
        }
        private void cbSSL_CheckedChanged(object sender, EventArgs e)
        {
            Dirty = true;
        }
        private void cbEnableNL_CheckedChanged(object sender, EventArgs e)
        {
            // Changing the check while editing enables or disables the two user boxes at once and
            // marks the profile changed.
            if (cbEnableNL.Checked) {
                txtUPassword.Enabled = true;
                txtUUsername.Enabled = true;
            }
            else {
                txtUPassword.Enabled = false;
                txtUUsername.Enabled = false;
            }
            Dirty = true;
        }
        #endregion
    }
}
