/*
 * Shows an exception in a message box: its message, then each Data entry as "> key = 'value'",
 * skipping keys that start with HelpLink, with a password in the text blanked first. If building
 * the text fails, the failure's message is shown, followed by the partly built text.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using BelroRen.MSSQLDataMask;

namespace BelroRen.MSSQLDataMask
{
    class UtilitiesEventLog
    {
        #region Public Static Voids
        public static void ShowError(Exception e)
        {
            string s = string.Empty;

            try
            {
                s = "ERROR_MESSAGE:_______________________________________________________\n" + e.Message + "\n\n";

                if (e.Data.Count > 0)
                {
                    s = s + "EXCEPTION_DATA:_______________________________________________________\n";

                    foreach (DictionaryEntry de in e.Data)
                    {
                        if (!de.Key.ToString().StartsWith("HelpLink"))
                            s = s + "> " + de.Key + " = '" + de.Value + "'\n";
                    }
                }

                ScrubPasswordsFromLogText(ref s, "&");
            }
            catch (Exception ex)
            {
                string olds = s;
                s = ex.Message;
                MessageBox.Show(s, "Error Encountered", MessageBoxButtons.OK, MessageBoxIcon.Error);
                s = olds;
            }
            finally
            {
                // This runs in both paths, so a failure leads to two boxes.
                MessageBox.Show(s, "Error Encountered", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        private static void ScrubPasswordsFromLogText(ref string LogText, string EndDelimiter)
        {
            // remove passwords from string if present
            int PasswordFind, PasswordFindEnd;

            // The search is case-sensitive. The span from "Password=" up to the next EndDelimiter,
            // or to the end of the text if none follows, is what gets replaced, and Replace swaps
            // every copy of that exact span.
            PasswordFind = LogText.IndexOf("Password=");

            if (PasswordFind > 0)
            {
                PasswordFindEnd = LogText.IndexOf(EndDelimiter, PasswordFind);

                if (PasswordFindEnd < 0)
                    PasswordFindEnd = LogText.Length;

                string olds, news;
                olds = LogText.Substring(PasswordFind, PasswordFindEnd - PasswordFind);
                news = "Password=******";

                LogText = LogText.Replace(olds, news);
            }
        }
    }
}
