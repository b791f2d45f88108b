/*
 * Looks up a company's production vendor by passing the inherited Repository and company id to a
 * static VendorRepository query.
 */
using Data.Models;
using Data.Repositories;
using System;
using System.Threading.Tasks;

namespace bussines.Services
{
    public class VendorService : BaseService<Vendor>
    {
        public async Task<Vendor> GetProductionVendor(long companyId)
        {
            return await VendorRepository.GetProductionVendor(Repository, companyId);
        }
    }
}
