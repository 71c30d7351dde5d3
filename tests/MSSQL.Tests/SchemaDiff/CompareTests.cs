/*
 * Runs FormMain's comparison between two databases built from the schemadiff.sql script and reads
 * its outcome. CreateSampleDatabases renames the script's two databases with a random suffix so
 * runs do not collide. Compare turns on every compare option and four ignore options in
 * Settings.Default, sets both connection strings, invokes the non-public CompareDatabases(bool)
 * with true, pumps messages until a status box or message box has been answered, then reads the
 * non-public schema DataSet and the tree. Equivalence looks up one diff row by parent, object and
 * property name. Tests cover two differing databases, a database with itself and a failed login.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelroRen.MSSQLSchemaDiff.Forms;
using BelroRen.MSSQLSchemaDiff.Properties;
using Xunit;

namespace BelroRen.Tests.SchemaDiff
{
    /// <summary>
    /// Compare as the main window runs it: every kind's query of the SQLFetchStrings
    /// resource on both databases, the diff, the removal of ignored properties, the flags and
    /// the tree.
    /// </summary>
    public class CompareTests
    {
        private sealed class Comparison
        {
            public DataTable Diff;
            public TreeView Tree;
            public string Status;
            public List<string> Messages;
        }

        /// <summary>The sample databases under new names, so every run has its own.</summary>
        private static string[] CreateSampleDatabases()
        {
            // Eight hex characters of a new GUID make the database names unique per run.
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            // schemadiff.sql is read from the test's output folder, and both bracketed database
            // names are rewritten.
            string script = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schemadiff.sql"))
                .Replace("[SchemaLeft]", "[Left" + suffix + "]").Replace("[SchemaRight]", "[Right" + suffix + "]");
            // The script runs with an empty database name in the connection string, since it
            // creates the two databases itself.
            TestServer.Execute(TestServer.ConnectionString(""), script);
            return new[] { TestServer.ConnectionString("Left" + suffix), TestServer.ConnectionString("Right" + suffix) };
        }

        private static Comparison Compare(string left, string right, FormMain form = null)
        {
            foreach (string option in new[] { "Tables", "Columns", "Indexes", "Keys", "Triggers", "Constraints", "Views", "Synonyms",
                                              "Programmability", "StoredProcedures", "Functions", "Security", "Users", "Roles", "Database" })
            {
                // Every compare option is set to the string "True" so each kind of object is
                // compared.
                Settings.Default["Options_Compare" + option] = "True";
            }
            // These ignore options remove properties from the diff; the first test asserts they
            // are gone.
            foreach (string option in new[] { "OrdinalValue", "WithNoMerge", "Collation", "AnsiPadding" })
            {
                Settings.Default["Options_Ignore" + option] = "True";
            }
            // Passing a form lets the failure test run a second comparison in the window that
            // holds the first one's tree.
            form = form ?? new FormMain();
            form.LeftConnectionString = left;
            form.RightConnectionString = right;
            using (DialogAnswers answers = new DialogAnswers())
            {
                // The parameter type array picks the CompareDatabases overload taking one bool.
                typeof(FormMain).GetMethod("CompareDatabases", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(bool) }, null)
                    .Invoke(form, new object[] { true });
                // A failed comparison has shown its message by now and shows no result.
                while (answers.StatusText == null && answers.Messages.Count == 0)
                {
                    // DoEvents pumps messages so DialogAnswers' timer can tick and answer the
                    // status box or a message box; without it neither field would ever change.
                    Application.DoEvents();
                }
                // Read only after the loop ends, once the comparison has reported.
                DataSet set = (DataSet)typeof(FormMain).GetField("_DataSetSchemaObjects", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                return new Comparison { Diff = set.Tables["SchemaDiff"], Tree = (TreeView)form.Controls.Find("ObjectTree", true)[0], Status = answers.StatusText, Messages = answers.Messages };
            }
        }

        private static string Equivalence(DataTable diff, string parent, string name, string property)
        {
            DataRow[] rows = diff.Select("ParentObjectName = '" + parent + "' AND ObjectName = '" + name + "' AND PropertyName = '" + property + "'");
            // Returns "N rows" when there is not exactly one match, so a failing assert shows the
            // count.
            return rows.Length == 1 ? (string)rows[0]["PropertyEquivalence"] : rows.Length + " rows";
        }

        [Fact]
        public void Compare_FindsEqualUnequalAndMissingObjectsOfEveryKind()
        {
            string[] databases = CreateSampleDatabases();

            Comparison result = Compare(databases[0], databases[1]);

            Assert.Empty(result.Messages);
            DataTable diff = result.Diff;
            // "==" means equal and "<>" different; "->" marks an object only on the left, as the
            // SchemaLeft icon on dbo.AuditLog below shows, and "<-" the reverse.
            Assert.Equal("==", Equivalence(diff, "", "Databases", "(Exists)"));
            Assert.Equal("==", Equivalence(diff, "", "dbo.Customer", "(Exists)"));
            Assert.Equal("->", Equivalence(diff, "", "dbo.AuditLog", "(Exists)"));
            Assert.Equal("<-", Equivalence(diff, "", "dbo.Supplier", "(Exists)"));
            Assert.Equal("<>", Equivalence(diff, "dbo.Customer", "Phone", "MaxLength"));
            Assert.Equal("<>", Equivalence(diff, "dbo.Customer", "Phone", "IsNullable"));
            Assert.Equal("==", Equivalence(diff, "dbo.Customer", "Phone", "DataType"));
            Assert.Equal("->", Equivalence(diff, "dbo.Customer", "MiddleName", "(Exists)"));
            Assert.Equal("<-", Equivalence(diff, "dbo.Product", "Weight", "(Exists)"));
            Assert.Equal("->", Equivalence(diff, "dbo.Region", "PK_Region", "(Exists)"));
            Assert.Equal("<-", Equivalence(diff, "dbo.Orders", "FK_Orders_Product", "(Exists)"));
            Assert.Equal("==", Equivalence(diff, "dbo.Orders", "FK_Orders_Customer", "Column 1"));
            Assert.Equal("<>", Equivalence(diff, "dbo.Product", "CK_Product_Price", "Definition"));
            Assert.Equal("<-", Equivalence(diff, "dbo.Product", "DF_Product_Category", "(Exists)"));
            Assert.Equal("<>", Equivalence(diff, "dbo.Orders", "trg_Orders_Insert", "Definition"));
            // An index's name in the diff carries its kind in parentheses.
            Assert.Equal("==", Equivalence(diff, "dbo.Product", "IX_Product_Name (Clustered)", "IndexType"));
            Assert.Equal("<-", Equivalence(diff, "dbo.Customer", "IX_Customer_Email", "(Exists)"));
            Assert.Equal("<>", Equivalence(diff, "", "dbo.vw_ProductList", "Definition"));
            Assert.Equal("->", Equivalence(diff, "", "dbo.vw_Regions", "(Exists)"));
            Assert.Equal("<>", Equivalence(diff, "", "dbo.Goods", "BaseObjectName"));
            Assert.Equal("==", Equivalence(diff, "", "dbo.usp_GetCustomer", "Definition"));
            Assert.Equal("<>", Equivalence(diff, "", "dbo.usp_AddOrder", "Definition"));
            Assert.Equal("<-", Equivalence(diff, "", "dbo.usp_ListSuppliers", "(Exists)"));
            Assert.Equal("<>", Equivalence(diff, "", "dbo.fn_PriceWithTax", "Definition"));
            Assert.Equal("->", Equivalence(diff, "", "dbo.fn_OrdersOf", "(Exists)"));
            Assert.Equal("<>", Equivalence(diff, "", "app_writer", "DefaultSchema"));
            Assert.Equal("->", Equivalence(diff, "", "app_auditor", "(Exists)"));
            Assert.Equal("<-", Equivalence(diff, "", "auditors", "(Exists)"));
            Assert.Equal("==", Equivalence(diff, "", "readers", "Owner"));
            // The ignored properties are gone.
            Assert.Empty(diff.Select("PropertyName IN ('OrdinalPosition', 'CollationName', 'IsNotTrusted', 'IsAnsiPadding')"));

            // The status text is the one DialogAnswers read from the status box.
            Assert.Contains("DIFFERENCES were found", result.Status);
            TreeNode tables = result.Tree.Nodes[0].Nodes["Tables"];
            // The Tables node's text gives its count of table nodes, six here.
            Assert.Equal("Tables (6)", tables.Text);
            Assert.Equal(System.Drawing.Color.Red, tables.Nodes["dbo.AuditLog"].ForeColor);
            Assert.Equal("SchemaLeft.ico", tables.Nodes["dbo.AuditLog"].ImageKey);
        }

        [Fact]
        public void Compare_OfADatabaseWithItself_FindsItIdentical()
        {
            string database = CreateSampleDatabases()[0];

            Comparison result = Compare(database, database);

            Assert.Empty(result.Messages);
            Assert.Empty(result.Diff.Select("PropertyEquivalence <> '=='"));
            // More than 100 equal rows show that the identical result compared real content.
            Assert.True(result.Diff.Rows.Count > 100);
            Assert.Contains("The two databases are IDENTICAL.", result.Status);
            Assert.Equal(System.Drawing.Color.Black, result.Tree.Nodes[0].ForeColor);
        }
    
        [Fact]
        public void Compare_ThatFails_ReportsTheErrorAndLeavesTheOldTreeUnselectable()
        {
            string[] databases = CreateSampleDatabases();
            FormMain form = new FormMain();
            TreeNode tables = Compare(databases[0], databases[1], form).Tree.Nodes[0].Nodes["Tables"];
            // Only the password of the right connection string changes, so the left side still
            // connects.
            string wrongPassword = databases[1].Replace(TestServer.Password, "wrong");

            Comparison failed = Compare(databases[0], wrongPassword, form);

            Assert.Contains("Login failed", failed.Messages.Single());
            // After the failure the DataSet holds no SchemaDiff table.
            Assert.Null(failed.Diff);
            // The tree still holds the first comparison's nodes, but setting SelectedNode to them
            // does not select them.
            Assert.Same(tables, failed.Tree.Nodes[0].Nodes["Tables"]);
            failed.Tree.SelectedNode = tables;
            Assert.NotSame(tables, failed.Tree.SelectedNode);
        }
    }
}
