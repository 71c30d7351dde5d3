/*
 * Drives the main mask window end to end through its non-public click handlers. Builder subclasses
 * FormMaskBuilder, sets the connection string and loads the tables as Connect does, reads the
 * window's non-public mask DataSet by reflection and writes grid rows as the mask dialog would.
 * Click invokes a named handler by reflection, and a DialogAnswers opened before each click
 * answers the message boxes, file dialogs and status box that handler shows. Settings.Default is
 * shared state: the tests check that saving records the folder and opening records the file.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelroRen.MSSQLDataMask;
using BelroRen.MSSQLDataMask.Properties;
using Xunit;

namespace BelroRen.Tests.DataMask
{
    /// <summary>
    /// Save, Open and Execute masks as the main window runs them, with its dialogs answered.
    /// </summary>
    public class MaskBuilderTests
    {
        /// <summary>The main window after Connect has loaded a database's tables.</summary>
        private sealed class Builder : FormMaskBuilder
        {
            public Builder(string connectionString)
            {
                // The connection string is set first because LoadTreeWithTables loads the tables
                // from that database.
                DatabaseConnectionString = connectionString;
                LoadTreeWithTables();
            }

            public DataTable Masks
            {
                get
                {
                    // The field is looked up by name on every read, so a renamed field fails here
                    // with a null reference.
                    FieldInfo field = typeof(FormMaskBuilder).GetField("DataSetTablesColumnsMasksField", BindingFlags.Instance | BindingFlags.NonPublic);
                    return ((DataSet)field.GetValue(this)).Tables["TablesColumnsMasks"];
                }
            }

            /// <summary>What the mask dialog's Accept leaves in the grid's row.</summary>
            public void SetMask(string table, string column, string maskType, string parameter)
            {
                // Apostrophes in the table name are doubled for the DataTable.Select filter:
                // "dbo.Joe's" becomes 'dbo.Joe''s'. The column name is not escaped.
                DataRow row = Masks.Select("TableName = '" + table.Replace("'", "''") + "' AND ColumnName = '" + column + "'").Single();
                row["ColumnMaskType"] = maskType;
                row["ColumnMaskParameter"] = parameter;
                // Runs after both cells are set, so the tree repaint reads the finished row.
                PaintBoldSelectionsTreeView();
            }

            public void Click(string handler)
            {
                // The handler must take (object, EventArgs); it receives a null sender.
                typeof(FormMaskBuilder).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, new object[] { null, EventArgs.Empty });
            }
        }

        [Fact]
        public void SaveThenOpen_BringsBackTheMasksAndReportsWhatIsMissing()
        {
            // A new folder per run keeps the saved file and the recorded default folder apart from
            // earlier runs.
            string folder = Path.Combine(Path.GetTempPath(), "masks" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "customer.msk");
            // dbo.Joe's checks that a table name with an apostrophe survives Save and Open.
            Builder first = new Builder(TestServer.CreateDatabase(
                "CREATE TABLE dbo.Customer (Id int NOT NULL PRIMARY KEY, Name varchar(40) NULL, Email varchar(60) NULL); " +
                "CREATE TABLE dbo.Extra (X varchar(10) NULL); CREATE TABLE dbo.[Joe's] (Note varchar(10) NULL);"));
            first.SetMask("dbo.Customer", "Name", "Scrub: Fixed String...", "Anon");
            first.SetMask("dbo.Customer", "Email", "Substitute: GUID", "");
            first.SetMask("dbo.Extra", "X", "Scrub: Null", "");
            first.SetMask("dbo.Joe's", "Note", "Scrub: Empty String", "");

            using (DialogAnswers answers = new DialogAnswers(file))
            {
                // DialogAnswers types the file name into the save dialog and presses Save.
                first.Click("ButtonSaveMask_Click");
                // A successful save shows no message box.
                Assert.Empty(answers.Messages);
            }

            Assert.Equal(folder, Settings.Default.DefaultSaveFolder);
            // Cleared so the later assert proves that Open records the file.
            Settings.Default.LastOpenMaskFile = "";
            // The second database has no Email column and no dbo.Extra, so Open must report both
            // as missing.
            Builder second = new Builder(TestServer.CreateDatabase(
                "CREATE TABLE dbo.Customer (Id int NOT NULL PRIMARY KEY, Name varchar(40) NULL); CREATE TABLE dbo.[Joe's] (Note varchar(10) NULL);"));
            using (DialogAnswers answers = new DialogAnswers(file))
            {
                second.Click("ButtonOpenMask_Click");

                // The file dialog opens in the folder the save recorded; its folder box shows only
                // the last folder name.
                Assert.Equal(Path.GetFileName(folder), answers.FileDialogFolders.Single());
                // One message box lists every missing table and column.
                string warning = answers.Messages.Single();
                Assert.Contains("Table 'dbo.Extra' is missing.", warning);
                Assert.Contains("Table 'dbo.Customer', Column 'Email' is missing.", warning);
            }
            DataRow name = second.Masks.Select("ColumnName = 'Name'").Single();
            Assert.Equal("Scrub: Fixed String...", name["ColumnMaskType"]);
            Assert.Equal("Anon", name["ColumnMaskParameter"]);
            Assert.Equal(file, Settings.Default.LastOpenMaskFile);
            // The filter doubles the apostrophe of dbo.Joe's.
            Assert.Equal("Scrub: Empty String", second.Masks.Select("TableName = 'dbo.Joe''s'").Single()["ColumnMaskType"]);

            // Selecting the table shows its columns.
            TreeView tables = (TreeView)second.Controls.Find("TreeTables", true)[0];
            // Setting SelectedNode runs the tree's selection handling, which filters the grid's
            // default view to that table's columns.
            tables.SelectedNode = tables.Nodes["Main"].Nodes.Cast<TreeNode>().Single(n => n.Text == "dbo.Joe's");
            Assert.Equal("Note", second.Masks.DefaultView.Cast<DataRowView>().Single()["ColumnName"]);
        }

        [Fact]
        public void ExecuteMasks_RunsEveryMaskAfterTheWarning()
        {
            string db = TestServer.CreateDatabase(
                "CREATE TABLE dbo.People (Id int NOT NULL PRIMARY KEY, Name varchar(20) NULL, Age int NULL); " +
                "INSERT INTO dbo.People VALUES (1, 'Ann', 31), (2, 'Bob', 42);");
            Builder builder = new Builder(db);
            builder.SetMask("dbo.People", "Name", "Scrub: Null", "");
            builder.SetMask("dbo.People", "Age", "Scrub: 0", "");
            // The window is shown before Execute so the handler runs against a visible form.
            builder.Show();

            using (DialogAnswers answers = new DialogAnswers())
            {
                // The handler shows a warning, which DialogAnswers answers Yes, runs the masks and
                // shows a status box, which it answers Ok once its button is enabled.
                builder.Click("ButtonExecuteMask_Click");

                // The status box's Ok gives the main window back.
                Assert.True(builder.Enabled);
                // Exactly two message boxes: the warning and the completion notice.
                Assert.Equal(2, answers.Messages.Count);
                Assert.StartsWith("WARNING: MSSQL.DataMask is intended", answers.Messages[0]);
                Assert.Equal("Processing is complete.", answers.Messages[1]);
                // Masks are numbered in grid order, so Age is the second of two.
                Assert.Contains("Field Mask #2 of 2:  [dbo].[People].[Age]", answers.StatusText);
            }
            builder.Close();
            foreach (DataRow row in TestServer.Query(db, "SELECT Name, Age FROM dbo.People").Rows)
            {
                Assert.Equal(DBNull.Value, row["Name"]);
                Assert.Equal(0, row["Age"]);
            }
        }
    }
}
