/*
 * Turns text into Base64 ciphertext and back. Create derives one AES key and IV, Encrypt and
 * Decrypt each build a fresh Aes from it, and Transform runs the UTF-16 bytes through the
 * encryptor or decryptor.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace EncryptionHelper
{
    //AES with one fixed key and IV, so the same text always gives the same stored value
    public static class EncryptionHelper
    {
        static readonly byte[] Salt = Encoding.ASCII.GetBytes("ReceiptWorkSalt");

        static Aes Create()
        {
            Aes aes = Aes.Create();
            Rfc2898DeriveBytes key = new Rfc2898DeriveBytes("ReceiptWorkKey", Salt, 1000);
            // Key and IV are consecutive bytes of one PBKDF2 stream: the first 32 bytes, then the
            // next 16. Changing their order, the counts, the passphrase, the salt or the
            // iterations gives other values, and stored data no longer decrypts.
            aes.Key = key.GetBytes(32);
            aes.IV = key.GetBytes(16);
            return aes;
        }

        public static string Encrypt(string clearText)
        {
            using (Aes aes = Create())
            {
                return Convert.ToBase64String(Transform(aes.CreateEncryptor(), Encoding.Unicode.GetBytes(clearText)));
            }
        }

        public static string Decrypt(string cipherText)
        {
            using (Aes aes = Create())
            {
                return Encoding.Unicode.GetString(Transform(aes.CreateDecryptor(), Convert.FromBase64String(cipherText)));
            }
        }

        static byte[] Transform(ICryptoTransform transform, byte[] bytes)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
                {
                    cs.Write(bytes, 0, bytes.Length);
                }
                return ms.ToArray();
            }
        }
    }
}
