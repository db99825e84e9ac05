/*
 * Sets up the connector's manager-side state once, in its constructor. It registers each form type
 * under its FormConstants id, sets the profile type, and creates the Database and Session objects,
 * both given this instance. It then loads log4net settings from app.config in the assembly folder,
 * redirects the appender named FileAppender to a log file under AjaxLogs, and creates the document
 * processor. Database and Session are read through properties that throw when their field is null.
 */
using System;
using obleVex;
using log4net;
using System.Windows.Forms;

namespace WelsaRix
{
    class SSManagerComm : ShareScanManagerComm
    {
        private Database _userData;
        private Session _session;
        public ILog log = log4net.LogManager.GetLogger("WelsaRix");

        /// <summary>
        /// Constructor creates standard forms and data objects.
        /// </summary>
        public SSManagerComm(MainUserControl parent)
            : base(parent)
        {
            #region Forms

            FormsManager.AddFormType(FormConstants.MainFormId, typeof(MainForm));
            FormsManager.AddFormType(FormConstants.LoginFormId, typeof(LoginForm));
            FormsManager.AddFormType(FormConstants.FaxOptionsFormId, typeof(FaxOptionsForm));
            FormsManager.AddFormType(FormConstants.CoverPageFormId, typeof(CoverPageForm));
            FormsManager.AddFormType(FormConstants.InboxFormId, typeof(InboxForm));
            FormsManager.AddFormType(FormConstants.AddressBookFormId, typeof(AddressBookForm));
            FormsManager.AddFormType(FormConstants.MessageDetailsFormId, typeof(MessageDetailsForm));
            FormsManager.AddFormType(FormConstants.InformationFormId, typeof(InformationForm));
            #endregion

            ProfilesManager.SetProfileType(typeof(Profile));
            // Database and Session receive this object while the constructor is still running,
            // before logging and FinalDocumentProcess are set.
            _userData = new Database(this);
            _session = new Session(this);

            // The XML configuration must be loaded first, because ChangeLogFileName only finds the
            // appenders that this call creates.
            log4net.Config.XmlConfigurator.Configure(new System.IO.FileInfo(GetFilePath() + @"app.config"));
            ChangeLogFileName("FileAppender", GetFilePath() + @"AjaxLogs\fxcEv5.ajax.log");

            FinalDocumentProcess = new DocumentProcess(this);
        }

        public Database Database
        {
            get
            {
                if (_userData == null)
                    throw new Exception("Property Not Defined: SSManagerComm.Database");

                return _userData;
            }
        }

        public Session Session
        {
            get
            {
                if (_session == null)
                    throw new Exception("Property Not Defined: SSManagerComm.Session");

                return _session;
            }
        }

        /// <summary>
        /// Retargets the first FileAppender whose name matches exactly and returns true; returns
        /// false when no appender matches, leaving logging unchanged.
        /// </summary>
        private static bool ChangeLogFileName(string AppenderName, string NewFilename)
        {
            foreach (log4net.Appender.IAppender appender in log4net.LogManager.GetRepository().GetAppenders())
            {
                if (appender.Name.CompareTo(AppenderName) == 0 && appender is log4net.Appender.FileAppender)
                {
                    log4net.Appender.FileAppender fileAppender = (log4net.Appender.FileAppender)appender;

                    fileAppender.File = NewFilename;
                    // ActivateOptions makes the appender use the new File value; without it the
                    // new path would not take effect.
                    fileAppender.ActivateOptions();

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the assembly's folder with a trailing backslash, so file names can be appended
        /// directly, as the constructor does.
        /// </summary>
        public string GetFilePath()
        {
            return System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\";
        }

    }
}
