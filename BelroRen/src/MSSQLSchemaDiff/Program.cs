/*
 * Starts the WinForms app with visual styles and the main form, and shows any exception that
 * escapes Application.Run through ShowError.
 */
using System;
using System.Windows.Forms;

namespace BelroRen.MSSQLSchemaDiff
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread()]
        static void Main()
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new BelroRen.MSSQLSchemaDiff.Forms.FormMain());
            }
            catch (Exception ex)
            {
                // After the dialog is closed, Main returns and the application ends.
                UtilitiesEventLog.ShowError(ex);
            }
        }
    }
}
