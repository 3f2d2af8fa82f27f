using System.Security.Cryptography;
using System.Text;

namespace Visual_components
{
    internal static class LicenseValidator
    {
        // Public half of the vendor's licence key pair; licence keys are signed with the private
        // half, which is not part of the program.
        private const string PublicKeyXml =
            "<RSAKeyValue><Modulus>oKoWl6RXYK67gGhHNhLoqEoBivbHh82CjP3not4VpZfZrU9IoUyuArnLjnFF0zvI12vynF4MDm1jSEFzGQtvWmZNxe3dQxeY+6QNXjIrWVpC32EQmpNAWe1jJJgON238FI0jB/vmfsoiZdVzzojAhpCvPMu5Mt6lHlVlmRqpkWR5T3l2zWt/1MKq6BIhyK99+KMI7QCRq/VUhtRFjctQzcwOeHKroOweU/piR+pWub9nJDqPi5c2+FC/moxjl0oY+HGSMbPxroZFvK98aBnzyn6DxAWRFZpZM9whIDybLDyWiwn54287iWVjWBZbN5b/1iCXtGMP7r//O+I5VjwneQ==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        /// <summary>
        /// True only when licenseKey is a Base64 RSA SHA-256 signature of hardwareId made with the
        /// vendor's private key.
        /// </summary>
        public static bool ValidateLicenseStatic(string hardwareId, string licenseKey)
        {
            if (string.IsNullOrWhiteSpace(hardwareId) || string.IsNullOrWhiteSpace(licenseKey))
                return false;
            try
            {
                byte[] signature = Convert.FromBase64String(licenseKey.Trim());
                using var rsa = new RSACryptoServiceProvider();
                rsa.FromXmlString(PublicKeyXml);
                return rsa.VerifyData(Encoding.UTF8.GetBytes(hardwareId), "SHA256", signature);
            }
            catch
            {
                return false;
            }
        }
    }
}
