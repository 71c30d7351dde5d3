/*
 * Turns the rows of a DataSet table into an ordered list of column mask objects, each of which
 * builds one T-SQL UPDATE that overwrites a whole column with a scrub or substitute value. The
 * collection class can join all of those statements into one commented script with a header. It
 * can also open a SqlConnection and run them one at a time on a BackgroundWorker, while a modal
 * status dialog shows progress and lets the user cancel. A factory builds each concrete mask from
 * the mask-type text in its row. The abstract base brackets the table name and runs the command,
 * and each subclass supplies only its fixed MaskType label and its UPDATE text. Every method that
 * catches an exception adds its location and input values to the exception's Data dictionary and
 * rethrows with `throw;`, so the caller gets context and the original stack trace.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Threading;
using System.Collections.Generic;
using System.Data;

/* ---------------------------------------------------------------------------
 * Code file:       ColumnMask.cs
 * Body:            Models the data and functionality needed for each masking 
 *                    method; subclasses are where the tSQL for each unique 
 *                    masking method is stored, they must all override the 
 *                    abstract base class in this class.
 * ---------------------------------------------------------------------------*/
namespace BelroRen.MSSQLDataMask.ColumnMask
{
    /// <summary>
    /// This is a collection class used to load and retrieve each of the 
    /// masking methods that will be executed against the database.
    /// </summary>
    public class ColumnMasks
    {
        /// <summary>
        /// Status dialog for one ExecuteColumnMasks run. It is created on the UI thread and read by
        /// the worker thread to post progress and to detect cancel. It is set back to null when the
        /// run ends.
        /// </summary>
        protected FormStatusBox status;
        /// <summary>
        /// Masks in the order of the DataSet rows. This order sets both the "Mask #n" numbering in
        /// the script and the order of execution against the database.
        /// </summary>
        private List<ColumnMask> SelectedTablesColumnsMasksField = new List<ColumnMask>();
        /// <summary>
        /// One connection shared by every mask in a run. ExecuteColumnMasks opens it, the worker
        /// passes it by ref to each mask, and the finally block closes it.
        /// </summary>
        private SqlConnection sqlConnectionField = new SqlConnection();

        /// <summary>
        /// Loading happens here, so the DataSet must contain a table named "TablesColumnsMasks"
        /// with the TableName, ColumnName, DataType, ColumnMaskType, ColumnMaskParameter and
        /// MaxCharacterLength columns read below.
        /// </summary>
        public ColumnMasks(DataSet AllTablesColumnsMasks)
        {
            FillColumnMasks(AllTablesColumnsMasks);
        }

        #region ColumnMask Methods

