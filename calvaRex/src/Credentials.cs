/*
 * Holds the logged-on user's identity and authentication flags as properties that only this
 * assembly can set. Callers read them through ICredentials, and CleanUp returns them to empty
 * defaults between jobs.
 */
using System;

namespace calvaRex
{
    [Serializable]
    internal class Credentials : MarshalByRefObject, ICredentials, ICloneable
    {
        public Credentials()
        {
        }

        public object Clone()
        {
            // MemberwiseClone is shallow, but every member here is a value type or an immutable
            // string, so the copy does not share anything the original can change.
            return MemberwiseClone();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public bool SessionLogon { get; internal set; }

        public bool CommonAccessCard { get; internal set; }

        public bool Identification { get; internal set; }

        public bool CostRecovery { get; internal set; }

        public string UserName { get; internal set; }

        public string Password { get; internal set; }

        public string Domain { get; internal set; }

        public string FirstName { get; internal set; }

        public string LastName { get; internal set; }

        public string EmailAddress { get; internal set; }

        public string BaseDN { get; internal set; }

        public bool DomainTrusted { get; internal set; }

        public DirectoryService AuthType { get; internal set; }

        public string AccountName { get; internal set; }

        /// <summary>
        /// Stored as a pointer-sized value, not a managed object, and CleanUp sets it back to
        /// IntPtr.Zero.
        /// </summary>
        public IntPtr CommonAccessCardUser { get; internal set; }

        public string CommonAccessCardCertificate { get; internal set; }

        /// <summary>
        /// Resets the credential information.
        /// </summary>
        public void CleanUp()
        {
            // Flags go to false, strings to string.Empty rather than null, AuthType to
            // DirectoryService.WindowsAD and the card pointer to IntPtr.Zero.
            SessionLogon = false;
            CommonAccessCard = false;
            Identification = false;
            CostRecovery = false;
            EmailAddress = string.Empty;
            UserName = string.Empty;
            Password = string.Empty;
            Domain = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            BaseDN = string.Empty;
            DomainTrusted = false;
            AuthType = DirectoryService.WindowsAD;
            AccountName = string.Empty;
            CommonAccessCardUser = IntPtr.Zero;
            CommonAccessCardCertificate = string.Empty;
        }
    }
}
