// Stand-in for SQL Server: turns the project's T-SQL into SQLite statements, runs them and types the result columns
// as SQL Server would (declared column types, COUNT as INT, MAX/MIN/SUM of a column as that column's type).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServer
{
    public class SqlRunner
    {
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fffffff";

        private readonly SqliteConnection connection;
        private readonly Dictionary<string, string> columnTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public SqlRunner(string file)
        {
            connection = new SqliteConnection("Data Source=" + file);
            connection.Open();
        }

        public void LoadSchema(string tsql)
        {
            var sql = Regex.Replace(tsql, @"--[^\n]*", "");
            sql = Regex.Replace(sql, @"^\s*GO\s*$", ";", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            // Seed, step and the type word before IDENTITY are dropped, so Id INT IDENTITY(100, 5)
            // starts at 1, steps by 1 and is reported as BIGINT, unlike SQL Server.
            sql = Regex.Replace(sql, @"\w+\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)\s+PRIMARY\s+KEY", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\(\s*MAX\s*\)", "", RegexOptions.IgnoreCase);
            using (var command = new SqliteCommand(sql, connection))
            {
                command.ExecuteNonQuery();
            }
            var tables = Query("SELECT name FROM sqlite_master WHERE type = 'table'").Select(r => (string)r[0]).ToList();
            foreach (var table in tables)
            {
                foreach (var column in Query("PRAGMA table_info([" + table + "])"))
                {
                    // Types are keyed by column name alone, so when tables share a column name,
                    // the last one read types MAX, MIN and SUM of it.
                    columnTypes[(string)column[1]] = BaseType((string)column[2]);
                }
            }
        }

        public List<StatementResult> Execute(string tsql, IDictionary<string, object> parameters)
        {
            var results = new List<StatementResult>();
            lock (connection)
            {
                foreach (var statement in Split(tsql))
                {
                    // last_insert_rowid() holds the connection's last inserted row id, so a batch
                    // with no INSERT gets the id of an earlier insert, where SQL Server's
                    // SCOPE_IDENTITY() gives NULL.
                    var sql = Regex.Replace(statement, @"SCOPE_IDENTITY\s*\(\s*\)", "last_insert_rowid()", RegexOptions.IgnoreCase);
                    sql = Regex.Replace(sql, @"@(\w+)", m => "@" + m.Groups[1].Value.ToLowerInvariant());
                    using (var command = new SqliteCommand(sql, connection))
                    {
                        foreach (var parameter in parameters)
                        {
                            command.Parameters.AddWithValue("@" + parameter.Key.TrimStart('@').ToLowerInvariant(), ToSqlite(parameter.Value));
                        }
                        results.Add(Run(command, sql));
                    }
                }
            }
            return results;
        }

        private StatementResult Run(SqliteCommand command, string sql)
        {
            using (var reader = command.ExecuteReader())
            {
                if (reader.FieldCount == 0)
                {
                    return new StatementResult { RowCount = reader.RecordsAffected };
                }
                var declaredTypes = Enumerable.Range(0, reader.FieldCount).Select(reader.GetDataTypeName).ToList();
                var rows = ReadRows(reader);
                var expressions = SelectList(sql);
                var columns = new List<Column>();
                for (var i = 0; i < reader.FieldCount; i++)
                {
                    var name = reader.GetName(i);
                    var declared = declaredTypes[i];
                    string expression;
                    var type = IsStorageClass(declared) && expressions.TryGetValue(name, out expression)
                        ? ExpressionType(expression) : null;
                    columns.Add(new Column { Name = name, Type = type ?? ValueType(declared, rows, i) });
                }
                return new StatementResult { Columns = columns, Rows = rows, RowCount = rows.Count };
            }
        }

        private List<object[]> Query(string sql)
        {
            using (var command = new SqliteCommand(sql, connection))
            using (var reader = command.ExecuteReader())
            {
                return ReadRows(reader);
            }
        }

        private static List<object[]> ReadRows(SqliteDataReader reader)
        {
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }
            return rows;
        }

        private static object ToSqlite(object value)
        {
            switch (value)
            {
                case null:
                    return DBNull.Value;
                case bool b:
                    return b ? 1L : 0L;
                case DateTimeOffset offset:
                    return offset.UtcDateTime.ToString(DateFormat, CultureInfo.InvariantCulture);
                case DateTime date:
                    return date.ToString(DateFormat, CultureInfo.InvariantCulture);
                case decimal d:
                    // Decimals pass through double and lose digits beyond its precision, unlike
                    // SQL Server's exact DECIMAL.
                    return (double)d;
                default:
                    return value;
            }
        }

        // The statements of a batch, split on the semicolons outside quotes and brackets.
        private static IEnumerable<string> Split(string sql)
        {
            var current = new StringBuilder();
            char quote = '\0';
            foreach (var c in sql)
            {
                if (quote != '\0')
                {
                    if (c == quote) quote = '\0';
                }
                else if (c == '\'' || c == '"') quote = c;
                else if (c == '[') quote = ']';
                else if (c == ';')
                {
                    if (current.ToString().Trim().Length > 0) yield return current.ToString();
                    current.Clear();
                    continue;
                }
                current.Append(c);
            }
            if (current.ToString().Trim().Length > 0) yield return current.ToString();
        }

        // The select list of a SELECT statement, by the name SQLite gives each column (its alias, else its text).
        private static Dictionary<string, string> SelectList(string sql)
        {
            var list = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var match = Regex.Match(sql, @"^\s*SELECT\s+(.*?)\s+FROM\s", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            var text = match.Success ? match.Groups[1].Value : Regex.Replace(sql, @"^\s*SELECT\s+", "", RegexOptions.IgnoreCase);
            var depth = 0;
            var start = 0;
            for (var i = 0; i <= text.Length; i++)
            {
                if (i < text.Length && text[i] == '(') depth++;
                if (i < text.Length && text[i] == ')') depth--;
                if (i == text.Length || (text[i] == ',' && depth == 0))
                {
                    var item = text.Substring(start, i - start).Trim();
                    var alias = Regex.Match(item, @"^(.*?)\s+(?:AS\s+)?\[?(\w+)\]?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    if (alias.Success)
                    {
                        list[alias.Groups[2].Value] = alias.Groups[1].Value.Trim();
                    }
                    else
                    {
                        list[item] = item;
                    }
                    start = i + 1;
                }
            }
            return list;
        }

        private string ExpressionType(string expression)
        {
            if (Regex.IsMatch(expression, @"^COUNT\s*\(", RegexOptions.IgnoreCase))
            {
                return "INT";
            }
            var cast = Regex.Match(expression, @"^CAST\s*\(.*\s+AS\s+(\w+)\s*\)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (cast.Success)
            {
                return BaseType(cast.Groups[1].Value);
            }
            var aggregate = Regex.Match(expression, @"^(MAX|MIN|SUM)\s*\(\s*(?:[\w\[\]]+\.)?\[?(\w+)\]?\s*\)$", RegexOptions.IgnoreCase);
            string type;
            if (aggregate.Success && columnTypes.TryGetValue(aggregate.Groups[2].Value, out type))
            {
                var sum = aggregate.Groups[1].Value.ToUpperInvariant() == "SUM";
                // SUM of a SMALLINT or TINYINT column keeps that type here, while SQL Server
                // returns INT.
                return sum && (type == "REAL" || type == "FLOAT") ? "FLOAT" : type;
            }
            return null;
        }

        private static string ValueType(string declared, List<object[]> rows, int index)
        {
            if (!IsStorageClass(declared))
            {
                return BaseType(declared);
            }
            var value = rows.Select(r => r[index]).FirstOrDefault(v => !(v is DBNull));
            // With no rows or only NULLs, the column falls back to NVARCHAR, whatever SQL Server
            // would give.
            return value is long ? "BIGINT" : value is double ? "FLOAT" : "NVARCHAR";
        }

        private static bool IsStorageClass(string declared)
        {
            return declared == "INTEGER" || declared == "REAL" || declared == "TEXT" || declared == "BLOB";
        }

        private static string BaseType(string declared)
        {
            var type = Regex.Replace(declared ?? "", @"\(.*\)", "").Trim().ToUpperInvariant();
            // INTEGER, a T-SQL synonym for INT, is reported as BIGINT here.
            return type == "INTEGER" ? "BIGINT" : type;
        }
    }
}
