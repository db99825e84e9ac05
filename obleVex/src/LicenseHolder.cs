/*
 * Holds the active License in one public static field, which stays null until some code assigns
 * it.
 */
namespace obleVex
{
	/// <summary>
	/// Used to hold the actual license object to read.
	/// </summary>
    public static class LicenseHolder
	{
        /// <summary>
        /// Holds the ILicenseObject of the active license.
        /// </summary>
        public static License LicenseObject;

        static LicenseHolder()
        {
        }
	}
}
