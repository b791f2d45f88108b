/*
 * Manages soil blocks on top of BaseService, creating a block's parts right after the block and
 * deleting them before it; part counts come from a static repository query.
 */
using Data.Models;
using Data.Repositories;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace bussines.Services
{
    public class SoilBlockService : BaseService<SoilBlock>
    {
        public async Task<IEnumerable<PartSoilBlock>> PutAndGetParts(SoilBlock model, int partsCount)
        {
            PartSoilBlockService service = new PartSoilBlockService();
            long soilBlockId = base.Put(model).Result;
            // Each pass adds one part stamped with the current UTC year, so partsCount 3 gives
            // three parts; zero or less adds none.
            for (int k = 0; k < partsCount; k++)
            {
                await service.Put(new PartSoilBlock()
                {
                    CreatedAt=DateTime.UtcNow,
                    MarketingYear=DateTime.UtcNow.Year,
                    SoilBlockId= soilBlockId,
                    Description="test"
                });
            }
            return await service.GetBySoilBlock(soilBlockId, DateTime.UtcNow.Year);
        }

        public override async Task Delete(long id)
        {
            PartSoilBlockService service = new PartSoilBlockService();
            // Parts go first so none is left holding the id of a removed block.
            await service.DeleteByBlock(id);
            await base.Delete(id);
        }

        public async Task<Dictionary<long, int>> GetBlocksPartsCount(IEnumerable<long> ids, long year)
        {
            return await SoilBlockRepository.GetBlocksPartCount(Repository, ids, year);
        }
    }
}
