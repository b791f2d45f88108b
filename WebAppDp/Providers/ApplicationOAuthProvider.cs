/*
 * Password-grant provider for the OWIN OAuth server: client authentication is accepted as it
 * comes, then user credentials decide whether a token with company, user and role claims is
 * issued.
 */
using System.Security.Claims;
using System.Threading.Tasks;
using bussines.Services;
using Data;
using Data.Repositories;
using Microsoft.Owin.Security.OAuth;

namespace WebAppDp.Providers
{
    public class ApplicationOAuthProvider : OAuthAuthorizationServerProvider
    {
        public override async Task ValidateClientAuthentication(OAuthValidateClientAuthenticationContext context)
        {
            context.Validated();
            // Awaits a completed task only so the async method contains an await.
            await Task.FromResult<object>(null);
        }

        //signs in the user with his hashed password and puts his company, id and role into the token
        public override async Task GrantResourceOwnerCredentials(OAuthGrantResourceOwnerCredentialsContext context)
        {
            // The password reaches the lookup only as Utils.GetHash output, never as typed.
            var user = await new UserService().Repository.CheckCredentials(context.UserName, Utils.GetHash(context.Password));
            if (user == null)
            {
                context.SetError("invalid_grant", "Uživatelské jméno nebo heslo je nesprávné.");
                return;
            }

            var identity = new ClaimsIdentity(context.Options.AuthenticationType);
            identity.AddClaim(new Claim("companyId", user.CompanyId.ToString()));
            identity.AddClaim(new Claim("userId", user.Id.ToString()));
            // The role goes into the claim as the enum's integer value, not its name.
            identity.AddClaim(new Claim("role", ((int)user.Role).ToString()));
            context.Validated(identity);
        }
    }
}
