/*
 * Gives WorkCategory models the generic service behaviour with no additions.
 */
using Data.Models;

namespace bussines.Services
{
    public class WorkCategoryService : BaseService<WorkCategory>
    {
    }
}
