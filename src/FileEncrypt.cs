/*
 * Encrypts or decrypts a whole file in place with AES-CBC. The key comes from PBKDF2-SHA256 over
 * the password and a random 16-byte salt, and the salt is written ahead of the ciphertext.
 * Progress is reported once, after the write.
 */
using System.IO;
using System.Security.Cryptography;

namespace Utils
{
    public delegate void RefreshFileProgress(int max, int value);

    /// <summary>
    /// Encrypts or decrypts one file in place; it holds the salt, then the ciphertext.
    /// </summary>
    public class FileEncrypt
    {
        public static void EncryptFile(string filePath, string pwd, RefreshFileProgress refreshFileProgress)
        {
            byte[] data = File.ReadAllBytes(filePath);
            // The salt also serves as the CBC IV, which must be 16 bytes, one AES block.
            byte[] salt = RandomNumberGenerator.GetBytes(16);
            using Aes aes = CreateAes(pwd, salt);
            File.WriteAllBytes(filePath, [.. salt, .. aes.EncryptCbc(data, salt)]);
            // Max and value are equal, so listeners only see completion.
            refreshFileProgress(data.Length, data.Length);
        }

        public static void DecryptFile(string filePath, string pwd, RefreshFileProgress refreshFileProgress)
        {
            byte[] data = File.ReadAllBytes(filePath);
            byte[] salt = data[..16];
            using Aes aes = CreateAes(pwd, salt);
            // A wrong password throws before the write.
            File.WriteAllBytes(filePath, aes.DecryptCbc(data[16..], salt));
            refreshFileProgress(data.Length, data.Length);
        }

        private static Aes CreateAes(string pwd, byte[] salt)
        {
            Aes aes = Aes.Create();
            // A 32-byte key selects AES-256.
            aes.Key = Rfc2898DeriveBytes.Pbkdf2(pwd, salt, 100000, HashAlgorithmName.SHA256, 32);
            return aes;
        }
    }
}
