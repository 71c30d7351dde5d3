/*
 * Builds two small schema dumps that differ in a column type, a column present only on the left
 * and a view on each side. It runs the comparison steps over them into a SchemaDiff table, then
 * checks the resulting rows, the equivalence flags, the filtered tables and the tree built from a
 * filtered table. Each test calls Compare afresh, so no diff table is shared between tests. The
 * tree tests do share the static fields of TreeSchemaObjects, which Tree sets before every load.
 */
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BelroRen.MSSQLSchemaDiff;
using Xunit;

namespace BelroRen.Tests.SchemaDiff
{
    /// <summary>
    /// The rules of Compare on two hand-made schemas: matching, missing rows both ways, the
    /// equivalence flags, the view filters and the tree built from them.
    /// </summary>
    public class DiffRulesTests
    {
        /// <summary>
        /// Both sides have dbo.A and dbo.B. dbo.A.Id's type differs (int vs bigint), dbo.B.Id's
        /// type differs only in case and spaces, dbo.A.Name exists only on the left, and each side
        /// has one view the other lacks.
        /// </summary>
        private static DataSet Compare()
        {
            DataTable left = DatabaseSchemaFactory.CreateSchemaDump("SchemaLeftDatabase");
            Add(left, "", "", "Schema.Table", "dbo.A", "(Exists)", "Yes");
            Add(left, "Schema.Table", "dbo.A", "Column", "Id", "(Exists)", "Yes");
            Add(left, "Schema.Table", "dbo.A", "Column", "Id", "DataType", "int");
            Add(left, "Schema.Table", "dbo.A", "Column", "Name", "(Exists)", "Yes");
            Add(left, "", "", "Schema.Table", "dbo.B", "(Exists)", "Yes");
            Add(left, "Schema.Table", "dbo.B", "Column", "Id", "(Exists)", "Yes");
            Add(left, "Schema.Table", "dbo.B", "Column", "Id", "DataType", "int");
            Add(left, "", "", "View", "dbo.V", "(Exists)", "Yes");
            DataTable right = DatabaseSchemaFactory.CreateSchemaDump("SchemaRightDatabase");
            Add(right, "", "", "Schema.Table", "dbo.A", "(Exists)", "Yes");
            Add(right, "Schema.Table", "dbo.A", "Column", "Id", "(Exists)", "Yes");
            Add(right, "Schema.Table", "dbo.A", "Column", "Id", "DataType", "bigint");
            Add(right, "", "", "Schema.Table", "dbo.B", "(Exists)", "Yes");
            Add(right, "Schema.Table", "dbo.B", "Column", "Id", "(Exists)", "Yes");
            // ' INT ' against 'int' is expected to come out equal, so the comparison must ignore
            // case and surrounding spaces.
            Add(right, "Schema.Table", "dbo.B", "Column", "Id", "DataType", " INT ");
            Add(right, "", "", "View", "dbo.W", "(Exists)", "Yes");

            DataSet set = new DataSet();
            set.Tables.Add(left);
            set.Tables.Add(right);
            set.Tables.Add(DatabaseSchemaFactory.AddTableSchemaDiff("SchemaDiff"));
            // Matching comes first: six rows are keyed the same on both sides, namely each table's
            // existence row plus its Id column's existence and type rows.
            DatabaseSchemaDiff.FetchMatches(ref set, "SchemaLeftDatabase", "SchemaRightDatabase", "SchemaDiff");
            // Rows found only on the left here are dbo.A.Name and dbo.V.
            DatabaseSchemaDiff.FetchNoMatches(ref set, "SchemaLeftDatabase", "SchemaRightDatabase", "SchemaDiff", DatabaseSchemaDiff.eCompareDirection.Left);
            // The same call with the tables swapped and direction Right finds rows only on the
            // right, here dbo.W, so 6 + 2 + 1 gives the nine rows the tests expect.
            DatabaseSchemaDiff.FetchNoMatches(ref set, "SchemaRightDatabase", "SchemaLeftDatabase", "SchemaDiff", DatabaseSchemaDiff.eCompareDirection.Right);
            // Sets the flag columns from the rows already in SchemaDiff, so it runs after all
            // three Fetch calls.
            DatabaseSchemaDiff.HasEquivalence(ref set, "SchemaDiff");
            return set;
        }

