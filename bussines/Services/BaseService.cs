/*
 * Generic CRUD service over BaseModel types that sends storage calls to a BaseRepository created
 * in the constructor. Both Validator and Repository are settable, so a subclass can install a
 * validator or swap the store.
 */
using business;
using Data.Models;
using System.Collections.Generic;
using Data.Repositories;
using System.Threading.Tasks;
using System.Linq;
using bussines.Exceptions;
using Data.Interfaces;

namespace bussines.Services
{
    public class BaseService<T> : IService<T> where T : BaseModel
    {
        public IValidator<T> Validator { get; set; }
        public IRepository<T> Repository { get; set; }

        public BaseService()
        {
            Repository = new BaseRepository<T>();
        }

        public virtual async Task<IEnumerable<T>> GetAll(long companyId)
        {
            return await Repository.GetAll(companyId);
        }

        public virtual async Task<T> GetById(long id)
        {
            return await Repository.GetById(id);
        }

        public virtual async Task Delete(long id)
        {
            await Repository.Delete(id);
        }

        /// <summary>
        /// When a validator is set and reports errors, they are joined by newlines into one
        /// ValidationException and nothing is stored. Otherwise an Id of 0 creates the record, and
        /// any other Id updates it. The result is the long returned by the repository.
        /// </summary>
        public virtual async Task<long> Put(T model)
        {
            if (Validator != null)
            {
                IEnumerable<string> errors = Validator.Validate(model);

                if (errors.Count() > 0)
                {
                    throw new ValidationException(string.Join("\n", errors));
                }
            }

            if (model.Id != 0)
            {
                return await Repository.Update(model);
            }
            else
            {
                return await Repository.Create(model);
            }
        }
    }
}
