/*
 * Counts the PartSoilBlock rows of the given soil block ids in one marketing year and returns a
 * map from block id to count; a block with no parts that year gets no key.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Data.Interfaces;
using Data.Models;

namespace Data.Repositories
{
    public static class SoilBlockRepository
    {
        public static async Task<Dictionary<long, int>> GetBlocksPartCount(this IRepository<SoilBlock> baseRepo, IEnumerable<long> ids, long year)
        {
            using (var connection = ConnectionManager.GetConnection())
            {
                connection.Open();
                var sql = "SELECT SoilBlockId, COUNT(*) AS PartsCount FROM [PartSoilBlock] WHERE (SoilBlockId IN @ids) AND (MarketingYear = @year) GROUP BY SoilBlockId";
                var rows = connection.Query(sql, new { ids = ids.ToList(), year });
                // GROUP BY yields one row per block, so ToDictionary meets no duplicate keys; the
                // dynamic columns are cast to long and int.
                return await Task.FromResult(rows.ToDictionary(row => (long)row.SoilBlockId, row => (int)row.PartsCount));
            }
        }
    }
}
