/*
 * Hashes text with SHA-256 over its UTF-8 bytes and returns 64 lowercase hex characters, two per
 * byte; null hashes the same as an empty string. Sign-in passes passwords through it.
 */
using System.Security.Cryptography;
using System.Text;

namespace Data
{
    public static class Utils
    {
        public static string GetHash(string text)
        {
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
                var builder = new StringBuilder();
                foreach (var b in hash)
                {
                    builder.Append(b.ToString("x2"));
                }
                return builder.ToString();
            }
        }
    }
}
