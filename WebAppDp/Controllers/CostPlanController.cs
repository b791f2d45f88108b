/*
 * Exposes cost plan records over HTTP to authenticated users and converts between CostPlan and
 * CostPlanViewModel through the two mapping overrides that BaseController calls. ModelToData
 * builds a CostPlan from an incoming view model and lets optional date strings replace the typed
 * dates. DataToModel fills an outgoing view model and looks up its linked machinery, work
 * category, stock item and fuel item by calling other controllers. Two extra endpoints list cost
 * plans for one crpId and load a work plan for the caller's company over a period. Both wait
 * synchronously on the service's task results.
 */
using bussines.Services;
using Data.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Http;
using WebAppDp.Helpers;
using WebAppDp.ViewModels;

namespace WebAppDp.Controllers
{
    /// <summary>
    /// The extra endpoints below answer at costPlan/crp/{crpId} and costPlan/loadWorkPlan.
    /// </summary>
    [RoutePrefix("costPlan")]
    [Authorize]
    public class CostPlanController : BaseController<CostPlan, CostPlanViewModel>
    {
        /// <summary>
        /// Both endpoints below read this property, not the service passed to the base constructor,
        /// so it must hold a CostPlanService before they run.
        /// </summary>
        public CostPlanService Service { get; set; }
        public CostPlanController(CostPlanService service) : base(service) { }
        [Route("crp/{crpId}")]
        [HttpGet]
        public async Task<IEnumerable<CostPlanViewModel>> GetAllCrp(long crpId) {
            // GetAllCrp's Result is awaited inside a thread-pool task, and the finished list is
            // handed to DataToModels.
            return await Task.Run(() => DataToModels(Service.GetAllCrp(crpId).Result));
        }

        [Route("loadWorkPlan")]
        [HttpPost]
        public async Task<IEnumerable<Data.Attributes.WorkPlan>> LoadWorkPlan(FromToViewModel model)
        {
            // The company comes from the signed-in user, not from the request body, so the work
            // plan is limited to the caller's company.
            var companyId = IdentityHelper.CurrentUser.CompanyId;
            // Result blocks until the service finishes, and Task.FromResult only wraps the value
            // that is already finished.
            return await Task.FromResult(Service.GetWorkPlan(companyId, model.From, model.To, model.Type).Result);
        }
        /// <summary>
        /// A non-null date string takes precedence over its typed date field. DateTimeOffset.Parse
        /// throws FormatException on an unreadable string, so one bad string fails the whole
        /// conversion.
        /// </summary>
        protected override CostPlan ModelToData(CostPlanViewModel model)
        {
            var dateApplication = model.DateApplication;
            var dateCreate = model.DateCreate;
            if (model.DateApplicationString != null)
            {
                dateApplication = DateTimeOffset.Parse(model.DateApplicationString);
            }
            if (model.DateCreateString != null)
            {
                dateCreate = DateTimeOffset.Parse(model.DateCreateString);
            }
            return new CostPlan()
            {
                ActualCosts = model.ActualCosts,
                AnticipatedCosts = model.AnticipatedCosts,
                CreatedAt = model.CreatedAt,
                CrpId = model.CrpId,
                Dosage = model.Dosage,
                Id = model.Id,
                Status = model.Status,
                StockItemId = model.StockItemId,
                DateCreate = dateCreate,
                MachineryId = model.MachineryId,
                WorkId = model.WorkId,
                Quantiy = model.Quantiy,
                N = model.N, S=model.S, P=model.P, K=model.K, FuelId = model.FuelId,
                DateApplication = dateApplication
            };
        }

        /// <summary>
        /// Each positive id triggers a blocking Get on a newly built controller, so one record can
        /// need up to four lookups. An id of zero or below leaves that part as an empty view model.
        /// For example, MachineryId 5 with WorkId 0 fills machinery but leaves workCategory as a
        /// new WorkCategoryViewModel.
        /// </summary>
        protected override CostPlanViewModel DataToModel(CostPlan data)
        {
            var machinery = new MachineryViewModel();
            var workCategory = new WorkCategoryViewModel();
            var stockItem = new StockItemViewModel();
            var fuelItem = new StockItemViewModel();
            // One StockItemService backs both the stock item lookup and the fuel lookup.
            StockItemService stockItemService = new StockItemService();
            if (data.MachineryId > 0)
            {
                var controller = new MachineryController();
                machinery = controller.Get(data.MachineryId).Result;
            }
            if (data.WorkId > 0)
            {
                var controller = new WorkCategoryController();
                workCategory = controller.Get(data.WorkId).Result;
            }
            if (data.StockItemId > 0)
            {
                var controller = new StockItemController(stockItemService);
                stockItem = controller.Get(data.StockItemId).Result;
            }
            if (data.FuelId > 0)
            {
                var controller = new StockItemController(stockItemService);
                fuelItem = controller.Get(data.FuelId).Result;
            }
            // Every mapped record starts with openStatus false.
            return new CostPlanViewModel()
            {
                ActualCosts = data.ActualCosts,
                AnticipatedCosts = data.AnticipatedCosts,
                CreatedAt = data.CreatedAt,
                CrpId = data.CrpId,
                Dosage = data.Dosage,
                Id = data.Id,
                Status = data.Status,
                StockItemId = data.StockItemId,
                MachineryId = data.MachineryId,
                WorkId = data.WorkId,
                Quantiy = data.Quantiy,
                N = data.N, S=data.S, P=data.P, K=data.K,
                machinery = machinery,
                stockItem = stockItem,
                workCategory = workCategory,
                openStatus = false,
                FuelId = data.FuelId,
                fuelItem = fuelItem,
                DateCreate = data.DateCreate,
                DateApplication = data.DateApplication
            };
        }
    }
}
