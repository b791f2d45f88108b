// Stand-in for Katana's access token protection: the identity's claims and expiry, signed with HMAC-SHA256 under a
// key made when the application starts.
using System;
using System.Linq;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace Microsoft.Owin.Security.OAuth
{
    public static class AccessTokenFormat
    {
        /// <summary>
        /// Tokens carry only each claim's type and value, not the issuer or value type that
        /// Katana's serializer keeps.
        /// </summary>
        private static readonly byte[] Key = NewKey();

        public static string Protect(ClaimsIdentity identity, DateTimeOffset expires)
        {
            var ticket = new AccessTicket
            {
                AuthenticationType = identity.AuthenticationType,
                Expires = expires,
                Claims = identity.Claims.Select(c => new[] { c.Type, c.Value }).ToArray()
            };
            var payload = Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(ticket)));
            return payload + "." + Sign(payload);
        }

        /// <summary>
        /// A payload that is not Base64 throws here, where Katana's SecureDataFormat returns null.
        /// </summary>
        public static ClaimsIdentity Unprotect(string token)
        {
            var parts = token.Split('.');
            if (parts.Length != 2 || parts[1] != Sign(parts[0]))
            {
                return null;
            }
            var ticket = JsonConvert.DeserializeObject<AccessTicket>(Encoding.UTF8.GetString(Convert.FromBase64String(parts[0])));
            if (ticket.Expires < DateTimeOffset.UtcNow)
            {
                return null;
            }
            return new ClaimsIdentity(ticket.Claims.Select(c => new Claim(c[0], c[1])), ticket.AuthenticationType);
        }

        private static string Sign(string payload)
        {
            using (var hmac = new HMACSHA256(Key))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(payload)));
            }
        }

        private static byte[] NewKey()
        {
            var key = new byte[32];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(key);
            }
            return key;
        }

        private class AccessTicket
        {
            public string AuthenticationType { get; set; }

            public DateTimeOffset Expires { get; set; }

            public string[][] Claims { get; set; }
        }
    }
}
