/*
 * Contract for masking one table column: it holds the target column's details and a mask
 * parameter, and either runs the mask or scripts it.
 */
using System.Data.SqlClient;
using System.Windows.Forms;

namespace BelroRen.MSSQLDataMask.ColumnMask
{
    public interface IColumnMask
    {        
        string TableName { get; set; }
        string ColumnName { get; set; }
        string DataType { get; set; }
        int ColumnLength { get; set; }
        string MaskParameter { get; set; }
        string MaskType { get; }
        /// <summary>
        /// Because the connection is passed by ref, an implementation may reassign the caller's
        /// connection variable.
        /// </summary>
        void ExecuteMaskCommand(ref SqlConnection conn);
        string ScriptMaskCommand();
    }
}
