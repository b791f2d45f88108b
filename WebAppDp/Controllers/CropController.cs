/*
 * Maps crops between Crop and CropViewModel for the authenticated Crop routes that BaseController
 * supplies, using its own CropService. Saved crops are stamped with the signed-in user's company.
 * The N, S, P and K values are copied in both directions.
 */
using bussines.Services;
using Data.Models;
using System.Web.Http;
using WebAppDp.Helpers;
using WebAppDp.ViewModels;

namespace WebAppDp.Controllers
{
    [Authorize]
    [RoutePrefix("Crop")]
    public class CropController : BaseController<Crop, CropViewModel>
    {
        public CropController() : base(new CropService()) { }
        protected override Crop ModelToData(CropViewModel model)
        {
            // CompanyId is taken from the current user rather than from the model, so a client
            // cannot choose the company. CreatedAt is not read from the model.
            return new Crop()
            {
                CompanyId = IdentityHelper.CurrentUser.CompanyId,
                Id = model.Id,
                Name = model.Name,
                Description = model.Description,
                N = model.N,
                S = model.S,
                P = model.P,
                K = model.K
            };
        }

        protected override CropViewModel DataToModel(Crop data)
        {
            // Unlike ModelToData, this copies CompanyId and CreatedAt from the stored record.
            return new CropViewModel()
            {
                CompanyId = data.CompanyId,
                CreatedAt = data.CreatedAt,
                Id = data.Id,
                Name = data.Name,
                Description = data.Description,
                N = data.N,
                S = data.S,
                P = data.P,
                K = data.K
            };
        }

    }

}
