/*
 * Maps harvested crop items between CropItem and CropItemViewModel for the authenticated CropItem
 * routes, using its own CropItemService. An incoming item may carry its harvest date as a string,
 * which replaces DateHarvested when present. Every saved item is stamped with the current user's
 * company.
 */
using bussines.Services;
using Data.Models;
using System;
using System.Web.Http;
using WebAppDp.Helpers;
using WebAppDp.ViewModels;

namespace WebAppDp.Controllers
{
    [Authorize]
    [RoutePrefix("CropItem")]
    public class CropItemController : BaseController<CropItem, CropItemViewModel>
    {
        public CropItemController() : base(new CropItemService()) { }
        protected override CropItem ModelToData(CropItemViewModel model)
        {
            // DateHarvested is the fallback, and a non-null DateHarvestedString replaces it.
            // DateTimeOffset.Parse throws FormatException if that string cannot be read.
            var date = model.DateHarvested;
            if (model.DateHarvestedString != null)
            {
                date = DateTimeOffset.Parse(model.DateHarvestedString);
            }
            // CompanyId comes from the signed-in user, not from the model.
            return new CropItem()
            {  
                CreatedAt = model.CreatedAt,
                CropId = model.CropId,
                CropRotationPlanId = model.CropRotationPlanId,
                DateHarvested = date,
                Id = model.Id,
                Quantity = model.Quantity,
                CompanyId = IdentityHelper.CurrentUser.CompanyId
            };
        }

        protected override CropItemViewModel DataToModel(CropItem data)
        {
            // CompanyId is not copied back, so the view model's company keeps its default value.
            return new CropItemViewModel()
            {
                CreatedAt = data.CreatedAt,
                CropId = data.CropId,
                CropRotationPlanId = data.CropRotationPlanId,
                DateHarvested = data.DateHarvested,
                Id = data.Id,
                Quantity = data.Quantity
            };
        }

    }

}
