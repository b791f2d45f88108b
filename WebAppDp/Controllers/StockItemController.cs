/*
 * Exposes stock items over authenticated Web API routes under "stock", adding create, category,
 * relation and status queries to the CRUD inherited from BaseController. The injected
 * StockItemService goes to the base constructor and is also kept in Service for these extra
 * routes. ModelToData and DataToModel override the base conversions: inbound items are tied to the
 * signed-in user's company and stamped with the current UTC time. Outbound items gain a per-unit
 * price and readable names for their category and measure.
 */
using Data.Enums;
using Data.Models;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using WebAppDp.Helpers;
using WebAppDp.ViewModels;

namespace WebAppDp.Controllers
{
    [RoutePrefix("stock")]
    [Authorize]
    public class StockItemController : BaseController<Data.Models.StockItem, StockItemViewModel>
    {
        public bussines.Services.StockItemService Service { get; set; }

        public StockItemController(bussines.Services.StockItemService service) : base(service)
        {
            Service = service;
        }

        [Route("newStockItem")]
        [HttpPost]
        public async Task<long> PostNewStockItem(StockItemViewModel model)
        {
            // The view model is converted first, so the company and change time are set before the
            // service stores the item together with model.cropRelation; whatever long the service
            // returns is passed straight to the caller.
            return await Service.PutStockItemWithRelation(ModelToData(model),model.cropRelation);
        }

        [HttpGet]
        [Route("category/{CategoryId}")]
        public async Task<IEnumerable<StockItem>> GetAllCategory(long CategoryId)
        {
            // Only the category id comes from the route; the company filter always comes from the
            // signed-in user, so callers cannot query another company's stock.
            var data = Service.GetAllCategory(CategoryId, IdentityHelper.CurrentUser.CompanyId).Result;
            return await Task.Run(() => DataToModels(data));
        }

        [Route("status")]
        [HttpGet]
        public async Task<IEnumerable<StockStatus>> GetStockStatus()
        {
            // Status entries come back from the service as they are, without view-model
            // conversion.
            return await Service.GetStockStatus(IdentityHelper.CurrentUser.CompanyId);
        }



        [Route("category/{categoryId}/relation/{RelationId}")]
        [HttpGet]
        public async Task<IEnumerable<StockItem>> GetCategoryByRelation(long categoryId, long RelationId)
        {
            var data = Service.GetCategoryByRelation(categoryId, RelationId).Result;
            return await Task.Run(() => DataToModels(data));
        }

        protected override StockItem ModelToData(StockItemViewModel model)
        {
            // CompanyId is never read from the request, and CreatedAt is not copied, so a client
            // cannot move an item to another company or set its creation time.
            var stockItem = new StockItem()
            {
                CategoryId = model.CategoryId,
                CompanyId = IdentityHelper.CurrentUser.CompanyId,
                Description = model.Description,
                Id = model.Id,
                Name = model.Name,
                Price = model.Price,
                Quantity = model.Quantity,
                DateChange = DateTime.UtcNow,
                Dosage = model.Dosage,
                MeasureId = model.MeasureId,
                N = model.N,
                S = model.S,
                P = model.P,
                K = model.K

            };

            return stockItem;
        }

        protected override StockItemViewModel DataToModel(StockItem data)
        {
            // Unit price is Price divided by Quantity, for example 120 and 8 give 15; a zero in
            // either keeps it at 0, so a zero quantity never reaches the division.
            float priceUnit = 0;
            if (data.Price == 0 || data.Quantity == 0)
            {
                priceUnit = 0;
            }
            else { priceUnit = data.Price / data.Quantity; }
            // Enum.GetName yields null when the stored id matches no member of CategoryType or
            // Measure, so categoryName or measureName may be empty on the client.
            var model = new StockItemViewModel()
            {
                CategoryId = data.CategoryId,
                CompanyId = data.CompanyId,
                CreatedAt = data.CreatedAt,
                DateChange = data.DateChange,
                Description = data.Description,
                Id = data.Id,
                Name = data.Name,
                Price = data.Price,
                Quantity = data.Quantity,
                Dosage = data.Dosage,
                MeasureId = data.MeasureId,
                N = data.N,
                S = data.S,
                P = data.P,
                K = data.K,
                categoryName = Enum.GetName(typeof(CategoryType), data.CategoryId),
                measureName = Enum.GetName(typeof(Measure), data.MeasureId),
                priceUnit = priceUnit

            };
            return model;
        }

    }
}
