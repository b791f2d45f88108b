// Stand-in for Katana's Microsoft.Owin.Builder.AppBuilder.
using System.Collections.Generic;
using Owin;

namespace Microsoft.Owin.Builder
{
    /// <summary>
    /// Properties only; there is no Use or Build as in Katana.
    /// </summary>
    public class AppBuilder : IAppBuilder
    {
        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();
    }
}
