/*
 * Builds a fresh User from the current thread principal's claims on each CurrentUser read.
 */
using System.Linq;
using System.Security.Claims;
using System.Threading;
using Data.Enums;
using Data.Models;

namespace WebAppDp.Helpers
{
    public static class IdentityHelper
    {
        public static User CurrentUser
        {
            get { return GetCurrentUser(); }
        }

        private static User GetCurrentUser()
        {
            var user = new User();
            var identity = Thread.CurrentPrincipal.Identity as ClaimsIdentity;
            // ToDictionary throws on duplicate claim types. A missing companyId, userId or role
            // claim throws KeyNotFoundException, and a principal without a ClaimsIdentity fails on
            // identity.Claims.
            var claims = identity.Claims.ToDictionary(c => c.Type, c => c.Value);
            user.CompanyId = long.Parse(claims["companyId"]);
            user.Id = long.Parse(claims["userId"]);
            user.Role = (UserRole) int.Parse(claims["role"]);
            return user;
        }
    }
}
