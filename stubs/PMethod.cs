// Stand-in for the maker's helper library Selnotec.PMethod, which can't be had here:
// only the members that the rules call, doing the real work (SQL runs on MariaDB through MySqlConnector).
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace Selnotec.PMethod.SafeEncrypt
{
    public class MD5
    {
        /// <summary>
        /// the 16-byte MD5 digest of data
        /// </summary>
        public static byte[] MD5Encrypt(byte[] data)
        {
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                return md5.ComputeHash(data);
            }
        }
    }
}

namespace Selnotec.PMethod
{
    public class StringOper
    {
        /// <summary>
        /// the text made safe to stand between single quotes in SQL (the server takes no backslash escapes)
        /// </summary>
        public static string SqlSafeString(string text, bool quoted)
        {
            return text.Replace("'", "''");
        }
    }
}

namespace Selnotec.PMethod.Sql
{
    /// <summary>
    /// runs SQL on the database of the connection string "SqlConn"; values are passed as @p0, @p1, ...
    /// </summary>
    public class SqlConn
    {
        public int sqlUpdate(string sql, params object[] values)
        {
            using (MySqlCommand cmd = Command(sql, values))
            using (cmd.Connection)
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public DataTable sqlSelect(string sql, params object[] values)
        {
            DataTable dt = new DataTable();
            using (MySqlCommand cmd = Command(sql, values))
            using (cmd.Connection)
            using (MySqlDataReader reader = cmd.ExecuteReader())
            {
                dt.Load(reader);
            }
            return dt;
        }

        private static MySqlCommand Command(string sql, object[] values)
        {
            MySqlConnection conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["SqlConn"].ConnectionString);
            conn.Open();
            MySqlCommand cmd = new MySqlCommand(sql, conn);
            for (int i = 0; i < values.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            }
            return cmd;
        }
    }
}
