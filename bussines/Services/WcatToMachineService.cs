/*
 * Extends the generic model service with a consumption query for one work and machinery pair.
 */
using Data.Models;
using Data.Repositories;
using System;
using System.Threading.Tasks;

namespace bussines.Services
{
    public class WcatToMachineService : BaseService<WcatToMachine>
    {
        public async Task<float> GetConsumption(long workId, long machineryId)
        {
            // Passes the inherited Repository into the static repository query.
            return await WcatToMachineRepository.GetConsumption(this.Repository, workId, machineryId);
        }
    }
}
