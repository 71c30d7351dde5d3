/*
 * Main window of a two-database SQL Server schema comparison. Connection strings chosen in a
 * selection dialog are kept in properties and settings. A BackgroundWorker then fills the left and
 * right dump tables and the SchemaDiff table in the shared _DataSetSchemaObjects, reporting each
 * step to a modal status box that both threads use. When the worker completes, its handler hides
 * the box, which ends the ShowDialog call in CompareDatabases. Control then returns there to build
 * the object tree from a copy of SchemaDiff filtered by the four _FilteredView flags. Selecting a
 * tree node binds the grid to SchemaDiff with a row filter for that object. The filter buttons,
 * menu items and tree reload all pass through PaintFilterButtons.
 */
using System;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using BelroRen.DiffViewer.Forms;
using BelroRen.MSSQLDataMask;

namespace BelroRen.MSSQLSchemaDiff.Forms
{
    public partial class FormMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Backing field for LeftConnectionString. Set it only through that property, so that
        /// _LeftDatabaseName and the header text box stay in step with it.
        /// </summary>
        System.String _LeftConnectionStringField = "";
        /// <summary>
        /// Initial Catalog of the left connection string. It replaces the database placeholder in
        /// the DatabaseObject query and is part of the diff viewer's left header.
        /// </summary>
        System.String _LeftDatabaseName = "";
        System.String _RightConnectionStringField = "";
        System.String _RightDatabaseName = "";
        /// <summary>
        /// Shared between threads. The worker empties and refills it on every comparison with the
        /// tables SchemaLeftDatabase, SchemaRightDatabase and SchemaDiff. The UI thread reads
        /// SchemaDiff to build the tree, to bind the grid and to decide whether tree selection is
        /// allowed.
        /// </summary>
        DataSet _DataSetSchemaObjects = new System.Data.DataSet();
        /// <summary>
        /// A new box is created for each comparison and set back to null when it ends. The worker
        /// polls its Cancel flag and posts progress to it through Invoke, and the completion
        /// handler hides it.
        /// </summary>
        FormStatusBox _StatusBox;
        /// <summary>
        /// Four Show flags, one each for equal, unequal, missing-left and missing-right rows. The
        /// constructor turns all four on, and PaintFilterButtons never lets all four stay off.
        /// </summary>
        Filter _FilteredView = new Filter();

        /// <summary>
        /// Restores the saved window geometry, loads the last connection strings, fills in default
        /// compare options on first use and turns all filters on. The comparison itself starts
        /// later, from the Shown event.
        /// </summary>
        public FormMain()
        {
            this.InitializeComponent();
            // Rows that the grid creates when it is bound copy this template, so each schema
            // property row is 18 pixels high.
            this.DataGridSchemaObjects.RowTemplate.Height = 18;

            // Saved sizes below the floors are raised. A first-run width of 0 becomes 850 and a
            // stored height of 420 becomes 500. A splitter distance of 150 becomes 200. A larger
            // stored value is kept as it is.
            int width = Properties.Settings.Default.FormMain_Width;
            if (width < 850) { width = 850; };
            int height = Properties.Settings.Default.FormMain_Height;
            if (height < 500) { height = 500; };
            int splitter = Properties.Settings.Default.FormMain_SplitterDistance;
            if (splitter < 200) { splitter = 200; };
            this.Width = width;
            this.Height = height;
            this.splitterBody.SplitterDistance = splitter;

            // These go through the property setters, which parse each string with
            // SqlConnectionStringBuilder and write "server.database" into the header text boxes. A
            // saved string with an invalid format would throw from the builder here, during
            // construction.
            this.LeftConnectionString = Properties.Settings.Default.Options_LeftConnectionString;
            this.RightConnectionString = Properties.Settings.Default.Options_RightConnectionString;

            // * defaults:
            // * if no options have been selected yet, then default all of the options to true
            if (   Properties.Settings.Default.Options_CompareColumns != "True"
                && Properties.Settings.Default.Options_CompareConstraints != "True"
                && Properties.Settings.Default.Options_CompareDatabase != "True"
                && Properties.Settings.Default.Options_CompareFunctions != "True"
                && Properties.Settings.Default.Options_CompareIndexes != "True"
                && Properties.Settings.Default.Options_CompareKeys != "True"
                && Properties.Settings.Default.Options_CompareProgrammability != "True"
                && Properties.Settings.Default.Options_CompareRoles != "True"
                && Properties.Settings.Default.Options_CompareSecurity != "True"
                && Properties.Settings.Default.Options_CompareStoredProcedures != "True"
                && Properties.Settings.Default.Options_CompareSynonyms != "True"
                && Properties.Settings.Default.Options_CompareTables != "True"
                && Properties.Settings.Default.Options_CompareTriggers != "True"
                && Properties.Settings.Default.Options_CompareUsers != "True"
                && Properties.Settings.Default.Options_CompareViews != "True")
            {
                // Reached only when none of the fifteen Compare options holds exactly "True". Any
                // other text, such as "true" or "False", counts as off. A user who cleared every
                // option therefore gets all of them back, together with the four Ignore options,
                // at the next start.
                Properties.Settings.Default.Options_CompareColumns = "True";
                Properties.Settings.Default.Options_CompareConstraints = "True";
                Properties.Settings.Default.Options_CompareDatabase = "True";
                Properties.Settings.Default.Options_CompareFunctions = "True";
                Properties.Settings.Default.Options_CompareIndexes = "True";
                Properties.Settings.Default.Options_CompareKeys = "True";
                Properties.Settings.Default.Options_CompareProgrammability = "True";
                Properties.Settings.Default.Options_CompareRoles = "True";
                Properties.Settings.Default.Options_CompareSecurity = "True";
                Properties.Settings.Default.Options_CompareStoredProcedures = "True";
                Properties.Settings.Default.Options_CompareSynonyms = "True";
                Properties.Settings.Default.Options_CompareTables = "True";
                Properties.Settings.Default.Options_CompareTriggers = "True";
                Properties.Settings.Default.Options_CompareUsers = "True";
                Properties.Settings.Default.Options_CompareViews = "True";
                // The Ignore options are set only in this block and are not part of the test
                // above. While at least one Compare option is on, whatever Ignore values were
                // stored are kept.
                Properties.Settings.Default.Options_IgnoreOrdinalValue = "True";
                Properties.Settings.Default.Options_IgnoreWithNoMerge = "True";
                Properties.Settings.Default.Options_IgnoreCollation = "True";
                Properties.Settings.Default.Options_IgnoreAnsiPadding = "True";
                // Saved right away, so the defaults are already in place when the selection dialog
                // and the worker read the settings.
                Properties.Settings.Default.Save();
            }
            // Called with null arguments to set all four filter flags. SchemaDiff does not exist
            // yet, so PaintFilterButtons only sets the button images and the menu check marks; it
            // does not load the tree.
            this.Button_ViewAll_Click(null, null);
        } // * constructor FormMain

        //Properties
        public string LeftConnectionString
        {
            // The setter keeps three values together: the raw string, the database name and the
            // header text. For example, "Data Source=srv1;Initial Catalog=Sales" stores the name
            // Sales and shows srv1.Sales.
            get { return _LeftConnectionStringField; }
            set
            {
                _LeftConnectionStringField = value;
                _LeftDatabaseName = GetDatabaseNameFromConnectionString(value);
                txtLeftDatabase.Text = GetServerNameFromConnectionString(value)
                                        + "." + _LeftDatabaseName;
            }
        }
        /// <summary>
        /// Same as LeftConnectionString, for the right side, its database name and the right header
        /// box.
        /// </summary>
        public string RightConnectionString
        {
            get { return _RightConnectionStringField; }
            set
            {
                _RightConnectionStringField = value;
                _RightDatabaseName = GetDatabaseNameFromConnectionString(value);
                txtRightDatabase.Text = GetServerNameFromConnectionString(value)
                                            + "." + _RightDatabaseName;
            }
        }

        /// <summary>
        /// Takes the parameterless overload, so the selection dialog opens first. Refresh takes the
        /// other overload and skips the dialog.
        /// </summary>
        private void ButtonCompare_Click(object sender, EventArgs e)
        {
            CompareDatabases();
        } // * event ButtonCompare_Click

