/*
 * Serves the signed-in user's business records through authenticated endpoints, converting between
 * stored BusinessRecord entities and BusinessRecordViewModel objects. Both query actions cut From
 * and To down to their date part, pass them to BusinessRecordService with the user's company id,
 * and map each result through DataToModel, which adds vendor data and enum names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using bussines.Services;
using Data.Enums;
using Data.Models;
using WebAppDp.Helpers;
using WebAppDp.ViewModels;

namespace WebAppDp.Controllers
{
    [Authorize]
    [RoutePrefix("businessRecord")]
    public class BusinessRecordController : BaseController<BusinessRecord, BusinessRecordViewModel>
    {
        /// <summary>
        /// Holds the instance also passed to the base constructor, kept with its concrete type so
        /// the BusinessRecordService-specific queries can be called.
        /// </summary>
        public BusinessRecordService Service { get; set; }


        public BusinessRecordController(BusinessRecordService service) : base(service)
        {
            Service = service;
        }

        [HttpPost]
        [Route("record")]
        //returns all records from database with given type between given dates
        public async Task<IEnumerable<BusinessRecordViewModel>> GetAllByType(FromToViewModel model)
        {
            // Split('T')[0] keeps only the text before the first 'T', so a date-time string keeps
            // just its date part and a string without 'T' passes unchanged. The service task is
            // waited on synchronously through Result.
            IEnumerable<BusinessRecordViewModel> records = DataToModels(
                Service.GetAllByType(model.Type,
                    IdentityHelper.CurrentUser.CompanyId, model.From.Split('T')[0],
                    model.To.Split('T')[0]).Result);
            return await Task.FromResult(records);
        }

        [HttpPost]
        [Route("getAllFromTo")]
        public async Task<IEnumerable<BusinessRecordViewModel>> GetAllFromTo(FromToViewModel model)
        {
            // Same date trimming and company scoping as GetAllByType, without the type filter.
            IEnumerable<BusinessRecordViewModel> records =
                DataToModels(Service.GetAllFromTo(IdentityHelper.CurrentUser.CompanyId, model.From.Split('T')[0],
                        model.To.Split('T')[0])
                    .Result);
            return await Task.FromResult(
                records);
        }


        protected override BusinessRecord ModelToData(BusinessRecordViewModel model)
        {
            // CompanyId is taken from the signed-in user, not the model, so this mapping cannot
            // save a record under another company.
            BusinessRecord record = new BusinessRecord()
            {
                CategoryId = model.CategoryId,
                CompanyId = IdentityHelper.CurrentUser.CompanyId,
                CreatedAt = model.CreatedAt,
                Description = model.Description,
                Id = model.Id,
                MeasureId = model.MeasureId,
                Name = model.Name,
                Price = model.Price,
                Quantity = model.Quantity,
                StockItemId = model.StockItemId,
                VendorId = model.VendorId,
                Income = model.Income,
                HarvestedItemId = model.HarvestedItemId
            };
            return record;
        }

        protected override BusinessRecordViewModel DataToModel(BusinessRecord data)
        {
            // A new VendorService is created and queried for each record mapped, so mapping n
            // records makes n vendor lookups.
            var vendorService = new VendorService();
            // Enum.GetName returns null when CategoryId or MeasureId matches no defined member of
            // CategoryType or Measure, so the name field stays null.
            BusinessRecordViewModel bm = new BusinessRecordViewModel()
            {
                CategoryId = data.CategoryId,
                CompanyId = data.CompanyId,
                CreatedAt = data.CreatedAt,
                Description = data.Description,
                Id = data.Id,
                MeasureId = data.MeasureId,
                Name = data.Name,
                Price = data.Price,
                Quantity = data.Quantity,
                StockItemId = data.StockItemId,
                VendorId = data.VendorId,
                Income = data.Income,
                HarvestedItemId = data.HarvestedItemId,
                dodavatel = vendorService.GetById(data.VendorId).Result,
                categoryName = Enum.GetName(typeof(CategoryType), data.CategoryId),
                measureName = Enum.GetName(typeof(Measure), data.MeasureId)
            };
            return bm;
        }
    }
}
