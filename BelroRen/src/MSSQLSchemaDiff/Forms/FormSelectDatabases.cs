/*
 * Collects two SQL Server connection choices, a left and a right database, plus the comparison
 * options, and hands them back to the caller that shows this dialog. The constructor fills the
 * server drop-downs from saved prior servers and loads the options from application settings.
 * Connection strings are built on demand from the current control values, so every test, database
 * listing and final check sees what is on screen. Compare checks both connections and only then
 * sets DialogResult OK and hides the form, after which the caller reads the public properties; the
 * Options button edits the shared options object and saves it back to settings.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace BelroRen.MSSQLSchemaDiff.Forms
{
   public partial class FormSelectDatabases : Form
   {
      #region fields

      /// <summary>
      /// Backing fields written by the property setters; the server, authentication and connection
      /// string getters read the controls instead, so these fields do not follow later edits made
      /// in the dialog.
      /// </summary>
      private string _LeftServerNameField;
      private string _LeftAuthenticationField;
      private string _LeftUserNameField;
      private string _LeftPasswordField;
      private string _LeftDatabaseField;
      private string _LeftConnectionStringField;
      private string _RightServerNameField;
      private string _RightAuthenticationField;
      private string _RightUserNameField;
      private string _RightPasswordField;
      private string _RightDatabaseField;
      private string _RightConnectionStringField;
      /// <summary>
      /// Comparison settings shared with FormOptions; replaced by the dialog's result only when the
      /// user accepts it in cmdOptions_Click.
      /// </summary>
      private DataOptions _options;

      #endregion

      public FormSelectDatabases() {
         InitializeComponent();
         // Server lists are filled before anything else so the combo boxes already hold their
         // entries when a caller assigns LeftServerName or RightServerName.
         LoadServerNameDropDown();
         _options = new DataOptions();
         // Each saved setting is a string, and only the exact text "True" gives true, so "true" or
         // an empty value gives false. This matches bool.ToString(), which cmdOptions_Click uses
         // when saving, so settings round-trip.
         _options.CompareDatabase = Properties.Settings.Default.Options_CompareDatabase == "True" ? true : false;
         _options.CompareTables = Properties.Settings.Default.Options_CompareTables == "True" ? true : false;
         _options.CompareConstraints = Properties.Settings.Default.Options_CompareConstraints == "True" ? true : false;
         _options.CompareColumns = Properties.Settings.Default.Options_CompareColumns == "True" ? true : false;
         _options.CompareKeys = Properties.Settings.Default.Options_CompareKeys == "True" ? true : false;
         _options.CompareIndexes = Properties.Settings.Default.Options_CompareIndexes == "True" ? true : false;
         _options.CompareTriggers = Properties.Settings.Default.Options_CompareTriggers == "True" ? true : false;
         _options.CompareViews = Properties.Settings.Default.Options_CompareViews == "True" ? true : false;
         _options.CompareSynonyms = Properties.Settings.Default.Options_CompareSynonyms == "True" ? true : false;
         _options.CompareProgrammability = Properties.Settings.Default.Options_CompareProgrammability == "True" ? true : false;
         _options.CompareFunctions = Properties.Settings.Default.Options_CompareFunctions == "True" ? true : false;
         _options.CompareStoredProcedures = Properties.Settings.Default.Options_CompareStoredProcedures == "True" ? true : false;
         _options.CompareSecurity = Properties.Settings.Default.Options_CompareSecurity == "True" ? true : false;
         _options.CompareRoles = Properties.Settings.Default.Options_CompareRoles == "True" ? true : false;
         _options.CompareUsers = Properties.Settings.Default.Options_CompareUsers == "True" ? true : false;
         _options.IgnoreOrdinalValues = Properties.Settings.Default.Options_IgnoreOrdinalValue == "True" ? true : false;
         _options.IgnoreWithNoMerge = Properties.Settings.Default.Options_IgnoreWithNoMerge == "True" ? true : false;
         _options.IgnoreCollation = Properties.Settings.Default.Options_IgnoreCollation == "True" ? true : false;
         _options.IgnoreAnsiPadding = Properties.Settings.Default.Options_IgnoreAnsiPadding == "True" ? true : false;
      }

      #region properties

      public string LeftServerName
      {
         // Reads the combo box text rather than the backing field, so a server typed or picked by
         // the user is returned even if the setter was never called.
         get { return cmbLeftServerName.Text; }
         set { 
            _LeftServerNameField = value;
            // Assigning Text can select a matching list entry and so raise SelectedIndexChanged on
            // the combo box.
            cmbLeftServerName.Text = value;
         }
      }
      public string RightServerName
      {
         get { return cmbRightServerName.Text; }
         set
         {
            _RightServerNameField = value;
            cmbRightServerName.Text = value;
         }
      }
      public string LeftAuthentication
      {
         get
         {
            // The answer is derived from the radio buttons each time, so the returned string
            // always reflects the current selection; the field is only a cache of that result.
            if (rbLeftUseWindowsAuthentication.Checked)
               _LeftAuthenticationField = "Windows Authentication";
            else
               _LeftAuthenticationField = "SQL Server Authentication";
            return _LeftAuthenticationField;
         }
         set { 
            // Only the exact string "Windows Authentication" selects Windows; any other value,
            // null included, selects SQL Server Authentication.
            if(value == "Windows Authentication") {
               _LeftAuthenticationField = "Windows Authentication";
               rbLeftUseWindowsAuthentication.Checked = true;
            } else {
               _LeftAuthenticationField = "SQL Server Authentication";
               // Checking this button raises its CheckedChanged event, which enables the user name
               // and password boxes; checking the Windows button instead unchecks this one, since
               // both share a group box, which disables them again.
               rbLeftSQLServerAuthentication.Checked = true;      
            }
         }
      }
      public string RightAuthentication
      {
         get
         {
            if (rbRightUseWindowsAuthentication.Checked)
               _RightAuthenticationField = "Windows Authentication";
            else
               _RightAuthenticationField = "SQL Server Authentication";
            return _RightAuthenticationField;
         }
         set
         {
            // Same rule as LeftAuthentication: anything but the exact Windows text selects SQL
            // Server Authentication.
            if (value == "Windows Authentication")
            {
               _RightAuthenticationField = "Windows Authentication";
               rbRightUseWindowsAuthentication.Checked = true;
            } else
            {
               _RightAuthenticationField = "SQL Server Authentication";
               rbRightSQLServerAuthentication.Checked = true; 
            }
         }
      }
      public string LeftUserName
      {
         get { return _LeftUserNameField; }
         set
         {
            _LeftUserNameField = value;
            // The value is mirrored into the combo box so the dialog opens showing the caller's
            // user name.
            cmbLeftUserName.Text = value;
         }
      }
      public string RightUserName
      {
         get { return _RightUserNameField; }
         set
         {
            _RightUserNameField = value;
            cmbRightUserName.Text = value;
         }
      }
      public string LeftPassword
      {
         get { return _LeftPasswordField; }
         set
         {
            _LeftPasswordField = value;
            // The value is shown in a box that masks characters, so the user sees only asterisks
            // or system dots.
            txtLeftPassword.Text = value;
         }
      }
      public string RightPassword
      {
         get { return _RightPasswordField; }
         set
         {
            _RightPasswordField = value;
            txtRightPassword.Text = value;
         }
      }
      public string LeftDatabase
      {
         get { return _LeftDatabaseField; }
         set
         {
            _LeftDatabaseField = value;
            // Setting the text here does not load the database list; that happens when the combo
            // box gains focus or the server box loses it.
            cmbLeftDatabaseName.Text = value;
         }
      }
      public string RightDatabase
      {
         get { return _RightDatabaseField; }
         set
         {
            _RightDatabaseField = value;
            cmbRightDatabaseName.Text = value;
         }
      }
      public string LeftConnectionString
      {
         get
         {
            // Built fresh from the controls on each read; with Windows Authentication checked the
            // user name and password boxes are ignored by GetConnectionString.
            return GetConnectionString(cmbLeftServerName.Text, rbLeftUseWindowsAuthentication.Checked, cmbLeftUserName.Text, txtLeftPassword.Text, cmbLeftDatabaseName.Text);
         }
         set { _LeftConnectionStringField = value; }
      }
      public string RightConnectionString
      {
         get
         {
            // Mirrors LeftConnectionString for the right-hand controls.
            return GetConnectionString(cmbRightServerName.Text, rbRightUseWindowsAuthentication.Checked, cmbRightUserName.Text, txtRightPassword.Text, cmbRightDatabaseName.Text);
         }
         set { _RightConnectionStringField = value; }
      }

      #endregion

      #region EventHandlers

      private void cmdLeftTestConnection_Click(object sender, EventArgs e)
      {
         // Tests whatever the left controls currently hold; this form is passed so any messages
         // can be owned by it.
         ConnectionStringUtilities.TestConnectionString(LeftConnectionString, this);
      }
      private void cmdRightTestConnection_Click(object sender, EventArgs e)
      {
         ConnectionStringUtilities.TestConnectionString(RightConnectionString, this);
      }
      private void cmdCompare_Click(object sender, EventArgs e)
      {
         try
         {
            Cursor = Cursors.WaitCursor;
            // Both connections are tested before any message is shown, with the wait cursor
            // covering the two attempts.
            bool leftGood = ConnectionStringUtilities.ConnectionStringIsValid(this.LeftConnectionString);
            bool rightGood = ConnectionStringUtilities.ConnectionStringIsValid(this.RightConnectionString);
            Cursor = Cursors.Arrow;
            // The left side is checked first, so when both fail only the left failure and its
            // troubleshooting text are shown; the user must fix it and press Compare again to see
            // the right one.
            if (leftGood == false) {
               MessageBox.Show("Left database test connection failed.", "SQL Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
               ConnectionStringUtilities.ShowConnectionStringTroubleshooting(this.LeftConnectionString);
            } else if (rightGood == false)
            {
               MessageBox.Show("Right database test connection failed.\n\n", "SQL Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
               ConnectionStringUtilities.ShowConnectionStringTroubleshooting(this.RightConnectionString);
            } else
            {
                // Setting DialogResult OK is the signal the caller checks; hiding rather than
                // disposing keeps the controls alive so the caller can still read the connection
                // string properties.
                this.DialogResult = DialogResult.OK;
                this.Hide();
            }
         } catch (Exception ex)
         {
            // Tags the exception with a location label for whatever handler is further up, then
            // rethrows it unchanged.
            ex.Data["Location"] = "[FormConnectionStringSelector.cs].[cmdConnect_Click]";
            throw;
         }
      }
      private void cmbLeftDatabaseName_Enter(object sender, EventArgs e)
      {
         try
         {
            Cursor = Cursors.WaitCursor;
            // Starts from the current left connection string but clears the database name, so the
            // server can be queried for its database list before a valid database has been chosen.
            SqlConnectionStringBuilder masterDB = new SqlConnectionStringBuilder() { ConnectionString = this.LeftConnectionString, InitialCatalog = "" };
            // Fills the database drop-down with the server's databases each time the box gains
            // focus, so changing the server or credentials is picked up on the next visit.
            ConnectionStringUtilities.PopulateComboBoxWithListDatabases(masterDB.ConnectionString, cmbLeftDatabaseName);
         } catch (Exception ex)
         {
            ex.Data["Location"] = "[FormConnectionStringSelector.cs].[cmbLeftDatabaseName_Enter]";
            throw;
         } finally
         {
            // Restores the normal cursor whether the listing succeeds or throws.
            Cursor = Cursors.Arrow;
         }
      }
      private void cmbRightDatabaseName_Enter(object sender, EventArgs e)
      {
         try
         {
            Cursor = Cursors.WaitCursor;
            // Same as the left handler: the right connection without a database name is used to
            // list the right server's databases.
            SqlConnectionStringBuilder masterDB = new SqlConnectionStringBuilder() { ConnectionString = this.RightConnectionString, InitialCatalog = "" };
            ConnectionStringUtilities.PopulateComboBoxWithListDatabases(masterDB.ConnectionString, cmbRightDatabaseName);
         } catch (Exception ex)
         {
            ex.Data["Location"] = "[FormConnectionStringSelector.cs].[cmbRightDatabaseName_Enter]";
            throw;
         } finally
         {
            Cursor = Cursors.Arrow;
         }
      }
      private void rbLeftSQLServerAuthentication_CheckedChanged(object sender, EventArgs e)
      {
         // Only the SQL Server button has this handler, but because the two radio buttons share a
         // group box, selecting either one changes this button's Checked state and fires it. User
         // name and password are enabled exactly when SQL Server Authentication is chosen.
         cmbLeftUserName.Enabled = rbLeftSQLServerAuthentication.Checked;
         txtLeftPassword.Enabled = rbLeftSQLServerAuthentication.Checked;
      }
      private void rbRightSQLServerAuthentication_CheckedChanged(object sender, EventArgs e)
      {
         cmbRightUserName.Enabled = rbRightSQLServerAuthentication.Checked;
         txtRightPassword.Enabled = rbRightSQLServerAuthentication.Checked;
      }
      private void cmbLeftServerName_SelectedIndexChanged(object sender, EventArgs e)
      {
         // "<Browse for more...>" is the fixed last entry added by LoadServerNameDropDown; picking
         // it opens server browsing, which receives the combo box by reference and can change its
         // contents or selection.
         if (cmbLeftServerName.Text == "<Browse for more...>")
         {
            ConnectionStringUtilities.BrowseServers(ref cmbLeftServerName);
         }
      }
      private void cmbRightServerName_SelectedIndexChanged(object sender, EventArgs e)
      {
         if (cmbRightServerName.Text == "<Browse for more...>")
         {
            ConnectionStringUtilities.BrowseServers(ref cmbRightServerName);
         }
      }
      private void cmdOptions_Click(object sender, EventArgs e)
      {
         FormOptions frmOptions = null;
         try
         {
            // Collect Options from the FormOptions dialog
            frmOptions = new FormOptions();
            // The dialog starts from the current options so it shows the saved selections.
            frmOptions.Options = _options;
            frmOptions.ShowDialog(this);
            // On Cancel nothing is copied back or saved and _options keeps its old values; the
            // finally block still runs.
            if (frmOptions.DialogResult == DialogResult.Cancel)
            {
               System.Windows.Forms.Application.OpenForms["FormMain"].BringToFront();
               return;
            }
            // Only after OK are the edited options adopted and written to settings.
            this._options = frmOptions.Options;

            // Persist option selections
            Properties.Settings.Default.Options_CompareConstraints = _options.CompareConstraints.ToString();
            Properties.Settings.Default.Options_CompareColumns = _options.CompareColumns.ToString();
            Properties.Settings.Default.Options_CompareKeys = _options.CompareKeys.ToString();
            Properties.Settings.Default.Options_CompareFunctions = _options.CompareFunctions.ToString();
            Properties.Settings.Default.Options_CompareIndexes = _options.CompareIndexes.ToString();
            Properties.Settings.Default.Options_CompareRoles = _options.CompareRoles.ToString();
            Properties.Settings.Default.Options_CompareSecurity = _options.CompareSecurity.ToString();
            Properties.Settings.Default.Options_CompareProgrammability = _options.CompareProgrammability.ToString();
            Properties.Settings.Default.Options_CompareStoredProcedures = _options.CompareStoredProcedures.ToString();
            Properties.Settings.Default.Options_CompareSynonyms = _options.CompareSynonyms.ToString();
            Properties.Settings.Default.Options_CompareTables = _options.CompareTables.ToString();
            Properties.Settings.Default.Options_CompareTriggers = _options.CompareTriggers.ToString();
            Properties.Settings.Default.Options_CompareUsers = _options.CompareUsers.ToString();
            Properties.Settings.Default.Options_CompareViews = _options.CompareViews.ToString();
            Properties.Settings.Default.Options_CompareDatabase = _options.CompareDatabase.ToString();
            Properties.Settings.Default.Options_IgnoreOrdinalValue = _options.IgnoreOrdinalValues.ToString();
            Properties.Settings.Default.Options_IgnoreWithNoMerge = _options.IgnoreWithNoMerge.ToString();
            Properties.Settings.Default.Options_IgnoreCollation = _options.IgnoreCollation.ToString();
            Properties.Settings.Default.Options_IgnoreAnsiPadding = _options.IgnoreAnsiPadding.ToString();
            // Save writes the settings to disk; bool.ToString() produces "True" or "False", which
            // the constructor reads back on the next start.
            Properties.Settings.Default.Save();

            // Returns focus to the main window once the options dialog has gone.
            System.Windows.Forms.Application.OpenForms["FormMain"].BringToFront();
         } catch (Exception ex)
         {
            ex.Data["Location"] = "[FormMain.cs].[SelectDatabases]";
            throw;
         } finally
         {
            if (frmOptions != null)
            {
               // ShowDialog has returned by now, so the dialog is normally hidden; this close
               // covers the case where an exception left it visible.
               if (frmOptions.Visible) frmOptions.Close();
            }
            frmOptions = null;
         }
      }

      #endregion

      #region Private Functions

      /// <summary>
      /// Turns the separate server, authentication, user, password and database values into a
      /// SqlClient connection string. For example, server "(local)" with integrated security and
      /// database "Sales" yields a string carrying Data Source=(local), Integrated Security=True
      /// and Initial Catalog=Sales, with no user or password keys.
      /// </summary>
      private string GetConnectionString(string Servername, bool IntegratedSecurity, string UserName, string Password, string DatabaseName)
      {
         SqlConnectionStringBuilder scsb = null;
         
         try
         {
            scsb = new SqlConnectionStringBuilder();
            scsb.DataSource = Servername;
            if (IntegratedSecurity)
            {
               // With Windows Authentication the user name and password arguments are never
               // stored, so whatever the disabled boxes hold has no effect.
               scsb.IntegratedSecurity = true;
            }
            else
            {
               scsb.IntegratedSecurity = false;
               scsb.UserID = UserName;
               scsb.Password = Password;
            }
            // Set in both branches, so an empty database name produces a connection string with an
            // empty catalog.
            scsb.InitialCatalog = DatabaseName;
         } catch (Exception ex)
         {
            ex.Data["Location"] = "[FormConnectionStringSelector.cs].[GetConnectionString]";
            // The password is removed before the connection string is attached to the exception
            // data, so the recorded string carries no password.
            scsb.Remove("Password");
            ex.Data["connstring.ConnectionString"] = scsb.ConnectionString;
            throw;
         }
         return scsb.ConnectionString;
      }
      private void LoadServerNameDropDown()
      {
         // Fill the Server Name dropdown with Servers this application has connected to before, then add fixed entries for "(local)" and "<Browse for more...>"
         try
         {
            // Up to seven prior servers per side are offered, each slot skipped when its saved
            // value is empty; they appear in slot order, before the fixed entries.
            if (Properties.Settings.Default.LeftPriorServer1 != "")
               this.cmbLeftServerName.Items.Add(Properties.Settings.Default.LeftPriorServer1);
            if (Properties.Settings.Default.LeftPriorServer2 != "")
               this.cmbLeftServerName.Items.Add(Properties.Settings.Default.LeftPriorServer2);
            if (Properties.Settings.Default.LeftPriorServer3 != "")
               this.cmbLeftServerName.Items.Add(Properties.Settings.Default.LeftPriorServer3);
            if (Properties.Settings.Default.LeftPriorServer4 != "")
               this.cmbLeftServerName.Items.Add(Properties.Settings.Default.LeftPriorServer4);
            if (Properties.Settings.Default.LeftPriorServer5 != "")
               this.cmbLeftServerName.Items.Add(Properties.Settings.Default.LeftPriorServer5);
            if (Properties.Settings.Default.LeftPriorServer6 != "")
               this.cmbLeftServerName.Items.Add(Properties.Settings.Default.LeftPriorServer6);
            if (Properties.Settings.Default.LeftPriorServer7 != "")
               this.cmbLeftServerName.Items.Add(Properties.Settings.Default.LeftPriorServer7);

            // The Contains check keeps "(local)" from being listed twice when a prior slot already
            // holds exactly that text, for example LeftPriorServer1 = "(local)".
            if (!this.cmbLeftServerName.Items.Contains("(local)"))
               this.cmbLeftServerName.Items.Add("(local)");

            // This entry must stay in the list for the SelectedIndexChanged handler to offer
            // server browsing.
            if (!this.cmbLeftServerName.Items.Contains("<Browse for more...>"))
               this.cmbLeftServerName.Items.Add("<Browse for more...>");

            // The right server list is built the same way from its own seven settings, independent
            // of the left list.
            if (Properties.Settings.Default.RightPriorServer1 != "")
               this.cmbRightServerName.Items.Add(Properties.Settings.Default.RightPriorServer1);
            if (Properties.Settings.Default.RightPriorServer2 != "")
               this.cmbRightServerName.Items.Add(Properties.Settings.Default.RightPriorServer2);
            if (Properties.Settings.Default.RightPriorServer3 != "")
               this.cmbRightServerName.Items.Add(Properties.Settings.Default.RightPriorServer3);
            if (Properties.Settings.Default.RightPriorServer4 != "")
               this.cmbRightServerName.Items.Add(Properties.Settings.Default.RightPriorServer4);
            if (Properties.Settings.Default.RightPriorServer5 != "")
               this.cmbRightServerName.Items.Add(Properties.Settings.Default.RightPriorServer5);
            if (Properties.Settings.Default.RightPriorServer6 != "")
               this.cmbRightServerName.Items.Add(Properties.Settings.Default.RightPriorServer6);
            if (Properties.Settings.Default.RightPriorServer7 != "")
               this.cmbRightServerName.Items.Add(Properties.Settings.Default.RightPriorServer7);

            if (!this.cmbRightServerName.Items.Contains("(local)"))
               this.cmbRightServerName.Items.Add("(local)");

            if (!this.cmbRightServerName.Items.Contains("<Browse for more...>"))
               this.cmbRightServerName.Items.Add("<Browse for more...>");
         } catch (Exception ex)
         {
            ex.Data["Location"] = "[FormConnectionStringSelector.cs].[LoadServerNameDropDown]";
            throw;
         }
      }

      #endregion

      /// <summary>
      /// Leaving the server box reloads the left database list at once, using the new server; the
      /// Enter handler ignores its arguments, so null is passed for both.
      /// </summary>
      private void cmbLeftServerName_Leave(object sender, EventArgs e)
      {
         cmbLeftDatabaseName_Enter(null, null);
      }
      /// <summary>
      /// Same refresh for the right side when its server box loses focus.
      /// </summary>
      private void cmbRightServerName_Leave(object sender, EventArgs e)
      {
         cmbRightDatabaseName_Enter(null, null);
      }

      private void btnInformation_Click(object sender, EventArgs e)
      {
         // Static guidance about required permissions, instance naming, local server names and the
         // server's authentication mode; it reads no form state.
         MessageBox.Show("1. MSSQL LOGON ACCOUNTS must have either 'db_owner' \n" +
                         "   or 'db_reader' + 'db_ddladmin' permissions.  If a logon \n" +
                         "   account has only 'db_reader' role permissions, then many \n" +
                         "   properties will be erroneously marked as empty and flagged as \n" +
                         "   differences\n\n" + 
                         "2. MSSQL INSTANCES require the Server name format to be:\n" +
                         "   'Server\\Instance'   (note no leading \\\\'s)\n\n" +
                         "3. LOCAL SERVERS require '.' or '(local)' or '<computer name>'\n" + 
                         "   as the Server name\n\n" + 
                         "4. SQL AUTHENTICATION requires that the MSSQL Server server's \n" +
                         "   properties enable 'SQL Server and Windows Authentication mode'\n",
                         "Database Selection Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }


   }
}
