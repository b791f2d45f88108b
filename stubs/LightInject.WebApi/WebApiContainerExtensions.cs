// Stand-in for LightInject.WebApi's container extensions.
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Web.Http;
using System.Web.Http.Controllers;
using LightInject.WebApi;

namespace LightInject
{
    public static class WebApiContainerExtensions
    {
        // Registers the ApiControllers of the calling assembly, one instance a request.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterApiControllers(this IServiceRegistry serviceRegistry)
        {
            var controllers = Assembly.GetCallingAssembly().GetTypes()
                .Where(t => !t.IsAbstract && typeof(IHttpController).IsAssignableFrom(t));
            foreach (var controller in controllers)
            {
                serviceRegistry.Register(controller, new PerRequestLifeTime());
            }
        }

        // Web API creates its controllers through the container, in a scope a request.
        public static void EnableWebApi(this IServiceContainer serviceContainer, HttpConfiguration httpConfiguration)
        {
            httpConfiguration.DependencyResolver = new LightInjectWebApiDependencyResolver(serviceContainer);
        }
    }
}
