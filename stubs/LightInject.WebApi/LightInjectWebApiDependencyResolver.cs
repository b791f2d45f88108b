// Stand-in for LightInject.WebApi's dependency resolver: services Web API asks for and the container does not hold
// come back null, so Web API uses its defaults.
using System;
using System.Collections.Generic;
using System.Web.Http.Dependencies;

namespace LightInject.WebApi
{
    public class LightInjectWebApiDependencyResolver : IDependencyResolver
    {
        private readonly IServiceContainer serviceContainer;

        public LightInjectWebApiDependencyResolver(IServiceContainer serviceContainer)
        {
            this.serviceContainer = serviceContainer;
        }

        public IDependencyScope BeginScope()
        {
            return new LightInjectWebApiDependencyScope(serviceContainer.BeginScope());
        }

        public object GetService(Type serviceType)
        {
            return serviceContainer.TryGetInstance(serviceType);
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            return serviceContainer.GetAllInstances(serviceType);
        }

        public void Dispose()
        {
        }
    }
}
