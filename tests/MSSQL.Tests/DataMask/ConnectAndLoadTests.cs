/*
 * Tests run against databases the TestServer helper creates. One checks that
 * TableColumnMaskSelectionFactory turns a small schema into one TablesColumnsMasks row per column,
 * with its type, length, nullability and key constraint. One checks that ConnectionStringUtilities
 * accepts only a connection string with the right login and an existing database. One checks that
 * the database combo box lists created databases but not master, keeps a chosen entry, and empties
 * after a failed login.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BelroRen.MSSQLDataMask;
using BelroRen.MSSQLDataMask.DAL;
using Xunit;

namespace BelroRen.Tests.DataMask
{
    /// <summary>
    /// Connect: the connection test, the database list and the load of every table's
    /// columns into the TablesColumnsMasks DataSet.
    /// </summary>
    public class ConnectAndLoadTests
    {
        /// <summary>
        /// Three tables give nine columns: four in dbo.Customer, four in dbo.Orders and one in
        /// guest.Customer. Between them they cover a primary key, a foreign key, a unique
        /// constraint, varchar(max) and nchar, and guest.Customer shares dbo.Customer's table and
        /// column names.
        /// </summary>
        private const string Shop =
            "CREATE TABLE dbo.Customer (CustomerId int NOT NULL CONSTRAINT PK_Customer PRIMARY KEY, " +
            "  Name varchar(40) NOT NULL, Notes varchar(max) NULL, Joined datetime NULL); " +
            "CREATE TABLE dbo.Orders (OrderId int IDENTITY(1,1) NOT NULL CONSTRAINT PK_Orders PRIMARY KEY, " +
            "  CustomerId int NOT NULL CONSTRAINT FK_Orders_Customer REFERENCES dbo.Customer (CustomerId), " +
            "  Code nchar(8) NOT NULL CONSTRAINT UQ_Orders_Code UNIQUE, Total money NULL); " +
            "CREATE TABLE guest.Customer (CustomerId int NULL);";

        [Fact]
        public void CreateTableColumnMaskSelection_GivesEveryColumnOnceWithItsShape()
        {
            string connectionString = TestServer.CreateDatabase(Shop);

            DataTable columns = TableColumnMaskSelectionFactory.CreateTableColumnMaskSelection(connectionString).Tables["TablesColumnsMasks"];

            // The rows are checked by index, so the test also fixes their order: dbo.Customer,
            // then dbo.Orders, then guest.Customer, each table in its column order.
            Assert.Equal(9, columns.Rows.Count);
            AssertColumn(columns.Rows[0], "dbo.Customer", "CustomerId", "int", null, false, "PKEY");
            AssertColumn(columns.Rows[1], "dbo.Customer", "Name", "varchar", 40, false, "");
            // varchar(max) is expected as a length of -1.
            AssertColumn(columns.Rows[2], "dbo.Customer", "Notes", "varchar", -1, true, "");
            AssertColumn(columns.Rows[3], "dbo.Customer", "Joined", "datetime", null, true, "");
            AssertColumn(columns.Rows[4], "dbo.Orders", "OrderId", "int", null, false, "PKEY");
            AssertColumn(columns.Rows[5], "dbo.Orders", "CustomerId", "int", null, false, "FKEY");
            // The UNIQUE constraint on Code is expected to give an empty ConstraintType, and
            // nchar(8) a length of 8, which counts characters, not bytes.
            AssertColumn(columns.Rows[6], "dbo.Orders", "Code", "nchar", 8, false, "");
            AssertColumn(columns.Rows[7], "dbo.Orders", "Total", "money", null, true, "");
            // Same table and column name in another schema: dbo's key is not its own.
            AssertColumn(columns.Rows[8], "guest.Customer", "CustomerId", "int", null, true, "");
            // No mask is chosen at load, so ColumnMaskType starts as DBNull.
            Assert.Equal(System.DBNull.Value, columns.Rows[0]["ColumnMaskType"]);
        }

        private static void AssertColumn(DataRow row, string table, string column, string dataType, int? length, bool allowNulls, string constraint)
        {
            Assert.Equal(table, row["TableName"]);
            Assert.Equal(column, row["ColumnName"]);
            Assert.Equal(dataType, row["DataType"]);
            // Types without a character length, such as int, datetime and money, are expected as
            // DBNull rather than as a number.
            Assert.Equal(length.HasValue ? (object)length.Value : System.DBNull.Value, row["MaxCharacterLength"]);
            Assert.Equal(allowNulls, row["AllowNulls"]);
            Assert.Equal(constraint, row["ConstraintType"]);
        }

        [Fact]
        public void ConnectionStringIsValid_OnlyForTheRightLogin()
        {
            Assert.True(ConnectionStringUtilities.ConnectionStringIsValid(TestServer.ConnectionString("")));
            // A wrong login and then a database that does not exist must both fail the check.
            Assert.False(ConnectionStringUtilities.ConnectionStringIsValid(TestServer.ConnectionString("", "wrong")));
            Assert.False(ConnectionStringUtilities.ConnectionStringIsValid(TestServer.ConnectionString("NoSuchDatabase")));
        }

        [Fact]
        public void PopulateComboBoxWithListDatabases_ListsUserDatabasesOnly()
        {
            string connectionString = TestServer.CreateDatabase("CREATE TABLE dbo.T (Id int);");
            string database = new System.Data.SqlClient.SqlConnectionStringBuilder(connectionString).InitialCatalog;
            // A second database is created so that the list holds at least two entries, which
            // list.Items[1] below relies on.
            TestServer.CreateDatabase("CREATE TABLE dbo.T (Id int);");
            ComboBox list = new ComboBox();

            ConnectionStringUtilities.PopulateComboBoxWithListDatabases(TestServer.ConnectionString(""), list);

            Assert.Contains(database, list.Items.Cast<string>());
            Assert.DoesNotContain("master", list.Items.Cast<string>());
            // After the list is filled, the box shows its first entry.
            Assert.Equal(list.Items[0].ToString(), list.Text);

            // A database already chosen stays chosen.
            string chosen = list.Items[1].ToString();
            list.Text = chosen;
            ConnectionStringUtilities.PopulateComboBoxWithListDatabases(TestServer.ConnectionString(""), list);
            Assert.Equal(chosen, list.Text);

            // With a login that fails, the old entries are removed and the text is emptied rather
            // than left as it was.
            ConnectionStringUtilities.PopulateComboBoxWithListDatabases(TestServer.ConnectionString("", "wrong"), list);
            Assert.Empty(list.Items);
            Assert.Equal("", list.Text);
        }
    }
}
