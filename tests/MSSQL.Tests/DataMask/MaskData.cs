using System;
using System.Data;

namespace BelroRen.Tests.DataMask
{
    /// <summary>
    /// A TablesColumnsMasks DataSet shaped as TableColumnMaskSelectionFactory makes it, with the
    /// mask columns filled in as the mask dialog leaves them.
    /// </summary>
    internal static class MaskData
    {
        public static DataSet Create()
        {
            DataTable table = new DataTable("TablesColumnsMasks");
            table.Columns.Add("K", typeof(System.Drawing.Bitmap));
            table.Columns.Add("ConstraintType", typeof(string));
            table.Columns.Add("TableName", typeof(string));
            table.Columns.Add("ColumnName", typeof(string));
            table.Columns.Add("DataType", typeof(string));
            table.Columns.Add("MaxCharacterLength", typeof(int));
            table.Columns.Add("AllowNulls", typeof(bool));
            table.Columns.Add("ColumnMaskType", typeof(string));
            table.Columns.Add("ColumnMaskTypeDropButton", typeof(System.Drawing.Bitmap));
            table.Columns.Add("ColumnMaskParameter", typeof(string));
            DataSet set = new DataSet();
            set.Tables.Add(table);
            return set;
        }

        public static void AddColumn(DataSet set, string table, string column, string dataType, int? length, string maskType, string parameter)
        {
            DataRow row = set.Tables["TablesColumnsMasks"].NewRow();
            row["ConstraintType"] = "";
            row["TableName"] = table;
            row["ColumnName"] = column;
            row["DataType"] = dataType;
            row["MaxCharacterLength"] = length.HasValue ? (object)length.Value : DBNull.Value;
            row["AllowNulls"] = true;
            row["ColumnMaskType"] = maskType;
            row["ColumnMaskParameter"] = parameter;
            set.Tables["TablesColumnsMasks"].Rows.Add(row);
        }
    }
}
