/*
 * Builds a diff table of schema properties from two tables in one DataSet. Each row in those
 * tables is keyed by ParentObjectName, ObjectName and PropertyName and carries a PropertyValue.
 * FetchMatches adds a row for every left key also found on the right and marks it equal or
 * unequal. FetchNoMatches adds rows for keys present on only one side, and each call covers one
 * direction. HasEquivalence reads the rows already in the diff table and sets summary flags on its
 * "(Exists)" rows, so it is meaningful only after the fetch calls. Every value placed in a Select
 * or RowFilter expression goes through EscapeFilterValue.
 */
using System;
using System.Linq;
using System.Data;

namespace BelroRen.MSSQLSchemaDiff {
    public class DatabaseSchemaDiff {

        public enum eCompareDirection { Left, Right };

        /// <summary>
        /// Doubles single quotes so that a value sits safely inside a quoted literal of a DataTable
        /// expression; for example, it's becomes it''s. Null and DBNull convert to an empty string.
        /// </summary>
        private static string EscapeFilterValue(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        public static void FetchMatches(ref DataSet ds,
            string LeftTableName, string RightTableName, string DiffTablename)
        {
            DataTable dtLeftSchema = null;
            DataTable dtRightSchema = null;
            DataTable dtDiffSchema = null;
            dtLeftSchema = ds.Tables[LeftTableName];
            dtRightSchema = ds.Tables[RightTableName];
            dtDiffSchema = ds.Tables[DiffTablename];

            DataRow[] rowMatch;
            DataRow rowNew;
            // Each left row is looked up on the right by its three-part key. When several right
            // rows match, only the first one supplies PropertyValueRight.
            foreach (DataRow row in dtLeftSchema.Rows)
            {
                rowMatch = dtRightSchema.Select("[ParentObjectName] = '" + EscapeFilterValue(row["ParentObjectName"]) +
                    "' AND [ObjectName] = '" + EscapeFilterValue(row["ObjectName"]) +
                    "' AND [PropertyName] = '" + EscapeFilterValue(row["PropertyName"]) + "'");
                if (rowMatch.Count() != 0)
                {
                    rowNew = dtDiffSchema.NewRow();
                    rowNew["ParentObjectType"] = row["ParentObjectType"];
                    rowNew["ParentObjectName"] = row["ParentObjectName"];
                    rowNew["ObjectType"] = row["ObjectType"];
                    rowNew["ObjectName"] = row["ObjectName"];
                    rowNew["PropertyName"] = row["PropertyName"];
                    rowNew["PropertyValueLeft"] = row["PropertyValue"];
                    rowNew["PropertyValueRight"] = rowMatch[0]["PropertyValue"];
                    // The comparison ignores surrounding spaces and case, so "int " and "INT" are
                    // marked equal. A DBNull value reads as an empty string here and therefore
                    // equals "".
                    if (rowMatch[0]["PropertyValue"].ToString().Trim().ToUpper() == row["PropertyValue"].ToString().Trim().ToUpper())
                    {
                        rowNew["PropertyEquivalence"] = Constants.operatorIsEqual;
                    }
                    else
                    {
                        rowNew["PropertyEquivalence"] = Constants.operatorIsUnequal;
                    }
                    dtDiffSchema.Rows.Add(rowNew);
                }
            }
        }

        /// <summary>
        /// Walks TableName1 and reports its keys that are absent from TableName2. With Left, such
        /// rows are marked MissingRight and keep their value on the left. To get the opposite side,
        /// call again with the tables swapped and Right, which marks MissingLeft.
        /// </summary>
        public static void FetchNoMatches(ref DataSet ds,
            string  TableName1, string TableName2, string DiffTablename, eCompareDirection CompareDirection) {
            DataTable dtLeftSchema = null;
            DataTable dtRightSchema = null;
            DataTable dtDiffSchema = null;
            dtLeftSchema = ds.Tables[TableName1];
            dtRightSchema = ds.Tables[TableName2];
            dtDiffSchema = ds.Tables[DiffTablename];

            DataRow[] rowOpposite;
            DataRow rowNew;
            foreach (DataRow drow in dtLeftSchema.Rows)
            {
                rowOpposite = dtRightSchema.Select("[ParentObjectName] = '" + EscapeFilterValue(drow["ParentObjectName"]) +
                    "' AND [ObjectName] = '" + EscapeFilterValue(drow["ObjectName"]) +
                    "' AND [PropertyName] = '" + EscapeFilterValue(drow["PropertyName"]) + "' ");
                if (rowOpposite.Count() == 0)
                {
                    rowNew = dtDiffSchema.NewRow();
                    rowNew["ParentObjectType"] = drow["ParentObjectType"];
                    rowNew["ParentObjectName"] = drow["ParentObjectName"];
                    rowNew["ObjectType"] = drow["ObjectType"];
                    rowNew["ObjectName"] = drow["ObjectName"];
                    rowNew["PropertyName"] = drow["PropertyName"];
                    if (CompareDirection == eCompareDirection.Left)
                    {
                        rowNew["PropertyValueLeft"] = drow["PropertyValue"];
                        rowNew["PropertyEquivalence"] = Constants.operatorMissingRight;
                        rowNew["PropertyValueRight"] = null;
                    }
                    else
                    {
                        rowNew["PropertyValueRight"] = drow["PropertyValue"];
                        rowNew["PropertyEquivalence"] = Constants.operatorMissingLeft;
                        rowNew["PropertyValueLeft"] = null;
                    }
                    dtDiffSchema.Rows.Add(rowNew);
                }
            }
        }

        /// <summary>
        /// Flags on the "(Exists)" rows are only ever set to 1, never cleared, and are written
        /// directly through DataRow. The Allow settings restrict edits made through the default
        /// view only, such as a bound grid.
        /// </summary>
        public static void HasEquivalence(ref DataSet ds, string DiffTablename)
        {
            DataRow[] rowExists = ds.Tables[DiffTablename].Select("PropertyName = '(Exists)'");
            DataTable baseTable = ds.Tables[DiffTablename];
            baseTable.DefaultView.AllowDelete = false;
            baseTable.DefaultView.AllowEdit = false;
            baseTable.DefaultView.AllowNew = false;
            foreach (DataRow row in rowExists)
            {
                // Only "Schema.Table" rows get the ChildHas flags. These come from rows whose
                // ParentObjectName equals this row's ObjectName.
                if (row["ObjectType"].ToString().Equals("Schema.Table"))
                {
                    if (baseTable.Select("ParentObjectName = '" + EscapeFilterValue(row["ObjectName"]) +
                        "' AND PropertyEquivalence = '" +
                        Constants.operatorIsEqual + "' ").Any())
                    {
                        row["ChildHasEquals"] = 1;
                    }
                    if (baseTable.Select("ParentObjectName = '" + EscapeFilterValue(row["ObjectName"]) +
                        "' AND PropertyEquivalence = '" +
                        Constants.operatorIsUnequal + "' ").Any())
                    {
                        row["ChildHasUnequals"] = 1;
                    }
                    if (baseTable.Select("ParentObjectName = '" + EscapeFilterValue(row["ObjectName"]) +
                        "' AND PropertyEquivalence = '" +
                        Constants.operatorMissingRight + "' ").Any())
                    {
                        row["ChildHasMissingRights"] = 1;
                    }
                    if (baseTable.Select("ParentObjectName = '" + EscapeFilterValue(row["ObjectName"]) +
                        "' AND PropertyEquivalence = '" +
                        Constants.operatorMissingLeft + "' ").Any())
                    {
                        row["ChildHasMissingLefts"] = 1;
                    }
                }

                // This filter matches every row of the same object, including the "(Exists)" row
                // itself, and it stays set on DefaultView after the method returns. ToTable(true,
                // ...) yields each distinct equivalence once, so rows Equal, Equal and Unequal set
                // HasEquals and HasUnequals.
                baseTable.DefaultView.RowFilter =
                    "(ParentObjectName='" + EscapeFilterValue(row["ParentObjectName"]) + "') " +
                    "AND (ObjectName='" + EscapeFilterValue(row["ObjectName"]) + "')";
                DataView compareRows = baseTable.DefaultView;
                foreach (DataRow drow in compareRows.ToTable(true, new string[] { "PropertyEquivalence" }).Rows)
                {
                    if (drow["PropertyEquivalence"].ToString().Equals(Constants.operatorIsEqual))
                    {
                        row["HasEquals"] = 1;
                    }
                    else if (drow["PropertyEquivalence"].ToString().Equals(Constants.operatorIsUnequal))
                    {
                        row["HasUnequals"] = 1;
                    }
                    else if (drow["PropertyEquivalence"].ToString().Equals(Constants.operatorMissingRight))
                    {
                        row["HasMissingRights"] = 1;
                    }
                    else if (drow["PropertyEquivalence"].ToString().Equals(Constants.operatorMissingLeft))
                    {
                        row["HasMissingLefts"] = 1;
                    }
                }
            }
        }

    }
}
