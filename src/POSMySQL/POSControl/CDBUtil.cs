/*
 * Runs SQL against the MySQL database named by the "POS" connection string: EstablishConnection
 * opens a connection, which callers then pass to List to get query results as a DataTable.
 */
using System.Configuration;
using System.Data;
using MySql.Data.MySqlClient;

namespace POSMySQL.POSControl
{
    public class CDBUtil
    {
        public MySqlConnection EstablishConnection()
        {
            MySqlConnection conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["POS"].ConnectionString);
            // Returned open, so the caller owns closing or disposing it.
            conn.Open();
            return conn;
        }

        public DataTable List(string sql, MySqlConnection conn)
        {
            DataTable dt = new DataTable();
            using (MySqlDataAdapter da = new MySqlDataAdapter(sql, conn))
            {
                // Fill leaves an already open connection open, so one connection can serve several
                // List calls.
                da.Fill(dt);
            }
            return dt;
        }
    }
}
