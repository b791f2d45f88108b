// Stand-in for Katana's BaseValidatingContext: a provider call that validates or sets an error.
namespace Microsoft.Owin.Security.OAuth
{
    /// <summary>
    /// This class is not generic and has no HasError, Rejected or ErrorUri, unlike Katana's
    /// BaseValidatingContext&lt;TOptions&gt;.
    /// </summary>
    public class BaseValidatingContext
    {
        public BaseValidatingContext(OAuthAuthorizationServerOptions options)
        {
            Options = options;
        }

        public OAuthAuthorizationServerOptions Options { get; }

        public bool IsValidated { get; private set; }

        public string Error { get; private set; }

        public string ErrorDescription { get; private set; }

        public bool Validated()
        {
            IsValidated = true;
            Error = null;
            return true;
        }

        public void SetError(string error, string errorDescription)
        {
            IsValidated = false;
            Error = error;
            ErrorDescription = errorDescription;
        }
    }
}
