// Stand-in for Microsoft.Owin.Security.OAuth.OAuthAuthorizationServerOptions.
using System;

namespace Microsoft.Owin.Security.OAuth
{
    /// <summary>
    /// Lacks AuthorizeEndpointPath, AccessTokenFormat and other Katana options.
    /// </summary>
    public class OAuthAuthorizationServerOptions
    {
        public string AuthenticationType { get; set; } = "Bearer";

        public bool AllowInsecureHttp { get; set; }

        public PathString TokenEndpointPath { get; set; }

        public TimeSpan AccessTokenExpireTimeSpan { get; set; } = TimeSpan.FromMinutes(20);

        public OAuthAuthorizationServerProvider Provider { get; set; }
    }
}
