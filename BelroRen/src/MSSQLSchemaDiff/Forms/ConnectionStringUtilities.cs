/*
 * Static helpers that let a Windows Forms dialog test a SQL Server connection string, list
 * reachable servers and list a server's user databases in combo boxes. Tests go through
 * ConnectionStringIsValid, which opens and closes a throwaway connection; a failed test then shows
 * a troubleshooting message chosen by whether the string carries a User ID. BrowseServers wraps
 * PopulateComboBoxWithListServers so the browse entry stays last. Errors not handled locally are
 * tagged in Exception.Data with a location label and rethrown for the caller to report.
 */
#region Namespaces

using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Text;

#endregion


namespace BelroRen.MSSQLSchemaDiff.Forms
{
	public static class ConnectionStringUtilities
	{
		#region TestConnectionString
		public static void TestConnectionString(string ConnectionString, Form frm)
		{
            // Declared outside the try so the catch can record how far the test got; it is still
            // false if the check itself threw.
            bool IsConnectionStringValid = false;
			try
			{
				// The wait cursor covers the connection attempt, which can block for up to the
				// ten-second timeout set in ConnectionStringIsValid.
				frm.Cursor = Cursors.WaitCursor;
				IsConnectionStringValid = ConnectionStringIsValid(ConnectionString);
				frm.Cursor = Cursors.Arrow;

				if (IsConnectionStringValid)
				{
					MessageBox.Show("Test connection succeeded.", "SQL Connection",
						MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					MessageBox.Show("Test connection failed.", "SQL Connection",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ShowConnectionStringTroubleshooting(ConnectionString);
				}
			}
			catch (Exception ex)
			{
				ex.Data["Location"] = "[FormConnectionStringSelector.cs].[cmdTestConnection_Click]";
                ex.Data["IsConnectionStringValid"] = IsConnectionStringValid;
				// Restore the cursor here too, since an exception skips the reset above.
				frm.Cursor = Cursors.Arrow;
				throw;
			}
		}
		#endregion


		#region BrowseServers
		// Invokes the MSSQL server enumerator
		// to find available SQL Servers causes the proprietary browse
		// for server combo box to populate
		public static void BrowseServers(ref ComboBox cmb)
		{
			try
			{
                // Remove the browse entry first and re-add it after population so it ends up as
                // the last item; Remove does nothing if the entry is absent.
                cmb.Items.Remove("<Browse for more...>");
				PopulateComboBoxWithListServers(cmb);
                cmb.Items.Add("<Browse for more...>");
			}
			catch (Exception ex)
			{
				ex.Data["Location"] = "[FormConnectionStringSelector.cs].[BrowseServers]";
				throw;
			}
		}
		#endregion


		#region ShowConnectionStringTroubleshooting
		public static void ShowConnectionStringTroubleshooting(string ConnectionString)
		{
            // Contains is case-sensitive, so only the exact text User ID selects the longer list
            // with the SQL authentication checks; a null string throws here.
            if (ConnectionString.Contains("User ID"))
            {
                MessageBox.Show(
                "Check the following:\n" +
                "\n" +
                "1. The Server name is correct" + "\n" +
                "\n" +
                "2. The Database name is correct" + "\n" +
                "\n" +
                "3. If using an instance, the Server name format is:" + "\n" +
                "   'Server\\Instance'   (note no leading \\\\'s)" + "\n" +
                "\n" +
                "4. Use '.' or '(local)' or computer name for \n   Server name if MSSQL is local on this box" + "\n" +
                "\n" +
                "5. The account has permissions to the database" + "\n" +
                "\n" +
                "6. MSSQL Service is up and running on the server" + "\n" +
                "\n" +
                "7. The UserId and Password are correct" + "\n" +
                "\n" +
                "8. The MSSQL server's properties enable \n   'SQL Server and Windows Authentication mode'" + "\n" +
                "\n",
                "SQL Connection Troubleshooter", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show(
                "Check the following:\n" +
                "\n" +
                "1. The Server name is correct" + "\n" +
                "\n" +
                "2. The Database name is correct" + "\n" +
                "\n" +
                "3. If using an instance, the Server name format is:" + "\n" +
                "   'Server\\Instance'   (note no leading \\\\'s)" + "\n" +
                "\n" +
                "4. Use '.' or '(local)' or computer name for \n   Server name if MSSQL is local on this box" + "\n" +
                "\n" +
                "5. The account has permissions to the database" + "\n" +
                "\n" +
                "6. MSSQL Service is up and running on the server" + "\n" +
                "\n",
                "SQL Connection Troubleshooter", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
		}
		#endregion


		#region ConnectionStringIsValid
		public static bool ConnectionStringIsValid(string ConnectionString)
		{
			bool result = false;
			SqlConnection con = new SqlConnection();

            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
            csb.ConnectionString = ConnectionString;
            // Cap the open attempt at 10 seconds. Parsing happens when the builder's
            // ConnectionString is assigned, outside the try, so a malformed string throws to the
            // caller instead of yielding false.
            csb.ConnectTimeout = 10;
            con.ConnectionString = csb.ConnectionString;

			try
			{
				con.Open();
				result = true;
			}
			catch
			{
				result = false;
			}
			finally
			{
				// Errors on close are ignored so they cannot change the result already decided.
				try
				{
					con.Close();
				}
				catch
				{
				}
			}
			return result;
		}
		#endregion


		#region PopulateComboBoxWithListDatabases
		public static void PopulateComboBoxWithListDatabases(string ConnectionString, ComboBox cmb)
		{
			// sp_Databases (TSQL) returns a list of databases contained in the MSSQL instance
			SqlDataReader dr = null;
			SqlConnection sc = null;
			SqlCommand cmd = null;

            // Keep the current selection so it can be restored after the list is rebuilt.
            string databaseChosen = cmb.Text;
			try
			{
				cmb.Items.Clear();
				try
				{
					sc = new SqlConnection(ConnectionString);
					sc.Open();
					cmd = new SqlCommand();
					cmd.Connection = sc;
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.CommandText = "sp_databases";

					dr = cmd.ExecuteReader();

					while (dr.Read())
					{
						string dbname = dr.GetString(0);
						// The four system databases are skipped, so only user databases are
						// listed.
						switch (dbname)
						{
							case "master":
							case "msdb":
							case "model":
							case "tempdb":
								// Don't add to the list of databases
								break;
							default:
								cmb.Items.Add(dbname);
								break;
						}
					}

					// Keep the earlier choice if it is still listed, otherwise fall back to the
					// first item; with no items, Items[0] throws and the inner catch clears the
					// text.
					if (cmb.FindStringExact(databaseChosen) >= 0)
					{
						cmb.Text = databaseChosen;
					}
					else
					{
						cmb.Text = cmb.Items[0].ToString();
					}
				}
				catch
				{
					// Connection, query and empty-list failures all end here and are not rethrown,
					// so the outer catch only sees errors from outside this block.
					cmb.Text = "";
				}
			}
			catch (Exception ex)
			{
				ex.Data["Location"] = "[FormConnectionStringSelector.cs].[PopulateComboBoxWithListDatabases]";
				ex.Data["ConnectionString"] = ConnectionString;
				throw;
			}
			finally
			{
				//cmd
                cmd = null;
				
				//sc
                if (sc != null)
                {
                    sc.Close();
                }
                sc = null;
				
				//dr
                if (dr != null)
                {
                    dr.Close();
                }
                dr = null;
			}
		}
		#endregion


		#region PopulateComboBoxWithListServers
		public static void PopulateComboBoxWithListServers(ComboBox cmb)
		{
			System.Data.Sql.SqlDataSourceEnumerator sqlds = null;
			DataTable dt = null;

			try
			{
                // (local) is added once, ahead of any enumerated servers.
                if (!cmb.Items.Contains("(local)"))
                {
					cmb.Items.Add("(local)");
                }

                cmb.Parent.Cursor = Cursors.WaitCursor;
                //
				// List available SQL Servers
				//
				sqlds = System.Data.Sql.SqlDataSourceEnumerator.Instance;
				// Enumeration asks the network for SQL Server instances and can take several
				// seconds, hence the wait cursor on the combo box's parent.
				dt = sqlds.GetDataSources();
				cmb.Parent.Cursor = Cursors.Arrow;
				string s;
				foreach (DataRow thisRow in dt.Rows)
				{
					s = thisRow["ServerName"].ToString();
					// A named instance becomes Server\Instance; for example ServerName DBHOST and
					// InstanceName SQLEXPRESS give DBHOST\SQLEXPRESS, while an empty InstanceName
					// leaves just DBHOST.
					if (thisRow["InstanceName"].ToString() != "")
					{
						s += "\\" + thisRow["InstanceName"].ToString();
					}
					// Skip names already present, such as ones left from an earlier browse.
					if (!cmb.Items.Contains(s))
					{
						cmb.Items.Add(s);
					}
				}
			}
			catch (Exception ex)
			{
				ex.Data["Location"] = "[FormConnectionStringSelector.cs].[PopulateComboBoxWithListServers]";
				ex.Data["cmb.Text"] = cmb.Text;
				throw;
			}
			finally
			{
				dt = null;
				sqlds = null;
			}
		}
		#endregion
	}
}
