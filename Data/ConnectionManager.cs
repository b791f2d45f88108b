/*
 * Each call builds a new, unopened SqlConnection from the DefaultConnection setting, and the
 * caller opens and disposes it.
 */
using System.Configuration;
using System.Data.SqlClient;

namespace Data
{
    public static class ConnectionManager
    {
        public static SqlConnection GetConnection()
        {
            return new SqlConnection(ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString);
        }
    }
}
