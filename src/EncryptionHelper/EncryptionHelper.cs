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
            aes.Key = key.GetBytes(32);
            aes.IV = key.GetBytes(16);
            return aes;
        }

        public static string Encrypt(string clearText)
        {
            using (Aes aes = Create())
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] bytes = Encoding.Unicode.GetBytes(clearText);
                    cs.Write(bytes, 0, bytes.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static string Decrypt(string cipherText)
        {
            using (Aes aes = Create())
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    byte[] bytes = Convert.FromBase64String(cipherText);
                    cs.Write(bytes, 0, bytes.Length);
                }
                return Encoding.Unicode.GetString(ms.ToArray());
            }
        }
    }
}
