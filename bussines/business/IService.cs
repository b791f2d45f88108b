/*
 * Declares the data operations a model service offers: an assignable validator, company-scoped
 * listing, lookup, delete and put.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Data.Models;
using bussines;

namespace business
{
    public interface IService<T> where T : BaseModel
    {
        IValidator<T> Validator { get; set; }
        Task<IEnumerable<T>> GetAll(long companyId);
        Task<T> GetById(long id);
        Task Delete(long id);
        Task<long> Put(T model);
    }
}
