/*
 * Reads the AverageConsumption stored for one WorkId and MachineId pair in WcatToMachine.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using Data.Models;
using Data.Interfaces;
using Dapper;
using System.Data.SqlClient;

namespace Data.Repositories {
	public static class WcatToMachineRepository
	{		
		public static async Task<float> GetConsumption(this IRepository<WcatToMachine> baseRepo, long workId, long machineId)
		{
			using (SqlConnection DB = ConnectionManager.GetConnection())
			{
				DB.Open();
				var sql = "SELECT AverageConsumption FROM [WcatToMachine] WHERE (WorkId = @workId) AND (MachineId = @machineId)";
				// Single throws when the pair has no row or several, so callers get an exception
				// instead of a default 0.
				return await Task.FromResult(DB.Query<float>(sql, new { workId = workId, machineId = machineId }).Single());
			}
		}
	}
}
