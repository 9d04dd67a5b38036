/*
 * Stores the IoT hub connection string encrypted in a per-environment text file in the config
 * folder, with the machine name as password, and mirrors it in a global. Set validates the string,
 * updates the global, then encrypts and writes it. LoadAndDecrypt reads it back and returns an
 * empty string when the file is blank or any step fails. Reset blanks both the file and the
 * global.
 */
using System;
using System.IO;
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Infra.UserSettings
{
    public class IotHubConnectionStringRepository : IIotHubConnectionStringRepository
    {
        /// <summary>
        /// The environment string is part of the file name, so each environment keeps its own file.
        /// </summary>
        internal string Filename => $"connstring{EnvironmentHelper.EnvironmentString}.txt";
        internal string FilePath => Path.Combine(Folders.Config, Filename);

        public string LoadAndDecrypt()
        {
            try
            {
                var encryptedConnectionString = File.ReadAllText(FilePath);
                if (string.IsNullOrWhiteSpace(encryptedConnectionString))
                {
                    Globals.traceLogger.Info($"IotHubConnectionStringRepository: connection string {Filename} is empty");
                    return string.Empty;
                }
                // Encrypt and Decrypt both use the machine name, so a file moved to a machine with
                // another name is read with a different password.
                var password = IotHelper.GetMachineName();
                var decrypted = EncryptorAndDecryptor.Decrypt(encryptedConnectionString, password);
                return decrypted;
            }
            catch (Exception)
            {
                Globals.traceLogger.Error("Could not decrypt ConnectionString");
                return string.Empty;
            }
        }

        public bool Set(string connectionString)
        {
            if (!IsValid(connectionString)) return false;
            // The global is set before the write, so if writing throws, the global holds the new
            // value while the file keeps the old one.
            Globals.IotHubConnectionString = connectionString;
            EncryptAndSave(connectionString);
            return true;
        }

        public void Reset()
        {
            File.WriteAllText(FilePath, string.Empty);
            Globals.IotHubConnectionString = string.Empty;
        }

        private void EncryptAndSave(string connectionString)
        {
            var password = IotHelper.GetMachineName();
            var encrypted = EncryptorAndDecryptor.Encrypt(connectionString, password);
            File.WriteAllText(FilePath, encrypted);
        }

        public bool IsValid(string connectionString = null)
        {
            // With no argument, the current global is checked.
            var str = connectionString ?? Globals.IotHubConnectionString;

            // This rejects null, empty and the two literal strings Error and IngetSvar.
            // Whitespace-only text passes.
            if (string.IsNullOrEmpty(str) || str == "Error" || str == "IngetSvar")
            {
                return false;
            }
            return true;
        }
    }
}
