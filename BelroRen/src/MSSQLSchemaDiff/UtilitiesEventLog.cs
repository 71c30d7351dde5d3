/*
 * Turns an exception into dialog text: a message section, then one "> key = 'value'" line per Data
 * entry, with a Password= value masked, all shown in an error message box.
 */
using System;
using System.Windows.Forms;

namespace BelroRen.MSSQLSchemaDiff
{
    #region EventLog

    internal class UtilitiesEventLog
    {
        public static void ShowError(System.Exception e)
        {
            var LogText = string.Empty;
            try
            {
                LogText = "ERROR_MESSAGE:_______________________________________________________"
                            + "\n"
                            + e.Message + "\n" + "\n";

                //loop through exception data to get passed formatted strings
                if (e.Data.Count > 0)
                {
                    LogText += "EXCEPTION_DATA:_______________________________________________________"
                                + "\n";
                }

                // Entries whose key starts with HelpLink are dropped; all others, such as the tree
                // loader's Location, are listed in dictionary order.
                foreach (System.Collections.DictionaryEntry entry in e.Data)
                {
                    if (!(entry.Key.ToString().StartsWith("HelpLink")))
                    {
                        LogText += "> " + entry.Key + " = '" + entry.Value + "'" + "\n";
                    }
                }

                ScrubPasswordsFromLogText(ref LogText, "&");
            }
            catch (Exception subException)
            {
                // If formatting throws, that error is shown first, then the partial text is
                // restored so the finally block shows it as a second dialog.
                var LogTextErrors = LogText;
                LogText = subException.Message;
                MessageBox.Show(LogText, "Error Encountered", MessageBoxButtons.OK, MessageBoxIcon.Error);
                LogText = LogTextErrors;
            }
            finally
            {
                MessageBox.Show(LogText, "Error Encountered", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static void ScrubPasswordsFromLogText(ref string LogText, string EndDelimiter)
        {
            //remove any sensitive password information from the log
            var startIndexOfPassword = LogText.IndexOf("Password=");
            if (startIndexOfPassword > 0)
            {
                var endIndexOfPasswordValue = LogText.IndexOf(EndDelimiter, startIndexOfPassword);
                if (endIndexOfPasswordValue < 0)
                {
                    endIndexOfPasswordValue = LogText.Length;
                }

                // Example: in "Password=abc&x", the text "Password=abc" is replaced by
                // "Password=******"; without an '&', the masked span runs to the end of the text.
                var currentPasswordValue = LogText.Substring(startIndexOfPassword, endIndexOfPasswordValue - startIndexOfPassword);
                var newPasswordValue = "Password=******";
                // Replace swaps every copy of that exact text, not just the one found.
                LogText = LogText.Replace(currentPasswordValue, newPasswordValue);
            }
        }
    }
    #endregion
}
