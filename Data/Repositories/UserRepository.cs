/*
 * Looks up a user by name and password. On a match, it increments the user's Counter in memory and
 * in the database before returning the user. With no match, it returns null.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using Data.Models;
using Data.Interfaces;
using Dapper;
using System.Data.SqlClient;

namespace Data.Repositories {
	public static class UserRepository
	{
		public static async Task<User> CheckCredentials(this IRepository<User> baseRepo, string nick, string pass)
		{
			using (SqlConnection DB = ConnectionManager.GetConnection())
			{
				DB.Open();
				User user = DB.Query<User>("SELECT * FROM [User] WHERE UserName = @UserName AND Password = @Pass", new { UserName = nick, Pass = pass }).FirstOrDefault();
				if (user != null)
				{
					// The += runs before the UPDATE, so the stored and returned counts match.
					DB.Query<long>("UPDATE [User] SET Counter = @Count WHERE Id = @Id", new { Id = user.Id, Count = user.Counter += 1 });					
				}
				return await Task.FromResult(user);
			}
		}
	}
}
