/*
 * Hosts a connector's own admin settings UI and wraps a ProfilesManager that holds the profile
 * XML. The admin app drives it through the public virtual methods. ProfileSelectionChanged and
 * DeleteProfile reload the UI through PopulateUIwithProfileData, which subclasses override, while
 * the other hooks return true unless overridden. Dirty reports edits to the parent
 * MainUserControl. Failures from the ProfilesManager are written to the connector log and rethrown
 * unchanged.
 */
using System;
using System.Windows.Forms;

namespace obleVex
{
    /// <summary>
    /// Transparent UI element host control for Admin Connectors.
    /// 
    /// This control lets connector admins load/save profile xml to create their own UI.
    /// It does not have any scaling/modification features unlike ProfileUserControl
    /// (which handles validation etc and has hard coded screen sizes)
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AdminUIControl : UserControl
    {

        #region Public Properties

        /// <summary>
        /// Did the admin data change?
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public virtual bool Dirty
        {
            get { return _dirty; }
            set
            {
                _dirty = value;
                // Only a change to true notifies, and only when the control is hosted. The parent
                // must be a MainUserControl, otherwise the cast throws InvalidCastException.
                // Setting false never raises anything.
                if (_dirty && Parent != null )
                {
                    ((MainUserControl)Parent).Fire_AdminUIDirty();
                }
            }
        }


        /// <summary>
        /// Admin app can get/set the configuration/Profile data here
        /// Exception with error message thrown if ProfilesManager is not initialized
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public virtual string ProfilesXml
        {
            get
            {
                try
                {
                    // Failures here include the missing-manager exception from the ProfilesManager
                    // getter, so that exception is logged before the caller sees it.
                    return ProfilesManager.ProfilesXml;
                }
                catch (Exception exp)
                {
                    LogException(exp);
                    // A bare throw rethrows the original exception with its stack trace intact.
                    throw;
                }
            }
            set
            {
                try
                {
                    ProfilesManager.ProfilesXml = value;
                }
                catch (Exception exp)
                {
                    LogException(exp);
                    throw;
                }
            }

        }

        /// <summary>
        /// ProfilesManager handles storing and retrieving profile data
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public virtual ProfilesManager ProfilesManager
        {
            get
            {
                // The constructor always assigns a manager, so this fires only if a subclass
                // assigns null through the protected setter.
                if (_profilesManager == null)
                {
                    throw new Exception("Property Not Set: ProfilesManager");
                }

                return _profilesManager;
            }
            protected set
            {
                _profilesManager = value;
            }
        }

        #endregion
        #region private members
        private bool _dirty;
        private ProfilesManager _profilesManager;

        #endregion
        public AdminUIControl()
        {
            // Subclasses can replace this default manager through the protected setter, for
            // example in their own constructor.
            ProfilesManager = new ProfilesManager();
        }

        #region Public Methods

        /// <summary>
        /// This method is called by the Admin app when
        /// the selected profile changes (the admin user
        /// has selected a different profile).
        /// At this point your control should be populated 
        /// with the selected profile data. Please note
        /// you must set the active profile by calling
        /// SetActiveProfile("profilename")
        /// </summary>
        /// <param name="profilename">Name of the new active profile</param>
        /// <returns>true, if succeeded (Admin app will reload with default settings), false, otherwise</returns>
        public virtual bool ProfileSelectionChanged(string profilename)
        {
            var ret = true;

            try
            {
                // The overridden populate step loads the named profile, and its result becomes the
                // return value.
                ret = PopulateUIwithProfileData(profilename);
                // Dirty is cleared even when populating returns false. It is not cleared when
                // populating throws, because the throw skips this line.
                Dirty = false;
            }
            catch (Exception exp)
            {
                LogException(exp);
                throw;
            }
            return ret;
        }

        /// <summary>
        /// Create A new profile by accessing the current UI 
        /// state or by using code present inside to construct
        /// a new profile
        /// </summary>
        /// <param name="newProfileName">Name the profile the user selected</param>
        /// <param name="oldProfileName">Profile to Create the new profile with</param>
        /// <returns>true, if succeeded, false otherwise</returns>
        public virtual bool SaveProfile(string newProfileName, string oldProfileName)
        {
            // The base implementation saves nothing and reports success; overrides do the actual
            // saving.
            return true;
        }

        /// <summary>
        /// Delete the current profile. This method is called
        /// by the Admin app when the user clicks on the Delete
        /// button. The current involves:
        /// Current Active profile will be deleted.
        /// One of the other profiles will become active profile
        /// and the UI is populated with its data.
        /// </summary>
        /// <param name="profilename">Profile name to be deleted</param>
        /// <param name="newSelectedProfile">New Selected Profile by Admin App</param>
        /// <returns>true, if succeeded, false otherwise</returns>
        public virtual bool DeleteProfile(string profilename, string newSelectedProfile)
        {
            var ret = true;

            try
            {
                // The || short-circuits: if the manager refuses the delete, the UI is not
                // repopulated. Otherwise the UI reloads from whatever the manager now reports as
                // active, not directly from newSelectedProfile.
                if (!ProfilesManager.DeleteProfile(profilename, newSelectedProfile) ||
                    !PopulateUIwithProfileData(ProfilesManager.ActiveProfileName))
                {
                    ret = false;
                }
            }
            catch (Exception exp)
            {
                LogException(exp);
                throw;
            }
            return ret;
        }

        /// <summary>
        /// Reset your UI controls to the value they were at when the
        /// ProfileSelectionChanged was called. Essentially restore
        /// to the saved profile data (as if user changed profiles)
        /// </summary>
        /// <param name="profileName">Profile to reset the UI with</param>
        /// <returns>true, if succeeded, false otherwise</returns>
        public virtual bool ResetProfile(string profileName)
        {
            // The base implementation leaves the UI unchanged and reports success.
            return true;
        }

        /// <summary>
        /// Validate the profile selection. This method is called on the
        /// AdminUI connector before the Admin UI calls SaveProfile. If
        /// validation fails then the save result in no save action
        /// </summary>
        /// <param name="profileName">Profile Name</param>
        /// <param name="profileContent">Profile content</param>
        /// <returns>true, if succeeded, false otherwise</returns>
        public virtual bool ValidateProfile(string profileName, string profileContent)
        {
            // The base accepts every profile, so the save always goes ahead unless a subclass
            // overrides this.
            return true;
        }

        #endregion

        /// <summary>
        /// Sub-class this and load your profile XML data into your UI.
        /// </summary>
        /// <param name="profilename">Profile name to read data from FML xml</param>
        /// <returns>true, if succeeded, false otherwise</returns>
        protected virtual bool PopulateUIwithProfileData(string profilename)
        {
            // The base loads nothing. ProfileSelectionChanged and DeleteProfile rely on the
            // override to fill the controls.
            return true;
        }

        /// <summary>
        /// Trace exceptions to the admin log
        /// </summary>
        /// <param name="exp"></param>
        public virtual void LogException(Exception exp)
        {
            if (exp != null)
            {
                // GetType() yields the runtime subclass, so the entry goes to the log of the
                // assembly that defines the concrete control, not to this base library's log.
                AdminTrace.WriteLine(exp, GetType().Assembly);
                // Also mirrored to System.Diagnostics.Trace, which still receives it when no log
                // file was initialized.
                System.Diagnostics.Trace.WriteLine(exp.ToString());
            }
        }
    }
}
