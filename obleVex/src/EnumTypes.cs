/*
 * Declares the enums shared by form markup and SDK calls. Every enum with unnumbered members ends
 * with Invalid, which takes the value after the last real choice and serves as the not-set or
 * unrecognised value; where XmlSerializer writes these types it uses member names, so renaming a
 * member changes the markup. BoolOptions has both True and @true, and both False and @false, so
 * either capitalisation names a member. ControlImageAlign and ControlTextAlign list the same nine
 * positions in the same order, so MiddleCenter is 4 in each. DocumentProcessType, InitMode,
 * LicenseType, SDKAssemblyType and SDKProperties use explicit numbers that do not depend on
 * declaration order.
 */
using System.Runtime.InteropServices;

namespace obleVex
{
    /// <summary>
    /// enumeration of boolean options. used for options that we do not want to allow
    /// the implementor to leave unset
    /// </summary>
    [ComVisible(false)]
    [System.Serializable]
    public enum BoolOptions
    {
        /// <summary>
        /// true
        /// </summary>
        True,

        /// <summary>
        /// true
        /// </summary>
        @true,

        /// <summary>
        /// false
        /// </summary>
        False,

        /// <summary>
        /// false
        /// </summary>
        @false,

        /// <summary>
        /// invalid return
        /// </summary>
        Invalid
    }

    /// <summary>
    /// enumeration of styles that buttons can be
    /// </summary>
    [ComVisible(false)]
    [System.Serializable]
    public enum ButtonStyles
    {
        /// <summary>
        /// a regular button
        /// </summary>
        Push,

        /// <summary>
        /// button keeps the on/off state
        /// </summary>
        Toggle,

        /// <summary>
        /// invalid return
        /// </summary>
        Invalid
    }

    /// <summary>
    /// enumeration of styles that comboboxes can be
    /// </summary>
    [ComVisible(false)]
    [System.Serializable]
    public enum ComboboxStyles
    {
        /// <summary>
        /// user choices to drop down from list
        /// </summary>
        DropList,

        /// <summary>
        /// user can type value and choices drop down from list
        /// </summary>
        DropDown,

        /// <summary>
        /// invalid return
        /// </summary>
        Invalid
    }

    /// <summary>
    /// enumeration of text alignment options and image alignment options
    /// </summary>
    [ComVisible(false)]
    [System.Serializable]
    public enum ControlImageAlign
    {
        /// <summary>
        /// align at top-left
        /// </summary>
        TopLeft,
        
        /// <summary>
        /// align at top-center
        /// </summary>
        TopCenter,
        
        /// <summary>
        /// align at top-right
        /// </summary>
        TopRight,
        
        /// <summary>
        /// align at middle-left
        /// </summary>
        MiddleLeft,
        
        /// <summary>
        /// align at middle-center
        /// </summary>
        MiddleCenter,
        
        /// <summary>
        /// align at middle-right
        /// </summary>
        MiddleRight,
        
        /// <summary>
        /// align at bottom-left
        /// </summary>
        BottomLeft,
        
        /// <summary>
        /// align at bottom-center
        /// </summary>
        BottomCenter,
        
        /// <summary>
        /// align at bottom-right
        /// </summary>
        BottomRight,
        
        /// <summary>
        /// align position not set
        /// </summary>
        Invalid
    }
    /// <summary>
    /// enumeration of possible label placements for controls that
    /// do not define a label element in the form
    /// </summary>
    [ComVisible(false)]
    [System.Serializable]
    public enum ControlLabelAlign
    {
        /// <summary>
        /// the control does not display a label
        /// </summary>
        None,

        /// <summary>
        /// the control displays a label above it
        /// </summary>
        Top,

        /// <summary>
        /// the control displays a label to the left of it
        /// </summary>
        Left,

        /// <summary>
        /// invalid return
        /// </summary>
        Invalid
    }

    /// <summary>
    /// enumeration of text alignment options and image alignment options
    /// </summary>
    [ComVisible(false)]
    [System.Serializable]
    public enum ControlTextAlign
    {
        /// <summary>
        /// align at top-left
        /// </summary>
        TopLeft,
        
        /// <summary>
        /// align at top-center
        /// </summary>
        TopCenter,
        
        /// <summary>
        /// align at top-right
        /// </summary>
        TopRight,
        
        /// <summary>
        /// align at middle-left
        /// </summary>
        MiddleLeft,
        
        /// <summary>
        /// align at middle-center
        /// </summary>
        MiddleCenter,
        
        /// <summary>
        /// align at middle-right
        /// </summary>
        MiddleRight,
        
        /// <summary>
        /// align at bottom-left
        /// </summary>
        BottomLeft,
        
