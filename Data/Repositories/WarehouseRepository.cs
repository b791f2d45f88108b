/*
 * Adds nothing beyond the inherited BaseRepository<Warehouse> operations.
 */
using Data.Models;
using Data.Interfaces;
using Dapper;
using System.Data.SqlClient;

namespace Data.Repositories
{
	public class WarehouseRepository : BaseRepository<Warehouse>
	{
	}
}
