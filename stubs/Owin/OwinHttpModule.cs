// Stand-in for Katana's Microsoft.Owin.Host.SystemWeb: finds Startup by the owin:appStartup setting, runs its
// Configuration once, then for each ASP.NET request: signs in a bearer token, answers the token endpoint with the
// project's provider (over plain HTTP only with AllowInsecureHttp, as Katana does), and hands requests that match a
// Web API route to Web API; the rest go on to ASP.NET.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Http;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Routing;
using Microsoft.Owin.Builder;
using Microsoft.Owin.Security.OAuth;
using Newtonsoft.Json;
using Owin;

namespace Microsoft.Owin.Host.SystemWeb
{
    public class OwinHttpModule : IHttpModule
    {
        private static readonly object Gate = new object();
        private static AppBuilder app;
        private static HttpMessageInvoker webApi;

        public void Init(HttpApplication application)
        {
            lock (Gate)
            {
                if (app == null)
                {
                    var builder = new AppBuilder();
                    // Only the owin:appStartup setting is read, and without it this throws; Katana
                    // also finds an OwinStartup attribute or a class named Startup.
                    var startup = Type.GetType(ConfigurationManager.AppSettings["owin:appStartup"], true);
                    startup.GetMethod("Configuration").Invoke(Activator.CreateInstance(startup), new object[] { builder });
                    var configuration = Get<HttpConfiguration>(builder, AppBuilderExtensions.WebApi);
                    if (configuration != null)
                    {
                        configuration.EnsureInitialized();
                        webApi = new HttpMessageInvoker(new HttpServer(configuration));
                    }
                    app = builder;
                }
            }
            application.AuthenticateRequest += (sender, e) => Authenticate(application.Context);
            application.PostAuthenticateRequest += (sender, e) => Dispatch(application);
        }

        public void Dispose()
        {
        }

        private static T Get<T>(AppBuilder builder, string key) where T : class
        {
            object value;
            return builder.Properties.TryGetValue(key, out value) ? (T)value : null;
        }

        private static void Authenticate(HttpContext context)
        {
            var header = context.Request.Headers["Authorization"];
            if (Get<OAuthBearerAuthenticationOptions>(app, AppBuilderExtensions.BearerAuthentication) == null
                || header == null || !header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            var identity = AccessTokenFormat.Unprotect(header.Substring(7).Trim());
            if (identity != null)
            {
                context.User = new ClaimsPrincipal(identity);
                Thread.CurrentPrincipal = context.User;
            }
        }

        private static void Dispatch(HttpApplication application)
        {
            var context = application.Context;
            var server = Get<OAuthAuthorizationServerOptions>(app, AppBuilderExtensions.AuthorizationServer);
            if (server != null && context.Request.HttpMethod == "POST"
                && (server.AllowInsecureHttp || context.Request.IsSecureConnection)
                && string.Equals(context.Request.Path, server.TokenEndpointPath.Value, StringComparison.OrdinalIgnoreCase))
            {
                IssueToken(context, server);
                application.CompleteRequest();
                return;
            }
            var configuration = Get<HttpConfiguration>(app, AppBuilderExtensions.WebApi);
            if (configuration == null)
            {
                return;
            }
            var request = ToRequestMessage(context.Request);
            if (configuration.Routes.GetRouteData(request) == null)
            {
                request.Dispose();
                return;
            }
            var principal = context.User;
            request.SetRequestContext(new HttpRequestContext
            {
                Principal = principal,
                Configuration = configuration,
                Url = new UrlHelper(request),
                VirtualPathRoot = configuration.VirtualPathRoot,
                IsLocal = context.Request.IsLocal,
                IncludeErrorDetail = context.Request.IsLocal
            });
            var response = Task.Run(() =>
            {
                Thread.CurrentPrincipal = principal;
                return webApi.SendAsync(request, CancellationToken.None);
            }).Result;
            WriteResponse(response, context.Response);
            application.CompleteRequest();
        }

        private static void IssueToken(HttpContext context, OAuthAuthorizationServerOptions options)
        {
            var form = context.Request.Form;
            // The client context gets no client_id or Basic credentials, which Katana reads from
            // the request before ValidateClientAuthentication.
            var client = new OAuthValidateClientAuthenticationContext(options);
            var grant = new OAuthGrantResourceOwnerCredentialsContext(options, form["username"], form["password"]);
            Task.Run(() => options.Provider.ValidateClientAuthentication(client)).Wait();
            var error = client.IsValidated ? null : client.Error ?? "invalid_client";
            // Only the password grant is answered; Katana also handles authorization_code,
            // refresh_token, client_credentials and custom grant types.
            if (error == null && form["grant_type"] != "password")
            {
                error = "unsupported_grant_type";
            }
            if (error == null)
            {
                // Katana also calls ValidateTokenRequest and TokenEndpoint around this step; here
                // only these two provider methods run.
                Task.Run(() => options.Provider.GrantResourceOwnerCredentials(grant)).Wait();
                error = grant.IsValidated && grant.Identity != null ? null : grant.Error ?? "invalid_grant";
            }
            var body = new Dictionary<string, object>();
            if (error == null)
            {
                body["access_token"] = AccessTokenFormat.Protect(grant.Identity, DateTimeOffset.UtcNow + options.AccessTokenExpireTimeSpan);
                body["token_type"] = "bearer";
                body["expires_in"] = (long)options.AccessTokenExpireTimeSpan.TotalSeconds;
            }
            else
            {
                context.Response.StatusCode = 400;
                body["error"] = error;
                if (grant.ErrorDescription != null)
                {
                    body["error_description"] = grant.ErrorDescription;
                }
            }
            context.Response.ContentType = "application/json";
            context.Response.Write(JsonConvert.SerializeObject(body));
        }

        private static HttpRequestMessage ToRequestMessage(HttpRequest source)
        {
            var request = new HttpRequestMessage(new HttpMethod(source.HttpMethod), source.Url)
            {
                Content = new StreamContent(source.InputStream)
            };
            foreach (var name in source.Headers.AllKeys)
            {
                var values = source.Headers.GetValues(name);
                if (!request.Headers.TryAddWithoutValidation(name, values))
                {
                    request.Content.Headers.TryAddWithoutValidation(name, values);
                }
            }
            return request;
        }

        private static void WriteResponse(HttpResponseMessage source, HttpResponse response)
        {
            response.StatusCode = (int)source.StatusCode;
            var headers = source.Headers.AsEnumerable();
            if (source.Content != null)
            {
                headers = headers.Concat(source.Content.Headers);
            }
            foreach (var header in headers.Where(h => h.Key != "Content-Length" && h.Key != "Transfer-Encoding"))
            {
                if (header.Key == "Content-Type")
                {
                    response.ContentType = string.Join(", ", header.Value);
                    continue;
                }
                foreach (var value in header.Value)
                {
                    response.AppendHeader(header.Key, value);
                }
            }
            if (source.Content != null)
            {
                var bytes = source.Content.ReadAsByteArrayAsync().Result;
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
        }
    }
}
