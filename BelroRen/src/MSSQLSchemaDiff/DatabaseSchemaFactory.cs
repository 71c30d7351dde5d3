using System;
using System.Data;
using System.Data.SqlClient;

namespace BelroRen.MSSQLSchemaDiff
{
    /// <summary>
    /// Creates the tables and the connection a comparison works with, and fills a schema table from
    /// one of the SQLFetchStrings queries.
    /// </summary>
    public static class DatabaseSchemaFactory
    {
        /// <summary>
        /// An empty schema table; every query of SQLFetchStrings returns these six columns.
        /// </summary>
        public static DataTable CreateSchemaDump(string TableName)
        {
            DataTable table = new DataTable(TableName);
            table.Columns.Add("ParentObjectType", typeof(string));
            table.Columns.Add("ParentObjectName", typeof(string));
            table.Columns.Add("ObjectType", typeof(string));
            table.Columns.Add("ObjectName", typeof(string));
            table.Columns.Add("PropertyName", typeof(string));
            table.Columns.Add("PropertyValue", typeof(string));
            return table;
        }

        public static SqlConnection CreateSqlConnection(string ConnectionString)
        {
            return new SqlConnection(ConnectionString);
        }

        /// <summary>
        /// Opens the connection if it is not open yet and leaves it open for the next query. The
        /// query's rows are appended to the table, column by column name.
        /// </summary>
        public static void FetchSchemaObjects(ref SqlConnection Connection, ref DataTable SchemaTable, string SQL)
        {
            try
            {
                if (Connection.State != ConnectionState.Open)
                {
                    Connection.Open();
                }
                using (SqlCommand command = new SqlCommand(SQL, Connection))
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        DataRow row = SchemaTable.NewRow();
                        foreach (DataColumn column in SchemaTable.Columns)
                        {
                            row[column.ColumnName] = reader[column.ColumnName];
                        }
                        SchemaTable.Rows.Add(row);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[DatabaseSchemaFactory.cs].[FetchSchemaObjects]";
                ex.Data["SchemaTable"] = SchemaTable.TableName;
                ex.Data["SQL"] = SQL;
                throw;
            }
        }

        /// <summary>
        /// The diff table: a schema table whose value column holds the left value, then the
        /// columns in the order the grid shows them, the two image columns (Bitmap, so the grid
        /// makes image columns of them), the equivalence operator and the flags that
        /// HasEquivalence sets to 1.
        /// </summary>
        public static DataTable AddTableSchemaDiff(string TableName)
        {
            DataTable table = CreateSchemaDump(TableName);
            table.Columns["PropertyValue"].ColumnName = "PropertyValueLeft";
            table.Columns.Add("ImageEquivalence", typeof(System.Drawing.Bitmap));
            table.Columns.Add("PropertyValueRight", typeof(string));
            table.Columns.Add("ImageDiffViewer", typeof(System.Drawing.Bitmap));
            table.Columns.Add("PropertyEquivalence", typeof(string));
            foreach (string flag in new string[] { "HasEquals", "HasUnequals", "HasMissingRights", "HasMissingLefts",
                                                   "ChildHasEquals", "ChildHasUnequals", "ChildHasMissingRights", "ChildHasMissingLefts" })
            {
                table.Columns.Add(flag, typeof(int));
            }
            return table;
        }
    }
}
