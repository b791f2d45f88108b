/*
 * Serves part soil blocks through the base controller and adds one lookup that lists the parts of
 * a soil block for a given year as view models. Conversion in both directions is handed to
 * PartSoilBlockHelper.
 */
using business;
using bussines.Services;
using Data.Models;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Http;
using WebAppDp.Helpers;
using WebAppDp.ViewModels;

namespace WebAppDp.Controllers
{
    [RoutePrefix("partsoilblock")]
    [Authorize]
    public class PartSoilBlockController : BaseController<PartSoilBlock, PartSoilBlockViewModel>
    {

        public PartSoilBlockService Service { get; set; }

        public PartSoilBlockController(PartSoilBlockService service) : base(service)
        {
            Service = service;
        }


        [HttpGet, Route("GetPartBySoilBlockId/{SoilBlockId}/year/{year}")]
        public async Task<IEnumerable<PartSoilBlockViewModel>> GetPartBySoilBlockId(long SoilBlockId, long year)
        {
            // Waits on the service task with .Result and then wraps the mapped list in a completed
            // task, so the work runs synchronously inside this async method.
            return await Task.FromResult(DataToModels(Service.GetBySoilBlock(SoilBlockId,year).Result));
        }

        protected override PartSoilBlock ModelToData(PartSoilBlockViewModel model)
        {
            return PartSoilBlockHelper.ModelToData(model);
        }

        protected override PartSoilBlockViewModel DataToModel(PartSoilBlock data)
        {
            return PartSoilBlockHelper.DataToModel(data);
        }
    }
}
