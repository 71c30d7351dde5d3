/*
 * Shows a dialog that collects a SQL Server name, an authentication mode, credentials and a
 * database, and turns the current control values into a SqlClient connection string. The form
 * seeds the server list from ten saved settings, fills the database list from the server when that
 * box gains focus, and adds more servers on demand through the browse sentinel item. Test and
 * Connect both open a short-timeout connection through ConnectionStringUtilities; Connect sets
 * DialogResult to OK and hides the form only when that connection opens. Each handler adds a
 * location string to the exception's Data and rethrows it with its stack intact.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace BelroRen.MSSQLDataMask
{
    public partial class FormConnectionStringSelector : Form
    {
        /// <summary>
        /// Backs ServerName; the setter also writes the combo text, while the getter returns only
        /// what was last assigned through the setter.
        /// </summary>
        private string ServerNameField = null;
        public string ServerName 
        {
            get {return ServerNameField;}
            set 
            {
                ServerNameField = value;
                cmbServerName.Text = value;
            }
        }
        private String AuthenticationField = null;
        public string Authentication
        {
            // Derived from the radio buttons on every read, so it follows the user's clicks even
            // if the setter was never called.
            get
                {
                if (rbUseWindowsAuthentication.Checked) { AuthenticationField = "Windows Authentication";} 
                else { AuthenticationField = "SQL Server Authentication"; }
                return  AuthenticationField;
            }
            set
                {
                // Only the exact string "Windows Authentication" selects Windows mode; any other
                // value selects SQL Server Authentication. Both buttons share a group box, so
                // checking either raises CheckedChanged on the SQL button, which enables or
                // disables the user name and password boxes.
                if (value == "Windows Authentication") { AuthenticationField = "Windows Authentication"; rbUseWindowsAuthentication.Checked = true; }
                else { AuthenticationField = "SQL Server Authentication"; rbSQLServerAuthentication.Checked = true; }
            }
        }
        private string UserNameField = null;
        public string UserName
        {
            get { return UserNameField; }
            set
            {
                UserNameField = value;
                cmbUserName.Text = value;
            }
        }
        private string PasswordField = null;
        public string Password
        {
            get { return PasswordField; }
            set
            {
                PasswordField = value;
                txtPassword.Text = value;
            }
        }

        private string DatabaseField = null;
        public string Database
        {
            get { return DatabaseField; }
            set
            {
                DatabaseField = value;
                cmbDatabaseName.Text = value;
            }
        }

        private string ConnectionStringField = null;
        public string ConnectionString
        {
            get
            {
                // Built fresh from the current control text on each read, so it reflects edits
                // made in the dialog.
                SqlConnectionStringBuilder connstring = null;
                try
                    {
                    connstring = new SqlConnectionStringBuilder();
                    connstring.DataSource = cmbServerName.Text;
                    if (rbUseWindowsAuthentication.Checked)
                        {
                        // With integrated security, UserID and Password are left unset, so text in
                        // the disabled user boxes does not reach the string.
                        connstring.IntegratedSecurity = true;
                        }
                    else
                        {
                        connstring.IntegratedSecurity = false;
                        connstring.UserID = cmbUserName.Text;
                        connstring.Password = txtPassword.Text;
                        }
                    connstring.InitialCatalog = cmbDatabaseName.Text;
                    }
                catch (Exception ex)
                    {
                    ex.Data["Location"] = "[FormConnectionStringSelector.cs].[ConnectionString]";
                    // The password key is removed before the partial string is attached to the
                    // exception data; connstring is null only if the builder constructor itself
                    // threw.
                    if (connstring != null) { connstring.Remove("Password"); ex.Data["connstring.ConnectionString"] = connstring.ConnectionString; }
                    throw;
                    }
                return connstring.ConnectionString;
            }
            set { ConnectionStringField = value; }
        }

        public FormConnectionStringSelector()
            {
            // Must run first, because the steps below add items to cmbServerName.
            InitializeComponent();
            try
                {
                    // Each of the ten saved prior servers is added in order, skipping any that is
                    // the empty string.
                    if (Properties.Settings.Default.PriorServer1 != "") cmbServerName.Items.Add(Properties.Settings.Default.PriorServer1);
                    if (Properties.Settings.Default.PriorServer2 != "") cmbServerName.Items.Add(Properties.Settings.Default.PriorServer2);
                    if (Properties.Settings.Default.PriorServer3 != "") cmbServerName.Items.Add(Properties.Settings.Default.PriorServer3);
                    if (Properties.Settings.Default.PriorServer4 != "") cmbServerName.Items.Add(Properties.Settings.Default.PriorServer4);
                    if (Properties.Settings.Default.PriorServer5 != "") cmbServerName.Items.Add(Properties.Settings.Default.PriorServer5);
                    if (Properties.Settings.Default.PriorServer6 != "") cmbServerName.Items.Add(Properties.Settings.Default.PriorServer6);
                    if (Properties.Settings.Default.PriorServer7 != "") cmbServerName.Items.Add(Properties.Settings.Default.PriorServer7);
                    if (Properties.Settings.Default.PriorServer8 != "") cmbServerName.Items.Add(Properties.Settings.Default.PriorServer8);
                    if (Properties.Settings.Default.PriorServer9 != "") cmbServerName.Items.Add(Properties.Settings.Default.PriorServer9);
                    if (Properties.Settings.Default.PriorServer10 != "") cmbServerName.Items.Add(Properties.Settings.Default.PriorServer10);
    
                    // "(local)" and the browse sentinel go after the saved servers, and only when
                    // a saved entry has not already supplied them, so neither appears twice.
                    if (!cmbServerName.Items.Contains("(local)")) { cmbServerName.Items.Add("(local)");} 
                    if (!cmbServerName.Items.Contains("<Browse for more...>")) { cmbServerName.Items.Add("<Browse for more...>");}
                }
            catch (Exception ex) { ex.Data["Location"] = "[FormConnectionStringSelector.cs].[FormConnectionStringSelector]"; throw; }
            }

        private void cmdTestConnection_Click(object sender, EventArgs e)
            {
            // Declared outside the try so its value can be recorded in the exception data.
            bool ConnectionStringIsValid = false;
            try
                {
                // The wait cursor covers the connection attempt, which runs with a four-second
                // connect timeout.
                Cursor = Cursors.WaitCursor;
                ConnectionStringIsValid = ConnectionStringUtilities.ConnectionStringIsValid(this.ConnectionString);
                Cursor = Cursors.Arrow;
                if (ConnectionStringIsValid) { MessageBox.Show("Test connection succeeded.", "SQL Connection", MessageBoxButtons.OK, MessageBoxIcon.Information); } 
                else { MessageBox.Show("Test connection failed.", "SQL Connection", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                }
            catch (Exception ex) { ex.Data["Location"] = "[FormConnectionStringSelector.cs].[cmdTestConnection_Click]"; ex.Data["IsConnectionStringValid"] = ConnectionStringIsValid; throw; }
            }

        private void cmdConnect_Click(object sender, EventArgs e)
            {
            try
                {
                Cursor = Cursors.WaitCursor;
                bool ConnectionStringIsValid = ConnectionStringUtilities.ConnectionStringIsValid(this.ConnectionString);
                Cursor = Cursors.Arrow;
                
                if (!ConnectionStringIsValid)
                    { 
                    MessageBox.Show("Test connection failed.", "SQL Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                else
                    {
                    // Setting DialogResult to OK tells a ShowDialog caller that the connection
                    // opened; the form is hidden here, not disposed.
                    this.DialogResult = DialogResult.OK;
                    this.Hide();
                    }
                }
            catch (Exception ex) { ex.Data["Location"] = "[FormConnectionStringSelector.cs].[cmdConnect_Click]"; throw; }
            }

        private void cmbDatabaseName_Enter(object sender, EventArgs e)
            {
            try
                {
                SqlConnectionStringBuilder builderConnstring = new SqlConnectionStringBuilder();
                builderConnstring.ConnectionString = this.ConnectionString;
                // The catalog is cleared so listing does not depend on whatever database name is
                // in the box, which may be partial or absent; the server then uses the login's
                // default database.
                builderConnstring.InitialCatalog = "";
                ConnectionStringUtilities.PopulateComboBoxWithListDatabases(builderConnstring.ConnectionString, cmbDatabaseName);
                }
            catch (Exception ex) { ex.Data["Location"] = "[FormConnectionStringSelector.cs].[cmbDatabaseName_Enter]"; throw; }
            }

        private void BrowseServers()
        {
            try
                {
                // The sentinel is removed and re-added around the enumeration so it stays the last
                // item after new servers are appended.
                cmbServerName.Items.Remove("<Browse for more...>");
                ConnectionStringUtilities.PopulateComboBoxWithListServers(cmbServerName);
                cmbServerName.Items.Add("<Browse for more...>");
                }
            catch (Exception ex) { ex.Data["Location"] = "[FormConnectionStringSelector.cs].[BrowseServers]"; throw; }
        }

        private void rbSQLServerAuthentication_CheckedChanged(object sender, EventArgs e)
            {
            // Both boxes follow the SQL Server Authentication button; Windows mode leaves them
            // disabled, matching their designer default.
            cmbUserName.Enabled = rbSQLServerAuthentication.Checked;
            txtPassword.Enabled = rbSQLServerAuthentication.Checked;
            }

        private void cmbServerName_SelectedIndexChanged(object sender, EventArgs e)
            {
            // Choosing the sentinel item starts a network enumeration of servers; any other
            // selection does nothing here.
            if (cmbServerName.Text == "<Browse for more...>") { BrowseServers(); }
            }
        }

    public static class ConnectionStringUtilities
        {
        public static bool ConnectionStringIsValid(string ConnectionString)
            {
            bool retIsValid = false;
            SqlConnection conn = new SqlConnection();     //http://msdn.microsoft.com/en-us/library/system.data.sqlclient.sqlconnection.aspx
            // The string is parsed outside the try, so a malformed connection string throws to the
            // caller instead of returning false.
            SqlConnectionStringBuilder builderConnstring = new SqlConnectionStringBuilder(ConnectionString);
            // ConnectTimeout is in seconds; only this copy is changed, not the caller's string.
            builderConnstring.ConnectTimeout = 4;
            conn.ConnectionString = builderConnstring.ConnectionString;
            try
                {
                // Any failure to open, whether bad server, login or database, yields false; errors
                // from Close are swallowed.
                conn.Open();
                retIsValid = true;
                }
            catch { retIsValid = false; }
            finally {try { conn.Close(); } catch { }}

            return retIsValid;
            }
        public static void PopulateComboBoxWithListDatabases(string ConnectionString, ComboBox cmb)
            {
            SqlDataReader sqdr = null;
            SqlConnection sqlcnn = null;
            SqlCommand sqlc = null;
            // Saved before Clear so the chosen database stays chosen if it is listed.
            string databaseChosen = cmb.Text;
            try
                {
                cmb.Items.Clear();
                // Items were already cleared, so when the test connection fails the list stays
                // empty and the text is cleared too. On success a second connection is opened for
                // the query.
                if (ConnectionStringIsValid(ConnectionString))
                    {
                    sqlcnn = new SqlConnection(ConnectionString);
                    sqlcnn.Open();
                    sqlc = new SqlCommand();
                    sqlc.Connection = sqlcnn;
                    sqlc.CommandType = CommandType.StoredProcedure;
                    // The sp_databases system procedure returns one row per database, with the
                    // name in the first column.
                    sqlc.CommandText = "sp_databases";
                    sqdr = sqlc.ExecuteReader();
                
                    while (sqdr.Read())
                        {
                        string s = sqdr.GetString(0);   //First colunm is the database name
                        switch (s)
                            {
                            // The four built-in system databases are skipped and every other name
                            // is added in the order returned; for example master, Sales, tempdb,
                            // HR gives the list Sales, HR.
                            case "master":           //===================Built-In System DBs
                            case "msdb":
                            case "model":
                            case "tempdb":break;
                            default:
                                cmb.Items.Add(s);
                                break;
                            }
                        }
                    // The chosen database stays if it is listed; otherwise the first database is
                    // preselected. With no user databases, the text is cleared.
                    if (cmb.Items.Count > 0) { cmb.Text = cmb.FindStringExact(databaseChosen) >= 0 ? databaseChosen : cmb.Items[0].ToString(); }
                    else { cmb.Text = ""; }
                    }
                else
                    { 
                    cmb.Text = ""; 
                    }
                }
            catch (Exception ex)
                {
                ex.Data["Location"] = "[FormConnectionStringSelector.cs].[PopulateComboBoxWithListDatabases]";
                try
                    {
                    // The password is stripped before the string is stored in exception data; if
                    // the string cannot be parsed, the extra data is left out and the original
                    // exception still propagates.
                    SqlConnectionStringBuilder safeConnstring = new SqlConnectionStringBuilder(ConnectionString);
                    safeConnstring.Remove("Password");
                    ex.Data["ConnectionString"] = safeConnstring.ConnectionString;
                    }
                catch { }
                throw;
                }
            finally
                {
                sqlc = null;
                // Runs after success or failure; each object is closed only if it was created.
                if (sqlcnn != null) { sqlcnn.Close(); }
                sqlcnn = null;
                if (sqdr != null) { sqdr.Close(); }
                sqdr = null;
                }
            }

        public static void PopulateComboBoxWithListServers(ComboBox cmb)
            {
            System.Data.Sql.SqlDataSourceEnumerator sqlsde = null;
            System.Data.DataTable data = null;
            try
                {
                // "(local)" is ensured first, so when it was absent it precedes the enumerated
                // servers.
                if (!cmb.Items.Contains("(local)")) { cmb.Items.Add("(local)"); }
                // The wait cursor is set on the combo's parent, so cmb must already sit inside a
                // container.
                cmb.Parent.Cursor = Cursors.WaitCursor;
                sqlsde = System.Data.Sql.SqlDataSourceEnumerator.Instance;
                // GetDataSources queries the network and returns a table with ServerName and
                // InstanceName columns, one row per instance found.
                data = sqlsde.GetDataSources();
                cmb.Parent.Cursor = Cursors.Arrow;
                foreach (System.Data.DataRow drData in data.Rows)
                    {
                    string ServerToAdd = drData["ServerName"].ToString();
                    // A named instance is joined as server\instance, e.g. ServerName DB01 and
                    // InstanceName SQLEXPRESS give DB01\SQLEXPRESS; a default instance keeps the
                    // bare server name.
                    if (drData["InstanceName"].ToString() != "") { ServerToAdd = ServerToAdd + @"\" + drData["InstanceName"].ToString(); }
                    // Entries already present, such as saved servers, are not added again;
                    // Contains compares exact strings.
                    if (!cmb.Items.Contains(ServerToAdd)) { cmb.Items.Add(ServerToAdd); }
                    }
                }
            catch (Exception ex) { ex.Data["Location"] = "[FormConnectionStringSelector.cs].[PopulateComboBoxWithListServers]"; ex.Data["cmb.Text"] = cmb.Text; throw; }
            finally { data = null; sqlsde = null; }
            }
        }
    }
