/*
 * Finds a company's vendor flagged Production = 1 on a fresh connection; returns null when none
 * exists and the first row returned when several do.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Data.SqlClient;
using Data.Enums;
using Data.Models;
using Data.Interfaces;
using Dapper;

namespace Data.Repositories {
	public static class VendorRepository
	{
		public static async Task<Vendor> GetProductionVendor(this IRepository<Vendor> baseRepo, long CompanyId)
		{
			using (SqlConnection DB = ConnectionManager.GetConnection())
			{
				DB.Open();
				var sql = "SELECT * FROM [Vendor] WHERE ((CompanyId = @Id) AND (Production=1))";
				return await Task.FromResult(DB.Query<Vendor>(sql, new { Id = CompanyId }).FirstOrDefault());
			}
		}
	}
}
