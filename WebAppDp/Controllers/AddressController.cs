/*
 * Exposes Address records through the inherited CRUD endpoints under the Address prefix, to
 * authenticated users only. It creates its own AddressService rather than having one injected by
 * the container. Both mappings copy City, Cp, CreatedAt, Id, Psc and Street field for field.
 */
using System.Web.Http;
using bussines.Services;
using Data.Models;
using WebAppDp.ViewModels;

namespace WebAppDp.Controllers
{
    [RoutePrefix("Address")]
    [Authorize]
    public class AddressController : BaseController<Address, AddressViewModel>
    {
        public AddressController() : base(new AddressService())
        {
        }

        protected override Address ModelToData(AddressViewModel model)
        {
            Address data = new Address();
            data.City = model.City;
            data.Cp = model.Cp;
            data.CreatedAt = model.CreatedAt;
            // Id is carried over, so a nonzero Id sent by the client makes Post update that record
            // instead of creating one.
            data.Id = model.Id;
            data.Psc = model.Psc;
            data.Street = model.Street;
            return data;
        }

        protected override AddressViewModel DataToModel(Address data)
        {
            AddressViewModel model = new AddressViewModel();
            model.City = data.City;
            model.Cp = data.Cp;
            model.CreatedAt = data.CreatedAt;
            model.Id = data.Id;
            model.Psc = data.Psc;
            model.Street = data.Street;
            return model;
        }
    }
}
