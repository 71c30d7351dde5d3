/*
 * Checks the connection test and database-list helpers against the test server, and checks that
 * FormSelectDatabases reports the server names typed into its combo boxes.
 */
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using BelroRen.MSSQLSchemaDiff.Forms;
using Xunit;

namespace BelroRen.Tests.SchemaDiff
{
    /// <summary>
    /// The Select Databases dialog: its connection test, its database list and the server name it
    /// hands on for the history.
    /// </summary>
    public class SelectDatabasesTests
    {
        [Fact]
        public void ConnectionTestAndDatabaseList_FollowTheServer()
        {
            // A fresh database with one table gives a known name to look for in the list.
            string database = new SqlConnectionStringBuilder(TestServer.CreateDatabase("CREATE TABLE dbo.T (Id int);")).InitialCatalog;
            ComboBox list = new ComboBox();

            // An empty initial catalog still connects, while the wrong password must make the
            // check return false rather than throw.
            Assert.True(ConnectionStringUtilities.ConnectionStringIsValid(TestServer.ConnectionString("")));
            Assert.False(ConnectionStringUtilities.ConnectionStringIsValid(TestServer.ConnectionString("", "wrong")));
            ConnectionStringUtilities.PopulateComboBoxWithListDatabases(TestServer.ConnectionString(""), list);

            Assert.Contains(database, list.Items.Cast<string>());
            // master is a system database and is expected to be left out of the list.
            Assert.DoesNotContain("master", list.Items.Cast<string>());
        }

        [Fact]
        public void ServerName_IsTheOneTypedForTheHistory()
        {
            FormSelectDatabases form = new FormSelectDatabases();
            form.LeftServerName = "OLDSERVER";
            form.RightServerName = "OLDSERVER";

            // Text typed into the combo boxes after the properties were set must win over the
            // earlier values.
            form.Controls.Find("cmbLeftServerName", true)[0].Text = "(local)";
            form.Controls.Find("cmbRightServerName", true)[0].Text = "OTHER";

            Assert.Equal("(local)", form.LeftServerName);
            Assert.Equal("OTHER", form.RightServerName);
        }
    }
}
