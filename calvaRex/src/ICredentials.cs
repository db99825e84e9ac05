/*
 * Describes the signed-in user a scan job runs for, as credentials and directory details, along
 * with the directory service to query. Every member of ICredentials is get-only, so code holding
 * this interface cannot change the values through it.
 */
using System;

namespace calvaRex
{
    [Serializable]
    public enum DirectoryService
    {
        /// <summary>
        /// WindowsAD is zero, so an unassigned DirectoryService field, or
        /// default(DirectoryService), means WindowsAD.
        /// </summary>
        WindowsAD = 0x0, 
        Novell = 0x01
    }

    #region ICredentials
    /// <summary>
    /// This is not System.Net.ICredentials. A file outside this namespace that imports both
    /// System.Net and calvaRex must qualify the name, or the reference is ambiguous.
    /// </summary>
    public interface ICredentials
    {
        /// <summary>
        /// Gets whether or not to perform Session Logon
        /// </summary>
        bool SessionLogon { get; }

        /// <summary>
        /// Gets whether or not authentication is via Smart Card
        /// </summary>
        bool CommonAccessCard { get; } 

        /// <summary>
        /// Gets whether or not to perform identification
        /// </summary>
        bool Identification { get; }

        /// <summary>
        /// Gets whether or not to perform costrecovery
        /// </summary>
        bool CostRecovery { get; }

        /// <summary>
        /// Gets the username
        /// </summary>
        string UserName { get; }

        /// <summary>
        /// Gets the password of the user if session logon is true
        /// </summary>
        string Password { get; }

        /// <summary>
        /// Gets the domain name of the user if relevant
        /// </summary>
        string Domain { get; }

        /// <summary>
        /// Gets the First Name of the user if session logon is true
        /// </summary>
        string FirstName { get;}

        /// <summary>
        /// Gets the Last Name of the user if session logon is true
        /// </summary>
        string LastName { get; }

        /// <summary>
        /// Gets the base distinguish name path for the user in the active directory
        /// </summary>
        string BaseDN { get; }

        /// <summary>
        /// Gets the email address of the user
        /// </summary>
        string EmailAddress { get; }

        /// <summary>
        /// Gets the flag indicating that the domain is trusted and can be used for LDAP Lookup.
        /// </summary>
        bool DomainTrusted { get; }

        /// <summary>
        /// Gets the authentication type to use when doing LDAP lookups. This only applies when the auth type is different from the one specified in the device configuration.
        /// </summary>
        DirectoryService AuthType { get; }

        /// <summary>
        /// Gets the Account name of the user if Session Logon is true.
        /// </summary>
        string AccountName { get; }

		/// <summary>
		/// Gets the CAC User.
		/// </summary>
		IntPtr CommonAccessCardUser { get; }
		
		/// <summary>
		/// Gets the CAC PIV certificate.
		/// </summary>
		string CommonAccessCardCertificate { get; }
    }
    #endregion ICredentials
}
