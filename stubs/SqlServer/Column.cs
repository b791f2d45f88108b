// Stand-in for SQL Server: a result column with its SQL Server type name.
namespace SqlServer
{
    public class Column
    {
        public string Name { get; set; }

        public string Type { get; set; }
    }
}
