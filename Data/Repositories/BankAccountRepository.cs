/*
 * Extends IRepository<BankAccount> with a lookup through vendors: BankAccount joins Vendor on
 * BankAccountId and is filtered by company and by Production equal to type. The query runs
 * synchronously, Task.FromResult only wraps the result, and no match gives null.
 */
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Data.Interfaces;
using Data.Models;

namespace Data.Repositories
{
    public static class BankAccountRepository
    {
        public static async Task<BankAccount> GetCompanyBankAccount(this IRepository<BankAccount> baseRepo, long companyId, bool type)
        {
            using (var connection = ConnectionManager.GetConnection())
            {
                connection.Open();
                var sql = "SELECT [BankAccount].* FROM [BankAccount] JOIN [Vendor] ON (Vendor.BankAccountId = BankAccount.Id) WHERE (Vendor.CompanyId = @CompanyId) AND (Vendor.Production = @Type)";
                return await Task.FromResult(connection.Query<BankAccount>(sql, new { CompanyId = companyId, Type = type }).FirstOrDefault());
            }
        }
    }
}
