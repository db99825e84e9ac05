/*
 * Converts values encrypted in an older format by late-binding to a COM object created from a
 * ProgID and invoking its methods through reflection. The constructor creates the object once. If
 * that fails, both fields stay null, the failure is logged, and each method then returns an empty
 * string or false instead of throwing. EncryptTo5X chains the legacy decrypt with the SDK's AES
 * encryption.
 */
using System;
using System.Reflection;
using aldeNexEncryption;
using aldeNexTracing;

namespace obleVex
{
    /// <summary>
    /// EncryptionConvertor class is present to convert the Encryption strings
    /// from 4.x format into Encryption scheme used for 5.x Connectors. Since
    /// there are two libraries used for such encryption/decryption, we use
    /// the SDK to convert the strings from one format to the other.
    /// Note: This class is NOT to be used by multiple threads. Every thread
    ///         instance should have its own copy of this class.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class EncryptionConvertor
    {
        #region Private Members
        private Type _convertorType;
        private object _convertorInterop;
        #endregion
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public EncryptionConvertor()
        {
            try
            {
                // GetTypeFromProgID returns null when the ProgID is not registered. CreateInstance
                // then throws ArgumentNullException, which lands in the catch below.
                _convertorType = Type.GetTypeFromProgID("EncryptionConvertorInterop.Convert4XEncryption");
                _convertorInterop = Activator.CreateInstance(_convertorType);
            }
            catch (Exception exp)
            {
                LogException(exp);
            }
            
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// decrypt text encrypted in 4X
        /// </summary>
        /// <param name="encodedText">encrypted string</param>
        /// <returns>decrypted text or empty string if failed</returns>
        public string DecryptFrom4X(string encodedText)
        {
            if(_convertorType == null || _convertorInterop == null )
            {
                return String.Empty;
            }

            // The method is looked up by name on every call; if the COM type exposes no such
            // method, an empty string comes back.
            MethodInfo decrypter = _convertorType.GetMethod("DecodeAndDecrypt");            
            Object[] parametersArray = new Object[1];
            if( decrypter != null)
            {
                parametersArray[0] = encodedText;
                // Exceptions raised inside the COM method reach the caller wrapped in
                // TargetInvocationException.
                string decrypted = (string)decrypter.Invoke(_convertorInterop, parametersArray);
                return decrypted;
            }

            return String.Empty;
        }

        /// <summary>
        ///  Convert the decrypted 4.x string to SDK Aes encryption and return the encoded 
        /// </summary>
        /// <param name="encodedText">4.X encrpted text</param>
        /// <returns>An encoded, encrypted string using SDK Encryption</returns>
        public string EncryptTo5X(string encodedText)
        {
            string decoded = DecryptFrom4X(encodedText);
            // An empty result means the convertor is unavailable or failed; nothing is encrypted.
            if (String.IsNullOrEmpty(decoded))
                return String.Empty;
            string encrypted = Encryption.GetInstance().EncryptString(decoded,Encryption.EncType.Aes);
            return encrypted;
        }

        /// <summary>
        /// Decrypts an encrypted file via the 4.x convertor.
        /// </summary>
        /// <param name="encryptedFilename">encrypted file path</param>
        /// <param name="password">password used for encryption</param>
        /// <param name="decryptedFilename">decrypted file path</param>
        /// <returns></returns>
        public bool DecryptFileContent(String encryptedFilename, String password, ref String decryptedFilename)
        {
            bool retVal = false;
            if (_convertorType == null || _convertorInterop == null)
            {
                return false;
            }

            MethodInfo decrypter = _convertorType.GetMethod("DecryptFileContent");
            Object[] parametersArray = new Object[3];
            if (decrypter != null)
            {
                parametersArray[0] = encryptedFilename;
                parametersArray[1] = password;
                parametersArray[2] = decryptedFilename;
                retVal = (bool)decrypter.Invoke(_convertorInterop, parametersArray);
                // Invoke writes by-ref outputs back into the argument array, so the output path is
                // read from slot 2 after the call.
                decryptedFilename = (string)parametersArray[2];
                return retVal;
            }

            return false;

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Logging exception
        /// </summary>
        /// <param name="exp"></param>
        private void LogException(Exception exp)
        {
            if (exp != null)
            {
                // Logged under the assembly that defines this object's runtime type.
                AdminTrace.WriteLine(exp, this.GetType().Assembly);
                System.Diagnostics.Trace.WriteLine(exp.ToString());
            }
        }
        #endregion
    }
}
