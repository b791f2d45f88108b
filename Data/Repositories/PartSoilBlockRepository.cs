/*
 * Extension methods on the PartSoilBlock repository that read and delete PartSoilBlock rows by
 * soil block id through Dapper, with each call opening and disposing its own connection.
 */
using Data.Interfaces;
using Data.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Data.SqlClient;
using System.Data;
using Dapper;

namespace Data.Repositories
{
    public static class PartSoilBlockRepository
    {


        public static async Task<IEnumerable<PartSoilBlock>> GetBySoilBlock(this IRepository<PartSoilBlock> baseRepo
            , long idSoilBlock, long year)
        {
            using (var connection = ConnectionManager.GetConnection())
            {
                connection.Open();
                var command = @"SELECT * 
                                    FROM [PartSoilBlock] 
                                WHERE (SoilBlockId = @IdSoilBlock) AND (MarketingYear = @year)";
                // Dapper's buffered Query runs synchronously and reads all rows before the
                // connection is disposed; Task.FromResult only wraps that finished result, and no
                // match yields an empty sequence.
                return await Task.FromResult(connection.Query<PartSoilBlock>(command
                    , new { IdSoilBlock = idSoilBlock, year = year }, commandType: CommandType.Text));
            }
        }


        public static async Task DeleteByBlock(this IRepository<PartSoilBlock> baseRepo, long blockId)
        {
            using (var connection = ConnectionManager.GetConnection())
            {
                connection.Open();
                var command = @"DELETE FROM [PartSoilBlock] WHERE SoilBlockId = @SoilBlockId";
                // Awaiting inside the using keeps the connection open until the delete finishes;
                // rows for every marketing year of the block are removed.
                await Task.Run(() => connection.Query(command, new { SoilBlockId = blockId }, commandType: CommandType.Text));
            }
        }
    }
}
