// Stand-in for Katana's Use... extensions (OAuth server, bearer tokens, Web API): each hands its options to the host.
using System.Web.Http;
using Microsoft.Owin.Security.OAuth;

namespace Owin
{
    /// <summary>
    /// Each method only stores its argument in Properties, unlike Katana, which adds middleware to
    /// the request pipeline.
    /// </summary>
    public static class AppBuilderExtensions
    {
        public const string AuthorizationServer = "oauth.AuthorizationServer";
        public const string BearerAuthentication = "oauth.BearerAuthentication";
        public const string WebApi = "webapi.Configuration";

        public static IAppBuilder UseOAuthAuthorizationServer(this IAppBuilder app, OAuthAuthorizationServerOptions options)
        {
            app.Properties[AuthorizationServer] = options;
            return app;
        }

        public static IAppBuilder UseOAuthBearerAuthentication(this IAppBuilder app, OAuthBearerAuthenticationOptions options)
        {
            app.Properties[BearerAuthentication] = options;
            return app;
        }

        public static IAppBuilder UseWebApi(this IAppBuilder app, HttpConfiguration configuration)
        {
            app.Properties[WebApi] = configuration;
            return app;
        }
    }
}