        /// <summary>
        /// A string[] is passed to Rows.Add(params object[]) as the object array itself through
        /// array covariance, so each value fills one column in order rather than the whole array
        /// landing in the first column.
        /// </summary>
        private static void Add(DataTable table, params string[] values)
        {
            table.Rows.Add(values);
        }

        private static DataRow Row(DataTable diff, string parent, string name, string property)
        {
            // Single throws unless exactly one diff row matches, so every lookup also checks that
            // the key is not duplicated.
            return diff.Select("ParentObjectName = '" + parent + "' AND ObjectName = '" + name + "' AND PropertyName = '" + property + "'").Single();
        }

        [Fact]
        public void Diff_MatchesPairsAndFindsMissingRowsBothWays()
        {
            DataTable diff = Compare().Tables["SchemaDiff"];

            // Nine rows: six matches, two left-only and one right-only.
            Assert.Equal(9, diff.Rows.Count);
            // int against bigint gives '<>', and the right value is kept on the row.
            Assert.Equal("<>", Row(diff, "dbo.A", "Id", "DataType")["PropertyEquivalence"]);
            Assert.Equal("bigint", Row(diff, "dbo.A", "Id", "DataType")["PropertyValueRight"]);
            Assert.Equal("==", Row(diff, "dbo.B", "Id", "DataType")["PropertyEquivalence"]);
            DataRow name = Row(diff, "dbo.A", "Name", "(Exists)");
            // '->' marks a row present only on the left; its right value stays DBNull rather than
            // an empty string.
            Assert.Equal("->", name["PropertyEquivalence"]);
            Assert.Equal("Yes", name["PropertyValueLeft"]);
            Assert.Equal(System.DBNull.Value, name["PropertyValueRight"]);
            DataRow w = Row(diff, "", "dbo.W", "(Exists)");
            // '<-' is the mirror case; top-level objects have an empty parent name.
            Assert.Equal("<-", w["PropertyEquivalence"]);
            Assert.Equal(System.DBNull.Value, w["PropertyValueLeft"]);
        }

        [Fact]
        public void HasEquivalence_FlagsObjectsAndTheirTables()
        {
            DataTable diff = Compare().Tables["SchemaDiff"];

            DataRow tableA = Row(diff, "", "dbo.A", "(Exists)");
            // dbo.A's own existence row matches, so HasEquals is set; flags that are not raised
            // stay DBNull instead of 0.
            Assert.Equal(1, tableA["HasEquals"]);
            Assert.Equal(System.DBNull.Value, tableA["HasUnequals"]);
            // Child flags carry differences up from the table's columns: Id's type differs and
            // Name is missing on the right, while nothing is missing on the left.
            Assert.Equal(1, tableA["ChildHasUnequals"]);
            Assert.Equal(1, tableA["ChildHasMissingRights"]);
            Assert.Equal(System.DBNull.Value, tableA["ChildHasMissingLefts"]);
            // A column's existence row takes HasUnequals from its differing DataType property,
            // even though both sides have the column.
            Assert.Equal(1, Row(diff, "dbo.A", "Id", "(Exists)")["HasUnequals"]);
            // dbo.B's only difference is case and spacing, which counts as equal, so no child flag
            // is raised.
            Assert.Equal(System.DBNull.Value, Row(diff, "", "dbo.B", "(Exists)")["ChildHasUnequals"]);
            Assert.Equal(1, Row(diff, "", "dbo.V", "(Exists)")["HasMissingRights"]);
            Assert.Equal(1, Row(diff, "", "dbo.W", "(Exists)")["HasMissingLefts"]);
        }

