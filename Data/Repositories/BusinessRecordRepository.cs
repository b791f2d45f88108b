/*
 * Extends IRepository<BusinessRecord> with date-range reads for one company, one of them limited
 * by the Income flag. Both turn yyyy-MM-dd strings into a half-open range at offset zero and share
 * a Query helper that opens its own connection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Dapper;
using Data.Interfaces;
using Data.Models;

namespace Data.Repositories
{
    public static class BusinessRecordRepository
    {
        public static async Task<IEnumerable<BusinessRecord>> GetAllByType(this IRepository<BusinessRecord> baseRepo, bool type, long companyId, string from, string to)
        {
            var sql = "SELECT * FROM [BusinessRecord] WHERE (CompanyId = @CompanyId) AND (Income = @Type) AND (CreatedAt >= @From) AND (CreatedAt < @To)";
            // The to day moves one day ahead so that whole day counts; with from and to on the
            // same day, the range runs from that midnight to the next.
            return await Query(sql, new { CompanyId = companyId, Type = type, From = ParseDay(from), To = ParseDay(to).AddDays(1) });
        }

        public static async Task<IEnumerable<BusinessRecord>> GetAllFromTo(this IRepository<BusinessRecord> baseRepo, long companyId, string from, string to)
        {
            var sql = "SELECT * FROM [BusinessRecord] WHERE (CompanyId = @CompanyId) AND (CreatedAt >= @From) AND (CreatedAt < @To)";
            return await Query(sql, new { CompanyId = companyId, From = ParseDay(from), To = ParseDay(to).AddDays(1) });
        }

        private static DateTimeOffset ParseDay(string day)
        {
            // Any other format throws, as does null; the date is taken as midnight at offset zero.
            return new DateTimeOffset(DateTime.ParseExact(day, "yyyy-MM-dd", CultureInfo.InvariantCulture), TimeSpan.Zero);
        }

        private static async Task<IEnumerable<BusinessRecord>> Query(string sql, object parameters)
        {
            using (var connection = ConnectionManager.GetConnection())
            {
                connection.Open();
                // Dapper buffers rows by default, so they are read before the connection closes;
                // the await only unwraps a completed task.
                return await Task.FromResult(connection.Query<BusinessRecord>(sql, parameters));
            }
        }
    }
}
