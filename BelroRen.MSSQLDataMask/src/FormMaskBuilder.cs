/*
 * Lets the user connect to a SQL Server database, browse its tables in a tree and their columns in
 * a grid, and pick a mask type and parameter for each column. The masks can then be saved to or
 * loaded from .msk XML files, or handed to ColumnMasks to be scripted or executed. All of this
 * works on one DataSet whose "TablesColumnsMasks" table is rebuilt on each connect. The grid is
 * bound to that table and filtered to the selected tree node. Tree nodes and grid rows turn bold
 * when a mask type is set, and the bold tree state is what the save, script and execute handlers
 * check. Connect must run first: until then the DataSet holds no tables, and Save, Open, Script
 * and Execute refuse to run. Event handlers add an ex.Data["Location"] tag and show errors through
 * UtilitiesEventLog.ShowError, while helper methods tag the error and rethrow it to the handler
 * that called them.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

using BelroRen.MSSQLDataMask.Properties;
using BelroRen.MSSQLDataMask.ColumnMask;
using BelroRen.MSSQLDataMask.DAL;

namespace BelroRen.MSSQLDataMask
{
    public partial class FormMaskBuilder : Form
    {
        #region "Properties"

        /// <summary>
        /// Setting the connection string also sets the window title from the parsed data source and
        /// catalog. For example, "Data Source=srv;Initial Catalog=db" gives "MSSQL.DataMask:
        /// srv.db", and an empty string brings back the plain title.
        /// </summary>
        public string DatabaseConnectionString
        {
            get
            {
                return DatabaseConnectionStringField;
            }
            set
            {

                // The field is assigned before parsing. A string the builder rejects is therefore
                // still stored, and the setter then rethrows.
                DatabaseConnectionStringField = value;

                SqlConnectionStringBuilder connstring = null;
                try
                {
                    // An empty string is the disconnected state that ButtonDisconnect_Click sets.
                    if (value != "")
                    {
                        connstring = new SqlConnectionStringBuilder();
                        // Assigning ConnectionString parses the text into keywords, so DataSource
                        // and InitialCatalog can be read on the next line. Unknown or malformed
                        // keywords throw here.
                        connstring.ConnectionString = value;

                        this.Text = "MSSQL.DataMask: " + connstring.DataSource + "." + connstring.InitialCatalog;
                    }
                    else
                    {
                        this.Text = "MSSQL.DataMask";
                    }
                }
                catch (Exception ex)
                {
                    // The location tag is added to the exception's Data before rethrowing, so the
                    // handler that finally shows the error can report where it started.
                    ex.Data["Location"] = "[FormMaskBuilder.cs].[DatabaseConnectionString.set]";
                    throw;
                }
                finally
                {
                    connstring = null;
                }
            }
        }
        /// <summary>
        /// Starts empty, so the getter returns "" until a connection is chosen.
        /// </summary>
        private string DatabaseConnectionStringField = "";

        #endregion

        #region "Private Variables"

        /// <summary>
        /// Replaced as a whole by LoadTreeWithTables on each connect, so masks from an earlier
        /// database do not carry over. Before the first connect and after a disconnect it has zero
        /// tables, which the Save, Open, Script and Execute handlers test.
        /// </summary>
        private DataSet DataSetTablesColumnsMasksField = new DataSet();
        // Made once and shared by every tree node and grid row that is painted bold or regular.
        private Font FontBoldField;
        private Font FontRegularField;

        #endregion

        #region "Constructors/Destructors"

        public FormMaskBuilder()
            : base()
        {

            InitializeComponent();
            // Replaces the empty DataSet from the field initializer with another empty one, so
            // Tables.Count is 0 until a connect.
            DataSetTablesColumnsMasksField = new DataSet();
            // Built after InitializeComponent so both fonts copy the form's designer font and
            // differ only in style.
            FontBoldField = new Font(this.Font, FontStyle.Bold);
            FontRegularField = new Font(this.Font, FontStyle.Regular);

            // Every grid row made from the template gets this fixed height.
            DataGridColumns.RowTemplate.Height = 18;

            // Check for "0" values unexpectedly restored by user and application settings.

            int form_width_int = Settings.Default.FormMaskBuilder_Width;
            // Each stored size is raised to a floor before use. For example, a saved width of 0
            // becomes 850, and a saved width of 1000 is kept.
            if (form_width_int < 850)
            {
                form_width_int = 850;
            }

            int form_height_int = Settings.Default.FormMaskBuilder_Height;
            if (form_height_int < 500)
            {
                form_height_int = 500;
            }

            // Same floor rule for the splitter: a stored 0 becomes 200.
            int splitter_distance_int = Settings.Default.FormMaskBuilder_SplitterDistance;
            if (splitter_distance_int < 200)
            {
                splitter_distance_int = 200;
            }

            this.Width = form_width_int;
            this.Height = form_height_int;
            // The form is resized first, so the docked split container already has its final width
            // when the distance is applied.
            splitContainer.SplitterDistance = splitter_distance_int;
        }

        #endregion

        #region "Events Non-Menu"

        /// <summary>
        /// Cancels any selection while the table has no rows, and cancels selection of the root
        /// "Database" node. As a result, AfterSelect only runs for a table node, whose text is a
        /// table name.
        /// </summary>
        private void TreeTables_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                if (DataSetTablesColumnsMasksField.Tables["TablesColumnsMasks"].Rows.Count == 0)
                {
                    e.Cancel = true;
                }
                else if (e.Node == TreeTables.Nodes[0])
                {
                    // Node 0 is the root that LoadTreeWithTables adds before the table nodes.
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMaskBuilder.cs].[TreeTables_BeforeSelect]";
                throw;
            }
        }

        private void TreeTables_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Returns early unless the event's node is still the selected one.
            if (e.Node.IsSelected == false) { return; }
            // The grid must be bound and filtered to the new table before rows can be painted, so
            // these two calls keep this order.
            LoadDataGridWithColumnsAndMasks();
            PaintBoldSelectionsAndFormatCellsDataGrid();
        }

        #endregion

        #region "Events Menu"

        /// <summary>
        /// Fills the connection dialog from the saved connection string. If the dialog is accepted,
        /// it stores the new string, updates the ten-slot recent-server list, saves the settings
        /// and reloads the tree from the new database.
        /// </summary>
        private void ButtonConnect_Click(object sender, EventArgs e)
        {
            FormConnectionStringSelector form = null;
            SqlConnectionStringBuilder connstring = null;
            SqlConnection conn = null;
            string serverNamePrior = "";
            string serverNameNext = "";

            try
            {
                form = new FormConnectionStringSelector();

                connstring = new SqlConnectionStringBuilder();
                // The saved string is parsed so its parts can fill the dialog's fields. An empty
                // saved string leaves those fields empty.
                connstring.ConnectionString = Settings.Default.ConnectionString;

                form.ServerName = connstring.DataSource;
                // Integrated security maps to Windows Authentication. Otherwise the saved user
                // name and password are passed on as well.
                if (connstring.IntegratedSecurity == true)
                {
                    form.Authentication = "Windows Authentication";
                }
                else
                {
                    form.Authentication = "SQL Server Authentication";
                    form.UserName = connstring.UserID;
                    form.Password = connstring.Password;
                }
                form.Database = connstring.InitialCatalog;

                form.ShowDialog(this);
                // Any result other than Cancel counts as accepted.
                if (form.DialogResult != DialogResult.Cancel)
                {
                    // Goes through the property setter, so the title changes too.
                    this.DatabaseConnectionString = form.ConnectionString;
                    Settings.Default.ConnectionString = form.ConnectionString;

                    // Calculate and save the recent servers list.
                    conn = new SqlConnection();
                    bool matchFound = false;
                    conn.ConnectionString = form.ConnectionString;
                    string currentServerName = conn.DataSource;
                    // Recent-server update: the current server goes into slot 1, and each older
                    // entry moves down one slot until the slot that held the current server is
                    // reached (that copy is overwritten, which removes the duplicate) or slot 10
                    // is passed. Example with slots A,B,C and current C: slot1=C and A is carried;
                    // slot2=A and B is carried; slot3=B and C is carried, which matches, so the
                    // result is C,A,B. If the current server is already in slot 1, nothing
                    // changes.
                    if (Settings.Default.PriorServer1 == currentServerName)
                    {
                        matchFound = true;
                    }
                    else
                    {
                        serverNameNext = Settings.Default.PriorServer1;
                        Settings.Default.PriorServer1 = currentServerName;
                    }
                    // Each following block repeats one shift: the carried value is written into
                    // this slot, the slot's old value becomes the next carried value, and a match
                    // with the current server ends the shifting.
                    if (matchFound == false)
                    {
                        serverNamePrior = serverNameNext;
                        serverNameNext = Settings.Default.PriorServer2;
                        Settings.Default.PriorServer2 = serverNamePrior;
                        if (serverNameNext == currentServerName)
                        {
                            matchFound = true;
                        }
                    }
                    if (matchFound == false)
                    {
                        serverNamePrior = serverNameNext;
                        serverNameNext = Settings.Default.PriorServer3;
                        Settings.Default.PriorServer3 = serverNamePrior;
                        if (serverNameNext == currentServerName)
                        {
                            matchFound = true;
                        }
                    }
                    if (matchFound == false)
                    {
                        serverNamePrior = serverNameNext;
                        serverNameNext = Settings.Default.PriorServer4;
                        Settings.Default.PriorServer4 = serverNamePrior;
                        if (serverNameNext == currentServerName)
                        {
                            matchFound = true;
                        }
                    }
                    if (matchFound == false)
                    {
                        serverNamePrior = serverNameNext;
                        serverNameNext = Settings.Default.PriorServer5;
                        Settings.Default.PriorServer5 = serverNamePrior;
                        if (serverNameNext == currentServerName)
                        {
                            matchFound = true;
                        }
                    }
                    if (matchFound == false)
                    {
                        serverNamePrior = serverNameNext;
                        serverNameNext = Settings.Default.PriorServer6;
                        Settings.Default.PriorServer6 = serverNamePrior;
                        if (serverNameNext == currentServerName)
                        {
                            matchFound = true;
                        }
                    }
                    if (matchFound == false)
                    {
                        serverNamePrior = serverNameNext;
                        serverNameNext = Settings.Default.PriorServer7;
                        Settings.Default.PriorServer7 = serverNamePrior;
                        if (serverNameNext == currentServerName)
                        {
                            matchFound = true;
                        }
                    }
                    if (matchFound == false)
                    {
                        serverNamePrior = serverNameNext;
                        serverNameNext = Settings.Default.PriorServer8;
                        Settings.Default.PriorServer8 = serverNamePrior;
                        if (serverNameNext == currentServerName)
                        {
                            matchFound = true;
                        }
                    }
                    if (matchFound == false)
                    {
                        serverNamePrior = serverNameNext;
                        serverNameNext = Settings.Default.PriorServer9;
                        Settings.Default.PriorServer9 = serverNamePrior;
                        if (serverNameNext == currentServerName)
                        {
                            matchFound = true;
                        }
                    }
                    if (matchFound == false)
                    {
                        serverNamePrior = serverNameNext;
                        // In the last slot, the value moved out of slot 10 is dropped when the
                        // server is new to the list.
                        serverNameNext = Settings.Default.PriorServer10;
                        Settings.Default.PriorServer10 = serverNamePrior;
                        if (serverNameNext == currentServerName)
                        {
                            matchFound = true;
                        }
                    }
                    // Saves the new connection string and the reordered server list together.
                    Settings.Default.Save();

                    // Rebuilds the DataSet and tree for the new database. Any error from it lands
                    // in this method's catch block and is shown.
                    LoadTreeWithTables();
                }

                // Looks up this form by name to bring it back in front after the modal dialog
                // closes.
                Application.OpenForms["FormMaskBuilder"].BringToFront();
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMaskBuilder.cs].[ButtonConnect_Click]";
                ex.Data["connstring.ConnectionString"] = connstring.ConnectionString;
                ex.Data["serverNamePrior"] = serverNamePrior;
                ex.Data["serverNameNext"] = serverNameNext;
                // The error is shown instead of rethrown, so a failed connect leaves the form
                // open.
                UtilitiesEventLog.ShowError(ex);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
                conn = null;
                connstring = null;
                if (form != null)
                {
                    // A dialog opened with ShowDialog is only hidden when it closes, so it is
                    // disposed here.
                    form.Dispose();
                }
                form = null;
            }
        }

        /// <summary>
        /// Runs two checks first (a database is loaded and at least one mask is set). It then asks
        /// for confirmation and builds ColumnMasks from the whole DataSet to run it against the
        /// current connection string.
        /// </summary>
        private void ButtonExecuteMask_Click(object sender, EventArgs e)
        {

            ColumnMasks masks = null;
            try
            {
                // Zero tables means no connect has happened yet, or a disconnect has cleared the
                // tables.
                if (DataSetTablesColumnsMasksField.Tables.Count == 0)
                {
                    MessageBox.Show("You must first select a database with tables before you can execute the masks.", "MSSQL.DataMask", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (IsNoMasksSelected(ref TreeTables) == true)
                {
                    MessageBox.Show("You must first select one or more masks before you can execute the masks.", "MSSQL.DataMask", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Only Yes goes ahead; No and Cancel both leave the database untouched.
                    if (MessageBox.Show("WARNING: MSSQL.DataMask is intended to be run against\r\ndevelopment and test databases only.  Never run against\r\na production database.\r\n\r\nClick 'Yes' to continue and execute all defined column masks\r\non your database.\r\n", "MSSQL.DataMask", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        masks = new ColumnMasks(DataSetTablesColumnsMasksField);
                        masks.ExecuteColumnMasks(DatabaseConnectionString);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMaskBuilder.cs].[ButtonexecuteMask_Click]";
                UtilitiesEventLog.ShowError(ex);
            }
            finally
            {
                masks = null;
            }
        }

        /// <summary>
        /// The grid is unbound before the tables are cleared, so it no longer points at a table
        /// that is being removed. Clearing the tables brings Tables.Count back to 0 for the other
        /// handlers' checks.
        /// </summary>
        private void ButtonDisconnect_Click(object sender, EventArgs e)
        {
            try
            {
                DataGridColumns.DataSource = null;
                TreeTables.Nodes.Clear();
                DataSetTablesColumnsMasksField.Tables.Clear();
                // Goes through the setter, so the window title goes back to the plain name.
                this.DatabaseConnectionString = "";
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMaskBuilder.cs].[ButtonDisconnect_Click]";
                UtilitiesEventLog.ShowError(ex);
            }
        }

        /// <summary>
        /// Writes an .msk file that keeps only the rows with a mask type set, and only the four
        /// columns needed to match and restore them.
        /// </summary>
        private void ButtonSaveMask_Click(object sender, EventArgs e)
        {
            SaveFileDialog ofile = null;
            FileInfo finfo = null;
            DataSet masksavedataset = null;

            try
            {
                if (DataSetTablesColumnsMasksField.Tables.Count == 0)
                {
                    MessageBox.Show("You must first select a database with tables before you can save the masks.", "MSSQL.DataMask", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (IsNoMasksSelected(ref TreeTables) == true)
                {
                    MessageBox.Show("You must first select one or more masks before you can save the masks.", "MSSQL.DataMask", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {

                    ofile = new SaveFileDialog();
                    String defaultSaveFolder = Settings.Default.DefaultSaveFolder;
                    // An empty setting falls back to the user's Documents folder.
                    if (defaultSaveFolder == "")
                    {
                        defaultSaveFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    }
                    // Appends .msk when the user types a name without an extension.
                    ofile.AddExtension = true;
                    ofile.DefaultExt = "msk";
                    ofile.Filter = "MSSQL.DataMask files (*.msk)|*.msk|All files (*.*)|*.*";
                    ofile.InitialDirectory = defaultSaveFolder;

                    if (ofile.ShowDialog(this) == DialogResult.OK)
                    {
                        finfo = new FileInfo(ofile.FileName);
                        // The chosen folder is remembered for the next save. ButtonOpenMask_Click
                        // also uses it as a fallback location.
                        Settings.Default.DefaultSaveFolder = finfo.DirectoryName;
                        Settings.Default.Save();
                        finfo = null;

                        // Works on a copy, so removing columns and rows does not touch the live
                        // table that the grid is bound to.
                        masksavedataset = DataSetTablesColumnsMasksField.Copy();

                        // Loops backwards because each removal shifts the indexes of the columns
                        // that follow.
                        for (int i = masksavedataset.Tables["TablesColumnsMasks"].Columns.Count - 1; i >= 0; i--)
                        {
                            if (masksavedataset.Tables["TablesColumnsMasks"].Columns[i].ColumnName != "TableName"
                                && masksavedataset.Tables["TablesColumnsMasks"].Columns[i].ColumnName != "ColumnName"
                                && masksavedataset.Tables["TablesColumnsMasks"].Columns[i].ColumnName != "ColumnMaskType"
                                && masksavedataset.Tables["TablesColumnsMasks"].Columns[i].ColumnName != "ColumnMaskParameter")
                            {
                                masksavedataset.Tables["TablesColumnsMasks"].Columns.Remove(masksavedataset.Tables["TablesColumnsMasks"].Columns[i].ColumnName);
                            }
                        }
                        for (int i = masksavedataset.Tables["TablesColumnsMasks"].Rows.Count - 1; i >= 0; i--)
                        {
                            // ToString on a null or DBNull field gives "", so rows with no mask
                            // type are dropped along with rows whose mask type is empty.
                            if (masksavedataset.Tables["TablesColumnsMasks"].Rows[i]["ColumnMaskType"].ToString() == "")
                            {
                                masksavedataset.Tables["TablesColumnsMasks"].Rows.Remove(masksavedataset.Tables["TablesColumnsMasks"].Rows[i]);
                            }
                        }
                        // The schema is written with the data, so ReadXml in ButtonOpenMask_Click
                        // gets the column types back. Only the one table is written.
                        masksavedataset.Tables["TablesColumnsMasks"].WriteXml(ofile.FileName, XmlWriteMode.WriteSchema, false);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMaskBuilder.cs].[ButtonSaveMask_Click]";
                UtilitiesEventLog.ShowError(ex);
            }
            finally
            {
                ofile = null;
                finfo = null;
                masksavedataset = null;
            }
        }

        /// <summary>
        /// Clears every mask in the live table, then applies each file row whose table and column
        /// exist in the current database. File rows that have no match are listed in a warning.
        /// </summary>
        private void ButtonOpenMask_Click(object sender, EventArgs e)
        {
            String recordsNotFound = "";
            OpenFileDialog ofile = null;
            DataSet masksavedataset = null;
            FileInfo finfo = null;
            FileInfo fnewinfo = null;
            string defaultLastFile = "";

            try
            {
                if (DataSetTablesColumnsMasksField.Tables.Count == 0)
                {
                    MessageBox.Show("You must first select a database with tables before you can open the masks.", "MSSQL.DataMask", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    ofile = new OpenFileDialog();
                    masksavedataset = new DataSet();

                    // The dialog's starting file is picked in this order: the last opened file if
                    // it still exists, else Mask1.msk in the save folder, else Mask1.msk in
                    // Documents.
                    if (File.Exists(Settings.Default.LastOpenMaskFile))
                    {
                        defaultLastFile = Settings.Default.LastOpenMaskFile;
                    }
                    else if (Directory.Exists(Settings.Default.DefaultSaveFolder))
                    {
                        defaultLastFile = Settings.Default.DefaultSaveFolder + "\\" + "Mask1.msk";
                    }
                    else
                    {
                        defaultLastFile = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + "Mask1.msk";
                    }

                    finfo = new FileInfo(defaultLastFile);

                    ofile.AddExtension = true;
                    ofile.DefaultExt = "msk";
                    ofile.Filter = "MSSQL.DataMask files (*.msk)|*.msk|All files (*.*)|*.*";
                    // The dialog opens in the default file's folder with that file name already
                    // filled in.
                    ofile.InitialDirectory = finfo.DirectoryName;
                    ofile.FileName = finfo.Name;
                    finfo = null;

                    if (ofile.ShowDialog(this) == DialogResult.OK)
                    {

                        fnewinfo = new FileInfo(ofile.FileName);
                        Settings.Default.LastOpenMaskFile = fnewinfo.FullName;
                        Settings.Default.Save();
                        fnewinfo = null;

                        // Masks are cleared only after the user clicks OK, so cancelling the
                        // dialog keeps the current masks. After a load, columns that are not in
                        // the file have no mask, so the file replaces the current masks instead of
                        // merging with them.
                        foreach (DataRow r in DataSetTablesColumnsMasksField.Tables["TablesColumnsMasks"].Rows)
                        {
                            r["ColumnMaskType"] = null;
                            r["ColumnMaskParameter"] = null;
                            r.EndEdit();
                        }

                        // Reads the schema and rows that ButtonSaveMask_Click wrote.
                        masksavedataset.ReadXml(ofile.FileName);
                        DataRow[] drillDown;
                        foreach (DataRow r in masksavedataset.Tables["TablesColumnsMasks"].Rows)
                        {
                            // The first lookup tells a missing table apart from a missing column,
                            // so the warning can say which one is missing. Names are escaped so a
                            // quote inside a name does not break the filter.
                            if (DataSetTablesColumnsMasksField.Tables["TablesColumnsMasks"].Select("TableName='" + EscapeFilterValue(r["TableName"]) + "'").GetLength(0) == 0)
                            {
                                // Table Missing, record and ignore
                                recordsNotFound += "Table '" + r["TableName"] + "' is missing.\r\n";
                            }
                            else if (DataSetTablesColumnsMasksField.Tables["TablesColumnsMasks"].Select("TableName='" + EscapeFilterValue(r["TableName"]) + "' AND ColumnName='" + EscapeFilterValue(r["ColumnName"]) + "'").GetLength(0) == 0)
                            {
                                // Table Found, Column Missing, record and ignore
                                recordsNotFound += "Table '" + r["TableName"] + "', Column '" + r["ColumnName"] + "' is missing.\r\n";
                            }
                            else
                            {
                                // Table and Column Match, Load Mask Type and Paramter
                                drillDown = DataSetTablesColumnsMasksField.Tables["TablesColumnsMasks"].Select("TableName = '" + EscapeFilterValue(r["TableName"]) + "' AND ColumnName = '" + EscapeFilterValue(r["ColumnName"]) + "'");
                                // Only the first matching row is updated; a table and column pair
                                // is expected to match one row.
                                drillDown[0]["ColumnMaskType"] = r["ColumnMaskType"];
                                drillDown[0]["ColumnMaskParameter"] = r["ColumnMaskParameter"];
                                drillDown[0].EndEdit();
                            }
                        }
                        // Runs validation on the focused control before the grid and tree are
                        // repainted from the updated rows.
                        this.Validate();
                        // Repaints the grid rows for the table shown now, then sets every tree
                        // node bold or regular from the whole table.
                        PaintBoldSelectionsAndFormatCellsDataGrid(false);
                        PaintBoldSelectionsTreeView();

                    }
                    // Outside the OK branch, but the list can only be non-empty after a file has
                    // been read.
                    if (recordsNotFound != "")
                    {
                        MessageBox.Show("The following table.mask's were not found and have been discarded:\r\n\r\n" + recordsNotFound, "MSSQL.DataMask", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMaskBuilder.cs].[ButtonOpenMask_Click]";
                ex.Data["defaultLastFile"] = defaultLastFile;
                ex.Data["MissingFields"] = recordsNotFound;
                UtilitiesEventLog.ShowError(ex);
            }
            finally
            {
                ofile = null;
                masksavedataset = null;
                finfo = null;
                fnewinfo = null;

            }
        }

        /// <summary>
        /// Shows the about box as a modal dialog.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                FormAboutBox formabout = new FormAboutBox();
                formabout.ShowDialog();
                formabout.Close();
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMaskBuilder.cs].[AboutToolStripMenuItem_Click]";
                UtilitiesEventLog.ShowError(ex);
            }
        }

        /// <summary>
        /// The product name is read from the assembly's product attribute. If that attribute is
        /// missing, index 0 throws, and the catch block shows the error.
        /// </summary>
        private void freewareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {

                MessageBox.Show(((AssemblyProductAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0]).Product + " is a freeware product:\r\nfree to use and free to distribute!",
                                "License", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMaskBuilder.cs].[freewareToolStripMenuItem_Click]";
                UtilitiesEventLog.ShowError(ex);
            }
        }

        /// <summary>
        /// Opens the vendor web page with the shell's default handler.
        /// </summary>
        private void belroRenWebsiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://www.product-vendor.example/");
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMaskBuilder.cs].[belroRenWebsiteToolStripMenuItem_Click]";
                UtilitiesEventLog.ShowError(ex);
            }
        }

        /// <summary>
        /// A double-click anywhere on the grid opens the mask dialog for the current row.
        /// </summary>
        private void DataGridColumns_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                this.OpenFormMaskTypeSelection();
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMaskBuilder.cs].[DataGridColumns_MouseDoubleClick]";
                UtilitiesEventLog.ShowError(ex);
            }
        }

        /// <summary>
        /// Only a click in the drop-button column opens the mask dialog; clicks in other columns
        /// are ignored.
        /// </summary>
        private void DataGridColumns_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == DataGridColumns.Columns["ColumnMaskTypeDropButton"].Index)
                {
                    this.OpenFormMaskTypeSelection();
                }
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMaskBuilder.cs].[DataGridColumns_CellContentClick]";
                UtilitiesEventLog.ShowError(ex);
            }
        }

        #endregion

        #region "Other Events"

        /// <summary>
        /// Returns true unless some table node under "Main" has a bold font. It therefore depends
        /// on PaintBoldSelectionsTreeView having run after the last mask change.
        /// </summary>
        private bool IsNoMasksSelected(ref TreeView Tree)
        {

            bool isNoMasksSelected = true;
            try
            {
                foreach (TreeNode treeNode in Tree.Nodes["Main"].Nodes)
                {
                    if (treeNode.NodeFont.Bold == true)
                    {
                        isNoMasksSelected = false;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMaskBuilder.cs].[IsNoMasksSelected]";
                ex.Data["isNoMasksSelected"] = isNoMasksSelected;
                throw;
            }

            return isNoMasksSelected;
        }

        /// <summary>
        /// Refuses rows that were marked disabled when the grid was loaded. Otherwise it copies the
        /// current row's column facts and mask into the selection dialog, and on accept writes the
        /// chosen mask back into the row and repaints the grid and tree.
        /// </summary>
        private void OpenFormMaskTypeSelection()
        {
            // The Tag is set per row in LoadDataGridWithColumnsAndMasks from the number of mask
            // types the data type allows.
            if (DataGridColumns[DataGridColumns.Columns["ColumnMaskTypeDropButton"].Index, DataGridColumns.CurrentRow.Index].Tag == "Disabled")
            {
                MessageBox.Show("You cannot apply a data mask to this table and column because it is a primary key (< 16 characters) or due to it's data type, data size, or a related issue.\r\n\r\nIf you know it is okay to mask this column, then you can create a mask on a similar field, script it, then alter the script to point to this field."
                                , "Mask Not Allowed On This Field", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            FormMaskTypeSelection form = null;
            // TryParse overwrites this value: a length that does not parse becomes 0, and "-1"
            // stays -1.
            int size = -1;
            try
            {
                form = new FormMaskTypeSelection();
                form.TableName = DataGridColumns["TableName", DataGridColumns.CurrentRow.Index].Value.ToString();
                form.TableColumnName = DataGridColumns["ColumnName", DataGridColumns.CurrentRow.Index].Value.ToString();
                form.TableColumnConstraintType = DataGridColumns["ConstraintType", DataGridColumns.CurrentRow.Index].Value.ToString();
                // The cast needs a bool cell value; a null or DBNull value would throw here.
                form.TableColumnAllowNulls = (bool)DataGridColumns["AllowNulls", DataGridColumns.CurrentRow.Index].Value;
                form.TableColumnDataType = DataGridColumns["DataType", DataGridColumns.CurrentRow.Index].Value.ToString();
                // An unset mask is a null field, and its ToString is "", so the dialog gets an
                // empty type and parameter.
                form.TableColumnMaskType = DataGridColumns["ColumnMaskType", DataGridColumns.CurrentRow.Index].Value.ToString();
                form.TableColumnMaskParameter = DataGridColumns["ColumnMaskParameter", DataGridColumns.CurrentRow.Index].Value.ToString();
                int.TryParse(DataGridColumns["MaxCharacterLength", DataGridColumns.CurrentRow.Index].Value.ToString(), out size);
                form.TableColumnSize = size;

                // Called only after every property is set, so the dialog is drawn from the
                // complete column description.
                form.PaintForm();

                form.ShowDialog(this);
                if (form.DialogResult != DialogResult.Cancel)
                {
                    // The grid is bound to the DataSet table, so these cells are the values that
                    // Save, Script and Execute read later.
                    DataGridColumns["ColumnMaskType", DataGridColumns.CurrentRow.Index].Value = form.TableColumnMaskType;
                    DataGridColumns["ColumnMaskParameter", DataGridColumns.CurrentRow.Index].Value = form.TableColumnMaskParameter;
                    this.Validate();
                    PaintBoldSelectionsAndFormatCellsDataGrid(false);
                    PaintBoldSelectionsTreeView();
                    Application.OpenForms["FormMaskBuilder"].BringToFront();
                }
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMaskBuilder.cs].[OpenFormMaskTypeSelection]";
                ex.Data["size"] = size;
                throw;
            }
            finally
            {
                // Closes the dialog if it is still showing before disposing it.
                if (form.Visible == true)
                {
                    form.Close();
                }
                // A form shown modally is only hidden when it ends, so it is disposed here.
                form.Dispose();
                form = null;
            }
        }

        /// <summary>
        /// Replaces the DataSet with the factory's result for the current connection. It then adds
        /// one tree node under "Main" each time TableName differs from the row before. This relies
        /// on the rows arriving grouped by table: T1,T1,T2 gives nodes T1,T2, but T1,T2,T1 would
        /// give three nodes.
        /// </summary>
        protected void LoadTreeWithTables()
        {
            string lastTableName = "";
            string icon = "";
            string display = "";

            try
            {
                // Any masks set on the earlier DataSet are discarded here.
                DataSetTablesColumnsMasksField = TableColumnMaskSelectionFactory.CreateTableColumnMaskSelection(this.DatabaseConnectionString);

                TreeTables.Nodes.Clear();

                TreeNode treeNode = new TreeNode();
                // Later code looks up the root by the name "Main", so this key must not change.
                treeNode.Name = "Main";
                treeNode.Text = "Database";
                treeNode.ImageKey = "Icon_Database.bmp";
                TreeTables.Nodes.Add(treeNode);

                foreach (DataRow r in DataSetTablesColumnsMasksField.Tables["TablesColumnsMasks"].Rows)
                {
                    if (r["TableName"].ToString() != lastTableName)
                    {
                        icon = "Icon_Table.bmp";
                        display = r["TableName"].ToString();
                        lastTableName = r["TableName"].ToString();
                        TreeNode newNode = new TreeNode(display);
                        // Every new node starts bold; PaintBoldSelectionsTreeView sets the real
                        // state right after the loop.
                        newNode.NodeFont = FontBoldField;
                        newNode.ImageKey = icon;
                        TreeTables.Nodes["Main"].Nodes.Add(newNode);
                    }
                }

                TreeTables.Nodes["Main"].Expand();
                PaintBoldSelectionsTreeView();
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMaskBuilder.cs].[OpenFormMaskTypeSelection]";
                ex.Data["LastTableName"] = lastTableName;
                ex.Data["Icon"] = icon;
                ex.Data["Display"] = display;
                throw;
            }
        }

        /// <summary>
        /// Binds the grid to the whole table and filters it to the selected table. It then sets
        /// which columns are read-only, visible, how wide and how aligned, and fills each row's key
        /// icon and mask-button state. The named columns looked up here must exist in the factory's
        /// table.
        /// </summary>
        protected void LoadDataGridWithColumnsAndMasks()
        {
            try
            {
                // Binding a DataTable creates one grid column per table column, which is why the
                // name lookups further down work.
                DataGridColumns.DataSource = DataSetTablesColumnsMasksField.Tables["TablesColumnsMasks"];

                // The selected node's text is the table name, because BeforeSelect lets only table
                // nodes be selected.
                string tableName = TreeTables.SelectedNode.Text;
                ((DataTable)DataGridColumns.DataSource).DefaultView.RowFilter = "TableName='" + EscapeFilterValue(tableName) + "'";
                // Removing the handler before adding it leaves exactly one subscription, however
                // many times the grid is reloaded, including the one the designer added.
                DataGridColumns.CellContentClick -= new DataGridViewCellEventHandler(DataGridColumns_CellContentClick);
                DataGridColumns.CellContentClick += new DataGridViewCellEventHandler(DataGridColumns_CellContentClick);

                // Only the drop-button column is left editable; every other column is set
                // read-only.
                foreach (DataGridViewColumn column in DataGridColumns.Columns)
                {
                    if (column.Name == "ColumnMaskTypeDropButton")
                    {
                        column.ReadOnly = false;
                    }
                    else
                    {
                        column.ReadOnly = true;
                    }
                }

                // These columns are hidden but are still read by the code below and by
                // OpenFormMaskTypeSelection.
                DataGridColumns.Columns["TableName"].Visible = false;
                DataGridColumns.Columns["ConstraintType"].Visible = false;
                DataGridColumns.Columns["AllowNulls"].Visible = false;
                DataGridColumns.Columns["ColumnMaskParameter"].Visible = false;

                DataGridColumns.Columns["ColumnName"].HeaderText = "Column Name";
                DataGridColumns.Columns["DataType"].HeaderText = "Data Type";
                DataGridColumns.Columns["MaxCharacterLength"].HeaderText = "Length";
                DataGridColumns.Columns["ColumnMaskParameter"].HeaderText = "Column Mask Parameter";
                DataGridColumns.Columns["ColumnMaskTypeDropButton"].HeaderText = "";

                DataGridColumns.Columns["K"].Width = 20;
                DataGridColumns.Columns["ColumnName"].Width = 200;
                DataGridColumns.Columns["DataType"].Width = 80;
                DataGridColumns.Columns["MaxCharacterLength"].Width = 70;
                DataGridColumns.Columns["ColumnMaskType"].Width = 200;
                DataGridColumns.Columns["ColumnMaskTypeDropButton"].Width = 19;

                DataGridColumns.Columns["K"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                DataGridColumns.Columns["ColumnName"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                DataGridColumns.Columns["DataType"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                DataGridColumns.Columns["MaxCharacterLength"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                DataGridColumns.Columns["ColumnMaskParameter"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                DataGridColumns.Columns["ColumnMaskTypeDropButton"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                DataGridColumns.Columns["ColumnMaskParameter"].DefaultCellStyle.WrapMode = DataGridViewTriState.True;

                // Goes over the rows the filter leaves visible, which are the columns of the
                // selected table.
                for (int i = 0; i < DataGridColumns.Rows.Count; i++)
                {

                    int ImageIndex = -1;
                    // Chooses the key icon: "PKEY" uses image 0, "FKEY" uses image 1 and anything
                    // else uses image 2, matching the image keys set in the designer.
                    switch (DataGridColumns[DataGridColumns.Columns["ConstraintType"].Index, i].Value.ToString())
                    {
                        case "PKEY":
                            ImageIndex = 0;
                            break;
                        case "FKEY":
                            ImageIndex = 1;
                            break;
                        default:
                            ImageIndex = 2;
                            break;
                    }
                    DataGridColumns[DataGridColumns.Columns["K"].Index, i].Value = ImageListForDataGrid.Images[ImageIndex];

                    string constraintType = DataGridColumns[DataGridColumns.Columns["ConstraintType"].Index, i].Value.ToString();
                    bool allowNulls = (bool)DataGridColumns[DataGridColumns.Columns["AllowNulls"].Index, i].Value;
                    string dataType = DataGridColumns[DataGridColumns.Columns["DataType"].Index, i].Value.ToString();
                    // A length that does not parse becomes 0, as TryParse sets it on failure. Only -1 is
                    // passed on as a null size.
                    int maxLength = -1;
                    // "50" gives 50, and "-1" gives -1, which becomes a null size on the next
                    // line.
                    int.TryParse(DataGridColumns[DataGridColumns.Columns["MaxCharacterLength"].Index, i].Value.ToString(), out maxLength);
                    int? size = ((maxLength == -1) ? (int?)null : maxLength);
                    List<string> maskTypes = DataTypeUtilities.GetListMaskTypesForDataType(constraintType, allowNulls, dataType, size);
                    // With one mask type or none, the row shows the blank icon (4) and is tagged
                    // Disabled, which OpenFormMaskTypeSelection refuses. With two or more, it
                    // shows the drop icon (3).
                    if (maskTypes.Count <= 1)
                    {
                        DataGridColumns[DataGridColumns.Columns["ColumnMaskTypeDropButton"].Index, i].Value = ImageListForDataGrid.Images[4];
                        DataGridColumns[DataGridColumns.Columns["ColumnMaskTypeDropButton"].Index, i].Tag = "Disabled";
                    }
                    else
                    {
                        DataGridColumns[DataGridColumns.Columns["ColumnMaskTypeDropButton"].Index, i].Value = ImageListForDataGrid.Images[3];
                        DataGridColumns[DataGridColumns.Columns["ColumnMaskTypeDropButton"].Index, i].Tag = "Enabled";
                    }
                    // Runs after the mask types were computed from the original -1 length. For
                    // example, "varchar" with length -1 is shown as "varchar(MAX)" with length
                    // 2147483647. The Contains test stops "(MAX)" from being appended when the
                    // type already has it.
                    if (DataGridColumns[DataGridColumns.Columns["MaxCharacterLength"].Index, i].Value.ToString() == "-1" && DataGridColumns[DataGridColumns.Columns["DataType"].Index, i].Value.ToString().Contains("(MAX)") == false)
                    {
                        DataGridColumns[DataGridColumns.Columns["MaxCharacterLength"].Index, i].Value = Int32.MaxValue;
                        DataGridColumns[DataGridColumns.Columns["DataType"].Index, i].Value += "(MAX)";
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMaskBuilder.cs].[LoadDataGridWithColumnsAndMasks]";
                throw;
            }

        }

        /// <summary>
        /// Sets each table node bold and black when at least one of its rows has a non-empty mask
        /// type, and regular and dark grey otherwise. IsNoMasksSelected reads this font.
        /// </summary>
        protected void PaintBoldSelectionsTreeView()
        {
            try
            {
                foreach (TreeNode treeNode in TreeTables.Nodes["Main"].Nodes)
                {
                    // Appending '' to ColumnMaskType inside the filter means rows whose mask type
                    // is null or empty are not counted.
                    if (DataSetTablesColumnsMasksField.Tables["TablesColumnsMasks"].Select("TableName='" + EscapeFilterValue(treeNode.Text) + "' AND ColumnMaskType + '' <> ''").Length > 0)
                    {
                        treeNode.NodeFont = FontBoldField;
                        treeNode.ForeColor = Color.Black;
                    }
                    else
                    {
                        treeNode.NodeFont = FontRegularField;
                        // The near-black grey marks tables that have no mask.
                        treeNode.ForeColor = Color.FromArgb(25, 25, 25);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMaskBuilder.cs].[PaintBoldSelectionsTreeView]";
                throw;
            }
        }

        /// <summary>
        /// Repaints without asking for a focus reset.
        /// </summary>
        protected void PaintBoldSelectionsAndFormatCellsDataGrid()
        {
            PaintBoldSelectionsAndFormatCellsDataGrid(false);
        }

        /// <summary>
        /// Goes over the visible grid rows and sets each one bold and black when it has a mask
        /// type, and regular and grey when it does not.
        /// </summary>
        protected void PaintBoldSelectionsAndFormatCellsDataGrid(bool ResetFocusToFirstRow)
        {
            try
            {
                // Reset the existing values in the mask type fields to bold or regular.
                foreach (DataGridViewRow row in DataGridColumns.Rows)
                {
                    // String.Concat turns a null value into "" and a DBNull value into its empty
                    // ToString, so an unset mask counts as empty.
                    if (String.Concat(row.Cells["ColumnMaskType"].Value) != "")
                    {
                        row.DefaultCellStyle.Font = FontBoldField;
                        row.DefaultCellStyle.ForeColor = Color.Black;
                    }
                    else
                    {
                        row.DefaultCellStyle.Font = FontRegularField;
                        row.DefaultCellStyle.ForeColor = Color.FromArgb(25, 25, 25);
                        // In an unmasked row the mask-type cell is still kept black, while the
                        // rest of the row is grey.
                        row.Cells["ColumnMaskType"].Style.ForeColor = Color.Black;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMaskBuilder.cs].[PaintBoldSelectionsAndFormatCellsDataGrid]";
                ex.Data["ResetFocusToFirstRow"] = ResetFocusToFirstRow;
                throw;
            }

        }

        /// <summary>
        /// Doubles apostrophes so a name stays inside the quoted filter literal, for example Joe's
        /// becomes Joe''s.
        /// </summary>
        private static string EscapeFilterValue(object value)
        {
            // The value must not be null; DBNull gives "" and passes through unchanged.
            return value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Returns true only for an exact, case-sensitive match with one of the thirteen listed
        /// mask type names, each of which ends in "...". Any other name, null included, gives
        /// false.
        /// </summary>
        private static bool AllowMaskParameter(String MaskType)
        {
            if (MaskType == "Transform: Find/Replace..."
                || MaskType == "Scrub: Fixed String..."
                || MaskType == "Transform: Prefix/Suffix..."
                || MaskType == "Transform: Suffix..."
                || MaskType == "Transform: Asterisk Mask..."
                || MaskType == "Substitute: From List..."
                || MaskType == "Substitute: Random Number..."
                || MaskType == "Scrub: Fixed Number..."
                || MaskType == "Substitute: String RowNum..."
                || MaskType == "Transform: Numeric Variance..."
                || MaskType == "Transform: Date Variance..."
                || MaskType == "Transform: DateTime Variance..."
                || MaskType == "Scrub: Fixed Date...")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds the script text from the whole DataSet and writes it to MaskScript.sql in the
        /// application's startup folder, replacing any earlier file. It then opens the file with
        /// the default program for .sql, or with Notepad if that fails.
        /// </summary>
        private void ButtonScriptMasks_Click(object sender, EventArgs e)
        {
            String filePath = "";

            ColumnMasks masks = null;
            try
            {
                if (DataSetTablesColumnsMasksField.Tables.Count == 0)
                {
                    MessageBox.Show("You must first select a database with tables before you can script the masks.", "MSSQL.DataMask", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (IsNoMasksSelected(ref TreeTables) == true)
                {
                    MessageBox.Show("You must first select one or more masks before you can script the masks.", "MSSQL.DataMask", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    masks = new ColumnMasks(DataSetTablesColumnsMasksField);
                    String script = masks.ScriptColumnMasks();
                    // The script text has already been taken, so the ColumnMasks object is
                    // released before the file is written.
                    masks = null;

                    filePath = System.Windows.Forms.Application.StartupPath + "\\MaskScript.sql";
                    // This StreamWriter constructor overwrites an existing file. The using block
                    // closes the file before another program is asked to open it.
                    using (StreamWriter outfile = new StreamWriter(filePath))
                    {
                        outfile.Write(script);
                    }

                    try
                    {
                        // Starting the file path uses the shell's file association. If that
                        // throws, for example because no program is set for .sql, the catch opens
                        // the file in Notepad.
                        System.Diagnostics.Process.Start(filePath);
                    }
                    catch
                    {
                        System.Diagnostics.Process.Start("notepad.exe ", filePath);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMaskBuilder.cs].[ButtonScriptMasks_Click]";
                ex.Data["filePath"] = filePath;
                UtilitiesEventLog.ShowError(ex);
            }
            finally
            {
                masks = null;
            }
        }

        #endregion

        #region "Events Menu X2"

        /// <summary>
        /// Each menu item calls its toolbar button's handler, so both run the same checks and error
        /// handling.
        /// </summary>
        private void connectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ButtonConnect_Click(sender, e);
        }

        private void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ButtonDisconnect_Click(sender, e);
        }

        private void saveMasksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ButtonSaveMask_Click(sender, e);
        }

        private void loadMasksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ButtonOpenMask_Click(sender, e);
        }

        /// <summary>
        /// Application.Exit raises FormClosing on open forms, so the window size is still saved.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void generateScriptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ButtonScriptMasks_Click(sender, e);
        }

        private void executeMasksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ButtonExecuteMask_Click(sender, e);
        }

        /// <summary>
        /// Opens the help page with the shell's default handler and shows any error it throws.
        /// </summary>
        private void helpDocToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://www.product-vendor.example/products/MSSQLDataMask/MSSQLDataMask.html");
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMaskBuilder.cs].[helpDocToolStripMenuItem_Click]";
                UtilitiesEventLog.ShowError(ex);
            }
        }

        #endregion

        #region User or Application Settings - Save

        /// <summary>
        /// Saves the window size and splitter position on close; the constructor raises any stored
        /// value that is below its floor.
        /// </summary>
        private void FormMaskBuilder_FormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Default.FormMaskBuilder_Height = this.Height;
            Settings.Default.FormMaskBuilder_Width = this.Width;
            Settings.Default.FormMaskBuilder_SplitterDistance = splitContainer.SplitterDistance;
            Settings.Default.Save();
        }
        #endregion
    }
}