        /// <summary>
        /// This loads a collection of ColumnMask (objects) into memory as
        /// a representation of the masking that will occur to the MSSQL
        /// database.  This may include multi-table masking.
        /// </summary>
        private void FillColumnMasks(DataSet DataSetTablesColumnsMasks)
        {
            // Holds the TryParse result only so the catch block can record it. It is reset to -1
            // for each row, so a stale value from an earlier row is never reported.
            int Temp = -1;
            /*
             *  Enumerate through the data structure to load it into memory
             */
            foreach (DataRow row in DataSetTablesColumnsMasks.Tables["TablesColumnsMasks"].Rows)
            {
                Temp = -1;
                try
                {
                    // Rows with no mask type are columns the user left unmasked and are skipped.
                    // DBNull.ToString() returns an empty string, so a DBNull cell is skipped too.
                    if (!(row["ColumnMaskType"].ToString() == "" || row["ColumnMaskType"].ToString() == null))
                    {

                        /*
                         * Create the Column Mask for the mask type of this row
                         */
                        SelectedTablesColumnsMasksField.Add(ColumnMaskFactory.createColumnMask(row["ColumnMaskType"].ToString()));

                        /*
                         * Now that the Column Mask has been created its time to
                         * assign its properties from the row.
                         */
                        ColumnMask currentMask;
                        // The factory's new mask is always the last element, because it was added
                        // just above. Its properties are filled in after it is already in the
                        // list.
                        currentMask = SelectedTablesColumnsMasksField[SelectedTablesColumnsMasksField.Count - 1];
                        // The TableName setter splits on '.' and brackets each part, so the cell
                        // must hold "schema.table". For example, "dbo.Person" is stored as
                        // "[dbo].[Person]".
                        currentMask.TableName = row["TableName"].ToString();
                        currentMask.ColumnName = row["ColumnName"].ToString();
                        currentMask.DataType = row["DataType"].ToString();
                        // What the parameter means depends on the subclass: a fixed string, a
                        // number, a date, or "min|max" for the random number mask. Scrub Null,
                        // Empty String, Zero, GUID and Lorem ignore it.
                        currentMask.MaskParameter = row["ColumnMaskParameter"].ToString();
                        // -1 is the marker for an unknown length. A DBNull cell is not C# null, so
                        // it goes to the else branch, where its empty text fails TryParse and also
                        // gives -1.
                        if (row["MaxCharacterLength"] == null)
                        {
                            currentMask.ColumnLength = -1;
                        }
                        else
                        {
                            // TryParse only checks that the text is an integer. The parsed value
                            // in Temp is not what gets stored.
                            if (!int.TryParse(row["MaxCharacterLength"].ToString(), out Temp))
                            {
                                currentMask.ColumnLength = -1;
                            }
                            else
                            {
                                // This unboxes the cell itself, so it works only when the DataSet
                                // column holds Int32 values. A cell of another numeric type would
                                // throw InvalidCastException even though TryParse succeeded.
                                currentMask.ColumnLength = (int)(row["MaxCharacterLength"]);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Records the row that failed before rethrowing. The constructor then fails,
                    // and no partly loaded collection reaches the caller.
                    ex.Data["Location"] = "[ColumnMasks.cs].[FillColumnMasks]";
                    ex.Data["row[\"Tablename\"]"] = row["TableName"].ToString();
                    ex.Data["row[\"ColumnName\"]"] = row["ColumnName"].ToString();
                    ex.Data["row[\"DataType\"]"] = row["DataType"].ToString();
                    ex.Data["row[\"ColumnMaskParameter\"]"] = row["ColumnMaskParameter"].ToString();
                    ex.Data["Temp"] = Temp;
                    throw;
                }
            }
        }

        /// <summary>
        /// This method returns the complete tSQL script that will be executed
        /// against the database to convert the production data to test data.
        /// </summary>
        public string ScriptColumnMasks()
        {
            // Captured before the try so the catch can report how far the script got. CurrentMask
            // counts from 1 inside the loop.
            int TotalMasks = SelectedTablesColumnsMasksField.Count;
            int CurrentMask = 0;
            string strTSQL = "";
            try
            {
                // The script always opens with a warning block comment, so the output can be saved
                // and run by hand in a query window as well as shown to the user.
                strTSQL = "/*--------------------------------------------------------------------------------------\r\n"
                        + "This tSQL script is used to convert a production database into a scrubbed test database.\r\n"
                        + "Personally identifiable data is scrubbed, substituted, or transformed depending on the\r\n"
                        + "mask types selected.\r\n\r\n"
                        + "NOTE: Never run this script against production data!  Once masked, the data is permanently\r\n"
                        + " altered (there is no undo script).  This script is only meant to run on test and\r\n"
                        + "development databases.\r\n\r\n"
                        + "------------\r\n"
                        + "Usage Steps:\r\n"
                        + "------------\r\n"
                        + "  1. Backup a copy of your production database\r\n"
                        + "  2. Restore the backup to a test or development environment\r\n"
                        + "  3. Run this script on the test or development database (Never on the production copy)\r\n\r\n"
                        + "----------------------------------------------------------------------------------------\r\n"
                        + "This script was auto-generated by BelroRen's MSSQL.DataMask, a freeware utility that\r\n"
                        + "is free to use and free to distribute.\r\n\r\n"
                        + "Download MSSQL.DataMask at http://www.belroren.example \r\n"
                        + "----------------------------------------------------------------------------------------\r\n"
                        + "BelroRen is a small non-profit software firm based in Anytown - USA\r\n"
                        + "----------------------------------------------------------------------------------------*/\r\n\r\n\r\n";

                // Each mask gets a banner numbered from 1 in list order. For example, the third
                // mask on dbo.Person's Email column is shown as "Mask #3: [dbo].[Person].[Email]",
                // because TableName is already bracketed and the column is bracketed here.
                foreach (ColumnMask cm in SelectedTablesColumnsMasksField)
                {
                    CurrentMask++;
                    strTSQL = strTSQL + "/*======================================================================================\r\n"
                        + "  Mask #" + CurrentMask.ToString() + ": " + cm.TableName + ".[" + cm.ColumnName + "]\r\n"
                        + "========================================================================================*/\r\n"
                        + cm.ScriptMaskCommand()
                        + "\r\n\r\n\r\n\r\n";
                }
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[ColumnMasks.cs].[ScriptColumnMasks]";
                ex.Data["TotalMasks"] = TotalMasks;
                ex.Data["CurrentMask"] = CurrentMask;
                // The partial script built up to the failing mask is attached, which shows which
                // masks had already been scripted.
                ex.Data["tSQL"] = strTSQL;
                throw;
            }
            return strTSQL;
        }

        /// <summary>
        /// This is the main run-time execution of column masks.  It takes a
        /// connection string which is used in the rest of the application.  
        /// A running status box is also provided to the user during this 
        /// processing.
        /// </summary>
        public void ExecuteColumnMasks(string ConnectionString)
        {
            // Declared outside the try so the finally block can unhook the handlers even when
            // setup fails part-way.
            BackgroundWorker bw=null;
            try
            {
                // The connection is opened before the worker or dialog exists. If Open throws, no
                // dialog is shown, and the catch records the connection string with the password
                // removed.
                sqlConnectionField.ConnectionString = ConnectionString;
                sqlConnectionField.Open();

                // The masks run on a background thread so the modal status dialog keeps pumping
                // messages during long UPDATEs.
                bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler(bw_DoWork_ExecuteMasks);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                // The worker's own CancelAsync is not used here. Cancellation comes from
                // status.Cancel, which DoWork checks after each mask and signals back through
                // e.Cancel.
                bw.WorkerSupportsCancellation = true;

                // The dialog must exist before RunWorkerAsync, because DoWork reads status as soon
                // as it starts.
                status = new FormStatusBox();
                status.WindowTitle = "MSSQL.DataMask";
                status.Refresh();

                // RunWorkerAsync is called on the UI thread, so RunWorkerCompleted is raised back
                // on it. ShowDialog then blocks this method until the user closes the dialog, and
                // the connection stays open until then. If no form named "FormMaskBuilder" is
                // open, the lookup returns null and the dialog has no owner.
                bw.RunWorkerAsync();
                status.ShowDialog(Application.OpenForms["FormMaskBuilder"]);
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[ColumnMasks.cs].[ExecuteColumnMasks]";
                // Only a password-free copy of the connection string is stored in the exception
                // data.
                ex.Data["ConnectionString"] = RemovePassword(ConnectionString);
                throw;
            }
            finally
            {
                // The run's state is torn down in the reverse order of setup. Removing a freshly
                // created delegate works because delegates compare equal when their target and
                // method match.
                status = null;
                if ((bw != null))
                {
                    bw.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                    bw.DoWork -= new DoWorkEventHandler(bw_DoWork_ExecuteMasks);
                    bw = null;
                }
                // Closes the shared connection only after ShowDialog has returned, which means
                // only after the user has dismissed the status dialog.
                sqlConnectionField.Close();
            }
        }

        /// <summary>
        /// Returns the connection string without its password, for use in
        /// error details.
        /// </summary>
        internal static string RemovePassword(string connectionString)
        {
            // The builder parses the string into keywords, so the password can be removed without
            // text matching. If parsing fails, an empty string is returned, so building error
            // details can never raise a second exception.
            try
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
                builder.Remove("Password");
                return builder.ConnectionString;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// The column masking processing is handled here, one mask at a time.
        /// Floating status messages are provided to the user.
        /// </summary>
        private void bw_DoWork_ExecuteMasks(object sender, DoWorkEventArgs e)
        {
            // -1 in the function-level catch means the failure happened before the masks were
            // counted.
            int TotalMasks = -1;
            int CurrentMask = 0;
            try
            {
                TotalMasks = SelectedTablesColumnsMasksField.Count;
                // A short pause before the loop. Together with the Visible check below, it gives
                // the modal dialog time to appear before the worker posts text to it.
                Thread.Sleep(250);
                foreach (ColumnMask cm in SelectedTablesColumnsMasksField)
                {
                    try
                    {
                        CurrentMask++;
                        // Controls may only be touched on their own thread, so the text is
                        // appended through Invoke, which marshals to the UI thread and waits. If
                        // the box is not visible yet, the progress line for this mask is skipped
                        // rather than posted.
                        if ((status.txtStatus.Visible))
                        {
                            status.txtStatus.Invoke(new MethodInvoker(delegate
                            {
                                // Appends one line per mask. For example, the second of five masks
                                // adds "Field Mask #2 of 5:  [dbo].[Person].[Email]".
                                status.txtStatus.Text = status.txtStatus.Text
                                                        + "Field Mask #" + CurrentMask.ToString() + " of " + TotalMasks.ToString()
                                                        + ":  " + cm.TableName + ".[" + cm.ColumnName + "]\r\n";
                            }));
                        }
                        // Runs synchronously and can take as long as the UPDATE needs. Cancel is
                        // checked only after a mask finishes, so a running UPDATE always
                        // completes, and masks already run stay applied.
                        cm.ExecuteMaskCommand(ref sqlConnectionField);
                        if (status.Cancel)
                        {
                            // Setting e.Cancel and returning makes RunWorkerCompleted see
                            // Cancelled as true. Masks later in the list are not run.
                            e.Cancel = true;
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.Data["Location"] = "[ColumnMasks.cs].[bw_DoWork_ExecuteMasks].InsideLoop";
                        ex.Data["TotalMasks"] = TotalMasks;
                        ex.Data["CurrentMask"] = CurrentMask;
                        ex.Data["status.txtStatus.Text"] = status.txtStatus.Text;
                        // An exception that leaves DoWork is caught by BackgroundWorker and passed
                        // to RunWorkerCompleted as e.Error, with the Data entries added here and
                        // in the outer catch.
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[ColumnMasks.cs].[bw_DoWork_ExecuteMasks].FunctionLevel";
                ex.Data["TotalMasks"] = TotalMasks;
                ex.Data["CurrentMask"] = CurrentMask;
                throw;
            }
        }

        /// <summary>
        /// The status box is turned off at the end of this processing,
        /// either if an error or successful completion.
        /// </summary>
        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Outcomes are checked in order: cancelled, then error, then success. A cancelled
                // run returns normally from DoWork, so e.Error is null in that case.
                if ((e.Cancelled == true))
                    MessageBox.Show("Processing cancelled.", "MSSQL.DataMask", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else if ((e.Error != null))
                    MessageBox.Show(e.Error.Message, "MSSQL.DataMask", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    MessageBox.Show("Processing is complete.", "MSSQL.DataMask", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[ColumnMasks.cs].[bw_RunWorkerCompleted]";
                ex.Data["status.txtStatus.Text"] = status.txtStatus.Text;
                throw;
            }
            finally
            {
                // In the finally block so the dialog's OK button is enabled whatever the outcome.
                // That button is how the user closes the dialog and unblocks ExecuteColumnMasks.
                if ((status != null))
                    status.EnableOk();
            }
        }

        #endregion
    }


    /// <summary>
    /// This abstract base class establishes the masking structure (properties,
    /// methods, events).  All subclasses must override this class with the
    /// various masking methods.
    /// </summary>
    public abstract class ColumnMask : IColumnMask
    {
        /// <summary>
        /// Each subclass implements these as plain auto-properties. FillColumnMasks fills them from
        /// the DataSet row before any script is built.
        /// </summary>
        public abstract string ColumnName { get; set; }
        public abstract string DataType { get; set; }
        public abstract int ColumnLength { get; set; }
        public abstract string MaskParameter { get; set; }
        /// <summary>
        /// A fixed label per subclass, written into the header comment of that mask's generated
        /// T-SQL.
        /// </summary>
        public abstract string MaskType { get; }
        public abstract string ScriptMaskCommand();
        /// <summary>
        /// Starts as an empty string, and the setter always stores a bracketed name, so the getter
        /// never returns null.
        /// </summary>
        private string TableNameField = "";
        public string TableName
        {
            get
            {
                return TableNameField;
            }
            set
            {
                // For example, "dbo.Person" gives "[dbo].[Person]". A value with no '.' throws
                // IndexOutOfRangeException, a null value throws NullReferenceException, and any
                // parts after the second are dropped, so "a.b.c" gives "[a].[b]".
                string[] strTable = value.Split('.');
                TableNameField = "[" + strTable[0] + "].[" + strTable[1] + "]";
            }
        }


        /// <summary>
        /// This is the "concrete" method that all ColumnMasks will execute
        /// against the test database.
        /// </summary>
        public void ExecuteMaskCommand(ref SqlConnection conn)
        {
            // All four inputs are checked before any command is created, so an incomplete mask
            // fails without touching the database.
            if (TableName == null)
                throw new ArgumentNullException("The TableName is null.");
            if (ColumnName == null)
                throw new ArgumentNullException("The ColumnName is null.");
            if (MaskParameter == null)
                throw new ArgumentNullException("The MaskParameter is null.");
            if (DataType == null)
                throw new ArgumentNullException("The DataType is null.");
            try
            {
                SqlCommand cmd = conn.CreateCommand();
                // A timeout of 0 means SqlCommand waits without limit. Each UPDATE has no WHERE
                // clause and rewrites every row of the table, which can take far longer than the
                // default timeout.
                cmd.CommandTimeout = 0; // Wait forever, no limit
                // The text is regenerated on each call, the same way ScriptColumnMasks gets it, so
                // the executed and scripted SQL are the same.
                cmd.CommandText = ScriptMaskCommand();
                // No SqlTransaction is attached to the command. Each mask's UPDATE stands on its
                // own, and masks run earlier stay applied if a later one fails.
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[ColumnMask.cs:IColumnMask].[ExecutemaskCommand]";
                ex.Data["TableName"] = TableName;
                ex.Data["ColumnName"] = ColumnName;
                ex.Data["MaskParameter"] = MaskParameter;
                ex.Data["DataType"] = DataType;
                // Strips the password before the connection string goes into the exception data.
                ex.Data["SqlConnection"] = ColumnMasks.RemovePassword(conn.ConnectionString);
                throw;
            }
        }
    }


    /// <summary>
    /// The ColumnMask which writes TSQL to constainer each of the data
    /// masking methods which will modify the database to scrub with NULLs
    /// </summary>
    public class ColumnMaskScrubNull : ColumnMask
    {
        /// <summary>
        /// Auto-properties that satisfy the abstract contract. FillColumnMasks assigns them, and
        /// this mask's script reads only TableName and ColumnName.
        /// </summary>
        public override string ColumnName { get; set; }
        public override string DataType { get; set; }
        public override int ColumnLength { get; set; }
        public override string MaskParameter { get; set; }
        public override string MaskType
        {
            get { return "Scrub: Null"; }
        }
        public override string ScriptMaskCommand()
        {
            try
            {
                // With no WHERE clause, every row's column becomes NULL. SQL Server rejects the
                // UPDATE at run time if the column is declared NOT NULL.
                return "/*---------------------------------------------------------------------\r\n"
                    + "Table:      " + TableName + "\r\n"
                    + "Column:     [" + ColumnName + "]\r\n"
                    + "Mask:\r\n"
                    + "* Type:     '" + MaskType + "'\r\n"
                    + "* Category: 'Scrub' - overwrite all rows with \"same\" value\r\n"
                    + "* Descrip:  This mask overwrites all rows with a NULL in this column\r\n"
                    + "---------------------------------------------------------------------*/\r\n"
                    + "UPDATE " + TableName + " \r\n"
                    + "SET [" + ColumnName + "] = NULL \r\n";
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[ColumnMask.cs:ColumnMaskScrubNull].[ScriptMaskCommand]";
                ex.Data["TableName"] = TableName;
                ex.Data["ColumnName"] = ColumnName;
                ex.Data["ColumnLength"] = ColumnLength;
                ex.Data["DataType"] = DataType;
                ex.Data["MaskParameter"] = MaskParameter;
                throw;
            }
        }
    }


    /// <summary>
    /// The ColumnMask which writes TSQL to constainer each of the data
    /// masking methods which will modify the database to scrub with an
    /// empty string.
    /// </summary>
    public class ColumnMaskScrubEmptyString : ColumnMask
    {
        public override string ColumnName { get; set; }
        public override string DataType { get; set; }
        public override int ColumnLength { get; set; }
        public override string MaskParameter { get; set; }
        public override string MaskType
        {
            get { return "Scrub: Empty String"; }
        }
        public override string ScriptMaskCommand()
        {
            try
            {
                // For columns that do not allow NULL. The literal '' is converted to the column's
                // type by SQL Server, so it suits character columns.
                return "/*---------------------------------------------------------------------\r\n"
                    + "Table:      " + TableName + "\r\n"
                    + "Column:     [" + ColumnName + "]\r\n"
                    + "Mask:\r\n"
                    + "* Type:     '" + MaskType + "'\r\n"
                    + "* Category: 'Scrub' - overwrite all rows with \"same\" value\r\n"
                    + "* Descrip:  This mask overwrites all rows with '' in this column;\r\n"
                    + "            where '' is the empty string, used where nulls not allowed\r\n"
                    + "---------------------------------------------------------------------*/\r\n"
                    + "UPDATE " + TableName + " \r\n"
                    + "SET [" + ColumnName + "] = '' \r\n";
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[ColumnMask.cs:ColumnMaskScrubEmptyString].[ScriptMaskCommand]";
                ex.Data["TableName"] = TableName;
                ex.Data["ColumnName"] = ColumnName;
                ex.Data["ColumnLength"] = ColumnLength;
                ex.Data["DataType"] = DataType;
                ex.Data["MaskParameter"] = MaskParameter;
                throw;
            }
        }
    }


    /// <summary>
    /// The ColumnMask which writes TSQL to constainer each of the data
    /// masking methods which will modify the database to scrub with a
    /// fixed text string
    /// </summary>
    public class ColumnMaskScrubFixedString : ColumnMask
    {
        public override string ColumnName { get; set; }
        public override string DataType { get; set; }
        public override int ColumnLength { get; set; }
        public override string MaskParameter { get; set; }
        public override string MaskType
        {
            get { return "Scrub: Fixed String..."; }
        }
        public override string ScriptMaskCommand()
        {
            // Called before the try, so an exception from it carries no Location entry for this
            // method. Its result is placed between single quotes both in the header and in the SET
            // literal.
            string strFixedString = ColumnMaskUtilities.ProcessSingleQuotesInTSQL(MaskParameter);
            string strTSQL;
            try
            {
                // LEFT cuts the text to the column's width. For example, a parameter "Sample text"
                // with ColumnLength 6 stores "Sample". When ColumnLength is -1 (unknown), LEFT
                // receives a negative length and SQL Server raises an error when the UPDATE runs.
                strTSQL = "/*---------------------------------------------------------------------\r\n"
                    + "Table:      " + TableName + "\r\n"
                    + "Column:     [" + ColumnName + "]\r\n"
                    + "Mask:\r\n"
                    + "* Type:     '" + MaskType + "'\r\n"
                    + "* Params:   '" + strFixedString + "'\r\n"
                    + "* Category: 'Scrub' - overwrite all rows with \"same\" value\r\n"
                    + "* Descrip:  This mask overwrites all rows with a fixed string in this\r\n"
                    + "            column; where fixed string is text you enter\r\n"
                    + "            Note that the text value is truncated by the width of the\r\n"
                    + "            column's data length (prevent user from entering too large\r\n"
                    + "            of a string that would error the tSQL)\r\n"
                    + "---------------------------------------------------------------------*/\r\n"
                    + "UPDATE " + TableName + " \r\n"
                    + "SET [" + ColumnName + "] = LEFT('" + strFixedString + "', " + ColumnLength.ToString() + ") \r\n";
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[ColumnMask.cs:ColumnMaskScrubFixedString].[ScriptMaskCommand]";
                ex.Data["TableName"] = TableName;
                ex.Data["ColumnName"] = ColumnName;
                ex.Data["ColumnLength"] = ColumnLength;
                ex.Data["DataType"] = DataType;
                ex.Data["MaskParameter"] = MaskParameter;
                // Records both the raw parameter and the processed one, so a maintainer can
                // compare the input with what was embedded.
                ex.Data["maskParameter"] = strFixedString;
                throw;
            }
            return strTSQL;
        }
    }


    /// <summary>
    /// The ColumnMask which writes TSQL to constainer each of the data
    /// masking methods which will modify the database to scrub with a '0'
    /// </summary>
    public class ColumnMaskScrubZero : ColumnMask
    {
        public override string ColumnName { get; set; }
        public override string DataType { get; set; }
        public override int ColumnLength { get; set; }
        public override string MaskParameter { get; set; }
        public override string MaskType
        {
            get { return "Scrub: 0"; }
        }
        public override string ScriptMaskCommand()
        {
            try
            {
                // A bare numeric literal that SQL Server converts to the column's type. Every row
                // gets the same value.
                return "/*---------------------------------------------------------------------\r\n"
                    + "Table:      " + TableName + "\r\n"
                    + "Column:     [" + ColumnName + "]\r\n"
                    + "Mask:\r\n"
                    + "* Type:     '" + MaskType + "'\r\n"
                    + "* Category: 'Scrub' - overwrite all rows with \"same\" value\r\n"
                    + "* Descrip:  This mask overwrites all rows with a zero in this column\r\n"
                    + "---------------------------------------------------------------------*/\r\n"
                    + "UPDATE " + TableName + " \r\n"
                    + "SET [" + ColumnName + "] = 0 \r\n";
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[ColumnMask.cs:ColumnMaskScrubZero].[ScriptMaskCommand]";
                ex.Data["TableName"] = TableName;
                ex.Data["ColumnName"] = ColumnName;
                ex.Data["ColumnLength"] = ColumnLength;
                ex.Data["DataType"] = DataType;
                ex.Data["MaskParameter"] = MaskParameter;
                throw;
            }
        }
    }


    /// <summary>
    /// The ColumnMask which writes TSQL to constainer each of the data
    /// masking methods which will modify the database to scrub with a
    /// fixed number.
    /// </summary>
    public class ColumnMaskScrubFixedNumber : ColumnMask
    {
        public override string ColumnName { get; set; }
        public override string DataType { get; set; }
        public override int ColumnLength { get; set; }
        public override string MaskParameter { get; set; }
        public override string MaskType
        {
            get { return "Scrub: Fixed Number..."; }
        }
        public override string ScriptMaskCommand()
        {
            // The number is embedded without quotes, so the parameter must be a valid T-SQL
            // numeric expression. For example, "42" gives SET [Col] = 42.
            string strFixedNumber = ColumnMaskUtilities.ProcessSingleQuotesInTSQL(MaskParameter);
            try
            {
                return "/*---------------------------------------------------------------------\r\n"
                    + "Table:      " + TableName + "\r\n"
                    + "Column:     [" + ColumnName + "]\r\n"
                    + "Mask:\r\n"
                    + "* Type:     '" + MaskType + "'\r\n"
                    + "* Params:   '" + strFixedNumber + "'\r\n"
                    + "* Category: 'Scrub' - overwrite all rows with \"same\" value\r\n"
                    + "* Descrip:  This mask overwrites all rows with a number you specify\r\n"
                    + "            in this column\r\n"
                    + "---------------------------------------------------------------------*/\r\n"
                    + "UPDATE " + TableName + " \r\n"
                    + "SET [" + ColumnName + "] = " + strFixedNumber + " \r\n";
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[ColumnMask.cs:ColumnMaskScrubFixedNumber].[ScriptMaskCommand]";
                ex.Data["TableName"] = TableName;
                ex.Data["ColumnName"] = ColumnName;
                ex.Data["ColumnLength"] = ColumnLength;
                ex.Data["DataType"] = DataType;
                ex.Data["MaskParameter"] = MaskParameter;
                ex.Data["maskParameter"] = strFixedNumber;
                throw;
            }
        }
    }


    /// <summary>
    /// The ColumnMask which writes TSQL to constainer each of the data
    /// masking methods which will modify the database to scrub with a
    /// fixed date.
    /// </summary>
    public class ColumnMaskScrubFixedDate : ColumnMask
    {
        public override string ColumnName { get; set; }
        public override string DataType { get; set; }
        public override int ColumnLength { get; set; }
        public override string MaskParameter { get; set; }
        public override string MaskType
        {
            get { return "Scrub: Fixed Date..."; }
        }
        public override string ScriptMaskCommand()
        {
            // The date is embedded as a quoted string, and SQL Server converts it to the column's
            // type. The text must be in a form the server can read as a date.
            string strFixedDate = ColumnMaskUtilities.ProcessSingleQuotesInTSQL(MaskParameter);
            try
            {
                return "/*---------------------------------------------------------------------\r\n"
                    + "Table:      " + TableName + "\r\n"
                    + "Column:     [" + ColumnName + "]\r\n"
                    + "Mask:\r\n"
                    + "* Type:     '" + MaskType + "'\r\n"
                    + "* Params:   '" + strFixedDate + "'\r\n"
                    + "* Category: 'Scrub' - overwrite all rows with \"same\" value\r\n"
                    + "* Descrip:  This mask overwrites all rows with a date you specify\r\n"
                    + "            in this column\r\n"
                    + "---------------------------------------------------------------------*/\r\n"
                    + "UPDATE " + TableName + " \r\n"
                    + "SET [" + ColumnName + "] = '" + strFixedDate + "' \r\n";
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[ColumnMask.cs:ColumnMaskScrubFixedDate].[ScriptMaskCommand]";
                ex.Data["TableName"] = TableName;
                ex.Data["ColumnName"] = ColumnName;
                ex.Data["ColumnLength"] = ColumnLength;
                ex.Data["DataType"] = DataType;
                ex.Data["MaskParameter"] = MaskParameter;
                ex.Data["maskParameter"] = strFixedDate;
                throw;
            }
        }
    }


    /// <summary>
    /// The ColumnMask which writes TSQL to constainer each of the data
    /// masking methods which will modify the database to subsitute with 
    /// random 'lorem' text.
    /// </summary>
    public class ColumnMaskSubstituteLoremGibberish : ColumnMask
    {
        public override string ColumnName { get; set; }
        public override string DataType { get; set; }
        public override int ColumnLength { get; set; }
        public override string MaskParameter { get; set; }
        public override string MaskType
        {
            get { return "Substitute: Lorem Gibberish"; }
        }
        public override string ScriptMaskCommand()
        {
            try
            {
                // A fixed block of text built from four paragraphs joined by CRLF. Each row gets a
                // slice of it, chosen at random, as a string literal.
                string LoremText = "Lorem ipsum dolor sit amet, consectetuer adipiscing elit. Nam nibh. Nunc varius facilisis eros. Sed erat. In in velit quis arcu ornare laoreet. Curabitur adipiscing luctus massa. Integer ut purus ac augue commodo commodo. Nunc nec mi eu justo tempor consectetuer. Etiam vitae nisl. In dignissim lacus ut ante. Cras elit lectus, bibendum a, adipiscing vitae, commodo et, dui. Ut tincidunt tortor. Donec nonummy, enim in lacinia pulvinar, velit tellus scelerisque augue, ac posuere libero urna eget neque. Cras ipsum. Vestibulum pretium, lectus nec venenatis volutpat, purus lectus ultrices risus, a condimentum risus mi et quam. Pellentesque auctor fringilla neque. Duis eu massa ut lorem iaculis vestibulum. Maecenas facilisis elit sed justo. Quisque volutpat malesuada velit.\r\n";
                LoremText = LoremText + "Nunc at velit quis lectus nonummy eleifend. Curabitur eros. Aenean ligula dolor, gravida auctor, auctor et, suscipit in, erat. Sed malesuada, enim ut congue pharetra, massa elit convallis pede, ornare scelerisque libero neque ut neque. In at libero. Curabitur molestie. Sed vel neque. Proin et dolor ac ipsum elementum malesuada. Praesent id orci. Donec hendrerit. In hac habitasse platea dictumst. Aenean sit amet arcu a turpis posuere pretium.\r\n";
                LoremText = LoremText + "Nulla mauris odio, vehicula in, condimentum sit amet, tempus id, metus. Donec at nisi sit amet felis blandit posuere. Aliquam erat volutpat. Cras lobortis orci in quam porttitor cursus. Aenean dignissim. Curabitur facilisis sem at nisi laoreet placerat. Duis sed ipsum ac nibh mattis feugiat. Proin sed purus. Vivamus lectus ipsum, rhoncus sed, scelerisque sit amet, ultrices in, dolor. Aliquam vel magna non nunc ornare bibendum. Sed libero. Maecenas at est. Vivamus ornare, felis et luctus dapibus, lacus leo convallis diam, eget dapibus augue arcu eget arcu.\r\n";
                LoremText = LoremText + "Fusce auctor, metus eu ultricies vulputate, sapien nibh faucibus ligula, eget sollicitudin augue risus et dolor. Aenean pellentesque, tortor in cursus mattis, ante diam malesuada ligula, ac vestibulum neque turpis ut enim. Cras ornare. Proin ac nisi. Praesent laoreet ante tempor urna. In imperdiet. Nam ut metus et orci fermentum nonummy. Cras vel nunc. Donec feugiat neque eget purus. Quisque rhoncus. Phasellus tempus massa aliquet urna. Integer fringilla quam eget dolor. Curabitur mattis. Aliquam ac lacus. In congue, odio ut tristique adipiscing, diam leo fermentum ipsum, nec sollicitudin dui quam et tortor. Proin id neque ac pede egestas lacinia. Curabitur non odio.\r\n";
                // Per row, ABS(CHECKSUM(NEWID())) is an integer from 0 to 2147483647. Divided by
                // 100000000 it gives 0 to 21, so the first character is CHAR(65..86), 'A' to 'V'.
                // Divided by 2000000 it gives a SUBSTRING start of 0 to 1073, taking ColumnLength
                // - 1 characters, with leading spaces trimmed. For example, ColumnLength 50 gives
                // one capital letter plus up to 49 characters. NEWID is evaluated per row, so rows
                // differ. When ColumnLength is -1, SUBSTRING gets length -2 and SQL Server raises
                // an error.
                return "/*---------------------------------------------------------------------\r\n"
                    + "Table:      " + TableName + "\r\n"
                    + "Column:     [" + ColumnName + "]\r\n"
                    + "Mask:\r\n"
                    + "* Type:     '" + MaskType + "'\r\n"
                    + "* Category: 'Substitute' - overwrite all rows with a \"random\" value\r\n"
                    + "* Descrip:  This mask overwrites all rows with random text from a\r\n"
                    + "            'lorem ipsum' string. 'Lorem ipsum' text comes from the \r\n"
                    + "            printing industry where it is usd heavily.  The text \r\n"
                    + "            is randomly pulled from 400 words (or 2,100 characters).\r\n"
                    + "---------------------------------------------------------------------*/\r\n"
                    + "UPDATE " + TableName + " \r\n"
                    + "SET [" + ColumnName + "] = "
                        + "UPPER(CHAR(65 + (ABS(CHECKSUM(NEWID()))/100000000))) + "
                        + "LTRIM(SUBSTRING('" + LoremText + "' , ABS(CHECKSUM(NEWID()))/2000000, " + (ColumnLength - 1).ToString() + ")) \r\n";
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[ColumnMask.cs:ColumnMaskSubstituteLoremGibberish].[ScriptMaskCommand]";
                ex.Data["TableName"] = TableName;
                ex.Data["ColumnName"] = ColumnName;
                ex.Data["ColumnLength"] = ColumnLength;
                ex.Data["DataType"] = DataType;
                ex.Data["MaskParameter"] = MaskParameter;
                throw;
            }
        }
    }


    /// <summary>
    /// The ColumnMask which writes TSQL to constainer each of the data
    /// masking methods which will modify the database to subsitute with 
    /// a GUID random number.
    /// </summary>
    public class ColumnMaskSubstituteGUID : ColumnMask
    {
        public override string ColumnName { get; set; }
        public override string DataType { get; set; }
        public override int ColumnLength { get; set; }
        public override string MaskParameter { get; set; }
        public override string MaskType
        {
            get { return "Substitute: GUID"; }
        }
        public override string ScriptMaskCommand()
        {
            try
            {
                // NEWID is evaluated per row, so each row gets its own value. The uniqueidentifier
                // is stored as such or converted to the 36-character text form for character
                // columns.
                return "/*---------------------------------------------------------------------\r\n"
                    + "Table:      " + TableName + "\r\n"
                    + "Column:     [" + ColumnName + "]\r\n"
                    + "Mask:\r\n"
                    + "* Type:     '" + MaskType + "'\r\n"
                    + "* Category: 'Substitute' - overwrite all rows with a \"random\" value\r\n"
                    + "* Descrip:  This mask overwrites all rows with a random 36 character \r\n"
                    + "            GUID string.  These strings are unique across time and \r\n"
                    + "            space.\r\n"
                    + "---------------------------------------------------------------------*/\r\n"
                    + "UPDATE " + TableName + " \r\n"
                    + "SET [" + ColumnName + "] = NEWID() \r\n";
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[ColumnMask.cs:ColumnMaskSubstituteGUID].[ScriptMaskCommand]";
                ex.Data["TableName"] = TableName;
                ex.Data["ColumnName"] = ColumnName;
                ex.Data["ColumnLength"] = ColumnLength;
                ex.Data["DataType"] = DataType;
                ex.Data["MaskParameter"] = MaskParameter;
                throw;
            }

        }
    }


    /// <summary>
    /// The ColumnMask which writes TSQL to constainer each of the data
    /// masking methods which will modify the database to subsitute with 
    /// a random number.
    /// </summary>
    public class ColumnMaskSubstituteRandomNumber : ColumnMask
    {
        public override string ColumnName { get; set; }
        public override string DataType { get; set; }
        public override int ColumnLength { get; set; }
        public override string MaskParameter { get; set; }
        public override string MaskType
        {
            get { return "Substitute: Random Number..."; }
        }
        public override string ScriptMaskCommand()
        {
            // The parameter must have the form "min|max". For example, "10|20" splits into "10"
            // and "20". A value with no '|' throws IndexOutOfRangeException inside the try, and
            // the catch records the parameter.
            string strMinMaxString = ColumnMaskUtilities.ProcessSingleQuotesInTSQL(MaskParameter);
            try
            {
                string[] minmax = strMinMaxString.Split('|');
                string strMinNumber = minmax[0];
                string strMaxNumber = minmax[1];
                // ABS(CHECKSUM(NEWID())) cast to FLOAT and divided by 2147483648 gives a number in
                // [0, 1). Multiplied by (max - min) and floored, it gives a result from min up to
                // max - 1. For example, "10|20" yields values 10 to 19. Both bounds are embedded
                // unquoted, so they must be valid numeric text.
                return "/*---------------------------------------------------------------------\r\n"
                    + "Table:      " + TableName + "\r\n"
                    + "Column:     [" + ColumnName + "]\r\n"
                    + "Mask:\r\n"
                    + "* Type:     '" + MaskType + "'\r\n"
                    + "* Params:   '" + strMinMaxString + "'\r\n"
                    + "* Category: 'Substitute' - overwrite all rows with a \"random\" value\r\n"
                    + "* Descrip:  This mask overwrites each row with a random number \r\n"
                    + "            between the minimum and maximum limits you specify as \r\n"
                    + "            parameters.\r\n"
                    + "---------------------------------------------------------------------*/\r\n"
                    + "UPDATE " + TableName + " \r\n"
                    + "SET [" + ColumnName + "]  = " + strMinNumber + " + FLOOR((CAST(ABS(CHECKSUM(NEWID())) AS FLOAT) / 2147483648) * (" + strMaxNumber + " - " + strMinNumber + ")) \r\n";
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[ColumnMask.cs:ColumnMaskSubstituteRandomNumber].[ScriptMaskCommand]";
                ex.Data["TableName"] = TableName;
                ex.Data["ColumnName"] = ColumnName;
                ex.Data["ColumnLength"] = ColumnLength;
                ex.Data["DataType"] = DataType;
                ex.Data["MaskParameter"] = MaskParameter;
                ex.Data["maskParameter"] = strMinMaxString;
                throw;
            }
        }
    }
}
