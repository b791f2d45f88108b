/*
 * Extension methods on the crop rotation plan repository run hand-written SQL through Dapper to
 * read plans and yearly totals built from them. Each method opens its own connection from
 * ConnectionManager, runs one synchronous query, and disposes the connection when its using block
 * ends. Results are wrapped in Task.FromResult, so the query has finished before the caller gets
 * the task. Year filters always apply to PartSoilBlock.MarketingYear, not to a column of the plan
 * itself.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Dapper;
using Data.Attributes;
using Data.Interfaces;
using Data.Models;

namespace Data.Repositories
{
    public static class CropRotationPlanRepository
    {
        /// <summary>
        /// Looks up the plan attached to one part soil block; returns null when no row matches.
        /// </summary>
        public static async Task<CropRotationPlan> GetCrpByPartId(this IRepository<CropRotationPlan> baseRepo, long partSoilBlockId)
        {
            using (var _connection = ConnectionManager.GetConnection())
            {
                _connection.Open();
                var sql = "SELECT * FROM [CropRotationPlan] WHERE PartSoilBlockId = @id";

                // Without ORDER BY, if several plans share the block, which one FirstOrDefault
                // picks depends on the database's row order.
                return await Task.FromResult(_connection.Query<CropRotationPlan>(sql, new { id = partSoilBlockId }).FirstOrDefault());
            }
        }

        public static async Task<IEnumerable<CropRotationPlan>> GetPlansByYear(this IRepository<CropRotationPlan> baseRepo, long year, long companyId)
        {
            using (var _connection = ConnectionManager.GetConnection())
            {
                _connection.Open();
                // Only plans whose PartSoilBlockId joins to an existing block are returned; the
                // company filter uses the plan's own CompanyId.
                var sql = "SELECT CropRotationPlan.* FROM [CropRotationPlan] JOIN [PartSoilBlock] ON (CropRotationPlan.PartSoilBlockId = PartSoilBlock.Id) WHERE (PartSoilBlock.MarketingYear = @year) AND (CropRotationPlan.CompanyId = @companyId)";

                return await Task.FromResult(_connection.Query<CropRotationPlan>(sql, new { year = year, companyId = companyId }));
            }
        }

        public static async Task<IEnumerable<CropRotationPlan>> GetPlansByYearPartSoilBlock(this IRepository<CropRotationPlan> baseRepo, long year, long partSoilBlockId)
        {
            using (var _connection = ConnectionManager.GetConnection())
            {
                _connection.Open();
                // Both conditions sit on PartSoilBlock, so this returns every plan of that block,
                // and none if the block's year differs.
                var sql = "SELECT CropRotationPlan.* FROM [CropRotationPlan] JOIN [PartSoilBlock] ON (CropRotationPlan.PartSoilBlockId = PartSoilBlock.Id) WHERE (PartSoilBlock.MarketingYear = @year) AND (PartSoilBlock.Id = @partSoilBlockId)";

                return await Task.FromResult(_connection.Query<CropRotationPlan>(sql, new { year = year, partSoilBlockId = partSoilBlockId }));
            }
        }

        public static async Task<IEnumerable<ActualCropStatus>> ActualCropStatus(this IRepository<CropRotationPlan> baseRepo, long year, long companyId)
        {
            using (var _connection = ConnectionManager.GetConnection())
            {
                _connection.Open();
                // Sums block area per crop name; plans with two blocks of wheat, 10 and 5, give
                // one row with TotalArea 15. Crops sharing a name merge into one row.
                var sql = "select crop.Name, SUM(psb.Area) as TotalArea FROM CropRotationPlan as crp INNER JOIN PartSoilBlock as psb ON crp.PartSoilBlockId = psb.Id INNER JOIN Crop as crop ON crp.CropId = crop.Id WHERE (crp.CompanyId = @companyId) And (psb.MarketingYear = @marketingYear) GROUP BY crop.Name";

                return await Task.FromResult(_connection.Query<ActualCropStatus>(sql, new { marketingYear = year, companyId = companyId }));
            }
        }

        public static async Task<IEnumerable<StockAlarmItem>> UseQuantity(this IRepository<CropRotationPlan> baseRepo, long year, long companyId)
        {
            using (var _connection = ConnectionManager.GetConnection())
            {
                _connection.Open();
                // Adds up planned quantities of CostPlan rows with Status 0 that reference a stock
                // item, grouped per item. Aliases match the StockAlarmItem property names Dapper
                // maps to.
                var sql = "SELECT stock.Id as StockId, stock.Name, SUM(cp.Quantiy) as NeedQuantity, stock.MeasureId FROM CropRotationPlan as crp INNER JOIN CostPlan as cp ON crp.Id = cp.CrpId INNER JOIN PartSoilBlock as pb ON crp.PartSoilBlockId = pb.Id INNER JOIN StockItem as stock ON cp.StockItemId = stock.Id WHERE ((crp.CompanyId = @companyId) And (pb.MarketingYear = @marketingYear) AND (cp.StockItemId <> 0) AND (cp.[Status] = 0)) GROUP BY stock.Id, stock.Name, stock.MeasureId";

                return await Task.FromResult(_connection.Query<StockAlarmItem>(sql, new { marketingYear = year, companyId = companyId }));
            }
        }

        public static async Task<IEnumerable<StockAlarmFuel>> UseFuel(this IRepository<CropRotationPlan> baseRepo, long year, long companyId)
        {
            using (var _connection = ConnectionManager.GetConnection())
            {
                _connection.Open();
                // Fuel need per row is block area times the machine's average consumption for that
                // work, e.g. 12 × 8 = 96 plus 5 × 8 = 40 gives 136. Cost plan rows with no
                // WcatToMachine entry for their machine and work drop out of the sum.
                var sql = "SELECT stock.id as FuelId, stock.Name,SUM((pb.Area * cons.AverageConsumption)) as Consuption, stock.MeasureId FROM CropRotationPlan as crp INNER JOIN CostPlan as cp ON crp.Id = cp.CrpId INNER JOIN PartSoilBlock as pb ON crp.PartSoilBlockId = pb.Id INNER JOIN StockItem as stock ON cp.FuelId = stock.Id INNER JOIN WcatToMachine as cons ON ((cons.MachineId = cp.MachineryId) AND (cons.WorkId = cp.WorkId)) WHERE ((crp.CompanyId = @companyId) And (pb.MarketingYear = @marketingYear) AND (cp.[Status] = 0)) GROUP BY stock.id, stock.Name, stock.MeasureId";

                return await Task.FromResult(_connection.Query<StockAlarmFuel>(sql, new { marketingYear = year, companyId = companyId }));
            }
        }
    }
}
