/*
 * Keeps a DataOptions object and the dialog's checkboxes in sync so the user can choose which
 * schema objects to compare and which differences to ignore. Reading Options copies every checkbox
 * into that object, and assigning Options pushes stored values back into the checkboxes. The
 * Tables, Security and Programmability boxes copy their state down to their sub-boxes. The five
 * table sub-boxes call SetParentCheckbox to keep Tables consistent with them. The static
 * SuppressCascade flag stops these handlers from re-entering each other while one of them, or the
 * Options setter, is changing boxes in code.
 */
using System;
using System.Windows.Forms;

namespace BelroRen.MSSQLSchemaDiff.Forms
{
    public partial class FormOptions : Form
    {
        /// <summary>
        /// Static, so one flag is shared by every FormOptions instance; while it is true each
        /// CheckedChanged handler below returns without doing anything.
        /// </summary>
        public static bool SuppressCascade;
        /// <summary>
        /// A default object exists so Options can be read before it has ever been assigned.
        /// </summary>
        private DataOptions optionsSelected = new DataOptions();

        public FormOptions()
        {
            InitializeComponent();
        }

        public DataOptions Options
        {
            get
            {
                // Each read overwrites all nineteen fields of the held object with the current
                // checkbox states, so the result reflects the dialog at the moment of reading.
                optionsSelected.CompareTables = chkTables.Checked;
                optionsSelected.CompareColumns = chkColumns.Checked;
                optionsSelected.CompareIndexes = chkIndexes.Checked;
                optionsSelected.CompareKeys = chkKeys.Checked;
                optionsSelected.CompareTriggers = chkTriggers.Checked;
                optionsSelected.CompareConstraints = chkCheckConstraints.Checked;
                optionsSelected.CompareViews = chkViews.Checked;
                optionsSelected.CompareSynonyms = chkSynonyms.Checked;
                optionsSelected.CompareProgrammability = chkProgrammability.Checked;
                optionsSelected.CompareStoredProcedures = chkStoredProcedures.Checked;
                optionsSelected.CompareFunctions = chkFunctions.Checked;
                optionsSelected.CompareSecurity = chkSecurity.Checked;
                optionsSelected.CompareUsers = chkUsers.Checked;
                optionsSelected.CompareRoles = chkRoles.Checked;
                optionsSelected.CompareDatabase = chkDatabase.Checked;
                optionsSelected.IgnoreOrdinalValues = chkIgnoreOrdinalValue.Checked;
                optionsSelected.IgnoreWithNoMerge = chkIgnoreWithNoMerge.Checked;
                optionsSelected.IgnoreCollation = chkIgnoreCollation.Checked;
                optionsSelected.IgnoreAnsiPadding = chkIgnoreAnsiPadding.Checked;
                return optionsSelected;
            }
            set
            {
                optionsSelected = value;
                // Suppression makes each checkbox take its stored value exactly. Without it,
                // setting Tables to false would also clear Columns, Indexes and the rest before
                // their own stored values were applied.
                SuppressCascade = true;
                chkTables.Checked = optionsSelected.CompareTables;
                chkColumns.Checked = optionsSelected.CompareColumns;
                chkIndexes.Checked = optionsSelected.CompareIndexes;
                chkKeys.Checked = optionsSelected.CompareKeys;
                chkTriggers.Checked = optionsSelected.CompareTriggers;
                chkCheckConstraints.Checked = optionsSelected.CompareConstraints;
                chkViews.Checked = optionsSelected.CompareViews;
                chkSynonyms.Checked = optionsSelected.CompareSynonyms;
                chkProgrammability.Checked = optionsSelected.CompareProgrammability;
                chkStoredProcedures.Checked = optionsSelected.CompareStoredProcedures;
                chkFunctions.Checked = optionsSelected.CompareFunctions;
                chkSecurity.Checked = optionsSelected.CompareSecurity;
                chkUsers.Checked = optionsSelected.CompareUsers;
                chkRoles.Checked = optionsSelected.CompareRoles;
                chkDatabase.Checked = optionsSelected.CompareDatabase;
                chkIgnoreOrdinalValue.Checked = optionsSelected.IgnoreOrdinalValues;
                chkIgnoreWithNoMerge.Checked = optionsSelected.IgnoreWithNoMerge;
                chkIgnoreCollation.Checked = optionsSelected.IgnoreCollation;
                chkIgnoreAnsiPadding.Checked = optionsSelected.IgnoreAnsiPadding;
                // Handlers respond to user clicks again only after every box has been loaded.
                SuppressCascade = false;
            }
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            try
            {
                // cmdOK already carries DialogResult.OK in the designer; the result is set here
                // explicitly before the form is hidden.
                DialogResult = DialogResult.OK;
                Hide();
            }
            catch (Exception ex)
            {
                // Tags the exception with where it came from, and the bare throw rethrows it with
                // its original stack trace.
                ex.Data["Location"] = "[FormOptions.cs].[cmdOk_Click]";
                throw;
            }
        }

