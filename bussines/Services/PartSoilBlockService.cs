/*
 * Adds two soil-block queries to the inherited BaseService operations for PartSoilBlock records,
 * passing the shared Repository to static repository methods.
 */
using Data.Models;
using Data.Repositories;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace bussines.Services
{
    public class PartSoilBlockService : BaseService<PartSoilBlock>
    {

        /// <summary>
        /// The parts are filtered by both soil block id and year.
        /// </summary>
        public async Task<IEnumerable<PartSoilBlock>> GetBySoilBlock(long id, long year)
        {
            return await PartSoilBlockRepository.GetBySoilBlock(Repository, id, year);
        }

        /// <summary>
        /// Removes every part that belongs to the given block.
        /// </summary>
        public async Task DeleteByBlock(long blockId)
        {
            await PartSoilBlockRepository.DeleteByBlock(Repository, blockId);
        }
    }
}
