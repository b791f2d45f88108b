/*
 * Declares no members of its own; all CropRelationship behaviour comes from BaseService.
 */
using Data.Attributes;
using Data.Enums;
using Data.Models;
using Data.Repositories;

namespace bussines.Services
{
    public class CropRelationshipService : BaseService<CropRelationship>
    {
    }
}
