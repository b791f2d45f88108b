/*
 * Builds the OWIN pipeline. Configuration first adds the OAuth token server and bearer-token
 * authentication, then the Web API. Tokens are issued at /token by ApplicationOAuthProvider and
 * last one day. The Web API uses a LightInject container that creates the API controllers and the
 * registered business services, writes JSON with camelCase property names, and maps both the
 * attribute routes, including those inherited from base controllers, and the conventional
 * api/{controller}/{id} route.
 */
using System.Web.Http;
using LightInject;
using Microsoft.Owin;
using Microsoft.Owin.Security.OAuth;
using WebAppDp.Providers;
using Owin;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Routing;
using bussines.Services;

namespace WebAppDp
{
    public class Startup
    {
        public void ConfigureAuth(IAppBuilder app)
        {
            // Plain HTTP is allowed for token requests only when the AllowInsecureHttp app setting
            // is exactly the string "true"; any other value, or a missing setting, keeps it off.
            OAuthAuthorizationServerOptions serverOptions = new OAuthAuthorizationServerOptions()
            {
                AllowInsecureHttp = System.Configuration.ConfigurationManager.AppSettings["AllowInsecureHttp"] == "true",
                TokenEndpointPath = new PathString("/token"),
                AccessTokenExpireTimeSpan = System.TimeSpan.FromDays(1),
                Provider = new ApplicationOAuthProvider()
            };
            // The server issues tokens at /token, and the bearer middleware reads them on later
            // requests so that [Authorize] controllers see an authenticated user.
            app.UseOAuthAuthorizationServer(serverOptions);
            app.UseOAuthBearerAuthentication(new OAuthBearerAuthenticationOptions());
        }

        public void ConfigureWebApi(IAppBuilder app)
        {
            var httpConfiguration = new HttpConfiguration();
            var serviceContainer = new ServiceContainer();
            // Controllers are registered with the container, and EnableWebApi makes Web API create
            // them through it, so constructor parameters such as BankAccountService are injected.
            serviceContainer.RegisterApiControllers();

            serviceContainer.EnableWebApi(httpConfiguration);

            // Concrete services are registered for constructors that ask for the class itself; the
            // IService registrations below serve constructors that ask for the interface.
            serviceContainer.Register<CompanyService>();
            serviceContainer.Register<SoilBlockService>();
            serviceContainer.Register<StockItemService>();
            serviceContainer.Register<VendorService>();
            serviceContainer.Register<PartSoilBlockService>();
            serviceContainer.Register<WcatToMachineService>();
            serviceContainer.Register<HarvestedCropService>();
            serviceContainer.Register<CostPlanService>();
            serviceContainer.Register<BusinessRecordService>();
            serviceContainer.Register<BankAccountService>();
            serviceContainer.Register<CropRotationPlanService>();
            serviceContainer.Register<InvoiceService>();
            serviceContainer.Register<business.IService<Data.Models.Address>, AddressService>();
            serviceContainer.Register<business.IService<Data.Models.Contact>, ContactService>();
            serviceContainer.Register<business.IService<Data.Models.Company>, CompanyService>();
            serviceContainer.Register<business.IService<Data.Models.User>, UserService>();
            serviceContainer.Register<business.IService<Data.Models.Vendor>, VendorService>();

            // Web API routes
            httpConfiguration.Formatters.JsonFormatter.SerializerSettings.ContractResolver
                = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver();

            // InheritedRouteProvider lets the Route attributes on BaseController actions apply to
            // each derived controller, combined with that controller's RoutePrefix.
            httpConfiguration.MapHttpAttributeRoutes(new InheritedRouteProvider());

            httpConfiguration.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );
            app.UseWebApi(httpConfiguration);
        }

        public class InheritedRouteProvider : DefaultDirectRouteProvider
        {
            /// <summary>
            /// Reads route attributes with inherit: true; the default provider does not look at
            /// base-class methods, so the routes of BaseController actions would not be registered.
            /// </summary>
            protected override IReadOnlyList<IDirectRouteFactory> GetActionRouteFactories(HttpActionDescriptor actionDescriptor)
            {
                // Distinct: Mono gives an attribute of a method declared in a base class twice
                return actionDescriptor.GetCustomAttributes<IDirectRouteFactory>(inherit: true).Distinct().ToList();
            }
        }

        /// <summary>
        /// Authentication is added first so that its middleware runs ahead of the Web API in the
        /// pipeline.
        /// </summary>
        public void Configuration(IAppBuilder app)
        {
            ConfigureAuth(app);
            ConfigureWebApi(app);
        }
    }
}
