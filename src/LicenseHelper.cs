using System.Security.Cryptography;
using System.Text;

namespace Visual_components
{
    internal static class LicenseHelper
    {
        /// <summary>
        /// A stable ID of this machine: a SHA-256 hash of what .NET reports of it (machine name,
        /// user domain, processor count, 64-bit OS), given as 32 hex digits.
        /// </summary>
        public static string GetHardwareId()
        {
            string info = string.Join("|", Environment.MachineName, Environment.UserDomainName,
                Environment.ProcessorCount, Environment.Is64BitOperatingSystem);
            using var sha = SHA256.Create();
            byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(info));
            return BitConverter.ToString(hash, 0, 16).Replace("-", "");
        }

        /// <summary>
        /// Encrypts the text for the current user and writes it to path, creating the folder.
        /// </summary>
        public static void EncryptToFile(string text, string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path)!);
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser);
            if (File.Exists(path))
                File.SetAttributes(path, FileAttributes.Normal);
            File.WriteAllBytes(path, data);
            File.SetAttributes(path, FileAttributes.Hidden);
        }

        /// <summary>
        /// Returns the decrypted text, or null when the file is missing or cannot be decrypted.
        /// </summary>
        public static string? DecryptFromFile(string path)
        {
            try
            {
                if (!File.Exists(path)) return null;
                byte[] data = ProtectedData.Unprotect(File.ReadAllBytes(path), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch
            {
                return null;
            }
        }
    }
}
