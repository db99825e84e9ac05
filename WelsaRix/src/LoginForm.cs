using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using obleVex;

namespace WelsaRix
{

    /// <summary>
    /// This class adds functionality and methods to the LoginForm
    /// form generated from DesignerUI.
    /// </summary>
    [Serializable]
    [XmlRoot("form")]
    [ComVisible(false)]
    public class LoginForm : obleVex.Form
    {
        /// <summary>
        /// This Form_Load method will be called before the UI is displayed. It allows
        /// the application to change parameters on the screen prior to it being displayed.
        /// 
        /// Since controls generated in the designer follow a consistent pattern, their control names 
        /// are known prior to being rendered. For instances, a textbox named txtName will 
        /// be accessable in code as object.ControlsNode["txtName"]. This name will allows references to 
        /// the object instance in code so that changes can be made programatically. This pattern is 
        /// followed for all of the controls on the screen. Any UI change property except for 
        /// coordinates can be changed in this code block. 
        /// 
        /// </summary>
        /// <param name="curRequest">The request that triggered the event.</param>
        /// <param name="responseForm">The form to be displayed next.</param>
        /// <param name="sendChangesOnly">Whether only the changes to the form are sent.</param>
		public bool Form_Load(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            #region --Mediator & SecureJob Initialization--
            SSManagerComm myMediator = (SSManagerComm)this.Mediator;            
            Profile jobProfile = (Profile)myMediator.DeviceProfile;
            ConfigureTab myConfigure = (ConfigureTab)jobProfile.Tab["configure"];

            Form formMain = myMediator.FormsManager["main", true];
            Form formLogin = myMediator.FormsManager["Login", true];
            TextBox txtUsername = (TextBox)ControlsNode["txtUsername"];
            TextBox txtPassword = (TextBox)ControlsNode["txtPassword"];
            #endregion

            #region --Local Variable Initialization--
            bool blLocal = false;
            bool blResult = true;
            #endregion

            responseForm = null;

            try
            {
            	// Automatic login runs only when the option is on and both boxes are empty. The &
            	// operator evaluates every operand, so the textboxes are read even when the option
            	// is off.
            	if (myConfigure.cbNoLogin & txtUsername.Text.Trim() == string.Empty & txtPassword.Text.Trim() == string.Empty)
                {
                    myMediator.Session.IsNoLogin = true;

                    myMediator.log.Debug("[LoginForm.cs: NL]Begin");
            		myMediator.log.DebugFormat("[LoginForm.cs: NL]Username: {0}", myConfigure.UserUsername);
                    myMediator.log.DebugFormat("[LoginForm.cs: NL]Password: {0}", "********");

                    //set value
            		txtUsername.Text = myConfigure.UserUsername;
            		// The configured password, stored encrypted, goes decrypted only into the session. next_Click falls back to
            		// it when the password box is empty.
            		myMediator.Session.Password = myConfigure.UserPassword.Decrypt(aldeNexEncryption.Encryption.EncType.MEDIUM);

            		// next_Click may set responseForm, but it is replaced below in either case.
            		blLocal =  this.next_Click(curRequest, out responseForm, ref sendChangesOnly);
            		
            		if (blLocal == true)
            		{
            			responseForm = formMain;
            		}
                    else
                    {
                        // A failed automatic login clears the flag and keeps the login form shown,
                        // so the user can log in by hand.
                        myMediator.Session.IsNoLogin = false;
                        blResult = false;
                        responseForm = this;
                    }

                    myMediator.log.Debug("[LoginForm.cs: NL]End");
            	}
                else
                {
                    // A manual login leaves responseForm null.
                    myMediator.Session.IsNoLogin = false;
                }

                sendChangesOnly = false;
            }
            catch (Exception ex)
            {
                myMediator.log.ErrorFormat("[LoginForm.cs: Form_Load]Exception: {0}", ex.Message);
            }

            return blResult;
        }


        public bool next_Click(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            #region --Mediator & SecureJob Initialization--
            SSManagerComm myMediator = (SSManagerComm)this.Mediator;
            Profile jobProfile = (Profile)myMediator.DeviceProfile;
            ConfigureTab myConfigure = (ConfigureTab)jobProfile.Tab["configure"];
            #endregion

            #region --Local Variable Initialization--
            bool blLocal = true;
            long userId = 0;
            string username = string.Empty;
            string password = string.Empty;
            #endregion

            responseForm = null;
            myMediator.log.Debug("[LoginForm.cs: next_Click]Begin");

            try
            {
                #region --Validate Login--
                Form formMain = myMediator.FormsManager["main", false];
                Form formLogin = myMediator.FormsManager["Login", false];

                Label lblUserId = (Label)formMain.ControlsNode["lblUserId"];

                username = ((TextBox)ControlsNode["txtUsername"]).Text;
                password = ((TextBox)ControlsNode["txtPassword"]).Text;

                // An empty box falls back to the session password, which automatic login stored. A
                // typed password always takes precedence.
                if (string.IsNullOrEmpty(password))
                {
                    password = myMediator.Session.Password;
                }

                blLocal = myMediator.Database.AuthenticateUser(username, password, ref userId);

                if (blLocal == true)
                {
                    // The user id is written to the main form's label and to the session. The
                    // address book later loads by Session.UserId.
                    lblUserId.Text = userId.ToString();
                    myMediator.Session.UserId = userId;
                    Form localizedForm = myMediator.FormsManager["main", true];
                    responseForm = localizedForm;
                }
                else
                {
                    // A null form with a false result signals a failed login to the caller.
                    responseForm = null;
                }
                #endregion

                sendChangesOnly = false;
                return blLocal;
            }
            catch (Exception ex)
            {
                myMediator.log.ErrorFormat("[LoginForm.cs: next_Click]Exception: {0}", ex.Message);
            }
            finally
            {
                myMediator.log.Debug("[LoginForm.cs: next_Click]End");
            }

            // This is reached only after an exception. blLocal then holds true, or the result of
            // AuthenticateUser if it was already set.
            return blLocal;
        }

    }

}
