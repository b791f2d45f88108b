/*
 * Adds a lookup of harvested crops by crop id, which passes straight to HarvestedCropRepository
 * with the inherited Repository.
 */
using Data.Attributes;
using Data.Models;
using Data.Repositories;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace bussines.Services
{
   public class HarvestedCropService : BaseService<HarvestedCrop>
    {
        public async Task<IEnumerable<HarvestedCrop>> GetByCrop(long CropId)
        {
            return await HarvestedCropRepository.GetByCrop(Repository, CropId);
        }
    }
}