        #region Parent/Child Checkbox Handling

        /// <summary>
        ///     If parent is checked, then check all child checkboxes.
        /// </summary>
        private void chkTables_CheckedChanged(object sender, EventArgs e)
        {
            // Ignores changes made by the Options setter or by SetParentCheckbox, so a child
            // checking its parent does not in turn re-check all the other children.
            if (SuppressCascade)
            {
                return;
            }
            // Each child assignment raises that child's handler, which calls SetParentCheckbox;
            // the flag makes those calls return at once instead of possibly unchecking Tables
            // partway through.
            SuppressCascade = true;
            chkColumns.Checked = chkTables.Checked;
            chkIndexes.Checked = chkTables.Checked;
            chkKeys.Checked = chkTables.Checked;
            chkTriggers.Checked = chkTables.Checked;
            chkCheckConstraints.Checked = chkTables.Checked;
            SuppressCascade = false;
        }

        /// <summary>
        ///     If child is checked, then make sure the parent is checked as well.
        /// </summary>
        private void chkColumns_CheckedChanged(object sender, EventArgs e)
        {
            // Arguments are the parent, then the box that changed, then its four siblings; the
            // other table handlers pass the same six boxes in the same pattern.
            SetParentCheckbox(ref chkTables, ref chkColumns, ref chkIndexes, ref chkKeys, ref chkTriggers, ref chkCheckConstraints);
        }

        /// <summary>
        ///     If child is checked, then make sure the parent is checked as well.
        /// </summary>
        private void chkIndexes_CheckedChanged(object sender, EventArgs e)
        {
            SetParentCheckbox(ref chkTables, ref chkIndexes, ref chkColumns, ref chkKeys, ref chkTriggers, ref chkCheckConstraints);
        }

        /// <summary>
        ///     If child is checked, then make sure the parent is checked as well.
        /// </summary>
        private void chkKeys_CheckedChanged(object sender, EventArgs e)
        {
            SetParentCheckbox(ref chkTables, ref chkKeys, ref chkColumns, ref chkIndexes, ref chkTriggers, ref chkCheckConstraints);
        }

        /// <summary>
        ///     If child is checked, then make sure the parent is checked as well.
        /// </summary>
        private void chkTriggers_CheckedChanged(object sender, EventArgs e)
        {
            SetParentCheckbox(ref chkTables, ref chkTriggers, ref chkColumns, ref chkIndexes, ref chkKeys, ref chkCheckConstraints);
        }

        /// <summary>
        ///     If child is checked, then make sure the parent is checked as well.
        /// </summary>
        private void chkConstraints_CheckedChanged(object sender, EventArgs e)
        {
            SetParentCheckbox(ref chkTables, ref chkCheckConstraints, ref chkColumns, ref chkIndexes, ref chkKeys, ref chkTriggers);
        }

