using System;

[assembly: System.Reflection.AssemblyTitle("obleVex")]
[assembly: System.Reflection.AssemblyDescription("")]
[assembly: System.Reflection.AssemblyConfiguration("")]
[assembly: System.Reflection.AssemblyCompany("Example Vendor")]
[assembly: System.Reflection.AssemblyProduct("obleVex")]
[assembly: System.Reflection.AssemblyCopyright("Copyright ©  2012")]
[assembly: System.Reflection.AssemblyTrademark("")]
[assembly: System.Reflection.AssemblyCulture("")]

// Setting ComVisible to false makes the types in this assembly not visible 
// to COM components.  If you need to access a type in this assembly from 
// COM, set the ComVisible attribute to true on that type.

[assembly: System.Runtime.InteropServices.ComVisible(false)]

// The following GUID is for the ID of the typelib if this project is exposed to COM

[assembly: System.Runtime.InteropServices.Guid("d80f860f-f3ff-4cb8-8315-a31b23b9951a")]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
//
[assembly: System.Reflection.AssemblyVersion("5.0.0.820")]
[assembly: System.Reflection.AssemblyFileVersion("5.0.0.820")]

// The host hands in DataPublishing through its internal constructor and Initialize.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("HostExample")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
