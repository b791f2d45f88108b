/*
 * Forwards cost plan queries to static CostPlanRepository methods along with the inherited
 * Repository, and turns the work plan's text date bounds into dates first.
 */
using Data.Attributes;
using Data.Models;
using Data.Repositories;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace bussines.Services
{
   public class CostPlanService : BaseService<CostPlan>
   {
        public async Task<IEnumerable<CostPlan>> GetAllCrp(long crpId)
        {
            return  await CostPlanRepository.GetAllCrp(Repository, crpId);
        }

        public async Task<IEnumerable<WorkPlan>> GetWorkPlan(long companyId,string from,string to, bool type)
        {
            // Only the text before 'T' is parsed, so any time part is dropped and the bound is
            // midnight; text that does not start with yyyy-MM-dd throws FormatException.
            var fromDate = DateTime.ParseExact(from.Split('T')[0], "yyyy-MM-dd", CultureInfo.InvariantCulture);
            var toDate = DateTime.ParseExact(to.Split('T')[0], "yyyy-MM-dd", CultureInfo.InvariantCulture);

            return await CostPlanRepository.LoadWorkPlan(Repository, companyId, fromDate, toDate, type);
        }
    }
}
