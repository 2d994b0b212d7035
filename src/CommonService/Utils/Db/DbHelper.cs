/*
 * Every call opens its own connection, runs one command and disposes both, so no transaction spans
 * two calls. SelectAll copies the whole reader into a DataTable before the connection closes.
 * Execute returns the number of affected rows. DbUtils.GetString turns null and DBNull into "".
 */
using System;
using System.Data;
using Npgsql;

namespace CommonService.Utils.Db
{
    /// <summary>
    /// PostgreSQL access. The connection string comes from the environment variable POS_DB, and
    /// each public property of param becomes a parameter of the same name.
    /// </summary>
    public class DbHelper
    {
        public static DataTable SelectAll(string sql, object param)
        {
            using (NpgsqlConnection conn = Open())
            using (NpgsqlCommand cmd = MakeCommand(conn, sql, param))
            using (NpgsqlDataReader reader = cmd.ExecuteReader())
            {
                DataTable table = new DataTable();
                table.Load(reader);
                return table;
            }
        }

        public static int Execute(string sql, object param)
        {
            using (NpgsqlConnection conn = Open())
            using (NpgsqlCommand cmd = MakeCommand(conn, sql, param))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        private static NpgsqlConnection Open()
        {
            NpgsqlConnection conn = new NpgsqlConnection(Environment.GetEnvironmentVariable("POS_DB"));
            conn.Open();
            return conn;
        }

        private static NpgsqlCommand MakeCommand(NpgsqlConnection conn, string sql, object param)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(sql, conn);
            // Reflection over the public properties of param means param must not be null; pass
            // new { } when there are none. Each property name must match a :NAME placeholder.
            foreach (var p in param.GetType().GetProperties())
            {
                // A null property value is sent as DBNull.Value, so a null filter or column value
                // reaches the database as SQL NULL.
                cmd.Parameters.AddWithValue(p.Name, p.GetValue(param) ?? DBNull.Value);
            }
            return cmd;
        }
    }

    public class DbUtils
    {
        public static string GetString(object value)
        {
            if (value == null || value is DBNull)
            {
                return "";
            }
            return value.ToString();
        }
    }
}
