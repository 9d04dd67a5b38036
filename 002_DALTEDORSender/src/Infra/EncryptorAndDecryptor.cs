/*
 * Encrypt and Decrypt share one layout, Base64-encoded: a fresh random 16-byte salt, the 16-byte
 * IV, then AES cipher text in the default CBC mode with PKCS7 padding. CreateAes derives a 32-byte
 * key from the password and salt with 10000 PBKDF2 rounds. For a 5-byte text the cipher text is
 * one padded block, so the output is 16 + 16 + 16 = 48 bytes, or 64 Base64 characters.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DALTEDOR.Sender.Infra
{
    /// <summary>
    /// AES with a key derived from the password; the text out is Base64 of salt, IV and cipher text.
    /// </summary>
    public static class EncryptorAndDecryptor
    {
        private const int SaltSize = 16;
        /// <summary>
        /// SaltSize and Iterations must stay as they were when a text was encrypted, or Decrypt
        /// derives another key and fails.
        /// </summary>
        private const int Iterations = 10000;

        public static string Encrypt(string text, string password)
        {
            var salt = new byte[SaltSize];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(salt);
            }
            using (var aes = CreateAes(password, salt))
            using (var output = new MemoryStream())
            {
                aes.GenerateIV();
                output.Write(salt, 0, salt.Length);
                output.Write(aes.IV, 0, aes.IV.Length);
                // Disposing the CryptoStream writes the final padded block, so output.ToArray must
                // come after this block ends.
                using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    var bytes = Encoding.UTF8.GetBytes(text);
                    crypto.Write(bytes, 0, bytes.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }

        /// <summary>
        /// Throws CryptographicException or FormatException when the text was not encrypted with this password.
        /// </summary>
        public static string Decrypt(string text, string password)
        {
            var data = Convert.FromBase64String(text);
            var salt = new byte[SaltSize];
            Array.Copy(data, salt, SaltSize);
            using (var aes = CreateAes(password, salt))
            {
                // AES has a BlockSize of 128 bits, so the IV read here is 16 bytes.
                var iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, SaltSize, iv, 0, iv.Length);
                aes.IV = iv;
                var offset = SaltSize + iv.Length;
                using (var decryptor = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, offset, data.Length - offset));
                }
            }
        }

        private static Aes CreateAes(string password, byte[] salt)
        {
            var aes = Aes.Create();
            using (var keyDerivation = new Rfc2898DeriveBytes(password, salt, Iterations))
            {
                aes.Key = keyDerivation.GetBytes(32);
            }
            return aes;
        }
    }
}
