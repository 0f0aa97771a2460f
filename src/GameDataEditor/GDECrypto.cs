/*
 * Decrypts a byte array into UTF-8 text with Rijndael in CBC mode. The key is derived from the
 * serialized Pass and Salt, and the IV comes from its own field, so all three must be set to the
 * values used for encryption before Decrypt is called.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace GameDataEditor
{
    [System.Serializable]
    public class GDECrypto
    {
        /// <summary>
        /// Key size in bits; divided by 8 it gives the 32-byte key requested from the derivation.
        /// </summary>
        public const int KEY_LENGTH = 256;

        public byte[] Salt;
        public byte[] IV;
        public string Pass;

        public GDECrypto()
        {
        }

        public string Decrypt(byte[] cipherTextBytes)
        {
            string output = string.Empty;

            try
            {
                // PBKDF2 derivation (Rfc2898DeriveBytes) from Pass and Salt, so a different Pass
                // or Salt yields a different key.
                var builder = new Rfc2898DeriveBytes(Pass, Salt);
                var key = builder.GetBytes(KEY_LENGTH / 8);

                // Padded plaintext is never longer than its ciphertext, so a buffer of that size
                // suffices, and decryptedByteCount gives the real text length.
                var readBuffer = new byte[cipherTextBytes.Length];

                using (var rm = new RijndaelManaged())
                {
                    rm.Mode = CipherMode.CBC; //CBC
                    using (ICryptoTransform decryptor = rm.CreateDecryptor(key, IV))
                    {
                        using (MemoryStream ms = new MemoryStream(cipherTextBytes))
                        {
                            using (CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
                            {
                                int decryptedByteCount = cs.ReadAtLeast(readBuffer, readBuffer.Length, false);
                                output = Encoding.UTF8.GetString(readBuffer, 0, decryptedByteCount);
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // Any failure, such as invalid padding from a wrong key, is logged, and the method
                // returns an empty string instead of throwing.
                Debug.LogException(e);
            }

            return output;
        }
    }
}
