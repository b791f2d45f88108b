// Stand-in for Microsoft.Owin.Security.OAuth.OAuthGrantResourceOwnerCredentialsContext: the password grant.
using System.Security.Claims;

namespace Microsoft.Owin.Security.OAuth
{
    /// <summary>
    /// Lacks Katana's ClientId, Scope and Validated(AuthenticationTicket).
    /// </summary>
    public class OAuthGrantResourceOwnerCredentialsContext : BaseValidatingContext
    {
        public OAuthGrantResourceOwnerCredentialsContext(OAuthAuthorizationServerOptions options, string userName, string password) : base(options)
        {
            UserName = userName;
            Password = password;
        }

        public string UserName { get; }

        public string Password { get; }

        public ClaimsIdentity Identity { get; private set; }

        public bool Validated(ClaimsIdentity identity)
        {
            Identity = identity;
            return Validated();
        }
    }
}
