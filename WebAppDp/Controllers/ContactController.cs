/*
 * Maps contacts between Contact entities and ContactViewModel for the base controller's
 * authenticated endpoints, creating its own ContactService instead of receiving one through the
 * constructor.
 */
using System.Web;
using System.Web.Http;
using bussines.Services;
using Data.Models;
using WebAppDp.ViewModels;

namespace WebAppDp.Controllers
{
    [RoutePrefix("Contact")]
    [Authorize]
    public class ContactController : BaseController<Contact, ContactViewModel>
    {
        public ContactController() : base(new ContactService())
        {
        }

        protected override Contact ModelToData(ContactViewModel model)
        {
            // CreatedAt is not set from the model here, although DataToModel copies it back out to
            // the view model.
            Contact data = new Contact()
            {
                Email = model.Email,
                Fax = model.Fax,
                Id = model.Id,
                PhoneNumber = model.PhoneNumber
            };
            return data;
        }

        protected override ContactViewModel DataToModel(Contact data)
        {
            ContactViewModel bm = new ContactViewModel()
            {
                CreatedAt = data.CreatedAt,
                Email = data.Email,
                Fax = data.Fax,
                Id = data.Id,
                PhoneNumber = data.PhoneNumber
            };
            return bm;
        }
    }
}
