// Stand-in for Microsoft.Owin.Security.OAuth.OAuthValidateClientAuthenticationContext.
namespace Microsoft.Owin.Security.OAuth
{
    /// <summary>
    /// Lacks ClientId and TryGetFormCredentials.
    /// </summary>
    public class OAuthValidateClientAuthenticationContext : BaseValidatingContext
    {
        public OAuthValidateClientAuthenticationContext(OAuthAuthorizationServerOptions options) : base(options)
        {
        }
    }
}
