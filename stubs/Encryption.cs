/*
 * Stand-in for the aldeNex / eCopy encryption libraries: strings are encrypted with AES (a key
 * derived per EncType) and returned as Base64 of IV + cipher text. An empty input gives an empty
 * result; a string that is not such a value cannot be decrypted and throws.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace aldeNexEncryption
{
    public class Encryption
    {
        public enum EncType { MEDIUM, Aes }

        private static readonly Encryption _instance = new Encryption();

        public static Encryption GetInstance() { return _instance; }

        private static Aes CreateAes(EncType encType)
        {
            Aes aes = Aes.Create();
            using (var derive = new Rfc2898DeriveBytes("stand-in " + encType, Encoding.UTF8.GetBytes("stubs-salt"), 1000))
                aes.Key = derive.GetBytes(32);
            return aes;
        }

        public string EncryptString(string text, EncType encType)
        {
            if (string.IsNullOrEmpty(text)) return string.Empty;
            using (Aes aes = CreateAes(encType))
            {
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(text);
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                byte[] all = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(all, 0);
                cipher.CopyTo(all, aes.IV.Length);
                return Convert.ToBase64String(all);
            }
        }

        public string DecryptString(string text, EncType encType)
        {
            if (string.IsNullOrEmpty(text)) return string.Empty;
            byte[] all = Convert.FromBase64String(text);
            using (Aes aes = CreateAes(encType))
            {
                byte[] iv = new byte[16];
                Array.Copy(all, iv, 16);
                aes.IV = iv;
                byte[] plain = aes.CreateDecryptor().TransformFinalBlock(all, 16, all.Length - 16);
                return Encoding.UTF8.GetString(plain);
            }
        }
    }
}

namespace eCopyEncryption
{
    public class Encryption : aldeNexEncryption.Encryption { }
}

namespace aldeNex.Encryption
{
    internal static class NamespaceMarker { }
}
