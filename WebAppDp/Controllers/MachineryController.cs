/*
 * Converts Machinery records to and from their view models for a controller whose request handling
 * comes from BaseController. The controller builds its own MachineryService rather than taking one
 * in. Going in, the owning company comes from the signed-in user, not from the posted model. Going
 * out, the stored company is copied back.
 */
using business;
using bussines.Services;
using Data.Models;
using System.Web.Http;
using WebAppDp.Helpers;
using WebAppDp.ViewModels;

namespace WebAppDp.Controllers
{
    [RoutePrefix("Machinery")]
    [AuthorizeAttribute]
    public class MachineryController : BaseController<Machinery, MachineryViewModel>
    {
        public MachineryController() : base(new MachineryService())
        {
    
        }

        protected override Machinery ModelToData(MachineryViewModel model)
        {
            // CompanyId is read from IdentityHelper.CurrentUser, so a CompanyId sent in the view
            // model is ignored when the record is built.
            var data = new Machinery
            {
                Id = model.Id,
                CompanyId = IdentityHelper.CurrentUser.CompanyId
            };
            data.CreatedAt = model.CreatedAt;
            data.Name = model.Name;
            data.Description = model.Description;
            data.AvarangeConsumption = model.AvarangeConsumption;
            data.Hours = model.Hours;
            data.LicensePlate = model.LicensePlate;
            return data;
        }

        protected override MachineryViewModel DataToModel(Machinery data)
        {
            var model = new MachineryViewModel
            {
                Id = data.Id,
                CompanyId = data.CompanyId
            };
            model.CreatedAt = data.CreatedAt;
            model.Name = data.Name;
            model.Description = data.Description;
            model.AvarangeConsumption = data.AvarangeConsumption;
            model.Hours = data.Hours;
            model.LicensePlate = data.LicensePlate;
            return model;
        }
    }
}