        /// <summary>
        ///     If Security is checked or unchecked then apply the same action to the sub nodes
        /// </summary>
        private void chkSecurity_CheckedChanged(object sender, EventArgs e)
        {
            // Users and Roles only follow Security; they have no handlers of their own, so there
            // is no path from a child back up to Security.
            if (SuppressCascade)
            {
                return;
            }
            SuppressCascade = true;
            chkUsers.Checked = chkSecurity.Checked;
            chkRoles.Checked = chkSecurity.Checked;
            SuppressCascade = false;
        }

        /// <summary>
        ///     If Programmability is checked or unchecked then apply the same action to the sub nodes
        /// </summary>
        private void chkProgrammability_CheckedChanged(object sender, EventArgs e)
        {
            // Same cascade as Security, copying Programmability's state into Stored Procedures and
            // Functions.
            if (SuppressCascade)
            {
                return;
            }
            SuppressCascade = true;
            chkStoredProcedures.Checked = chkProgrammability.Checked;
            chkFunctions.Checked = chkProgrammability.Checked;
            SuppressCascade = false;
        }

        /// <summary>
        ///     If child is checked, then make sure the parent is checked as well.
        /// </summary>
        private static void SetParentCheckbox(ref CheckBox chkParent, 
            ref CheckBox chkMe, ref CheckBox chk2)
        {
            if (SuppressCascade)
                return;
            SuppressCascade = true;
            if (!chkMe.Checked || !chkParent.Checked)
            {
                if (chkMe.Checked && !chkParent.Checked)
                {
                    chkParent.Checked = true;
                }
                else if (chkMe.Checked || chkParent.Checked)
                {
                    if (!chkMe.Checked && chkParent.Checked)
                    {
                        //Check all children first before removing parent check
                        if (chk2 == null || !chk2.Checked)
                        {
                            //OK to remove parent check
                            chkParent.Checked = false;
                        }
                    }
                }
            }

            SuppressCascade = false;
        } // SetParentCheckbox()

        /// <summary>
        ///     If child is checked, then make sure the parent is checked as well.
        /// </summary>
        private static void SetParentCheckbox(ref CheckBox chkParent,
            ref CheckBox chkMe, ref CheckBox chk2, ref CheckBox chk3,
            ref CheckBox chk4, ref CheckBox chk5)
        {
            // Returns when another handler or the Options setter is already changing boxes, which
            // also stops the change to chkParent below from cascading back down to the children.
            if (SuppressCascade)
                return;
            SuppressCascade = true;
            // Nothing is needed when both the child and the parent are checked.
            if (!chkMe.Checked || !chkParent.Checked)
            {
                if (chkMe.Checked && !chkParent.Checked)
                {
                    // Checking a child under an unchecked parent checks only the parent. For
                    // example, checking Keys while Tables is clear turns Tables on but leaves
                    // Columns, Indexes, Triggers and Constraints clear.
                    chkParent.Checked = true;
                }
                else if (chkMe.Checked || chkParent.Checked)
                {
                    // The only case left is an unchecked child under a checked parent. The parent
                    // is cleared only if every sibling is also clear. For example, unchecking
                    // Columns while Indexes is still checked leaves Tables checked.
                    if (!chkMe.Checked && chkParent.Checked)
                    {
                        //Check all children first before removing parent check
                        if ((chk2 == null || !chk2.Checked) &&
                            (chk3 == null || !chk3.Checked) &&
                            (chk4 == null || !chk4.Checked) &&
                            (chk5 == null || !chk5.Checked))
                        {
                            //OK to remove parent check
                            chkParent.Checked = false;
                        }
                    }
                }
            }

            // Cleared once the parent has been adjusted, so the next user click is handled
            // normally.
            SuppressCascade = false;
        } // SetParentCheckbox()

        #endregion
    }
}
