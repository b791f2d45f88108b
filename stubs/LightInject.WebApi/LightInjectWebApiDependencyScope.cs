// Stand-in for LightInject.WebApi's request scope: what it creates is disposed with the request.
using System;
using System.Collections.Generic;
using System.Web.Http.Dependencies;

namespace LightInject.WebApi
{
    public class LightInjectWebApiDependencyScope : IDependencyScope
    {
        private readonly Scope scope;

        public LightInjectWebApiDependencyScope(Scope scope)
        {
            this.scope = scope;
        }

        public object GetService(Type serviceType)
        {
            return scope.TryGetInstance(serviceType);
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            return scope.GetAllInstances(serviceType);
        }

        public void Dispose()
        {
            scope.Dispose();
        }
    }
}
