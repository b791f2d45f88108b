/*
 * Business record service that adds filtered lookups by company and by a from/to range given as
 * strings. Both queries run through repository helpers that receive this service's repository.
 */
using Data.Models;
using Data.Repositories;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace bussines.Services
{
    public class BusinessRecordService : BaseService<BusinessRecord>
    {
        public async Task<IEnumerable<BusinessRecord>> GetAllByType(bool type, long companyId, string from, string to)
        {
            return await BusinessRecordRepository.GetAllByType(Repository, type, companyId, from, to);
        }

        public async Task<IEnumerable<BusinessRecord>> GetAllFromTo(long companyId, string from, string to)
        {
            return await BusinessRecordRepository.GetAllFromTo(Repository, companyId, from, to);
        }
    }
}
