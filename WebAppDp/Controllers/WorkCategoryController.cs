/*
 * Exposes work categories to authenticated callers under the workCategory route prefix. Shared
 * behaviour is left to the generic base controller, which is built with a work category service.
 * This class only converts between the view model and the entity in both directions.
 */
using System.Web.Http;
using Data.Models;
using WebAppDp.Helpers;
using WebAppDp.ViewModels;

namespace WebAppDp.Controllers
{
    [RoutePrefix("workCategory")]
    [Authorize]
    public class WorkCategoryController : BaseController<WorkCategory, WorkCategoryViewModel>
    {
        public WorkCategoryController() : base(new bussines.Services.WorkCategoryService())
        {
        }

        protected override WorkCategory ModelToData(WorkCategoryViewModel model)
        {
            return new WorkCategory()
            {
                Id = model.Id,
                CompanyId = IdentityHelper.CurrentUser.CompanyId,
                Name = model.Name,
                Description = model.Description,
                Price = model.Price,
                AverageConsumption = model.AverageConsumption
            };
        }

        protected override WorkCategoryViewModel DataToModel(WorkCategory data)
        {
            return new WorkCategoryViewModel()
            {
                Id = data.Id,
                CompanyId = data.CompanyId,
                CreatedAt = data.CreatedAt,

                Name = data.Name,
                Description = data.Description,
                Price = data.Price,
                AverageConsumption = data.AverageConsumption,
            };
        }
    }
}
