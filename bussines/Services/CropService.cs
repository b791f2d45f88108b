/*
 * Declares no members of its own; all Crop behaviour comes from BaseService.
 */
using Data.Models;
using Data.Repositories;

namespace bussines.Services
{
   public class CropService : BaseService<Crop>
    {
    }
}
