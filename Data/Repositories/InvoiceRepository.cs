/*
 * Extension methods on the invoice repository for per-company invoice numbering, pay-state updates
 * and a date-filtered listing. Each method opens its own connection from ConnectionManager inside
 * a using block, runs a synchronous Dapper call and wraps the result in Task.FromResult, so no
 * call awaits real I/O. The methods share no state and can be called in any order.
 */
using Dapper;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using Data.Models;
using Data.Interfaces;
using System;

namespace Data.Repositories
{
    public static class InvoiceRepository
    {
        public static async Task<long> GetLastInvoiceNumber(this IRepository<Invoice> baseRepo, long companyId)
        {
            using (SqlConnection connection = ConnectionManager.GetConnection())
            {
                connection.Open();
                var sql = "SELECT MAX(InvoiceNumber) as number FROM [Invoice] WHERE CompanyId = @CompanyId";
                // The untyped query returns a dynamic row whose column alias "number" carries the
                // MAX value.
                var item = connection.Query(sql, new { CompanyId = companyId }).FirstOrDefault();
                var number = 1;
                // MAX is NULL when the company has no invoices, giving 1; if its highest number is
                // 7, the result is 8.
                if (item.number != null)
                {
                    number = item.number + 1;
                }
                return await Task.FromResult(number);
            }
        }


        public static async Task<bool> CheckInvoiceNumber(this IRepository<Invoice> baseRepo, long invoiceNumber, long companyId)
        {
            using (SqlConnection connection = ConnectionManager.GetConnection())
            {
                connection.Open();
                var sql = "SELECT * FROM [Invoice] WHERE CompanyId = @CompanyId AND InvoiceNumber = @InvoiceNumber";
                var item = connection.Query<Invoice>(sql, new { CompanyId = companyId, InvoiceNumber = invoiceNumber }).FirstOrDefault();
                // True means the number is not yet used within this company; any existing match
                // gives false.
                if (item == null)
                {
                    return await Task.FromResult(true);
                } else
                {
                    return await Task.FromResult(false);
                }
            }
        }

        public static async Task<bool> ChangePayState(this IRepository<Invoice> baseRepo, long invoiceId, bool type)
        {
            using (SqlConnection connection = ConnectionManager.GetConnection())
            {
                connection.Open();
                var sql = "UPDATE [Invoice] SET [PayState] = @Type WHERE [ID] = @InvoiceId";
                // Returns true however many rows the UPDATE touched, including none for an unknown
                // id.
                connection.Query(sql, new { Type = type, InvoiceId = invoiceId });
                return await Task.FromResult(true);

            }
        }


        public static async Task<IEnumerable<Invoice>> GetFalseInvoices(this IRepository<Invoice> baseRepo, long companyId, DateTime from, DateTime to)
        {
            using (SqlConnection connection = ConnectionManager.GetConnection())
            {
                connection.Open();
                // Matches invoices of the company that are unpaid (PayState 0) or whose PayDate
                // lies within from..to, both ends inclusive.
                var sql = "SELECT * FROM [Invoice] WHERE (([CompanyId] = @CompanyId) AND (([PayState]) = 0 OR ([PayDate]>=@From AND [PayDate]<=@To)))";
                return await Task.FromResult(connection.Query<Invoice>(sql, new {CompanyId = companyId, From = from, To = to}));
            }
        }
    }
}
