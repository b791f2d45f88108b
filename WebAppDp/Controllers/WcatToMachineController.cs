/*
 * Serves machine consumption records under "machineConsumption" to authenticated users, inheriting
 * CRUD from BaseController. ModelToData and DataToModel copy the same five fields in each
 * direction, with no company stamping or derived values. One extra route returns a single
 * consumption figure for a pair of work and machinery ids.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using WebAppDp.ViewModels;

namespace WebAppDp.Controllers
{
    [RoutePrefix("machineConsumption")]
    [Authorize]
    public class WcatToMachineController : BaseController<Data.Models.WcatToMachine, WcatToMachineViewModel>
    {
        private bussines.Services.WcatToMachineService Service { get; set; }

        public WcatToMachineController(bussines.Services.WcatToMachineService service):base(service)
        {
            Service = service;
        }
        [Route("work/{workId}/machinery/{machineryId}")]
        [HttpGet]

        public async Task<float> GetConsumption(long workId, long machineryId)
        {
            // Both ids come from the route, and the float computed by the service is returned
            // directly without conversion.
            return await Service.GetConsumption(workId, machineryId);
        }
        protected override Data.Models.WcatToMachine ModelToData(WcatToMachineViewModel model)
        {
            // CreatedAt and Id are taken from the client as sent, unlike the stock controller,
            // which fills in company and change time on the server.
            var data = new Data.Models.WcatToMachine()
            {
                AverageConsumption = model.AverageConsumption,
                CreatedAt = model.CreatedAt,
                Id = model.Id,
                MachineId = model.MachineId,
                WorkId = model.WorkId
            };
            return data;
        }

        protected override WcatToMachineViewModel DataToModel(Data.Models.WcatToMachine data)
        {
            // Exactly the same fields as in ModelToData, so a record survives a round trip through
            // both conversions unchanged.
            var model = new WcatToMachineViewModel()
            {
                AverageConsumption = data.AverageConsumption,
                CreatedAt = data.CreatedAt,
                Id = data.Id,
                MachineId = data.MachineId,
                WorkId = data.WorkId
            };

            return model;
        }
    }

}
