/*
 * Extension methods on IRepository<StockItem> that query the StockItem table with Dapper. Each
 * opens its own connection from ConnectionManager, runs the query synchronously and wraps the
 * result in a completed task. The repository argument itself is not used.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using Data.Models;
using Data.Interfaces;
using Dapper;
using System.Data.SqlClient;
using Data.Enums;

namespace Data.Repositories {
	public static class StockItemRepository
	{
		public static async Task<IEnumerable<StockItem>> GetAllCategory(this IRepository<StockItem> baseRepo, long CategoryId, long CompanyId)
		{
			using (SqlConnection DB = ConnectionManager.GetConnection())
			{
				DB.Open();
				// Both filters apply, so a category's items from other companies are excluded.
				var sql = "SELECT * FROM [StockItem] WHERE CategoryId = @id AND CompanyId = @companyId";
				return await Task.FromResult(DB.Query<StockItem>(sql, new { id = CategoryId, companyId = CompanyId }));
			}
		}

		public static async Task<IEnumerable<StockItem>> GetCategoryByRelation(this IRepository<StockItem> baseRepo, long CategoryId, long RelationId)
		{
			using (SqlConnection DB = ConnectionManager.GetConnection())
			{
				DB.Open();
				// Keeps items of the category linked to the given CropId through CropRelationship
				// rows; an item with two such rows appears twice.
				var sql = "SELECT [StockItem].* FROM [StockItem] JOIN [CropRelationship] ON (StockItem.Id = CropRelationship.StockItemId) WHERE (StockItem.CategoryId = @CategoryId) AND (CropRelationship.CropId = @RelationId)";
				return await Task.FromResult(DB.Query<StockItem>(sql, new { CategoryId = CategoryId, RelationId = RelationId }));
			}
		}

		public static async Task<IEnumerable<StockStatus>> GetStockStatus(this IRepository<StockItem> baseRepo, long CompanyId)
		{
			using (SqlConnection DB = ConnectionManager.GetConnection())
			{
				DB.Open();
				// One row per category, with summed Quantity and summed Price returned as Merit,
				// mapped onto StockStatus by these column aliases.
				var sql = "SELECT CategoryId,SUM(Quantity) as Quantity,Sum(Price) as Merit FROM [StockItem] WHERE CompanyId = @companyId GROUP BY CategoryId";
				return await Task.FromResult(DB.Query<StockStatus>(sql, new { CompanyId = CompanyId }));
			}
		}
	}
}