        /// <summary>
        /// align at bottom-center
        /// </summary>
        BottomCenter,
        
        /// <summary>
        /// align at bottom-right
        /// </summary>
        BottomRight,
        
        /// <summary>
        /// align position not set
        /// </summary>
        Invalid
    }

    /// <summary>
    /// enumeration of the different types of document processing that we support
    /// </summary>
    [ComVisible(false)]
    public enum DocumentProcessType
    {
        /// <summary>
        /// final document has been processed and is availble in the software stack for 
        /// retrival
        /// </summary>
        ProcessFinalDocument = 1000,

        /// <summary>
        /// Individual pages have been processed and either written to disk or copied to the 
        /// appserver databased depending on the software stack architecture
        /// </summary>
        ProcessIndividualPages = 1001,

        /// <summary>
        /// The raw pages have been processed and are available in their native format in the software
        /// stack
        /// </summary>
        ProcessRawPages = 1002,

        /// <summary>
        /// The plug-in processes the final document itself, as for ProcessFinalDocument
        /// </summary>
        INTERNALPROCESSING = ProcessFinalDocument,
    }

    /// <summary>
    /// enumaration of supported buttons statuses used in statusbar of form
    /// </summary>
    [ComVisible(false)]
    [System.Serializable]
    public enum FormStatusBarImageStyles
    {
        /// <summary>
        /// None is 0 and Invalid is 6, so default(FormStatusBarImageStyles) is None, while the zero
        /// value of ImageStyles is AddDatabase.
        /// </summary>
        None,
        /// <summary>
        /// Error here is 1, while ImageStyles.Error is 30; the two enums share some names but not
        /// values, so convert between them by name, for example Enum.Parse on ToString(), and never
        /// by casting the integer.
        /// </summary>
        Error,
        /// <summary>
        /// Information is 2 here and 47 in ImageStyles.
        /// </summary>
        Information,
        /// <summary>
        /// No and Yes are separate members, 3 and 5, not a boolean pair; BoolOptions is the type
        /// for true and false.
        /// </summary>
        No,
        /// <summary>
        /// Warning is 4 here and 91 in ImageStyles.
        /// </summary>
        Warning,
        Yes,
        /// <summary>
        /// Invalid comes last, so appending a new style before it raises Invalid from 6 and changes
        /// the meaning of any integer already stored for it.
        /// </summary>
        Invalid
    }

    /// <summary>
    /// enumeration of styles of forms
    /// </summary>
    [ComVisible(false)]
    [System.Serializable]
    public enum FormTypes
    {
        /// <summary>
        /// form is a dialog
        /// </summary>
        Dialog,

        /// <summary>
        /// form is a window
        /// </summary>
        Window,

        /// <summary>
        /// invalid return
        /// </summary>
        Invalid
    }

    /// <summary>
    /// enumeration of supported image styles
    /// </summary>
    [ComVisible(false)]
    [System.Serializable]
    public enum ImageStyles
    {
        /// <summary>
        /// Members start at AddDatabase = 0 and count up by one in declaration order, so the zero
        /// value of an ImageStyles field is AddDatabase, not None; a field that should hold None
        /// must be set to it explicitly.
        /// </summary>
        AddDatabase,
        AddDocument,
        AddFolder,
        AddUser,
        ArrowDown,
        ArrowLeft,
        ArrowRight,
        ArrowUp,
        At,
        Attach,
        Authenticate,
        Balloon,
        BarChart,
        Book,
        Bug,
        Calendar,
        Camera,
        /// <summary>
        /// Cancel shares its name with NavButtonIds.Cancel but belongs to a different type with its
        /// own value, 17 here against 5 there.
        /// </summary>
        Cancel,
        Clipboard,
        Connect,
        Connector,
        Cut,
        Delete,
        /// <summary>
        /// Delete2 is a separate member with value 23, written in markup as the name "Delete2"; the
        /// other numbered variants below work the same way.
        /// </summary>
        Delete2,
        Document,
        Document2,
        Document3,
        /// <summary>
        /// Member names are written as they stand, so this one appears in markup with its lowercase
        /// first letter, "aldeNex", and a differently capitalised string does not match it when
        /// parsed case-sensitively.
        /// </summary>
        aldeNex,
        Edit,
        Erase,
        /// <summary>
        /// Error is 30 here and 1 in FormStatusBarImageStyles.
        /// </summary>
        Error,
        Execute,
        Favorites,
        Fax,
        Filter,
        Find,
        Flag,
        Flag2,
        Flag3,
        FolderClosed,
        FolderMoveTo,
        FolderOpen,
        FolderOpenFile,
        Font,
        Globe,
        Help,
        Home,
        Information,
        LightBulb,
        MagicWand,
        Mail,
        Mail2,
        Mail3,
        NavigateBack,
        NavigateDown,
        NavigateFirst,
        NavigateLast,
        NavigateMore,
        NavigateNext,
        NavigateUp,
        /// <summary>
        /// None sits in the middle of the list at value 60, so a test for zero means AddDatabase,
        /// not None; compare against ImageStyles.None instead.
        /// </summary>
        None,
        Note,
        /// <summary>
        /// OK is 62; inserting a member anywhere above shifts this and every later value by one,
        /// which changes the meaning of any ImageStyles stored as an integer, though name-based XML
        /// is unaffected.
        /// </summary>
        OK,
        PieChart,
        Pin,
        Print,
        Redo,
        Refresh,
        RemoveDatabase,
        RemoveDocument,
        RemoveFolder,
        RemoveUser,
        RotateLeft,
        RotateRight,
        Save,
        Scan,
        Search,
        Settings,
        SettingsConnector,
        SettingsDocument,
        SettingsScanner,
        Stamp,
        Stop,
        Sweep,
        Time,
        Tools,
        Tools2,
        Tools3,
        Undo,
        User,
        User2,
        /// <summary>
        /// Warning is 91 here and 4 in FormStatusBarImageStyles.
        /// </summary>
        Warning,
        ZoomIn,
        /// <summary>
        /// ZoomOut is the last real style at 93, which places Invalid, the not-set value, at 94.
        /// </summary>
        ZoomOut,
        /// <summary>
        /// invalid style name return
        /// </summary>
        Invalid,
    }

