/*
 * Reads every column of every table visible through the connection from INFORMATION_SCHEMA and
 * tags each with a primary- or foreign-key code. The rows go into a single DataTable named
 * TablesColumnsMasks inside a new DataSet, which is returned. The mask-type, mask-parameter and
 * two bitmap columns are declared but never set here, so they start as DBNull. The connection and
 * reader are opened and closed within the one call. On failure the exception gets context entries
 * in its Data and is rethrown.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace BelroRen.MSSQLDataMask.DAL
{
    public class TableColumnMaskSelectionFactory
    {
        public static DataSet CreateTableColumnMaskSelection(string connectionString)
        {
            DataSet objDataSet = null;
            objDataSet = new DataSet();

            DataTable objTableCheckMasks = null;
            objTableCheckMasks = new DataTable("TablesColumnsMasks");
            // These names are the keys the read loop writes to; the two Bitmap columns are never
            // written by this method.
            objTableCheckMasks.Columns.Add("K", typeof(System.Drawing.Bitmap));
            objTableCheckMasks.Columns.Add("ConstraintType", System.Type.GetType("System.String"));
            objTableCheckMasks.Columns.Add("TableName", System.Type.GetType("System.String"));
            objTableCheckMasks.Columns.Add("ColumnName", System.Type.GetType("System.String"));
            objTableCheckMasks.Columns.Add("DataType", System.Type.GetType("System.String"));
            objTableCheckMasks.Columns.Add("MaxCharacterLength", System.Type.GetType("System.Int32"));
            objTableCheckMasks.Columns.Add("AllowNulls", System.Type.GetType("System.Boolean"));
            objTableCheckMasks.Columns.Add("ColumnMaskType", System.Type.GetType("System.String"));
            objTableCheckMasks.Columns.Add("ColumnMaskTypeDropButton", typeof(System.Drawing.Bitmap));
            objTableCheckMasks.Columns.Add("ColumnMaskParameter", System.Type.GetType("System.String"));

            objDataSet.Tables.Add(objTableCheckMasks);

            SqlConnection objConnection = null;
            SqlCommand objCommand = null;
            SqlDataReader rdr = null;

            try
            {
                objConnection = new SqlConnection(connectionString);

                // Constraint types other than primary and foreign key become NULL. Because of the
                // LEFT JOINs, a column with no constraint still appears once, and a column in more
                // than one constraint appears once per constraint. NOLOCK reads the catalog views
                // without taking shared locks. Rows are ordered by schema-qualified table name and
                // then by column position, so all of dbo.Customer's columns come before
                // dbo.Order's.
                string ssql = "SELECT ConstraintType =  \n" +
                                     "  CASE tc.[CONSTRAINT_TYPE] \n" +
                                     "    WHEN 'PRIMARY KEY' THEN 'PKEY' \n" +
                                     "    WHEN 'FOREIGN KEY' THEN 'FKEY' \n" +
                                     "    ELSE NULL \n" +
                                     "  END  \n" +
                                     ", c.[TABLE_SCHEMA] + '.' + c.[TABLE_NAME] AS TABLE_NAME \n" +
                                     ", c.[COLUMN_NAME], c.[DATA_TYPE], c.[CHARACTER_MAXIMUM_LENGTH] \n" +
                                     ", c.[IS_NULLABLE] \n" +
                                     "FROM [INFORMATION_SCHEMA].[COLUMNS] AS c WITH(NOLOCK) \n" +
                                     "  LEFT JOIN [INFORMATION_SCHEMA].[CONSTRAINT_COLUMN_USAGE] AS cu WITH(NOLOCK) \n" +
                                     "    ON c.[TABLE_SCHEMA] = cu.[TABLE_SCHEMA]  \n" +
                                     "    AND c.[TABLE_NAME] = cu.[TABLE_NAME]  \n" +
                                     "    AND c.[COLUMN_NAME] = cu.[COLUMN_NAME] \n" +
                                     "  LEFT JOIN [INFORMATION_SCHEMA].[TABLE_CONSTRAINTS] AS tc WITH(NOLOCK) \n" +
                                     "    ON tc.TABLE_SCHEMA = cu.TABLE_SCHEMA \n" +
                                     "    AND tc.[TABLE_NAME] = cu.[TABLE_NAME] \n" +
                                     "    AND tc.[CONSTRAINT_NAME] = cu.[CONSTRAINT_NAME] \n" +
                                     "ORDER BY c.[TABLE_SCHEMA] + '.' + c.[TABLE_NAME], ORDINAL_POSITION \n";

                objCommand = new SqlCommand(ssql);
                objCommand.Connection = objConnection;
                // The timeout is in seconds; a catalog read longer than 60 s raises a
                // SqlException, which lands in the catch below.
                objCommand.CommandTimeout = 60;
                objCommand.CommandType = System.Data.CommandType.Text;

                objConnection.Open();

                rdr = objCommand.ExecuteReader();
                while (rdr.Read())
                {
                    DataRow newrow = objDataSet.Tables["TablesColumnsMasks"].NewRow();

                    // A NULL ConstraintType arrives as DBNull, whose ToString gives an empty
                    // string, so the column holds "PKEY", "FKEY" or "".
                    newrow["ConstraintType"] = rdr["ConstraintType"].ToString();
                    newrow["TableName"] = rdr["TABLE_NAME"].ToString();
                    newrow["ColumnName"] = rdr["COLUMN_NAME"].ToString();
                    newrow["DataType"] = rdr["DATA_TYPE"].ToString();
                    // The value is stored without conversion: non-character types yield DBNull
                    // here, and SQL Server reports -1 for MAX-length types.
                    newrow["MaxCharacterLength"] = rdr["CHARACTER_MAXIMUM_LENGTH"];

                    // INFORMATION_SCHEMA reports YES or NO; anything other than YES, compared
                    // case-insensitively, counts as not nullable.
                    if (rdr["IS_NULLABLE"].ToString().ToUpper() == "YES")
                        newrow["AllowNulls"] = true;
                    else
                        newrow["AllowNulls"] = false;

                    // don't need to set the ColumnMaskType or ColumnMaskParameter as they will be empty

                    objDataSet.Tables["TablesColumnsMasks"].Rows.Add(newrow);
                }
                rdr.Close();
            }
            catch (Exception ex)
            {
                // Adds context for ShowError, which blanks the password in the connection string
                // before showing it. The reader values describe the row being read when the error
                // was raised; a reader with no current row has none, and the original error is
                // kept.
                ex.Data["Location"] = "[TableColumn.cs].[CreateTableColumnMaskSelection]";
                if (rdr != null && !rdr.IsClosed)
                {
                    try
                    {
                        ex.Data["rdr[\"ConstraintType\"]"] = rdr["ConstraintType"].ToString();
                        ex.Data["rdr[\"TABLE_NAME\"]"] = rdr["TABLE_NAME"].ToString();
                        ex.Data["rdr[\"COLUMN_NAME\"]"] = rdr["COLUMN_NAME"].ToString();
                        ex.Data["rdr[\"DATA_TYPE\"]"] = rdr["DATA_TYPE"].ToString();
                        ex.Data["rdr[\"CHARACTER_MAXIMUM_LENGTH\"]"] = rdr["CHARACTER_MAXIMUM_LENGTH"].ToString();
                    }
                    catch (InvalidOperationException) { }
                }
                ex.Data["connectionString"] = connectionString;
                // A bare throw keeps the original stack trace along with the added Data entries.
                throw;
            }
            finally
            {
                // On success the reader was already closed in the try, so this only closes it
                // after a failure mid-read; the connection is closed in either case.
                if (rdr != null && !rdr.IsClosed)
                    rdr.Close();

                if (objConnection != null && objConnection.State != ConnectionState.Closed)
                    objConnection.Close();

                rdr = null;
                objCommand = null;
                objConnection = null;
            }

            // The DataSet is returned even when the query yields no rows, holding an empty table.
            return objDataSet;
        }

    }
}
