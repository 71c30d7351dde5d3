using System;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace BelroRen.Tests
{
    /// <summary>
    /// The SQL Server the tests run against: the stand-in that tests/run.sh starts, or the server
    /// MSSQL_TEST_SERVER names. Every test makes its own database, so tests do not meet.
    /// </summary>
    internal static class TestServer
    {
        public const string Password = "StandIn!2026";

        public static string ConnectionString(string database, string password = Password)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = Environment.GetEnvironmentVariable("MSSQL_TEST_SERVER") ?? "(local),14333";
            builder.UserID = "sa";
            builder.Password = password;
            builder.InitialCatalog = database;
            return builder.ConnectionString;
        }

        /// <summary>A new database filled by the script; returns its connection string.</summary>
        public static string CreateDatabase(string script)
        {
            string name = "Test" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Execute(ConnectionString(""), "CREATE DATABASE [" + name + "]");
            string connectionString = ConnectionString(name);
            Execute(connectionString, script);
            return connectionString;
        }

        /// <summary>Runs the batches of a script, which are separated by GO lines.</summary>
        public static void Execute(string connectionString, string sql)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                foreach (string batch in Regex.Split(sql, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    if (batch.Trim() != "")
                    {
                        new SqlCommand(batch, connection).ExecuteNonQuery();
                    }
                }
            }
        }

        public static DataTable Query(string connectionString, string sql)
        {
            using (SqlDataAdapter adapter = new SqlDataAdapter(sql, connectionString))
            {
                DataTable table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }
    }
}
