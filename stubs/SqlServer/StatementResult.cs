// Stand-in for SQL Server: what one statement of a batch gave back.
using System.Collections.Generic;

namespace SqlServer
{
    public class StatementResult
    {
        public List<Column> Columns { get; set; }

        public List<object[]> Rows { get; set; }

        public int RowCount { get; set; }
    }
}
