// Stand-in for Microsoft.Owin.Security.OAuth.OAuthBearerAuthenticationOptions: bearer tokens of this application's
// authorization server are accepted.
namespace Microsoft.Owin.Security.OAuth
{
    public class OAuthBearerAuthenticationOptions
    {
    }
}
