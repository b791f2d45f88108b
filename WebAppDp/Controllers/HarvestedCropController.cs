/*
 * Exposes harvested-crop records as an authorized Web API under the harvestedCrop route prefix,
 * with shared handling in the base controller. It adds a lookup of records by crop. It also
 * converts between stored records and view models: incoming data gets its company from the
 * signed-in user, and outgoing data gains a per-unit cost and its crop.
 */
using bussines.Services;
using Data.Models;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Http;
using WebAppDp.Helpers;
using WebAppDp.ViewModels;
namespace WebAppDp.Controllers
{
    [RoutePrefix("harvestedCrop")]
    [Authorize()]
    public class HarvestedCropController : BaseController<HarvestedCrop, HarvestedCropViewModel> {

        public HarvestedCropService Service { get; set; }

        public HarvestedCropController(HarvestedCropService service) : base(service)
        {
            Service = service;
        }

        [Route("getByCrop/{CropId}")]
        [HttpGet]
        public async Task<IEnumerable<HarvestedCrop>> GetByCrop(long CropId)
        {
            return await Service.GetByCrop(CropId);
        }

        protected override HarvestedCrop ModelToData(HarvestedCropViewModel model)
        {
            HarvestedCrop dataModel = new HarvestedCrop();
            dataModel.Id = model.Id;
            // The company comes from the current user, not from the submitted view model.
            dataModel.CompanyId = IdentityHelper.CurrentUser.CompanyId;
            dataModel.CreatedAt = model.CreatedAt;
            dataModel.DateChange = model.DateChange;
            dataModel.Quantity = model.Quantity;
            dataModel.Cost = model.Cost;
            dataModel.CropId = model.CropId;
            return dataModel;
        }

        protected override HarvestedCropViewModel DataToModel(HarvestedCrop data)
        {
            float cost = 0;
            // Unit cost is Cost divided by Quantity only for positive quantities, so Cost 60 with
            // Quantity 20 gives 3. Otherwise it stays 0.
            if (data.Quantity > 0)  cost = data.Cost / data.Quantity;
            var vm = new HarvestedCropViewModel();
            vm.Id = data.Id;
            vm.CompanyId = data.CompanyId;
            vm.CreatedAt = data.CreatedAt;
            vm.DateChange = data.DateChange;
            vm.Quantity = data.Quantity;
            vm.Cost = data.Cost;
            vm.unitCost = cost;
            // The crop is loaded through a newly built CropController, waiting on its result, once
            // per converted record.
            vm.crop = new CropController().Get(data.CropId).Result;
            vm.CropId = data.CropId;
            return vm;
        }
    }
}
