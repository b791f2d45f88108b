/*
 * Generic data-access contract for BaseModel types; GetAll is scoped by company, and Create and
 * Update return a long.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Data.Models;

namespace Data.Interfaces
{
	public interface IRepository<T> where T : BaseModel
	{
		Task<IEnumerable<T>> GetAll(long companyId);
		Task<T> GetById(long id);
		Task Delete(long id);
		Task<long> Create(T model);
		Task<long> Update(T model);
	}
}
