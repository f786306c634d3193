/*
 * Encrypts and decrypts strings with a Rijndael key and IV both derived from the password and a
 * fixed salt by Rfc2898DeriveBytes, so the same password and text always give the same Base64
 * output. Encrypt and Decrypt map null or empty input to an empty string, while DecryptB returns
 * the raw decrypted bytes, or null for such input.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CreditCardManager.Services
{
    static class Crypto
    {
        /// <summary>
        /// Salt shared by every call; changing it makes earlier ciphertext undecryptable.
        /// </summary>
        private static readonly byte[] salt = Encoding.ASCII.GetBytes("MidaNex Credit Card Manager");

        internal static string Encrypt(string textToEncrypt, string encryptionPassword)
        {
            // Key derivation runs even when the early return below follows.
            var algorithm = GetAlgorithm(encryptionPassword);

            if (textToEncrypt == null || textToEncrypt == "") return "";

            byte[] encryptedData;
            using (ICryptoTransform encryptor = algorithm.CreateEncryptor(algorithm.Key, algorithm.IV))
            {
                encryptedData = InMemoryCrypt(Encoding.UTF8.GetBytes(textToEncrypt), encryptor);
            }

            return Convert.ToBase64String(encryptedData);
        }

        internal static string Decrypt(string encryptedText, string encryptionPassword)
        {
            var algorithm = GetAlgorithm(encryptionPassword);

            if (encryptedText == null || encryptedText == "") return "";

            byte[] clearBytes;
            using (ICryptoTransform decryptor = algorithm.CreateDecryptor(algorithm.Key, algorithm.IV))
            {
                clearBytes = InMemoryCrypt(Convert.FromBase64String(encryptedText), decryptor);
            }

            return Encoding.UTF8.GetString(clearBytes);
        }

        internal static byte[] DecryptB(string encryptedText, string encryptionPassword)
        {
            var algorithm = GetAlgorithm(encryptionPassword);

            if (encryptedText == null || encryptedText == "") return null;

            using (ICryptoTransform decryptor = algorithm.CreateDecryptor(algorithm.Key, algorithm.IV))
            {
                return InMemoryCrypt(Convert.FromBase64String(encryptedText), decryptor);
            }
        }

        /// <summary>
        /// ToArray is read only after the using block, because disposing the CryptoStream writes
        /// the final padded block; a closed MemoryStream still returns its contents.
        /// </summary>
        static byte[] InMemoryCrypt(byte[] data, ICryptoTransform transform)
        {
            MemoryStream memory = new MemoryStream();
            using (Stream stream = new CryptoStream(memory, transform, CryptoStreamMode.Write))
            {
                stream.Write(data, 0, data.Length);
            }

            return memory.ToArray();
        }

        private static RijndaelManaged GetAlgorithm(string encryptionPassword)
        {
            Rfc2898DeriveBytes rfc2898DeriveBytes = new Rfc2898DeriveBytes(encryptionPassword, salt);
            RijndaelManaged rijndaelManaged = new RijndaelManaged();

            // Sizes follow the algorithm's defaults, and the IV is taken from the same derived
            // byte stream right after the key bytes.
            int keyBytes = rijndaelManaged.KeySize / 8;
            int ivBytes = rijndaelManaged.BlockSize / 8;

            rijndaelManaged.Key = rfc2898DeriveBytes.GetBytes(keyBytes);
            rijndaelManaged.IV = rfc2898DeriveBytes.GetBytes(ivBytes);

            return rijndaelManaged;
        }
    }
}
