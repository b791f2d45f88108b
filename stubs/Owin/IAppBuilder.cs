// Stand-in for Owin.IAppBuilder: what Startup configures is kept in Properties for the host (OwinHttpModule).
using System.Collections.Generic;

namespace Owin
{
    public interface IAppBuilder
    {
        IDictionary<string, object> Properties { get; }
    }
}