        [Fact]
        public void Filter_KeepsChosenKindsAndTheExistsRowsAboveThem()
        {
            DataTable diff = Compare().Tables["SchemaDiff"];

            // Showing all four kinds keeps all nine rows.
            DataTable all = new Filter { ShowEqual = true, ShowUnequal = true, ShowMissingLeft = true, ShowMissingRight = true }.CreateFilteredDataTable(diff);
            Assert.Equal(9, all.Rows.Count);

            DataTable unequal = new Filter { ShowUnequal = true }.CreateFilteredDataTable(diff);
            string[] rows = unequal.Rows.Cast<DataRow>().Select(r => r["ObjectName"] + "." + r["PropertyName"]).ToArray();
            // Only Id.DataType is unequal itself; the existence rows of its table and column are
            // kept along with it, in this order.
            Assert.Equal(new[] { "Id.DataType", "dbo.A.(Exists)", "Id.(Exists)" }, rows);

            // A filter with no kind chosen keeps everything, and a null table gives null.
            Assert.Equal(9, new Filter().CreateFilteredDataTable(diff).Rows.Count);
            Assert.Null(new Filter().CreateFilteredDataTable(null));
        }

        private static TreeView Tree(DataSet set, Filter filter)
        {
            // TreeSchemaObjects is static: the filtered table and the filter are both set before
            // LoadTreeWithTables, and the next call replaces them.
            TreeSchemaObjects.FilteredDiffTable = filter.CreateFilteredDataTable(set.Tables["SchemaDiff"]);
            TreeSchemaObjects.FiltersApplied = filter;
            TreeView tree = new TreeView();
            TreeSchemaObjects.LoadTreeWithTables(ref tree);
            return tree;
        }

        [Fact]
        public void Tree_CountsFoldersAndColoursDifferences()
        {
            TreeView tree = Tree(Compare(), new Filter { ShowEqual = true, ShowUnequal = true, ShowMissingLeft = true, ShowMissingRight = true });

            TreeNode root = tree.Nodes[0];
            Assert.Equal("Databases", root.Text);
            // Firebrick marks a node with differences below it, Red a node that differs itself,
            // Black one with none and Gray an empty folder.
            Assert.Equal(Color.Firebrick, root.ForeColor);
            TreeNode tables = root.Nodes["Tables"];
            // Folder counts are in the text: two tables, dbo.A and dbo.B.
            Assert.Equal("Tables (2)", tables.Text);
            Assert.Equal("ObjectFolders.ico", tables.ImageKey);
            TreeNode tableA = tables.Nodes["dbo.A"];
            Assert.Equal(Color.Firebrick, tableA.ForeColor);
            Assert.Equal(Color.Black, tables.Nodes["dbo.B"].ForeColor);
            TreeNode columns = tableA.Nodes["Columns"];
            Assert.Equal("Columns (2)", columns.Text);
            Assert.Equal(Color.Red, columns.Nodes["Id"].ForeColor);
            Assert.Equal("ObjectColumns.ico", columns.Nodes["Id"].ImageKey);
            // A column missing on the right shows the left-side icon instead of the column icon.
            Assert.Equal("SchemaLeft.ico", columns.Nodes["Name"].ImageKey);
            // Folders are created even when empty, here because the dumps hold no keys.
            Assert.Equal("Keys (0)", tableA.Nodes["Keys"].Text);
            Assert.Equal(Color.Gray, tableA.Nodes["Keys"].ForeColor);
            // dbo.V and dbo.W both count, one from each side.
            Assert.Equal("Views (2)", root.Nodes["Views"].Text);
        }

        [Fact]
        public void Tree_MarksAnObjectMissingOnOneSideUnderItsOwnFilter()
        {
            DataSet set = Compare();

            // Showing only rows missing on the left keeps dbo.W alone, so the Views folder counts
            // one.
            TreeView onlyLeft = Tree(set, new Filter { ShowMissingLeft = true });
            TreeNode w = onlyLeft.Nodes[0].Nodes["Views"].Nodes["dbo.W"];
            Assert.Equal(Color.Red, w.ForeColor);
            // An object only on the right is drawn red with the right-side icon.
            Assert.Equal("SchemaRight.ico", w.ImageKey);
            Assert.Equal("Views (1)", onlyLeft.Nodes[0].Nodes["Views"].Text);

            // The same DataSet is reused with the opposite filter; Tree only reads it.
            TreeView onlyRight = Tree(set, new Filter { ShowMissingRight = true });
            TreeNode v = onlyRight.Nodes[0].Nodes["Views"].Nodes["dbo.V"];
            Assert.Equal(Color.Red, v.ForeColor);
            Assert.Equal("SchemaLeft.ico", v.ImageKey);
        }
    }
}
