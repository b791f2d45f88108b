/*
 * Declares no members of its own; all CropItem behaviour comes from BaseService.
 */
using Data.Models;
using Data.Repositories;

namespace bussines.Services 
{
    public class CropItemService : BaseService<CropItem>
    {
    }
}
