/*
 * Returns the detail of the signed-in user's company. GetDetail runs GetViewDetail on a worker
 * thread, which loads the company by the user's company id and maps it in DataToModel, where a
 * second lookup fetches its address. Mapping back to a Company is not supported.
 */
using System;
using System.Threading.Tasks;
using System.Web.Http;
using bussines.Services;
using Data.Models;
using WebAppDp.Helpers;
using WebAppDp.ViewModels;

namespace WebAppDp.Controllers
{
    [Authorize]
    [RoutePrefix("company")]
    public class CompanyController : BaseController<Company, CompanyViewModel>
    {
        public CompanyService Service { get; set; }


        public CompanyController(CompanyService service) : base(service)
        {
            Service = service;
        }

        //returns detail of company logged on user belongs to 
        [Route("detail")]
        public async Task<CompanyViewModel> GetDetail()
        {
            return await Task.Run(GetViewDetail);
        }

        protected override Company ModelToData(CompanyViewModel model)
        {
            // Any base-class operation that must turn a CompanyViewModel into a Company ends with
            // this exception.
            throw new NotSupportedException();
        }

        protected override CompanyViewModel DataToModel(Company data)
        {
            var addressService = new AddressService();
            // The address is loaded synchronously by the company's address id; its City, Street
            // and Psc fill the view model.
            var address = addressService.GetById(data.AdderessId).Result;
         
            CompanyViewModel bm = new CompanyViewModel()
            {
                Name = data.Name,
                Ic = data.Ico,
                Dic = data.Dic.ToString(),
                City = address.City,
                Street = address.Street,
                ZipCode = address.Psc,
               
            };
            return bm;
        }

        private CompanyViewModel GetViewDetail()
        {
            Company company = Service.GetById(IdentityHelper.CurrentUser.CompanyId).Result;
            return DataToModel(company);
        }
    }
}
