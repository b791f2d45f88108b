/*
 * Extension on the crop-harvest repository that loads every harvested-crop row for one crop,
 * opening and disposing its own connection from ConnectionManager and running the Dapper query
 * synchronously before wrapping the result.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Data.SqlClient;
using Dapper;
using Data.Models;
using Data.Interfaces;

namespace Data.Repositories
{
    public static class HarvestedCropRepository
    {
        public static async Task<IEnumerable<HarvestedCrop>> GetByCrop(this IRepository<HarvestedCrop> baseRepo, long cropId)
        {
            using (SqlConnection connection = ConnectionManager.GetConnection())
            {
                connection.Open();
                var sql = "SELECT * FROM [HarvestedCrop] WHERE CropId = @cropId";
  
                // The anonymous object's property name supplies the @cropId parameter; an unknown
                // crop yields an empty sequence.
                return await Task.FromResult(connection.Query<HarvestedCrop>(sql, new {cropId}));
            }
        }
    }
}