        /// <summary>
        /// Blocks tree selection while SchemaDiff is missing or holds no rows, as after a comparison
        /// that was cancelled or failed, so the grid is not loaded from an empty result.
        /// </summary>
        private void TreeTables_BeforeSelect(Object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                if (_DataSetSchemaObjects.Tables["SchemaDiff"] == null || _DataSetSchemaObjects.Tables["SchemaDiff"].Rows.Count == 0)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                // Tags the exception with the method name and rethrows it with a bare throw, which
                // keeps the original stack trace. The other handlers that rethrow do the same.
                ex.Data["Location"] = "[FormMain.cs].[TreeTables_BeforeSelect]";
                throw;
            }
        } // * event TreeTables_BeforeSelect

        /// <summary>
        /// Loads the grid only for a node that is still the tree's current selection when the event
        /// arrives.
        /// </summary>
        private void TreeTables_AfterSelect(Object sender, TreeViewEventArgs e)
        {
            if (e.Node.IsSelected == false)
            {
                return;
            }
            LoadDataGridWithSchemaObjects();
        } // * event TreeTables_AfterSelect

        /// <summary>
        /// The About box is modal. Any failure is tagged and shown through
        /// UtilitiesEventLog.ShowError rather than rethrown, as in the other help-menu handlers.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                FormAboutBox popup = new FormAboutBox();
                popup.ShowDialog();
                popup.Close();
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMain.cs].[AboutToolStripMenuItem_Click]";
                BelroRen.MSSQLSchemaDiff.UtilitiesEventLog.ShowError(ex);
            }
        } // * event AboutToolStripMenuItem_Click

        private void freewareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Takes the product name from the first AssemblyProductAttribute of the running
                // assembly. If the attribute were absent, indexing [0] would throw, and the catch
                // below would show that error.
                String licenseMsg = ((System.Reflection.AssemblyProductAttribute)System.Attribute.GetCustomAttributes(
                                        System.Reflection.Assembly.GetExecutingAssembly(),
                                        typeof(System.Reflection.AssemblyProductAttribute),
                                        false)[0]).Product
                                    + " is a freeware product:\r\n"
                                    + "free to use and free to distribute!";
                MessageBox.Show(licenseMsg, "License", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMain.cs].[freewareToolStripMenuItem_Click]";
                BelroRen.MSSQLSchemaDiff.UtilitiesEventLog.ShowError(ex);
            }
        } // * event freewareToolStripMenuItem_Click

        private void belroRenWebsiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Passes an address to Process.Start, which opens it with the system's default
                // handler. If that fails, the error is shown instead of propagating.
                System.Diagnostics.Process.Start("http://www.vendor.example/");
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMain.cs].[belroRenWebsiteToolStripMenuItem_Click]";
                BelroRen.MSSQLSchemaDiff.UtilitiesEventLog.ShowError(ex);
            }
        } // * event belroRenWebsiteToolStripMenuItem_Click

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Application.Exit raises FormClosing on the open forms, so the window size and column
            // widths are still saved through FormMain_FormClosing.
            Application.Exit();
        } // * event exitToolStripMenuItem_Click

        /// <summary>
        /// Sends the menu command through the same path as the toolbar button, including the
        /// selection dialog.
        /// </summary>
        private void executeCompareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ButtonCompare_Click(sender, e);
        } // * event executeCompareToolStripMenuItem_Click

        /// <summary>
        /// Opens the help page through the shell. Failures are reported the same way as for the
        /// website item.
        /// </summary>
        private void helpDocToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("http://www.vendor.example/products/MSSQLSchemaDiff/MSSQLSchemaDiff.html");
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMain.cs].[helpDocToolStripMenuItem_Click]";
                BelroRen.MSSQLSchemaDiff.UtilitiesEventLog.ShowError(ex);
            }
        } // * event helpDocToolStripMenuItem_Click

        /// <summary>
        /// Persists the window size and splitter position. Column widths are saved only when the
        /// grid has been bound (the PropertyName column exists); otherwise the stored widths stay
        /// as they were.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            Properties.Settings.Default.FormMain_Height = this.Height;
            Properties.Settings.Default.FormMain_Width = this.Width;
            Properties.Settings.Default.FormMain_SplitterDistance = splitterBody.SplitterDistance;
            if (DataGridSchemaObjects.Columns["PropertyName"] != null)
            {
                Properties.Settings.Default.ColumnWidth_PropertyName = DataGridSchemaObjects.Columns["PropertyName"].Width;
                Properties.Settings.Default.ColumnWidth_PropertyValueLeft = DataGridSchemaObjects.Columns["PropertyValueLeft"].Width;
                Properties.Settings.Default.ColumnWidth_PropertyValueRight = DataGridSchemaObjects.Columns["PropertyValueRight"].Width;
            }
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// A click on the content of any other column is ignored. Only the ImageDiffViewer column
        /// opens the side-by-side viewer for the current row.
        /// </summary>
        private void DataGridSchemaObjects_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == DataGridSchemaObjects.Columns["ImageDiffViewer"].Index)
                {
                    OpenFormDiffViewer();
                }
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMain.cs].[DataGridSchemaObjects_CellContentClick]";
                BelroRen.MSSQLSchemaDiff.UtilitiesEventLog.ShowError(ex);
            }
        } // * event DataGridSchemaObjects_CellContent Click

        /// <summary>
        /// A header click sorts the grid, and the row colours are then applied again to every row.
        /// </summary>
        private void DataGridSchemaObjects_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            HighlightDataGridCellDifferences();
        } // * event DataGridSchemaObjects_ColumnHeaderMouse Click

        /// <summary>
        /// Colours each visible row: black when the trimmed PropertyEquivalence text equals
        /// Constants.operatorIsEqual, red for any other value (unequal or missing on one side).
        /// </summary>
        private void HighlightDataGridCellDifferences()
        {
            foreach (DataGridViewRow row in DataGridSchemaObjects.Rows)
            {
                if (row.Cells["PropertyEquivalence"].Value.ToString().Trim() == Constants.operatorIsEqual)
                {
                    row.DefaultCellStyle.ForeColor = Color.Black;
                }
                else
                {
                    row.DefaultCellStyle.ForeColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// The first comparison begins as soon as the window appears, starting with the database
        /// selection dialog.
        /// </summary>
        private void FormMain_Shown(object sender, EventArgs e)
        {
            this.CompareDatabases();
        } // * event FormMain_Shown

        /// <summary>
        /// The grid and the database-name strip are not docked, so they are sized here by hand.
        /// Example at 938 pixels wide with a 249-pixel tree panel: the width is 938 − 249 − 22 =
        /// 667. With a body 424 high and a strip of 22 at Top 0, the grid height is 424 − 0 − 22 −
        /// 5 = 397. Moving only the splitter does not run this code.
        /// </summary>
        private void FormMain_Resize(object sender, EventArgs e)
        {
            this.SuspendLayout();

            DataGridSchemaObjects.Height = splitterBody.Height
                                            - splitterDatabaseNames.Top
                                            - splitterDatabaseNames.Height
                                            - 5;
            DataGridSchemaObjects.Width = this.Width
                                            - splitterBody.Panel1.Width
                                            - 22;
            splitterDatabaseNames.Width = this.Width
                                            - splitterBody.Panel1.Width
                                            - 22;

            this.ResumeLayout();
        } // * event FormMain_Resize

        private void ResizedataGridColumns()
        {
            if (DataGridSchemaObjects.Columns["PropertyName"] != null)
            {
                //do not use the width properties, as the columns may be resized multiple times per session
                DataGridSchemaObjects.Columns["ImageEquivalence"].Width = 25;
                // The two icon columns always get fixed widths; only the three text columns take
                // their width from the settings.
                DataGridSchemaObjects.Columns["ImageDiffViewer"].Width = 18;

                // A stored 0 means no width was ever saved and gives the default of 250. Any
                // stored value below 150 is raised to 150. For example, 0 gives 250, 90 gives 150
                // and 300 stays 300.
                int ColumnWidthPropertyName = Properties.Settings.Default.ColumnWidth_PropertyName;
                if (ColumnWidthPropertyName == 0) { ColumnWidthPropertyName = 250; }
                else if (ColumnWidthPropertyName < 150) { ColumnWidthPropertyName = 150; }
                DataGridSchemaObjects.Columns["PropertyName"].Width = ColumnWidthPropertyName;

                // Same rule for the left value column: 0 gives 125, values below 75 become 75, and
                // larger values are kept.
                int ColumnWidthPropertyValueLeft = Properties.Settings.Default.ColumnWidth_PropertyValueLeft;
                if (ColumnWidthPropertyValueLeft == 0) { ColumnWidthPropertyValueLeft = 125; }
                else if (ColumnWidthPropertyValueLeft < 75) { ColumnWidthPropertyValueLeft = 75; }
                DataGridSchemaObjects.Columns["PropertyValueLeft"].Width = ColumnWidthPropertyValueLeft;

                // Same rule for the right value column, with a default of 125 and a floor of 75.
                int ColumnWidthPropertyValueRight = Properties.Settings.Default.ColumnWidth_PropertyValueRight;
                if (ColumnWidthPropertyValueRight == 0) { ColumnWidthPropertyValueRight = 125; }
                else if (ColumnWidthPropertyValueRight < 75) { ColumnWidthPropertyValueRight = 75; }
                DataGridSchemaObjects.Columns["PropertyValueRight"].Width = ColumnWidthPropertyValueRight;
            }
        } // * method ResizedataGridColumns

        /// <summary>
        /// Runs the comparison again with the connection strings already held, without showing the
        /// selection dialog.
        /// </summary>
        private void ButtonRefresh_Click(object sender, EventArgs e)
        {
            this.CompareDatabases(true);
        } // * event ButtonRefresh_Click

        /// <summary>
        /// The legend opens modally, owned by this window.
        /// </summary>
        private void Button_Legend_Click(object sender, EventArgs e)
        {
            Form legend = new FormLegend();
            legend.ShowDialog(this);
        } // * event Button_Legend_Click

        /// <summary>
        /// Turns all four categories on. PaintFilterButtons then rebuilds the tree, if one exists,
        /// and refreshes the images and check marks.
        /// </summary>
        private void Button_ViewAll_Click(object sender, EventArgs e)
        {
            _FilteredView.ShowEqual = true;
            _FilteredView.ShowMissingLeft = true;
            _FilteredView.ShowMissingRight = true;
            _FilteredView.ShowUnequal = true;
            PaintFilterButtons();
        } // * event Button_ViewAll_Click

        /// <summary>
        /// Flips one flag. If this turns off the last remaining flag, PaintFilterButtons sees all
        /// four off and switches everything back on. For example, clicking Unequal when it is the
        /// only flag on ends with all four on.
        /// </summary>
        private void Button_ViewUnequal_Click(object sender, EventArgs e)
        {
            _FilteredView.ShowUnequal = !_FilteredView.ShowUnequal;
            PaintFilterButtons();
        } // * event Button_ViewUnequal_Click

        private void Button_ViewMissingRight_Click(object sender, EventArgs e)
        {
            _FilteredView.ShowMissingRight = !_FilteredView.ShowMissingRight;
            PaintFilterButtons();
        } // * event Button_ViewMissingRight_Click

        private void Button_ViewMissingLeft_Click(object sender, EventArgs e)
        {
            _FilteredView.ShowMissingLeft = !_FilteredView.ShowMissingLeft;
            PaintFilterButtons();
        } // * event Button_ViewMissingLeft_Click

        private void Button_ViewEqual_Click(object sender, EventArgs e)
        {
            _FilteredView.ShowEqual = !_FilteredView.ShowEqual;
            PaintFilterButtons();
        } // * event Button_ViewEqual_Click

        /// <summary>
        /// Hides matching-and-equal rows and shows every kind of difference.
        /// </summary>
        private void Button_ViewAllDifferences_Click(object sender, EventArgs e)
        {
            _FilteredView.ShowEqual = false;
            _FilteredView.ShowMissingLeft = true;
            _FilteredView.ShowMissingRight = true;
            _FilteredView.ShowUnequal = true;
            PaintFilterButtons();
        }

        /// <summary>
        /// Each View and Schema menu item calls the matching toolbar handler with null arguments,
        /// so both controls change the same _FilteredView state. PaintFilterButtons sets the menu
        /// check marks.
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ButtonRefresh_Click(null, null);
        }

        private void viewAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Button_ViewAll_Click(null, null);
        }

        private void viewDifferencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Button_ViewAllDifferences_Click(null, null);
        }

        /// <summary>
        /// The four category menu items are checked at design time. From then on, their checks
        /// follow the flags only through PaintFilterButtons.
        /// </summary>
        private void viewMatchingButUnequalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Button_ViewUnequal_Click(null, null);
        }

        private void viewMismatchRightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Button_ViewMissingRight_Click(null, null);
        }

        private void viewMismatchLeftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Button_ViewMissingLeft_Click(null, null);
        }

        private void viewMatchingAndEqualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Button_ViewEqual_Click(null, null);
        }

        private void showLegendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Button_Legend_Click(null, null);
        }

        //Functions

        public int TotalStepCount()
        { // + Function TotalStepCount
            // Computes the progress denominator. The base of 9 covers the eight worker steps that
            // always run plus the final "Populate Tree" step. Each side-by-side option adds 2
            // (left and right). Programmability and Security each add 4, because each fetches two
            // kinds of object per side. With everything on: 9 + 9×2 + 4 + 4 = 35.
            int stepCount = 9;
            if (Properties.Settings.Default.Options_CompareTables == "True") { stepCount += 2; }
            if (Properties.Settings.Default.Options_CompareColumns == "True") { stepCount += 2; }
            if (Properties.Settings.Default.Options_CompareKeys == "True") { stepCount += 2; }
            if (Properties.Settings.Default.Options_CompareConstraints == "True") { stepCount += 2; }
            if (Properties.Settings.Default.Options_CompareTriggers == "True") { stepCount += 2; }
            if (Properties.Settings.Default.Options_CompareIndexes == "True") { stepCount += 2; }
            if (Properties.Settings.Default.Options_CompareViews == "True") { stepCount += 2; }
            if (Properties.Settings.Default.Options_CompareSynonyms == "True") { stepCount += 2; }
            if (Properties.Settings.Default.Options_CompareDatabase == "True") { stepCount += 2; }
            // The Functions, Stored Procedures, Users and Roles options are not counted. Only
            // these eleven options decide which fetches bw_DoWork_CompareDatabases runs, and this
            // count must match those steps.
            if (Properties.Settings.Default.Options_CompareProgrammability == "True") { stepCount += 4; }
            if (Properties.Settings.Default.Options_CompareSecurity == "True") { stepCount += 4; }
            return stepCount;
        } // + Function TotalStepCount

        /// <summary>
        /// Returns the Data Source of the string. An invalid connection string format makes the
        /// builder constructor throw an ArgumentException.
        /// </summary>
        private String GetServerNameFromConnectionString(String ConnectionString)
        { // + Function GetServerNameFromConnectionString
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ConnectionString);
            return builder.DataSource;
        } // + Function GetServerNameFromConnectionString

        /// <summary>
        /// Returns the Initial Catalog, which is the database name used in headers and in the
        /// DatabaseObject query.
        /// </summary>
        private String GetDatabaseNameFromConnectionString(String ConnectionString)
        { // + Function GetDatabaseNameFromConnectionString
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ConnectionString);
            return builder.InitialCatalog;
        } // + Function GetDatabaseNameFromConnectionString

        /// <summary>
        /// Compares only when the selection dialog was confirmed. On cancel, the previous results
        /// stay on screen.
        /// </summary>
        private void CompareDatabases()
        { // * Sub CompareDatabases
            if (this.SelectDatabases())
            {
                this.CompareDatabases(true);
            }
        } // * Sub CompareDatabases ()

        /// <summary>
        /// Control path: start the worker, then block in the status box's ShowDialog until the
        /// completion handler hides the box. After that, unless the run was cancelled or failed,
        /// show the box again without a modal loop, build the tree on the UI thread and write a
        /// summary. The flag argument is not read inside this method.
        /// </summary>
        private void CompareDatabases(bool PullDatabasesFromSettings)
        { // * Sub CompareDatabases (PullDatabasesFromSettings)
            // Taken after any selection dialog. The reported time therefore covers only the schema
            // fetch, the diff and the tree build.
            DateTime dtStart = DateTime.Now;
            BackgroundWorker bw = null;
            try
            {
                // The handlers are attached before RunWorkerAsync and detached in the finally
                // block. Repeated comparisons therefore never leave extra subscriptions on a
                // worker.
                bw = new BackgroundWorker();
                // Specify the methods in the class to invoke for DoWork and RunWorkerCompleted
                bw.DoWork += new DoWorkEventHandler(bw_DoWork_CompareDatabases);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                bw.WorkerSupportsCancellation = true;

                //show the wait form
                _StatusBox = new FormStatusBox();
                _StatusBox.WindowTitle = "MSSQL.SchemaDiff";
                _StatusBox.Refresh();

                bw.RunWorkerAsync();
                // Owned by the form registered as "FormMain", which is this window. The call
                // returns only after bw_RunWorkerCompleted hides the box.
                _StatusBox.ShowDialog(System.Windows.Forms.Application.OpenForms["FormMain"]);
                _StatusBox.StatusValue = 100;
                int totalSteps = TotalStepCount();
                // After a cancel or an error the tree is left as it was. Otherwise the box is
                // shown again without a modal loop for the final "Populate Tree" step.
                if (!_StatusBox.Cancel)
                { // +
                    //reopen the hidden status box
                    _StatusBox.Show(System.Windows.Forms.Application.OpenForms["FormMain"]);
                    // The final step's progress is shown as (totalSteps − 1) / totalSteps, cut to
                    // an integer. With 35 steps, 34/35 × 100 = 97.14, shown as 97.
                    _StatusBox.StatusValue = (int)(Convert.ToDouble(totalSteps - 1)
                        / (Convert.ToDouble(totalSteps)) * 100);
                    _StatusBox.AddStatus("Step " + totalSteps.ToString() + " of " + totalSteps.ToString() + ":  Populate Tree");
                    _StatusBox.Refresh();
                    // Building the tree runs on the UI thread and cannot be stopped, so Cancel is
                    // disabled for this last step.
                    _StatusBox.Controls["btnCancel"].Enabled = false;

                    // The tree is built from a copy of SchemaDiff filtered by the current flags,
                    // not from the full table. The same three calls run again in
                    // PaintFilterButtons whenever a flag changes.
                    TreeSchemaObjects.FilteredDiffTable = _FilteredView.CreateFilteredDataTable(_DataSetSchemaObjects.Tables["SchemaDiff"]);
                    TreeSchemaObjects.FiltersApplied = _FilteredView;
                    TreeSchemaObjects.LoadTreeWithTables(ref ObjectTree);

                    _StatusBox.StatusValue = 100;
                    // After the Ok button is enabled, the box remains open for the user. The
                    // reference to it is dropped in the finally block below.
                    _StatusBox.EnableOk();
                    _StatusBox.ParentFormName = "FormMain";

                    // - Duration
                    DateTime dtStop = DateTime.Now;
                    // TotalSeconds is written with its fraction, for example "12.4375 seconds".
                    _StatusBox.AddStatus("\r\nComparison complete; total elapsed time = " + dtStop.Subtract(dtStart).TotalSeconds.ToString() + " seconds.");
                    // The result counts as "differences" when any of R, G and B of the root
                    // node's colour differs from black's.
                    if (ObjectTree.Nodes[0].ForeColor.R != Color.Black.R
                        || ObjectTree.Nodes[0].ForeColor.G != Color.Black.G
                        || ObjectTree.Nodes[0].ForeColor.B != Color.Black.B)
                    {
                        _StatusBox.AddStatus("\r\nDIFFERENCES were found.\r\n\r\nClick Ok to see the results");
                    }
                    else
                    {
                        _StatusBox.AddStatus("\r\nThe two databases are IDENTICAL.\r\n\r\nClick Ok to see the results");
                    }

                    // Brings the non-modal box to the front, so the result summary is the first
                    // thing the user sees.
                    _StatusBox.Focus();
                } // +
            }
            catch (Exception ex)
            {
                // Tags the exception and rethrows it. The finally block still clears _StatusBox
                // and detaches the worker handlers.
                ex.Data["Location"] = "[FormMain.cs].[CompareDatabases]";
                throw;
            }
            finally
            {
                // Set to null on every exit path. A box left visible for the Ok click remains open
                // because it was shown with an owner.
                _StatusBox = null;
                if (bw != null)
                {
                    // The handlers are detached in the reverse order of attachment.
                    bw.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                    bw.DoWork -= new DoWorkEventHandler(bw_DoWork_CompareDatabases);
                    bw = null;
                }
            }
        } // * Sub CompareDatabases (PullDatabasesFromSettings)

        /// <summary>
        /// Runs on a worker thread. Each step calls bw_UpdateStatusBox and then checks Cancel;
        /// setting e.Cancel and returning makes RunWorkerCompleted report Cancelled. Enabled
        /// fetches append rows to the two dump tables, left side first. The tables are then placed
        /// in the dataset, diffed in both directions, stripped of ignored properties and flagged
        /// for equivalence. An exception becomes e.Error.
        /// </summary>
        private void bw_DoWork_CompareDatabases(object sender, DoWorkEventArgs e)
        { // * Sub bw_DoWork
            string tSQL = "";
            SqlConnection conLeftDatabase = null;
            SqlConnection conRightDatabase = null;
            // Passed by ref to bw_UpdateStatusBox, which increments it. Step numbers therefore
            // follow the order of the calls, and the calls made must add up to TotalStepCount() −
            // 1.
            int currentStep = 0;
            int totalSteps = TotalStepCount();

            try
            {
                // While the box is not yet visible, bw_UpdateStatusBox skips its update. The short
                // pause gives ShowDialog on the UI thread time to display the box before the first
                // step is logged.
                Thread.Sleep(250);

                bw_UpdateStatusBox(ref currentStep, totalSteps, "Initialize SQL Strings");
                if (_StatusBox.Cancel) { e.Cancel = true; return; }
                // Query texts are loaded from the SQLFetchStrings_2008 resource and looked up by
                // key through GetSetting.
                SQLFetchStrings sql = new SQLFetchStrings();
                sql.SQLFetchXML = Properties.Resources.SQLFetchStrings_2008;

                //Reset the containers
                while (_DataSetSchemaObjects.Tables.Count > 0)
                {
                    // Removes the first table by name until the dataset is empty. A cancel before
                    // this point leaves the previous results in place. A cancel after it leaves no
                    // SchemaDiff table, and TreeTables_BeforeSelect then blocks selection in the
                    // old tree.
                    _DataSetSchemaObjects.Tables.Remove(_DataSetSchemaObjects.Tables[0].TableName);
                }
                bw_UpdateStatusBox(ref currentStep, totalSteps, "Initialize Left Database");
                if (_StatusBox.Cancel) { e.Cancel = true; return; }
                // An empty dump table named for the left side and a connection for the left
                // string. The diff calls below find the tables by these exact names.
                DataTable dtLeftDatabase = DatabaseSchemaFactory.CreateSchemaDump("SchemaLeftDatabase");
                conLeftDatabase = DatabaseSchemaFactory.CreateSqlConnection(_LeftConnectionStringField);
                // * make or rename the container for the target database's schema objects
                bw_UpdateStatusBox(ref currentStep, totalSteps, "Initialize Right Database");
                if (_StatusBox.Cancel) { e.Cancel = true; return; }
                // Same as the left side. The name SchemaRightDatabase must match the names passed
                // to FetchMatches and FetchNoMatches.
                DataTable dtRightDatabase = DatabaseSchemaFactory.CreateSchemaDump("SchemaRightDatabase");
                conRightDatabase = DatabaseSchemaFactory.CreateSqlConnection(_RightConnectionStringField);

                // This query alone is customised per side: its placeholder is replaced with each
                // side's own Initial Catalog.
                if (Properties.Settings.Default.Options_CompareDatabase == "True")
                { // + DatabaseObject
                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Left Database Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the source database's schema object table with schema
                    tSQL = sql.GetSetting("DatabaseObject").Replace("<<DBNAME>>", _LeftDatabaseName);
                    // The table and the connection are passed by ref, and each fetch appends its
                    // rows to the same per-side dump table.
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conLeftDatabase, ref dtLeftDatabase, tSQL);

                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Right Database Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the target database's schema object table with schema
                    tSQL = sql.GetSetting("DatabaseObject").Replace("<<DBNAME>>", _RightDatabaseName);
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conRightDatabase, ref dtRightDatabase, tSQL);
                } // + DatabaseObject

                // From here on, each option runs the same query text against the left connection
                // and then the right one. Each half is its own step, which gives the +2 in
                // TotalStepCount.
                if (Properties.Settings.Default.Options_CompareTables == "True")
                { // + TableObjects
                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Left Table Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the source database's schema object table with schema
                    tSQL = sql.GetSetting("TableObjects");
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conLeftDatabase, ref dtLeftDatabase, tSQL);

                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Right Table Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the target database's schema object table with schema
                    tSQL = sql.GetSetting("TableObjects");
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conRightDatabase, ref dtRightDatabase, tSQL);
                } // + TableObjects

                // Column properties are fetched into the same dump tables as the table properties,
                // not into a separate table.
                if (Properties.Settings.Default.Options_CompareColumns == "True")
                { // + ColumnObjects
                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Left Column Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the source database's schema object table with schema
                    tSQL = sql.GetSetting("ColumnObjects");
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conLeftDatabase, ref dtLeftDatabase, tSQL);

                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Right Column Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the target database's schema object table with schema
                    tSQL = sql.GetSetting("ColumnObjects");
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conRightDatabase, ref dtRightDatabase, tSQL);
                } // + ColumnObjects

                if (Properties.Settings.Default.Options_CompareKeys == "True")
                { // + KeyObjects
                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Left Key Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the source database's schema object table with schema
                    tSQL = sql.GetSetting("KeyObjects");
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conLeftDatabase, ref dtLeftDatabase, tSQL);

                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Right Key Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the target database's schema object table with schema
                    tSQL = sql.GetSetting("KeyObjects");
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conRightDatabase, ref dtRightDatabase, tSQL);
                } // + KeyObjects

                // Controlled by the Constraints option, but it fetches only the
                // CheckConstraintObjects query.
                if (Properties.Settings.Default.Options_CompareConstraints == "True")
                { // + CheckConstraintObjects
                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Left Check Constraint Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the source database's schema object table with schema
                    tSQL = sql.GetSetting("CheckConstraintObjects");
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conLeftDatabase, ref dtLeftDatabase, tSQL);

                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Right Check Constraint Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the target database's schema object table with schema
                    tSQL = sql.GetSetting("CheckConstraintObjects");
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conRightDatabase, ref dtRightDatabase, tSQL);
                } // + CheckConstraintObjects

                if (Properties.Settings.Default.Options_CompareTriggers == "True")
                { // + TriggerObjects
                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Left Trigger Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the source database's schema object table with schema
                    tSQL = sql.GetSetting("TriggerObjects");
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conLeftDatabase, ref dtLeftDatabase, tSQL);

                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Right Trigger Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the target database's schema object table with schema
                    tSQL = sql.GetSetting("TriggerObjects");
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conRightDatabase, ref dtRightDatabase, tSQL);
                } // + TriggerObjects

                if (Properties.Settings.Default.Options_CompareIndexes == "True")
                { // + IndexObjects
                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Left Index Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the source database's schema object table with schema
                    tSQL = sql.GetSetting("IndexObjects");
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conLeftDatabase, ref dtLeftDatabase, tSQL);

                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Right Index Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the target database's schema object table with schema
                    tSQL = sql.GetSetting("IndexObjects");
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conRightDatabase, ref dtRightDatabase, tSQL);
                } // + IndexObjects

                if (Properties.Settings.Default.Options_CompareViews == "True")
                { // + ViewObjects
                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Left View Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the source database's schema object table with schema
                    tSQL = sql.GetSetting("ViewObjects");
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conLeftDatabase, ref dtLeftDatabase, tSQL);

                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Right View Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the target database's schema object table with schema
                    tSQL = sql.GetSetting("ViewObjects");
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conRightDatabase, ref dtRightDatabase, tSQL);
                } // + ViewObjects

                if (Properties.Settings.Default.Options_CompareSynonyms == "True")
                { // + SynonymObjects
                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Left Synonym Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the source database's schema object table with schema
                    tSQL = sql.GetSetting("SynonymObjects");
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conLeftDatabase, ref dtLeftDatabase, tSQL);

                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Right Synonym Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the target database's schema object table with schema
                    tSQL = sql.GetSetting("SynonymObjects");
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conRightDatabase, ref dtRightDatabase, tSQL);
                } // + SynonymObjects

                // Order: left procedures, left functions, right procedures, right functions. These
                // four steps are the +4 that TotalStepCount adds for Programmability.
                if (Properties.Settings.Default.Options_CompareProgrammability == "True")
                { // + StoredProcedureObjects FunctionObjects
                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Left Stored Procedure Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the source database's schema object table with schema
                    tSQL = sql.GetSetting("StoredProcedureObjects");
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conLeftDatabase, ref dtLeftDatabase, tSQL);

                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Left Function Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the source database's schema object table with schema
                    tSQL = sql.GetSetting("FunctionObjects");
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conLeftDatabase, ref dtLeftDatabase, tSQL);

                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Right Stored Procedure Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the target database's schema object table with schema
                    tSQL = sql.GetSetting("StoredProcedureObjects");
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conRightDatabase, ref dtRightDatabase, tSQL);

                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Right Function Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the target database's schema object table with schema
                    tSQL = sql.GetSetting("FunctionObjects");
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conRightDatabase, ref dtRightDatabase, tSQL);
                } // + StoredProcedureObjects FunctionObjects

                // Users and roles for each side, in the same left-then-right order. These are the
                // other +4 steps in TotalStepCount.
                if (Properties.Settings.Default.Options_CompareSecurity == "True")
                { // + UserObjects RoleObjects
                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Left User Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the source database's schema object table with schema
                    tSQL = sql.GetSetting("UserObjects");
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conLeftDatabase, ref dtLeftDatabase, tSQL);

                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Left Role Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the source database's schema object table with schema
                    tSQL = sql.GetSetting("RoleObjects");
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conLeftDatabase, ref dtLeftDatabase, tSQL);

                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Right User Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the target database's schema object table with schema
                    tSQL = sql.GetSetting("UserObjects");
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conRightDatabase, ref dtRightDatabase, tSQL);

                    bw_UpdateStatusBox(ref currentStep, totalSteps, "Add Right Role Properties");
                    if (_StatusBox.Cancel) { e.Cancel = true; return; }
                    // * populate the target database's schema object table with schema
                    tSQL = sql.GetSetting("RoleObjects");
                    DatabaseSchemaFactory.FetchSchemaObjects(ref conRightDatabase, ref dtRightDatabase, tSQL);
                } // + UserObjects RoleObjects

                // * add the populated source-database tables to the surfaced dataset
                _DataSetSchemaObjects.Tables.Add(dtLeftDatabase);
                // * close the source-database connection
                if (conLeftDatabase.State != ConnectionState.Closed) { conLeftDatabase.Close(); };
                // * add the populated target-database tables to the surfaced dataset
                _DataSetSchemaObjects.Tables.Add(dtRightDatabase);
                // * close the target-database connection
                if (conRightDatabase.State != ConnectionState.Closed) { conRightDatabase.Close(); };
                // * create the table that will surface all differences
                _DataSetSchemaObjects.Tables.Add(DatabaseSchemaFactory.AddTableSchemaDiff("SchemaDiff"));

                // * compare for and find matches
                bw_UpdateStatusBox(ref currentStep, totalSteps, "Find Matches and Mismatches");
                // Reached after both dump tables and the empty SchemaDiff table have been added to
                // the dataset and both connections closed.
                if (_StatusBox.Cancel) { e.Cancel = true; return; }
                // Fills SchemaDiff with objects present on both sides, using the table names given
                // here.
                DatabaseSchemaDiff.FetchMatches(ref _DataSetSchemaObjects, "SchemaLeftDatabase", "SchemaRightDatabase", "SchemaDiff");

                // * compare for and find no matches left
                bw_UpdateStatusBox(ref currentStep, totalSteps, "Find Missing Left");
                if (_StatusBox.Cancel) { e.Cancel = true; return; }
                // The left dump table is the source and the right table the comparison, tagged
                // with the Left direction.
                DatabaseSchemaDiff.FetchNoMatches(ref _DataSetSchemaObjects, "SchemaLeftDatabase", "SchemaRightDatabase", "SchemaDiff", DatabaseSchemaDiff.eCompareDirection.Left);

                // * compare for and find no matches right
                bw_UpdateStatusBox(ref currentStep, totalSteps, "Find Missing Right");
                if (_StatusBox.Cancel) { e.Cancel = true; return; }
                // The arguments are swapped compared with the previous call, and the Right
                // direction tags rows found only in the right database.
                DatabaseSchemaDiff.FetchNoMatches(ref _DataSetSchemaObjects, "SchemaRightDatabase", "SchemaLeftDatabase", "SchemaDiff", DatabaseSchemaDiff.eCompareDirection.Right);

                bw_UpdateStatusBox(ref currentStep, totalSteps, "Remove Ignored Properties");
                if (_StatusBox.Cancel) { e.Cancel = true; return; }
                // The default view refuses DataRowView.Delete unless AllowDelete is true. Deletion
                // is allowed only during this block and switched off again at the end of it.
                _DataSetSchemaObjects.Tables["SchemaDiff"].DefaultView.AllowDelete = true;
                if (Properties.Settings.Default.Options_IgnoreOrdinalValue == "True")
                {
                    // The filter narrows the default view to one property name, and every row left
                    // in the view is deleted. Each enabled option replaces the previous filter.
                    // The last one set stays on the view until LoadDataGridWithSchemaObjects sets
                    // its own.
                    _DataSetSchemaObjects.Tables["SchemaDiff"].DefaultView.RowFilter = "[PropertyName]='" + "OrdinalPosition" + "'";
                    foreach (DataRowView row in _DataSetSchemaObjects.Tables["SchemaDiff"].DefaultView)
                    {
                        row.Delete();
                    }
                }
                if (Properties.Settings.Default.Options_IgnoreCollation == "True")
                {
                    _DataSetSchemaObjects.Tables["SchemaDiff"].DefaultView.RowFilter = "[PropertyName]='" + "CollationName" + "'";
                    foreach (DataRowView row in _DataSetSchemaObjects.Tables["SchemaDiff"].DefaultView)
                    {
                        row.Delete();
                    }
                }
                if (Properties.Settings.Default.Options_IgnoreWithNoMerge == "True")
                {
                    // The IgnoreWithNoMerge option removes the rows whose property is
                    // IsNotTrusted.
                    _DataSetSchemaObjects.Tables["SchemaDiff"].DefaultView.RowFilter = "[PropertyName]='" + "IsNotTrusted" + "'";
                    foreach (DataRowView row in _DataSetSchemaObjects.Tables["SchemaDiff"].DefaultView)
                    {
                        row.Delete();
                    }
                }
                if (Properties.Settings.Default.Options_IgnoreAnsiPadding == "True")
                {
                    _DataSetSchemaObjects.Tables["SchemaDiff"].DefaultView.RowFilter = "[PropertyName]='" + "IsAnsiPadding" + "'";
                    foreach (DataRowView row in _DataSetSchemaObjects.Tables["SchemaDiff"].DefaultView)
                    {
                        row.Delete();
                    }
                }
                // Turns deletion off again, so the bound default view is read-only for row
                // deletion once the grid is shown.
                _DataSetSchemaObjects.Tables["SchemaDiff"].DefaultView.AllowDelete = false;

                bw_UpdateStatusBox(ref currentStep, totalSteps, "Flag Property Equivalence");
                if (_StatusBox.Cancel) { e.Cancel = true; return; }
                // Runs after the ignored rows are removed, so the equivalence flags count only the
                // properties that remain.
                DatabaseSchemaDiff.HasEquivalence(ref _DataSetSchemaObjects, "SchemaDiff");
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMain.cs].[bw_DoWork_CompareDatabases]";
                // Records the query text in use when the failure happened, or an empty string if
                // no query had been built yet.
                ex.Data["tSQL"] = tSQL;
                throw;
            }
            finally
            {
                // Closes both connections on every exit, including the early returns on cancel.
                // The State checks are needed because the normal path has already closed them.
                if (conLeftDatabase != null)
                {
                    if (conLeftDatabase.State != ConnectionState.Closed)
                    {
                        conLeftDatabase.Close();
                    }
                }
                conLeftDatabase = null;
                if (conRightDatabase != null)
                {
                    if (conRightDatabase.State != ConnectionState.Closed)
                    {
                        conRightDatabase.Close();
                    }
                }
                conRightDatabase = null;
            }
        } // * Sub bw_DoWork

        /// <summary>
        /// Increments the counter even when nothing is shown, so later step numbers stay right.
        /// Control.Invoke runs the update on the UI thread and blocks the worker until it finishes.
        /// Example: step 3 of 35 shows 3/35 × 100 = 8.57, cut to 8.
        /// </summary>
        private void bw_UpdateStatusBox(ref Int32 currentStep, Int32 totalSteps, string message)
        {
            currentStep += 1;
            // An anonymous method cannot capture a ref parameter, so the delegate uses this local
            // copy.
            Int32 showStep = currentStep;
            // Need to use this syntax when being accessed by a backgroundworker
            if (_StatusBox.txtStatus.Visible && _StatusBox.Cancel == false)
            {
                _StatusBox.txtStatus.Invoke((MethodInvoker)delegate
                {
                    _StatusBox.AddStatus("Step " + showStep.ToString() + " of " + totalSteps.ToString() + ":  " + message);
                    _StatusBox.StatusValue = (int)((Convert.ToDouble(showStep) / (Convert.ToDouble(totalSteps))) * 100);
                });
            }
        }

        /// <summary>
        /// Runs on the UI thread that called RunWorkerAsync. Cancellation is checked before
        /// e.Error. Either way, the finally block hides the box, which ends the ShowDialog in
        /// CompareDatabases.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (e.Cancelled)
                {
                    MessageBox.Show("Processing cancelled.", "MSSQL.SchemaDiff", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                else
                {
                    // Check to see if an error occurred in the background process.
                    if (e.Error != null)
                    {
                        MessageBox.Show(e.Error.Message, "MSSQL.SchemaDiff", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        // A failed comparison ends as a cancelled one, so no tree is built from it.
                        _StatusBox.Cancel = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMain.cs].[bw_RunWorkerCompleted]";
                // Adds the status text shown so far to the exception data before rethrowing.
                ex.Data["_StatusBox.txtStatus.Text"] = _StatusBox.txtStatus.Text;
                throw;
            }
            finally
            {
                // Hiding the modal box is what returns control to CompareDatabases, so this must
                // run even when the code above fails.
                if (_StatusBox != null)
                {
                    _StatusBox.Hide();
                }
            } // + Finally 
        } // * EndBackGroundWorker ()

        /// <summary>
        /// Returns false when the dialog is cancelled. Otherwise it stores both strings in the
        /// properties and the settings, moves each chosen server name to the top of its seven-entry
        /// history, saves, and returns true.
        /// </summary>
        private Boolean SelectDatabases()
        { // + Function SelectDatabases
            FormSelectDatabases frm = null;
            String nmBuffer = "";
            String swapBuffer = "";
            try
            {
                frm = new FormSelectDatabases();
                this.PaintConnectionStrings(ref frm);
                frm.ShowDialog(this);
                if (frm.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                {
                    // The main window is found by its registered name "FormMain" rather than
                    // through this.
                    System.Windows.Forms.Application.OpenForms["FormMain"].BringToFront();
                    return false;
                }
                this.LeftConnectionString = frm.LeftConnectionString;
                this.RightConnectionString = frm.RightConnectionString;
                Properties.Settings.Default.Options_LeftConnectionString = frm.LeftConnectionString;
                Properties.Settings.Default.Options_RightConnectionString = frm.RightConnectionString;

                //maintain the history list///////////////////////////////
                Boolean alreadyExistsInList = false;
                // History update, traced with the list [A,B,C,D,E,F,G] and the choice D. A moves
                // to swapBuffer and slot 1 becomes D. The later calls shift down B→A, C→B and D→C,
                // and the shifting stops once D has been displaced, giving [D,A,B,C,E,F,G]. A new
                // name shifts the whole list down and drops G.
                String tmpServer = frm.LeftServerName;
                //if the new value is already listed at the top, do nothing
                if (Properties.Settings.Default.LeftPriorServer1 == tmpServer)
                {
                    alreadyExistsInList = true;
                }
                else
                {
                    //if the new value is not listed already, then enter it at the top of the list
                    swapBuffer = Properties.Settings.Default.LeftPriorServer1;
                    Properties.Settings.Default.LeftPriorServer1 = tmpServer;
                }
                Properties.Settings.Default.LeftPriorServer2 = SetPropertyPriorServer(Properties.Settings.Default.LeftPriorServer2, tmpServer, ref nmBuffer, ref swapBuffer, ref alreadyExistsInList);
                Properties.Settings.Default.LeftPriorServer3 = SetPropertyPriorServer(Properties.Settings.Default.LeftPriorServer3, tmpServer, ref nmBuffer, ref swapBuffer, ref alreadyExistsInList);
                Properties.Settings.Default.LeftPriorServer4 = SetPropertyPriorServer(Properties.Settings.Default.LeftPriorServer4, tmpServer, ref nmBuffer, ref swapBuffer, ref alreadyExistsInList);
                Properties.Settings.Default.LeftPriorServer5 = SetPropertyPriorServer(Properties.Settings.Default.LeftPriorServer5, tmpServer, ref nmBuffer, ref swapBuffer, ref alreadyExistsInList);
                Properties.Settings.Default.LeftPriorServer6 = SetPropertyPriorServer(Properties.Settings.Default.LeftPriorServer6, tmpServer, ref nmBuffer, ref swapBuffer, ref alreadyExistsInList);
                Properties.Settings.Default.LeftPriorServer7 = SetPropertyPriorServer(Properties.Settings.Default.LeftPriorServer7, tmpServer, ref nmBuffer, ref swapBuffer, ref alreadyExistsInList);

                // Reset for the right history. When the right top entry already matches, the flag
                // stops every shift, so the swapBuffer left over from the left pass is never used.
                alreadyExistsInList = false;
                tmpServer = frm.RightServerName;
                //if the new value is already listed at the top, do nothing
                if (Properties.Settings.Default.RightPriorServer1 == tmpServer)
                {
                    alreadyExistsInList = true;
                }
                else
                {
                    //if the new value is not listed already, then enter it at the top of the list
                    swapBuffer = Properties.Settings.Default.RightPriorServer1;
                    Properties.Settings.Default.RightPriorServer1 = tmpServer;
                }
                Properties.Settings.Default.RightPriorServer2 = SetPropertyPriorServer(Properties.Settings.Default.RightPriorServer2, tmpServer, ref nmBuffer, ref swapBuffer, ref alreadyExistsInList);
                Properties.Settings.Default.RightPriorServer3 = SetPropertyPriorServer(Properties.Settings.Default.RightPriorServer3, tmpServer, ref nmBuffer, ref swapBuffer, ref alreadyExistsInList);
                Properties.Settings.Default.RightPriorServer4 = SetPropertyPriorServer(Properties.Settings.Default.RightPriorServer4, tmpServer, ref nmBuffer, ref swapBuffer, ref alreadyExistsInList);
                Properties.Settings.Default.RightPriorServer5 = SetPropertyPriorServer(Properties.Settings.Default.RightPriorServer5, tmpServer, ref nmBuffer, ref swapBuffer, ref alreadyExistsInList);
                Properties.Settings.Default.RightPriorServer6 = SetPropertyPriorServer(Properties.Settings.Default.RightPriorServer6, tmpServer, ref nmBuffer, ref swapBuffer, ref alreadyExistsInList);
                Properties.Settings.Default.RightPriorServer7 = SetPropertyPriorServer(Properties.Settings.Default.RightPriorServer7, tmpServer, ref nmBuffer, ref swapBuffer, ref alreadyExistsInList);

                // Saves the connection strings and both history lists in one call.
                Properties.Settings.Default.Save();
                //end maintenance of the history list///////////////////////////////
                System.Windows.Forms.Application.OpenForms["FormMain"].BringToFront();
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMain.cs].[SelectDatabases]";
                throw;
            }
            finally
            {
                // The dialog is closed if it is still showing and is then disposed on every path,
                // including an early return on cancel.
                if (frm != null)
                {
                    if (frm.Visible)
                    {
                        frm.Close();
                    }
                    frm.Dispose();
                }
                frm = null;
            }
            return true;
        } // + Function SelectDatabases

        /// <summary>
        /// One step of the history shift. It returns the value carried down from the slot above for
        /// this slot and carries this slot's old value on through serverNameNext. When the
        /// displaced value is the selected name, its old position has been filled, and the flag
        /// stops the remaining calls. Once the flag is set, the slot comes back unchanged.
        /// </summary>
        private String SetPropertyPriorServer(String serverThisInstance, String serverNameSelected, ref String serverNamePrior, ref String serverNameNext, ref Boolean alreadyExistsInList)
        { // + Function SetPropertyPriorServer
            if (alreadyExistsInList == false)
            {
                serverNamePrior = serverNameNext;
                serverNameNext = serverThisInstance;
                serverThisInstance = serverNamePrior;
                if (serverNameNext == serverNameSelected)
                {
                    alreadyExistsInList = true;
                }
            }
            return serverThisInstance;
        } // + Function SetPropertyPriorServer

        /// <summary>
        /// One builder is reused for both sides. Windows Authentication is chosen when
        /// IntegratedSecurity is true. Otherwise the user name and password are copied as well;
        /// with integrated security they are left as they were on the dialog.
        /// </summary>
        private void PaintConnectionStrings(ref FormSelectDatabases frm)
        { // + Sub PaintConnectionStrings
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.ConnectionString = this.LeftConnectionString;
            frm.LeftServerName = builder.DataSource;
            if (builder.IntegratedSecurity)
            {
                frm.LeftAuthentication = "Windows Authentication";
            }
            else
            {
                frm.LeftAuthentication = "SQL Server Authentication";
                frm.LeftUserName = builder.UserID;
                frm.LeftPassword = builder.Password;
            }
            frm.LeftDatabase = builder.InitialCatalog;

            builder.ConnectionString = this.RightConnectionString;
            frm.RightServerName = builder.DataSource;
            if (builder.IntegratedSecurity)
            {
                frm.RightAuthentication = "Windows Authentication";
            }
            else
            {
                frm.RightAuthentication = "SQL Server Authentication";
                frm.RightUserName = builder.UserID;
                frm.RightPassword = builder.Password;
            }
            frm.RightDatabase = builder.InitialCatalog;
        } // + Sub PaintConnectionStrings

        /// <summary>
        /// Uses the grid's current row. The 20-character limit is the same one that
        /// LoadDataGridWithSchemaObjects uses for the viewer icon. For example, values of 15 and 20
        /// characters show the message, while 21 and 3 open the viewer.
        /// </summary>
        private void OpenFormDiffViewer()
        { // + Sub OpenFormDiffViewer         
            //Catch the condition where no diffview is available because both values are short
            Int32 currentRow = DataGridSchemaObjects.CurrentRow.Index;
            if (DataGridSchemaObjects["PropertyValueLeft", currentRow].Value.ToString().Length <= 20
                && DataGridSchemaObjects["PropertyValueRight", currentRow].Value.ToString().Length <= 20)
            {
                MessageBox.Show("The database values are too short for the DiffViewer.", "Too Short for DiffViewer", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            FormDiffViewer frm = null;
            int size = -1;
            try
            {
                frm = new FormDiffViewer();
                // The viewer receives this window's Name, which is "FormMain".
                frm.ParentFormName = this.Name;
                //load the key value properties
                String PropertyName = DataGridSchemaObjects["PropertyName", currentRow].Value.ToString();
                String PropertyValueLeft = DataGridSchemaObjects["PropertyValueLeft", currentRow].Value.ToString();
                String PropertyValueRight = DataGridSchemaObjects["PropertyValueRight", currentRow].Value.ToString();
                String ObjectName = DataGridSchemaObjects["ObjectName", currentRow].Value.ToString();
                String ObjectType = DataGridSchemaObjects["ObjectType", currentRow].Value.ToString();
                // The caption joins object and property, for example Customers.DataType. It serves
                // as both the window caption and the property name.
                String frmCaption = ObjectName + "." + PropertyName;
                frm.FormCaption = frmCaption;
                frm.LeftDatabaseValue = PropertyValueLeft;
                frm.RightDatabaseValue = PropertyValueRight;
                frm.ObjectPropertyType = ObjectType;
                frm.ObjectPropertyName = frmCaption;
                // Built in the same "server.database" form as the header text boxes, from the
                // stored connection strings.
                frm.LeftDatabaseName = this.GetServerNameFromConnectionString(_LeftConnectionStringField) + "." + _LeftDatabaseName;
                frm.RightDatabaseName = this.GetServerNameFromConnectionString(_RightConnectionStringField) + "." + _RightDatabaseName;

                // The values are compared before the viewer opens, so it shows the differences on
                // first display.
                frm.CompareValues();
                frm.ShowDialog(this);

                //re-open the main form if FormDiffViewer returned a value
                if (frm.DialogResult != System.Windows.Forms.DialogResult.Cancel)
                {
                    System.Windows.Forms.Application.OpenForms["FormMain"].BringToFront();
                }
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMain.cs].[OpenFormDiffViewer]";
                ex.Data["size"] = size;
                throw;
            }
            finally
            {
                if (frm.Visible)
                {
                    frm.Close();
                }
                frm = null;
            }
        } // + Sub OpenFormDiffViewer

        /// <summary>
        /// Binds the grid to SchemaDiff with a filter for the selected node's object and the
        /// enabled categories. It then hides bookkeeping columns, sets headers, widths and
        /// alignments, and puts an equivalence icon and a viewer icon into each row. Colours are
        /// applied last, followed by the saved widths.
        /// </summary>
        private void LoadDataGridWithSchemaObjects()
        { // * Sub LoadDataGridWithSchemaObjects
            try
            {
                string objectName = ObjectTree.SelectedNode.Text;
                string parentObjectName = "";
                // Node levels: a level-4 node's parent is at level 3, its grandparent at 2 and its
                // great-grandparent at 1. When that level-1 node is named "Tables", the
                // grandparent's Name becomes the parent object, which separates same-named objects
                // in different tables. Every other node uses an empty parent name.
                if (ObjectTree.SelectedNode.Level == 4 && ObjectTree.SelectedNode.Parent.Parent.Parent.Name == "Tables")
                {
                    parentObjectName = ObjectTree.SelectedNode.Parent.Parent.Name;
                }

                //turn on filters - remove the trailing comma, also
                string SQLWhereClause = (_FilteredView.ShowEqual ? "'" + Constants.operatorIsEqual + "'," : "")
                                        + (_FilteredView.ShowUnequal ? "'" + Constants.operatorIsUnequal + "'," : "")
                                        + (_FilteredView.ShowMissingRight ? "'" + Constants.operatorMissingRight + "'," : "")
                                        + (_FilteredView.ShowMissingLeft ? "'" + Constants.operatorMissingLeft + "'," : "");
                // Each enabled flag adds its quoted Constants operator followed by a comma, and
                // the trailing comma is dropped here. PaintFilterButtons keeps at least one flag
                // on, so the IN list always has at least one entry.
                if (SQLWhereClause.EndsWith(","))
                {
                    SQLWhereClause = SQLWhereClause.Remove(SQLWhereClause.Length - 1);
                }

                // A DataGridView bound to a DataTable shows the table's DefaultView. The RowFilter
                // set next therefore decides which rows appear.
                DataGridSchemaObjects.DataSource = _DataSetSchemaObjects.Tables["SchemaDiff"];

                ((DataTable)DataGridSchemaObjects.DataSource).DefaultView.RowFilter = "ObjectName='"
                                                                                        + objectName.Replace("'", "''") + "'"
                                                                                        + " AND ParentObjectName='"
                                                                                        + parentObjectName.Replace("'", "''") + "'"
                                                                                        + " AND PropertyEquivalence IN("
                                                                                        + SQLWhereClause + ")";

                // Doubling single quotes escapes names in the RowFilter literals, so O'Brien
                // becomes O''Brien. Rows are then ordered by property name.
                this.DataGridSchemaObjects.Sort(this.DataGridSchemaObjects.Columns["PropertyName"], ListSortDirection.Ascending);

                // Removing the handler before adding it leaves exactly one subscription, the
                // designer's included, however often the grid is reloaded.
                DataGridSchemaObjects.CellContentClick -= new DataGridViewCellEventHandler(DataGridSchemaObjects_CellContentClick);
                DataGridSchemaObjects.CellContentClick += new DataGridViewCellEventHandler(DataGridSchemaObjects_CellContentClick);

                // Only the viewer icon column is left editable; every other column is read-only.
                foreach (DataGridViewColumn col in DataGridSchemaObjects.Columns)
                {
                    if (col.Name == "ImageDiffViewer")
                    {
                        col.ReadOnly = false;
                    }
                    else
                    {
                        col.ReadOnly = true;
                    }
                }
                // The grid generates its columns from SchemaDiff, so every name used here must be
                // a SchemaDiff column. If one were missing, the indexer would give null and the
                // property access would throw.
                DataGridSchemaObjects.Columns["ParentObjectType"].Visible = false;
                DataGridSchemaObjects.Columns["ParentObjectName"].Visible = false;
                DataGridSchemaObjects.Columns["ObjectType"].Visible = false;
                DataGridSchemaObjects.Columns["ObjectName"].Visible = false;
                DataGridSchemaObjects.Columns["PropertyEquivalence"].Visible = false;
                DataGridSchemaObjects.Columns["HasEquals"].Visible = false;
                DataGridSchemaObjects.Columns["HasUnequals"].Visible = false;
                DataGridSchemaObjects.Columns["HasMissingRights"].Visible = false;
                DataGridSchemaObjects.Columns["HasMissingLefts"].Visible = false;
                DataGridSchemaObjects.Columns["ChildHasEquals"].Visible = false;
                DataGridSchemaObjects.Columns["ChildHasUnequals"].Visible = false;
                DataGridSchemaObjects.Columns["ChildHasMissingRights"].Visible = false;
                DataGridSchemaObjects.Columns["ChildHasMissingLefts"].Visible = false;

                DataGridSchemaObjects.Columns["PropertyName"].HeaderText = "Property Name";
                DataGridSchemaObjects.Columns["PropertyValueLeft"].HeaderText = "Left Database";
                DataGridSchemaObjects.Columns["ImageEquivalence"].HeaderText = "=";
                DataGridSchemaObjects.Columns["PropertyValueRight"].HeaderText = "Right Database";
                DataGridSchemaObjects.Columns["ImageDiffViewer"].HeaderText = "!";
                DataGridSchemaObjects.Columns["ImageEquivalence"].HeaderCell.Style.Font = new Font("Arial", 10, FontStyle.Bold, GraphicsUnit.Point);
                DataGridSchemaObjects.Columns["ImageDiffViewer"].HeaderCell.Style.Font = new Font("Arial", 9, FontStyle.Bold, GraphicsUnit.Point);
                DataGridSchemaObjects.Columns["ImageDiffViewer"].DefaultCellStyle.SelectionBackColor = Color.White;

                // Default widths, which ResizedataGridColumns overrides at the end with the saved
                // widths where there are any.
                DataGridSchemaObjects.Columns["PropertyName"].Width = 250;
                DataGridSchemaObjects.Columns["PropertyValueLeft"].Width = 125;
                DataGridSchemaObjects.Columns["ImageEquivalence"].Width = 25;
                DataGridSchemaObjects.Columns["PropertyValueRight"].Width = 125;
                DataGridSchemaObjects.Columns["ImageDiffViewer"].Width = 18;

                DataGridSchemaObjects.Columns["PropertyName"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                DataGridSchemaObjects.Columns["PropertyValueLeft"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                DataGridSchemaObjects.Columns["ImageEquivalence"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                DataGridSchemaObjects.Columns["PropertyValueRight"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                DataGridSchemaObjects.Columns["ImageDiffViewer"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                //populate the images for each row's images
                Int32 i;
                Int32 j;

                // Maps each row's equivalence text to an ImageListForDataGrid index. "==" gives 1
                // (SchemaEqual), "->" gives 2 (SchemaLeft), "<-" gives 3 (SchemaRight) and "<>"
                // gives 4 (SchemasUnequal). Any other text gives 0, the blank image.
                for (i = 0; i < DataGridSchemaObjects.Rows.Count; i++)
                {
                    switch (DataGridSchemaObjects[DataGridSchemaObjects.Columns["PropertyEquivalence"].Index, i].Value.ToString())
                    {
                        case "==":
                            j = 1;
                            break;
                        case "->":
                            j = 2;
                            break;
                        case "<-":
                            j = 3;
                            break;
                        case "<>":
                            j = 4;
                            break;
                        default:
                            j = 0;
                            break;
                    }
                    DataGridSchemaObjects[DataGridSchemaObjects.Columns["ImageEquivalence"].Index, i].Value = ImageListForDataGrid.Images[j];
                    j = 0;
                    // Index 5 is ViewSideBySide and marks rows where either value is longer than
                    // 20 characters. Those are the only rows OpenFormDiffViewer will open. All
                    // other rows get the blank image.
                    if (DataGridSchemaObjects[DataGridSchemaObjects.Columns["PropertyValueLeft"].Index, i].Value.ToString().Length > 20 || DataGridSchemaObjects[DataGridSchemaObjects.Columns["PropertyValueRight"].Index, i].Value.ToString().Length > 20)
                    {
                        j = 5;
                    }
                    else
                    {
                        j = 0;
                    }
                    DataGridSchemaObjects[DataGridSchemaObjects.Columns["ImageDiffViewer"].Index, i].Value = ImageListForDataGrid.Images[j];
                }

                // Colours are applied after the icons are written, and the saved column widths
                // replace the defaults set above.
                HighlightDataGridCellDifferences();
                ResizedataGridColumns();
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMain.cs].[LoadDataGridWithColumnsAndMasks]";
                throw;
            }
        } // * Sub LoadDataGridWithSchemaObjects

        /// <summary>
        /// The single place that reacts to any filter change. It updates the button images,
        /// rebuilds the tree when results exist, syncs the menu checks and reselects the root. If
        /// all four flags are off, it hands over to Button_ViewAll_Click. That call turns all flags
        /// on and runs this method once more, and that inner run resets the cursor before the early
        /// return.
        /// </summary>
        private void PaintFilterButtons()
        {
            this.Cursor = Cursors.WaitCursor;
            //if all filters are removed, just show all columns anyway
            if (!_FilteredView.ShowEqual && !_FilteredView.ShowMissingLeft && !_FilteredView.ShowMissingRight && !_FilteredView.ShowUnequal)
            {
                Button_ViewAll_Click(null, null);
                return;
            }

            //Up is the filter-off state
            if (_FilteredView.ShowUnequal)
            {
                // Each category button shows its depressed image while its rows are shown, looked
                // up by the key names set in the designer.
                this.Button_ViewUnequal.Image = this.ImageListForDepressedButtons.Images["ButtonDepressedUnequal.png"];
            }
            else
            {
                this.Button_ViewUnequal.Image = this.ImageListForDepressedButtons.Images["ButtonUnequal.png"];
            }
            if (_FilteredView.ShowMissingRight)
            {
                this.Button_ViewMissingRight.Image = this.ImageListForDepressedButtons.Images["ButtonDepressedMissingRight.png"];
            }
            else
            {
                this.Button_ViewMissingRight.Image = this.ImageListForDepressedButtons.Images["ButtonMissingRight.png"];
            }
            if (_FilteredView.ShowMissingLeft)
            {
                this.Button_ViewMissingLeft.Image = this.ImageListForDepressedButtons.Images["ButtonDepressedMissingLeft.png"];
            }
            else
            {
                this.Button_ViewMissingLeft.Image = this.ImageListForDepressedButtons.Images["ButtonMissingLeft.png"];
            }
            if (_FilteredView.ShowEqual)
            {
                this.Button_ViewEqual.Image = this.ImageListForDepressedButtons.Images["ButtonDepressedEqual.png"];
            }
            else
            {
                this.Button_ViewEqual.Image = this.ImageListForDepressedButtons.Images["ButtonEqual.png"];
            }

            // Skipped until a comparison has created SchemaDiff. At startup, for example, only the
            // images and checks change.
            if (_DataSetSchemaObjects.Tables["SchemaDiff"] != null)
            {
                TreeSchemaObjects.FilteredDiffTable = _FilteredView.CreateFilteredDataTable(_DataSetSchemaObjects.Tables["SchemaDiff"]);
                TreeSchemaObjects.FiltersApplied = _FilteredView;
                // Mono keeps SelectedNode through Nodes.Clear(); dropping it here makes the root
                // selection below reload the grid, as on Windows.
                ObjectTree.SelectedNode = null;
                TreeSchemaObjects.LoadTreeWithTables(ref ObjectTree);
            }

            //set the menu bar buttons
            viewMatchingButUnequalToolStripMenuItem.Checked = _FilteredView.ShowUnequal;
            // Only the four category items carry check marks. View All and View All Differences
            // have none.
            viewMismatchRightToolStripMenuItem.Checked = _FilteredView.ShowMissingRight;
            viewMismatchLeftToolStripMenuItem.Checked = _FilteredView.ShowMissingLeft;
            viewMatchingAndEqualToolStripMenuItem.Checked = _FilteredView.ShowEqual;

            // Setting the selection raises BeforeSelect and AfterSelect. The grid therefore
            // reloads for the root with the new filters, unless SchemaDiff is missing or empty and
            // the selection is cancelled.
            if (ObjectTree.SelectedNode == null && ObjectTree.Nodes.Count > 0)
            {
                ObjectTree.SelectedNode = ObjectTree.Nodes[0];
            }

            // Restores the normal cursor set at the start. The all-off path returns early, after
            // the nested call has already done this.
            this.Cursor = Cursors.Arrow;
        } // * sub PaintFilterButtons
    } // * partial class FormMain
}
