/*
 * Most crop rotation plan queries go straight to static CropRotationPlanRepository methods with
 * the inherited Repository. The two alarm methods also check stock. Each loads the planned usage
 * for a year and company and looks up every referenced stock item through a new StockItemService.
 * It keeps only the entries whose need is larger than the stock, rewritten to carry the shortfall.
 */
using Data.Attributes;
using Data.Enums;
using Data.Models;
using Data.Repositories;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace bussines.Services
{
    public class CropRotationPlanService : BaseService<CropRotationPlan>
    {

        public async Task<CropRotationPlan> GetCrpByPartId(long partSoilBlockId)
        {
            return await CropRotationPlanRepository.GetCrpByPartId(Repository, partSoilBlockId);
        }

        public async Task<IEnumerable<CropRotationPlan>> GetPlansByYear(long year, long companyId)
        {
            return await CropRotationPlanRepository.GetPlansByYear(Repository, year, companyId);
        }
        public async Task<IEnumerable<CropRotationPlan>> GetPlansByYearPartSoilBlockId(long year, long partSoilBlockId)
        {
            return await CropRotationPlanRepository.GetPlansByYearPartSoilBlock(Repository, year, partSoilBlockId);
        }

        public async Task<IEnumerable<Data.Attributes.ActualCropStatus>> ActualCropStatus(long year,long companyId)
        {
            return await CropRotationPlanRepository.ActualCropStatus(Repository, year,companyId);
        }

        public async Task<IEnumerable<StockAlarmItem>> StockMaterialAlarm(long year, long companyId)
        {
            var list = new List<StockAlarmItem>();

            var stockService = new StockItemService();

            var items = CropRotationPlanRepository.UseQuantity(Repository, year,companyId).Result;

            foreach(var item in items)
            {
                // Each usage entry makes its own stock lookup by StockId.
                var stockItems = stockService.GetById(item.StockId).Result;

                // Entries that stock covers are dropped; for example, a need of 50 against stock
                // of 30 keeps the item with StockState 30 and NeedQuantity 20.
                if(item.NeedQuantity > stockItems.Quantity)
                {
                    item.StockState = stockItems.Quantity;

                    item.NeedQuantity -= stockItems.Quantity;

                    // The unit label is the Measure enum member whose value equals MeasureId, or
                    // null when none matches.
                    item.Measure =Enum.GetName(typeof(Measure), item.MeasureId);

                    list.Add(item);
                }
            }

            return await Task.FromResult(list);
        }

        public async Task<IEnumerable<StockAlarmFuel>> StockFuelAlarm(long year, long companyId)
        {

            var list = new List<StockAlarmFuel>();

            var stockService = new StockItemService();

            var items = CropRotationPlanRepository.UseFuel(Repository, year,companyId).Result;

            foreach (var item in items)
            {
                var stockItems = stockService.GetById(item.FuelId).Result;

                // Fuel uses the same shortfall rule. Consumption of 80 against stock of 100 is
                // dropped, while 120 against 100 keeps StockState 100 and Consuption 20.
                if (item.Consuption > stockItems.Quantity)
                {
                    item.StockState = stockItems.Quantity;

                    item.Consuption -= stockItems.Quantity;

                    item.MeasureName = Enum.GetName(typeof(Measure), item.MeasureId);

                    list.Add(item);
                }
            }

            return await Task.FromResult(list);
        }
    }
}
