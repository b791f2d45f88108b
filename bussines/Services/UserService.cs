/*
 * Declares the user service as an ASP.NET Identity user store keyed by long ids on top of
 * BaseService, but every store member, including Dispose, throws NotImplementedException when
 * called.
 */
using Data.Models;
using Data.Repositories;
using Microsoft.AspNet.Identity;
using System;
using System.Threading.Tasks;

namespace bussines.Services
{
    public class UserService : BaseService<User>, IUserStore<User, long>
    {
        public Task CreateAsync(User user)
        {
            throw new NotImplementedException();
        }

        public Task DeleteAsync(User user)
        {
            throw new NotImplementedException();
        }

        public Task<User> FindByIdAsync(long userId)
        {
            throw new NotImplementedException();
        }

        public Task<User> FindByNameAsync(string userName)
        {
            throw new NotImplementedException();
        }

        public Task UpdateAsync(User user)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Dispose comes from the store's IDisposable contract, so a using block around this
        /// service would throw on exit.
        /// </summary>
        public void Dispose()
        {
            throw new NotImplementedException();
        }
    }
}
