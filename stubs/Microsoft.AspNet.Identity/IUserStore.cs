// Stand-in for Microsoft.AspNet.Identity (not served here): the user store interface that bussines.Services.UserService implements.
using System;
using System.Threading.Tasks;

namespace Microsoft.AspNet.Identity
{
    public interface IUserStore<TUser, in TKey> : IDisposable where TUser : class
    {
        Task CreateAsync(TUser user);

        Task UpdateAsync(TUser user);

        Task DeleteAsync(TUser user);

        Task<TUser> FindByIdAsync(TKey userId);

        Task<TUser> FindByNameAsync(string userName);
    }
}
