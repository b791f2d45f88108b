/*
 * Extends IRepository<CostPlan> with two reads, each on its own connection: the cost plans of one
 * crop rotation plan, and a dated work plan for a company. The queries run synchronously, and
 * Task.FromResult only wraps their results.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dapper;
using Data.Attributes;
using Data.Interfaces;
using Data.Models;

namespace Data.Repositories
{
    public static class CostPlanRepository
    {
        public static async Task<IEnumerable<CostPlan>> GetAllCrp(this IRepository<CostPlan> baseRepo, long crpId)
        {
            using (var connection = ConnectionManager.GetConnection())
            {
                connection.Open();
                var sql = "SELECT * FROM [CostPlan] WHERE CrpId = @crpId";
                return await Task.FromResult(connection.Query<CostPlan>(sql, new { crpId }));
            }
        }

        public static async Task<IEnumerable<WorkPlan>> LoadWorkPlan(this IRepository<CostPlan> baseRepo, long companyId, DateTime from, DateTime to, bool type)
        {
            using (var connection = ConnectionManager.GetConnection())
            {
                connection.Open();
                // The inner joins drop cost plans whose rotation plan or part block is missing;
                // the left joins keep rows and give null names for a missing work, machine, crop
                // or stock item. Only rows whose Status equals type come back, sorted by
                // application time.
                var sql = "SELECT cp.Id, cp.DateApplication, work.Name AS WorkName, mach.Name AS MachineryName, crop.Name AS CropName, stock.Name AS StockItemName, cp.Quantiy, pb.Area FROM CostPlan AS cp INNER JOIN CropRotationPlan AS crp ON cp.CrpId = crp.Id INNER JOIN PartSoilBlock AS pb ON crp.PartSoilBlockId = pb.Id LEFT JOIN Crop AS crop ON crp.CropId = crop.Id LEFT JOIN WorkCategory AS work ON cp.WorkId = work.Id LEFT JOIN Machinery AS mach ON cp.MachineryId = mach.Id LEFT JOIN StockItem AS stock ON cp.StockItemId = stock.Id WHERE (crp.CompanyId = @companyId) AND (cp.[Status] = @type) AND (cp.DateApplication >= @from) AND (cp.DateApplication < @to) ORDER BY cp.DateApplication";
                // Both dates are taken at offset zero and to moves one day ahead, so the range
                // ends at the midnight after to; a DateTime of Local kind throws here unless the
                // local offset is zero.
                var parameters = new { companyId, type, from = new DateTimeOffset(from, TimeSpan.Zero), to = new DateTimeOffset(to.AddDays(1), TimeSpan.Zero) };
                return await Task.FromResult(connection.Query<WorkPlan>(sql, parameters));
            }
        }
    }
}