    /// <summary>
    /// enumeration of possible image sizes
    /// </summary>
    [ComVisible(false)]
    [System.Serializable]
    public enum ImageStyleSizes
    {
        /// <summary>
        /// small image size
        /// </summary>
        Small,

        /// <summary>
        /// medium image size
        /// </summary>
        Medium,

        /// <summary>
        /// large image size
        /// </summary>
        Large,

        /// <summary>
        /// invalid return
        /// </summary>
        /// <summary>
        /// Keeps the image's aspect ratio within the control's size
        /// </summary>
        KeepBestFit,

        Invalid
    }

    /// <summary>
    /// enumeration of the different modes that the SDK can be running under
    /// </summary>
    [ComVisible(false)]
    public enum InitMode
    {
        /// <summary>
        /// value that indicates the SDK is running under the connector agent
        /// </summary>
        Agent               = 1000,

        /// <summary>
        /// value that indicates that the SDK is running under the admin console
        /// </summary>
        AdminConsole        = 1001,

        /// <summary>
        /// value that indicates that the SDK is running under the share scan manager
        /// </summary>
        ShareScanManager    = 1002,
    }

    /// <summary>
    /// enumeration of styles of keypads for a textbox
    /// </summary>
    [ComVisible(false)]
    [System.Serializable]
    public enum KeypadStyles
    {
        /// <summary>
        /// keypad is in palm based phone format
        /// </summary>
        Phone,

        /// <summary>
        /// keypad is in numeric format
        /// </summary>
        Numeric,

        /// <summary>
        /// invalid return
        /// </summary>
        Invalid
    }

    /// <summary>
    /// enumeration of the different license types.
    /// </summary>
    [ComVisible(false)]
    [System.Serializable]
    public enum LicenseType
    {
        /// <summary>
        /// evaluation license. typically expires 30 days
        /// from date installed or,
        /// for a demo or trial license.
        /// Features are set to Trial in license...not displayed in UI.
        /// </summary>
        Evaluation = 0,

        /// <summary>
        /// permanent, full featured license
        /// </summary>
        Permanent = 1,

        /// <summary>
        /// see permanent
        /// </summary>
        NotForResale = 2,

        /// <summary>
        /// a beta version of the product. typically expires
        /// 30 days from date of install and full featured
        /// </summary>
        Beta = 3,

        /// <summary>
        /// New feature based license type all features include bridge, connector, densor, xerox...
        /// </summary>
        FeatureBased = 100
    }

    /// <summary>
    /// enumeration of styles of lines
    /// </summary>
    [ComVisible(false)]
    [System.Serializable]
    public enum LineStyles
    {
        /// <summary>
        /// thin line style; default
        /// </summary>
        Thin,

        /// <summary>
        /// thick line style
        /// </summary>
        Thick,

        /// <summary>
        /// dotted line style
        /// </summary>
        Dotted,

        /// <summary>
        /// invalid return
        /// </summary>
        Invalid
    }

