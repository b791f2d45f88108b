/*
 * Maps vendors between view models and data models under the "Vendor" route prefix, on top of the
 * CRUD inherited from BaseController. Whether the client's company id is kept depends on the
 * vendor's Production flag; the reverse mapping is left to VendorHelper. One extra route returns
 * the production vendor of the signed-in user's company.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using WebAppDp.Helpers;
using WebAppDp.ViewModels;

namespace WebAppDp.Controllers
{
    [RoutePrefix("Vendor")]
    public class VendorController : BaseController<Data.Models.Vendor, VendorViewModel>
    {
        private bussines.Services.VendorService Service { get; set; }

        public VendorController(bussines.Services.VendorService service) : base(service)
        {
            Service = service;
        }

        [Route("getProduction")]
        [HttpGet]
        public async Task<Data.Models.Vendor> GetProductionVendor()
        {
            // The company always comes from the signed-in user, so each company sees only its own
            // production vendor.
            return await Service.GetProductionVendor(IdentityHelper.CurrentUser.CompanyId);
        }

        protected override Data.Models.Vendor ModelToData(VendorViewModel model)
        {
            // A production vendor keeps the CompanyId sent by the client, for example 7 stays 7;
            // any other vendor is assigned the signed-in user's company, whatever the model says.
            long companyId = 0;
            if (model.Production)
            { companyId = model.CompanyId; }
            else { companyId = IdentityHelper.CurrentUser.CompanyId; }
            // CreatedAt is taken from the model as sent, not set here.
            var data = new Data.Models.Vendor()
            {
                AddressId = model.AddressId,
                CompanyId = companyId,
                ContactId = model.ContactId,
                CreatedAt = model.CreatedAt,
                Dic = model.Dic,
                Ico = model.Ico,
                Id = model.Id,
                Name = model.Name,
                Production = model.Production,
                BankAccountId= model.BankAccountId

            };
            return data;
        }

        protected override VendorViewModel DataToModel(Data.Models.Vendor data)
        {
            return VendorHelper.DataToModel(data);
        }
    }
}
