using System;
using System.Data;

namespace BelroRen.MSSQLSchemaDiff
{
    /// <summary>
    /// Turns the diff table into a display table, keeping only the equivalence kinds whose Show
    /// flag is set.
    /// </summary>
    public class Filter
    {
        public bool ShowEqual { get; set; }
        public bool ShowMissingRight { get; set; }
        public bool ShowMissingLeft { get; set; }
        public bool ShowUnequal { get; set; }

        public DataTable CreateFilteredDataTable(DataTable fullTable)
        {
            if (fullTable == null)
            {
                return null;
            }
            DataTable dtList = null;
            string strFilter = string.Empty;
            // Each chosen kind adds an "OR" clause, and the leading "OR " is cut off below. With
            // no flag set the filter is empty and every row passes.
            strFilter =
                (ShowEqual ? "OR PropertyEquivalence = '" + Constants.operatorIsEqual + "'" : "") +
                (ShowUnequal ? "OR PropertyEquivalence = '" + Constants.operatorIsUnequal + "'" : "") +
                (ShowMissingRight ? "OR PropertyEquivalence = '" + Constants.operatorMissingRight + "'" : "") +
                (ShowMissingLeft ? "OR PropertyEquivalence = '" + Constants.operatorMissingLeft + "'" : "");

            if (strFilter.StartsWith("OR "))
            {
                strFilter = strFilter.Substring(3);
            }

            // This changes the RowFilter of the caller's table view. ToTable copies the filtered
            // rows into a new table.
            fullTable.DefaultView.RowFilter = strFilter;
            dtList = fullTable.DefaultView.ToTable();

            // When equal rows are hidden and another kind is shown, "(Exists)" rows of equal objects
            // that have shown differences, or whose children do, are appended. This keeps their
            // parent visible in the list. These rows land after the filtered rows, not next to
            // their children. With no flag set every row has passed already.
            if (!ShowEqual && (ShowUnequal || ShowMissingRight || ShowMissingLeft))
            {
                strFilter =
                    (ShowUnequal ? "OR HasUnequals=1 OR ChildHasUnequals=1 " : "") +
                    (ShowMissingRight ? "OR HasMissingRights=1 OR ChildHasMissingRights=1 " : "") +
                    (ShowMissingLeft ? "OR HasMissingLefts=1 OR ChildHasMissingLefts=1 " : "");

                if (strFilter.StartsWith("OR "))
                {
                    strFilter = strFilter.Substring(3);
                }
                strFilter = "PropertyName = '(Exists)' AND PropertyEquivalence='" + Constants.operatorIsEqual +
                    "' AND (" + strFilter + ")";
                fullTable.DefaultView.RowFilter = strFilter;
                foreach (DataRowView rowExists in fullTable.DefaultView)
                {
                    dtList.ImportRow(rowExists.Row);
                }
            }

            return dtList;
        }
    }
}
