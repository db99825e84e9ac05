/*
 * String and BoolOptions extension helpers used across the library. They cover encryption through
 * the shared encryption instance, lenient conversions to int and bool, character-class checks
 * built on regular expressions, and file-name cleanup. The conversions map null or empty input to
 * 0 or false, but the regex checks and file-name helpers do not guard against null.
 */
using System.Text.RegularExpressions;
using System.Linq;
using System.IO;


namespace obleVex
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class Extensions
    {
        
        /// <summary>
        /// Encrypts the string
        /// </summary>
        /// <param name="value">String to encrypt</param>
        /// <param name="encType">Type of Encryption</param>
        /// <returns></returns>
        public static string Encrypt(this string value, aldeNexEncryption.Encryption.EncType encType)
        {
            // Both encryption helpers go through the instance returned by GetInstance, passing
            // encType through unchanged.
            return aldeNexEncryption.Encryption.GetInstance().EncryptString(value, encType);
        }

        /// <summary>
        /// Decrypts the string
        /// </summary>
        /// <param name="value">String to decrypt</param>
        /// <param name="encType">Type of Decryption</param>
        /// <returns></returns>
        public static string Decrypt(this string value, aldeNexEncryption.Encryption.EncType encType)
        {
            return aldeNexEncryption.Encryption.GetInstance().DecryptString(value, encType);
        }

        /// <summary> Converts the string to an integer. </summary>
        /// <param name="value">string to be converted</param>
        /// <returns>0 if null or empty string, converted value otherwise.</returns>
        public static int ToInt32(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return 0;
            }

            // Convert.ToInt32 throws FormatException for non-numeric text and OverflowException
            // outside the int range; "42" gives 42.
            return System.Convert.ToInt32(value);
        }


        /// <summary> Converts the string to an bool. </summary>
        /// <param name="value">string to be converted</param>
        /// <returns>false if null or empty, otherwise converted value</returns>
        public static bool ToBoolean(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            // Lowercasing makes the check case-insensitive: "TRUE" and "True" both become "true",
            // which is the name of the BoolOptions.@true member.
            value = value.ToLower();

            // valid return values are: false false /true true /0 /1
            if (value == "0" || value == BoolOptions.@false.ToString())
            {
                return false;
            }

            if (value == "1" || value == BoolOptions.@true.ToString())
            {
                return true;
            }

            // Anything else, such as "yes" or "2", throws rather than returning false.
            throw new System.Exception("Extensions:ToBoolean- Invalid String value");
        }


        /// <summary>
        /// Converts the string value of an integer into a bool
        /// </summary>
        /// <param name="value">value to be converted</param>
        /// <returns>false, if value is false or invalid, true otherwise</returns>
        public static bool ToBoolean(this BoolOptions value)
        {
            // Both spellings of false and the unset Invalid give false; every other member gives
            // true.
            if (value == BoolOptions.False ||
                value == BoolOptions.@false ||
                value == BoolOptions.Invalid)
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Check if the value contains both letters and digits
        /// </summary>
        /// <param name="value"> String to check if its AlphaAndNumeric</param>
        /// <returns>true if its AlphaAndNumeric or false</returns>
        public static bool IsAlphaAndNumeric(this string value)
        {
            // Requires at least one digit and one ASCII letter, in either order: "a1" and "1a"
            // match, while "abc" and "123" do not. A new Regex is built on every call.
            Regex regAlphaAndNumeric = new Regex(".*[0-9]+.*[a-zA-Z]+.*|.*[a-zA-Z]+.*[0-9]+.*");
            Match isAlphaAndNumeric = regAlphaAndNumeric.Match(value);

            return isAlphaAndNumeric.Success;
        }

        /// <summary>
        /// Check if the value required is alphanumeric
        /// </summary>
        /// <param name="value"> String to check if its Alphanumeric</param>
        /// <returns>true if its alphanumeric or false</returns>
        public static bool IsAlphanumeric(this string value)
        {
            // Searches for any character other than an ASCII letter, a digit or an underscore.
            // "a_1" passes and "a-1" fails, and an empty string passes because nothing is found.
            Match invalidChars = Regex.Match(value, @"[^a-zA-Z_0-9]");
            // If submatch fails, means that the value contains
            // all the alphanumeric characters
            if ( !invalidChars.Success )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check if value is numeric.
        /// </summary>
        /// <param name="value">String to check for numeric value</param>
        /// <returns>true if its numeric or false</returns>
        public static bool IsNumeric(this string value)
        {
            // empty string is not numeric
            if (value.IsEmpty())
            {
                return false;               
            }
            else
            {
                // Accepts an unsigned decimal with an optional fraction: "12" and "12.5" pass,
                // while "-1", "1." and ".5" fail. In .NET, \d also accepts other Unicode decimal
                // digits.
                return Regex.IsMatch(value, @"^\d+(\.\d+)?$");
            }            
        }

        /// <summary>
        /// Check if IsEmpty
        /// </summary>
        /// <param name="data">string</param>
        /// <returns>true, if its empty string, false otherwise</returns>
        public static bool IsEmpty(this string data)
        {
            return string.IsNullOrEmpty(data);
        }

        /// <summary>
        /// Check of the function has invalid file name chars.
        /// </summary>
        /// <param name="data">string</param>
        /// <returns>true, if it contains invalid file name chars, false otherwise</returns>
        public static bool CheckInvalidFileNameChars(this string data)
        {
            char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
            // Stops at the first invalid character found.
            foreach (char invalidChar in data)
            {
                if (invalidFileNameChars.Contains(invalidChar))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Remove invalid file name chars
        /// </summary>
        /// <param name="data">string</param>
        /// <returns>string without invalid file name chars</returns>
        public static string RemoveInvalidFileNameChars(this string data)
        {
            // An empty replacement deletes invalid characters outright.
            return data.RemoveInvalidFileNameChars(string.Empty);
        }

        /// <summary>
        /// Remove invalid file name chars
        /// </summary>
        /// <param name="data">string</param>
        /// <param name="replaceWith">replcae with</param>
        /// <returns>string with invalid file name chars replaced</returns>
        public static string RemoveInvalidFileNameChars(this string data, string replaceWith)
        {
            char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
            // foreach captured the original string, so reassigning data inside the loop does not
            // change what is enumerated. Repeats of an invalid character are all handled by its
            // first Replace, and later passes find nothing.
            foreach (char invalidChar in data)
            {
                if (invalidFileNameChars.Contains(invalidChar))
                {
                    if( !replaceWith.IsEmpty() && invalidFileNameChars.Contains( replaceWith.ToCharArray().First() ) )
                    {
                        // A replacement whose first character is itself invalid would bring bad
                        // characters back, so it is dropped and the character is deleted instead.
                        // Example: "a:b" with "_" gives "a_b", and with ":" gives "ab".
                        replaceWith = string.Empty;
                    }
                    data = data.Replace(invalidChar.ToString(), replaceWith);                    
                }
            }
            return data;
        }
    }
}