    /// <summary>
    /// enumeration of button ids of standard navigation buttons
    /// </summary>
    [ComVisible(false)]
    [System.Serializable]
    public enum NavButtonIds
    {
        /// <summary>
        /// home button
        /// </summary>
        Home,

        /// <summary>
        /// help button
        /// </summary>
        Help,

        /// <summary>
        /// back button
        /// </summary>
        Back,

        /// <summary>
        /// next button
        /// </summary>
        Next,

        /// <summary>
        /// OK button
        /// </summary>
        OK,

        /// <summary>
        /// Cancel button
        /// </summary>
        Cancel,

        /// <summary>
        /// invalid return
        /// </summary>
        Invalid
    }


    /// <summary>
    /// enumeration of supported radioset item place
    /// </summary>
    [ComVisible(false)]
    [System.Serializable]
    public enum RadiosetDirection
    {
        /// <summary>
        /// items are presented horizontally
        /// </summary>
        Horizontal,

        /// <summary>
        /// items are presented vertically
        /// </summary>
        Vertical,
        
        /// <summary>
        /// invalid return
        /// </summary>
        Invalid
    }

    /// <summary>
    /// Enumeration of the SDK assembly types
    /// </summary>
    [ComVisible(false)]
    public enum SDKAssemblyType
    {
        /// <summary>
        /// Values to be returned for type of SDK is for a connector
        /// </summary>
        Connector = 2000,

        /// <summary>
        /// Values to be returned for type of SDK is for a document service
        /// </summary>
        DocumentService = 2001,
    }

    /// <summary>
    /// Property types for querying the SDK
    /// </summary>
    [ComVisible(false)]
    public enum SDKProperties
    {
        /// <summary>
        /// Property type used to query whether the software stack used by the SDK is capable of document building
        /// or not.
        /// </summary>
        DocumentBuildingEnabled = 20,

        /// <summary>
        /// Property type used to query whether the software stack used by the SDK is capable of true document separation
        /// or not.
        /// </summary>
        DocumentSeparationEnabled = 21,
    }

    /// <summary>
    /// enumeration of textbox ellipsis options
    /// </summary>
    [System.Serializable]
    [ComVisible(false)]
    public enum ShowEllipsisOptions
    {
        /// <summary>
        /// if text is long than ellipses appear at end of end, so text 
        /// appears truncated at end of textbox
        /// </summary>
        End,

        /// <summary>
        /// if text is long than ellipses appear for path.
        /// </summary>
        Path,

        /// <summary>
        /// no ellipsis is used
        /// </summary>
        None,

        /// <summary>
        /// invalid return
        /// </summary>
        Invalid,
    }

    /// <summary>
    /// enumeration of textbox label placements
    /// </summary>
    [System.Serializable]
    [ComVisible(false)]
    public enum TextboxLabelAlign
    {
        /// <summary>
        /// textbox displays no label
        /// </summary>
        None,
        
        /// <summary>
        /// textbox displays a label above it
        /// </summary>
        Top,
        
        /// <summary>
        /// textbox displays a label to the left of it
        /// </summary>
        Left,
        
        /// <summary>
        /// textbox displays a label inside it
        /// </summary>
        Inside,
        
        /// <summary>
        /// invalid return
        /// </summary>
        Invalid
    }

    /// <summary>
    /// enumeration of styles of texboxes
    /// </summary>
    [System.Serializable]
    [ComVisible(false)]
    public enum TextboxStyles
    {
        /// <summary>
        /// no style, accepts everything
        /// </summary>
        None,

        /// <summary>
        /// only allows alpha numeric characters
        /// </summary>
        AlphaNumeric,

        /// <summary>
        /// allows decimal only characters
        /// </summary>
        Decimal,

        /// <summary>
        /// allows integer only characters including (-)
        /// </summary>
        Integer,

        /// <summary>
        /// allows integer only characters including (-), array up/down
        /// </summary>
        IntegerSpin,

        /// <summary>
        /// allows currency characters
        /// </summary>
        Currency,

        /// <summary>
        /// allows date characters
        /// </summary>
        Date,

        /// <summary>
        /// allows time characters
        /// </summary>
        Time,

        /// <summary>
        /// allows any characters but uses .net's password char
        /// </summary>
        Password,

        /// <summary>
        /// invalid return
        /// </summary>
        Invalid
    }

    /// <summary>
    /// enumeration of supported toggleset item place
    /// </summary>
    [ComVisible(false)]
    [System.Serializable]
    public enum TogglesetDirection
    {
        /// <summary>
        /// items are presented horizontally
        /// </summary>
        Horizontal,

        /// <summary>
        /// items are presented vertically
        /// </summary>
        Vertical,

        /// <summary>
        /// invalid return
        /// </summary>
        Invalid
    }

   
}
