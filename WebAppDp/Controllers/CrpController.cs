/*
 * Serves HTTP GET endpoints under the "crp" prefix for crop rotation plans, plan status and stock
 * alarms, each scoped to the company of the signed-in user. Plan endpoints fetch entities from
 * CropRotationPlanService, keep only the caller's company's plans, and map them through
 * DataToModel. DataToModel also fills in the linked part soil block and crop by calling the Get
 * actions of PartSoilBlockController and CropController. The status and alarm endpoints pass the
 * year and company id to the service and return its results unmapped.
 */
using Data.Attributes;
using Data.Models;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Http;
using WebAppDp.ViewModels;
using System.Linq;
using WebAppDp.Helpers;

namespace WebAppDp.Controllers
{
    [RoutePrefix("crp")]
    [Authorize]
    public class CrpController : BaseController<CropRotationPlan, CrpViewModel>
    {
        /// <summary>
        /// The same service instance goes to the base constructor and to the Service property, so
        /// this class can call the plan-specific methods of the concrete service type.
        /// </summary>
        public CrpController(bussines.Services.CropRotationPlanService service) : base(service)
        {
            Service = service;
        }

        public bussines.Services.CropRotationPlanService Service { get; set; }

        [Route("crp/{partSoilBlockId}")]
        [HttpGet]
        public async Task<CrpViewModel> GetCrpByPartId(long partSoilBlockId)
        {
            long companyId = IdentityHelper.CurrentUser.CompanyId;
            var plan = Service.GetCrpByPartId(partSoilBlockId).Result;
            // A plan owned by another company becomes null, so the caller sees the same result as
            // for a missing plan; a plan with CompanyId 7 requested by a user of company 3 yields
            // null.
            if (plan != null && plan.CompanyId != companyId) plan = null;

            return await Task.FromResult(DataToModel(plan));
        }

        #region getAllCropRotationsByYear
        [Route("all/{year}")]
        [HttpGet]
        public async Task<IEnumerable<CrpViewModel>> GetAll(long year)
        {
            long companyId = IdentityHelper.CurrentUser.CompanyId;

            // Here the company filter happens inside the service, which receives companyId
            // alongside the year.
            return await Task.FromResult(DataToModels(Service.GetPlansByYear(year, companyId).Result));
        }
        #endregion

        #region getBy
        [HttpGet]
        [Route("getBy/{year}/part/{partSoilBlockId}")]
        public async Task<IEnumerable<CrpViewModel>> GetBy(long year, long partSoilBlockId)
        {
           long companyId = IdentityHelper.CurrentUser.CompanyId;
           // The service is queried by year and part id only, so null entries are dropped here and
           // only plans whose CompanyId matches the caller's are kept.
           var data = Service.GetPlansByYearPartSoilBlockId(  year, partSoilBlockId).Result
               .Where(p => p != null && p.CompanyId == companyId);

            return await Task.FromResult(DataToModels(data));
        }
        #endregion


        #region dolu boş ekilebilitilen uygujn olmayan
        [Route("actualCropStatus/{year}")]
        [HttpGet]
        public async Task<IEnumerable<ActualCropStatus>> ActualCropStatus(long year)
        {
            long companyId = IdentityHelper.CurrentUser.CompanyId;
            // The service result is returned as is, with no view model mapping.
            return await Task.FromResult(Service.ActualCropStatus(year, companyId).Result);
        }

        #endregion

        #region mineral gubre stok azlık alarem

        [Route("stockMaterialAlarm/{year}")]
        [HttpGet]
        public async Task<IEnumerable<StockAlarmItem>> StockMaterialAlarm(long year)
        {
            long companyId = IdentityHelper.CurrentUser.CompanyId;
            // The alarm list comes straight from the service for the given year and the caller's
            // company.
            return await Task.FromResult(Service.StockMaterialAlarm(year, companyId).Result);
        }

        #endregion

        #region fuel istenilen ve stoktaki miktar alarem

        [Route("stockFuelAlarm/{year}")]
        [HttpGet]
        public async Task<IEnumerable<StockAlarmFuel>> StockFuelAlarm(long year)
        {
            long companyId = IdentityHelper.CurrentUser.CompanyId;
            return await Task.FromResult(Service.StockFuelAlarm(year, companyId).Result);
        }
        #endregion

        #region dönüşüm methodlari

        public IEnumerable<CrpViewModel> DataToModels(IEnumerable<CropRotationPlan> data)
        {
            // Select is lazy, so each DataToModel call and its nested lookups run only when the
            // result is enumerated; a null argument makes Select throw ArgumentNullException.
            return data.Select(p => DataToModel(p));
        }

        protected override CropRotationPlan ModelToData(CrpViewModel model)
        {
            CropRotationPlan item = new CropRotationPlan();
            item.AverageYield = model.AverageYield;
            item.Costs = model.Costs;
            item.CreatedAt = model.CreatedAt;
            item.CropId = model.CropId;
            item.DateChange = model.DateChange;
            item.Description = model.Description;
            item.Id = model.Id;
            item.PartSoilBlockId = model.PartSoilBlockId;
            // CompanyId comes from the current user rather than the model, so whatever company the
            // client sends is overwritten with the caller's.
            item.CompanyId = IdentityHelper.CurrentUser.CompanyId;
            item.RealCost = model.RealCost;
            item.HarvestedStatus = model.HarvestedStatus;
            item.HarvestedQuantity = model.HarvestedQuantity;
            return item;
        }

        protected override CrpViewModel DataToModel(CropRotationPlan data)
        {
            // Both helper controllers are created on every call, even when data is null.
            PartSoilBlockController partSoilBlockController = new PartSoilBlockController(new bussines.Services.PartSoilBlockService());
            CropController cropController = new CropController();
            // Mapping null to null is what lets GetCrpByPartId return nothing for a missing or
            // foreign plan.
            if (data == null) return null;
            else
            {
                CrpViewModel model = new CrpViewModel();
                model.AverageYield = data.AverageYield;
                model.Costs = data.Costs;
                model.CreatedAt = data.CreatedAt;
                model.CropId = data.CropId;
                model.DateChange = data.DateChange;
                model.Description = data.Description;
                model.Id = data.Id;
                model.PartSoilBlockId = data.PartSoilBlockId;
                model.CompanyId = data.CompanyId;
                // Each mapped plan waits on two extra lookups, one for its part soil block here
                // and one for its crop on the next line.
                model.partSoilBlock = partSoilBlockController.Get(data.PartSoilBlockId).Result;
                model.crop = cropController.Get(data.CropId).Result;
                model.RealCost = data.RealCost;
                model.HarvestedStatus = data.HarvestedStatus;
                model.HarvestedQuantity = data.HarvestedQuantity;

                return model;
            }

        }
        #endregion
    }
}
