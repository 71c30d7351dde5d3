/*
 * A window that compares two text values side by side in a SideBySideRichTextBox, under a header
 * showing the object type, the object and property name, and the two database names. Callers set
 * the write-only properties and then call CompareValues, which hands the stored left and right
 * values to the control and runs its comparison. Setting the value properties alone changes
 * nothing on screen. The window size is read from application settings on construction and written
 * back on closing, and the Resize handler places the compare control and the two buttons by hand.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace BelroRen.DiffViewer.Forms
{
    public class FormDiffViewer : System.Windows.Forms.Form
    {
        // Declarations for non-generated code
        private string _parentFormName = "";
        private string _formCaption = "DiffViewer";
        private string _leftDatabaseValue = "";
        private string _rightDatabaseValue = "";
        private string _leftDatabaseName = "";
        private string _rightDatabaseName = "";
        private string _ObjectPropertyName = "";
        private string _ObjectPropertyType = "";

        #region "Constructor - InitializeComponent() - Dispose()"

        public FormDiffViewer()
        {
            InitializeComponent();

            // Use the saved size, but never smaller than 850 x 500
            int intWindowWidth = global::BelroRen.MSSQLSchemaDiff.Properties.Settings.Default.FormViewer_Width;
            // A saved size below the floor is raised to it; for example, a saved width of 0
            // becomes 850 and a saved height of 300 becomes 500.
            if (intWindowWidth < 850)
            {
                intWindowWidth = 850;
            }
            int intWindowHeight = global::BelroRen.MSSQLSchemaDiff.Properties.Settings.Default.FormViewer_Height;
            if (intWindowHeight < 500)
            {
                intWindowHeight = 500;
            }
            this.Width = intWindowWidth;
            this.Height = intWindowHeight;
        }

        private System.ComponentModel.IContainer components = null;
        private SideBySideRichTextBox sideBySideRichTextBox;
        private System.Windows.Forms.TextBox txtRightDatabase;
        private System.Windows.Forms.TextBox txtLeftDatabase;
        private System.Windows.Forms.TextBox txtRightDatabaseLabel;
        private System.Windows.Forms.SplitContainer splitterHeader;
        private System.Windows.Forms.TextBox txtLeftDatabaseHeader;
        private System.Windows.Forms.TextBox txtObjectProperty;
        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Label lblObjectType;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnThankYou;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the header panel, compare control and buttons at design sizes that
        /// FormDiffViewer_Resize overrides later. It makes btnClose the CancelButton, so Escape
        /// closes the form with DialogResult.Cancel, and it wires the Resize and FormClosing
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new
                System.ComponentModel.ComponentResourceManager(typeof(FormDiffViewer));
            this.txtRightDatabase = new System.Windows.Forms.TextBox();
            this.txtLeftDatabase = new System.Windows.Forms.TextBox();
            this.txtRightDatabaseLabel = new System.Windows.Forms.TextBox();
            this.splitterHeader = new System.Windows.Forms.SplitContainer();
            this.txtLeftDatabaseHeader = new System.Windows.Forms.TextBox();
            this.txtObjectProperty = new System.Windows.Forms.TextBox();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.lblObjectType = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnThankYou = new System.Windows.Forms.Button();
            this.sideBySideRichTextBox = new BelroRen.DiffViewer.Forms.SideBySideRichTextBox();
            this.splitterHeader.Panel1.SuspendLayout();
            this.splitterHeader.Panel2.SuspendLayout();
            this.splitterHeader.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtRightDatabase
            // 
            this.txtRightDatabase.BackColor = System.Drawing.SystemColors.Info;
            this.txtRightDatabase.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtRightDatabase.Location = new System.Drawing.Point(101, 5);
            this.txtRightDatabase.Name = "txtRightDatabase";
            this.txtRightDatabase.ReadOnly = true;
            this.txtRightDatabase.Size = new System.Drawing.Size(600, 13);
            this.txtRightDatabase.TabIndex = 3;
            this.txtRightDatabase.Text = "Right Database";
            // 
            // txtLeftDatabase
            // 
            this.txtLeftDatabase.BackColor = System.Drawing.SystemColors.Info;
            this.txtLeftDatabase.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtLeftDatabase.Location = new System.Drawing.Point(95, 5);
            this.txtLeftDatabase.Name = "txtLeftDatabase";
            this.txtLeftDatabase.ReadOnly = true;
            this.txtLeftDatabase.Size = new System.Drawing.Size(600, 13);
            this.txtLeftDatabase.TabIndex = 2;
            this.txtLeftDatabase.Text = "Left Database";
            // 
            // txtRightDatabaseLabel
            // 
            this.txtRightDatabaseLabel.BackColor = System.Drawing.SystemColors.Info;
            this.txtRightDatabaseLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtRightDatabaseLabel.Font = new System.Drawing.Font("Microsoft Sans Serif",
                8.25F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRightDatabaseLabel.Location = new System.Drawing.Point(6, 5);
            this.txtRightDatabaseLabel.Name = "txtRightDatabaseLabel";
            this.txtRightDatabaseLabel.ReadOnly = true;
            this.txtRightDatabaseLabel.Size = new System.Drawing.Size(100, 13);
            this.txtRightDatabaseLabel.TabIndex = 1;
            this.txtRightDatabaseLabel.Text = "Right Database:";
            // 
            // splitterHeader
            // 
            this.splitterHeader.BackColor = System.Drawing.SystemColors.Info;
            this.splitterHeader.IsSplitterFixed = true;
            this.splitterHeader.Location = new System.Drawing.Point(1, 23);
            this.splitterHeader.Name = "splitterHeader";
            // 
            // splitterHeader.Panel1
            // 
            this.splitterHeader.Panel1.BackColor = System.Drawing.SystemColors.Info;
            this.splitterHeader.Panel1.Controls.Add(this.txtLeftDatabaseHeader);
            this.splitterHeader.Panel1.Controls.Add(this.txtLeftDatabase);
            this.splitterHeader.Panel1MinSize = 56;
            // 
            // splitterHeader.Panel2
            // 
            this.splitterHeader.Panel2.BackColor = System.Drawing.SystemColors.Info;
            this.splitterHeader.Panel2.Controls.Add(this.txtRightDatabase);
            this.splitterHeader.Panel2.Controls.Add(this.txtRightDatabaseLabel);
            this.splitterHeader.Panel2MinSize = 56;
            this.splitterHeader.Size = new System.Drawing.Size(845, 22);
            this.splitterHeader.SplitterDistance = 419;
            this.splitterHeader.TabIndex = 2;
            // 
            // txtLeftDatabaseHeader
            // 
            this.txtLeftDatabaseHeader.BackColor = System.Drawing.SystemColors.Info;
            this.txtLeftDatabaseHeader.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtLeftDatabaseHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLeftDatabaseHeader.Location = new System.Drawing.Point(6, 5);
            this.txtLeftDatabaseHeader.Name = "txtLeftDatabaseHeader";
            this.txtLeftDatabaseHeader.ReadOnly = true;
            this.txtLeftDatabaseHeader.Size = new System.Drawing.Size(90, 13);
            this.txtLeftDatabaseHeader.TabIndex = 3;
            this.txtLeftDatabaseHeader.Text = "Left Database:";
            // 
            // txtObjectProperty
            // 
            this.txtObjectProperty.BackColor = System.Drawing.SystemColors.Info;
            this.txtObjectProperty.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtObjectProperty.Location = new System.Drawing.Point(84, 7);
            this.txtObjectProperty.Name = "txtObjectProperty";
            this.txtObjectProperty.ReadOnly = true;
            this.txtObjectProperty.Size = new System.Drawing.Size(704, 13);
            this.txtObjectProperty.TabIndex = 5;
            this.txtObjectProperty.Text = "Object and Property Names";
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = System.Drawing.SystemColors.Info;
            this.panelHeader.Controls.Add(this.lblObjectType);
            this.panelHeader.Controls.Add(this.txtObjectProperty);
            this.panelHeader.Controls.Add(this.splitterHeader);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(846, 51);
            this.panelHeader.TabIndex = 3;
            // 
            // lblObjectType
            // 
            this.lblObjectType.AutoSize = true;
            this.lblObjectType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblObjectType.Location = new System.Drawing.Point(4, 6);
            this.lblObjectType.Name = "lblObjectType";
            this.lblObjectType.Size = new System.Drawing.Size(76, 13);
            this.lblObjectType.TabIndex = 6;
            this.lblObjectType.Text = "ObjectType:";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(765, 482);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // btnThankYou
            // 
            this.btnThankYou.Location = new System.Drawing.Point(664, 482);
            this.btnThankYou.Name = "btnThankYou";
            this.btnThankYou.Size = new System.Drawing.Size(95, 23);
            this.btnThankYou.TabIndex = 5;
            this.btnThankYou.Text = "Thank You...";
            this.btnThankYou.UseVisualStyleBackColor = true;
            this.btnThankYou.Click += new System.EventHandler(this.btnThankYou_Click);
            // 
            // sideBySideRichTextBox
            // 
            this.sideBySideRichTextBox.LeftText = "";
            this.sideBySideRichTextBox.Location = new System.Drawing.Point(0, 51);
            this.sideBySideRichTextBox.Name = "sideBySideRichTextBox";
            this.sideBySideRichTextBox.RightText = "";
            this.sideBySideRichTextBox.Size = new System.Drawing.Size(846, 427);
            this.sideBySideRichTextBox.TabIndex = 0;
            // 
            // FormDiffViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(846, 511);
            this.Controls.Add(this.btnThankYou);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.panelHeader);
            this.Controls.Add(this.sideBySideRichTextBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "FormDiffViewer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Diff Viewer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDiffViewer_FormClosing);
            this.Resize += new System.EventHandler(this.FormDiffViewer_Resize);
            this.splitterHeader.Panel1.ResumeLayout(false);
            this.splitterHeader.Panel1.PerformLayout();
            this.splitterHeader.Panel2.ResumeLayout(false);
            this.splitterHeader.Panel2.PerformLayout();
            this.splitterHeader.ResumeLayout(false);
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region Properties
        // Properties

        public string ParentFormName
        {
            set
            {
                _parentFormName = value;
            }
        }

        public string FormCaption
        {
            set
            {
                // The caption is prefixed, so a value of "Tables" gives the title "DiffViewer:
                // Tables" in place of the default "Diff Viewer".
                _formCaption = "DiffViewer: " + value;
                this.Text = _formCaption;
            }
        }

        public string LeftDatabaseValue
        {
            set
            {
                // Only stored here; the control receives it when CompareValues runs.
                _leftDatabaseValue = value;
            }
        }

        public string RightDatabaseValue
        {
            set
            {
                _rightDatabaseValue = value;
            }
        }

        public string ObjectPropertyName
        {
            set
            {
                _ObjectPropertyName = value;
                txtObjectProperty.Text = _ObjectPropertyName;
            }
        }

        public string ObjectPropertyType
        {
            set
            {
                _ObjectPropertyType = value;
                lblObjectType.Text = _ObjectPropertyType + ":";
                // The label is AutoSize, so its Width follows the new text. The text box is then
                // moved to start 3 pixels past the label's right edge; for example, Left 4 and
                // Width 76 give Left 83.
                lblObjectType.Refresh();
                txtObjectProperty.Left = (lblObjectType.Left + lblObjectType.Width) + 3;
            }
        }

        public string LeftDatabaseName
        {
            set
            {
                _leftDatabaseName = value;
                txtLeftDatabase.Text = _leftDatabaseName;
            }
        }

        public string RightDatabaseName
        {
            set
            {
                _rightDatabaseName = value;
                txtRightDatabase.Text = _rightDatabaseName;
            }
        }
        #endregion

        /// <summary>
        /// The compare control takes the header's width and fills the height left over after the
        /// header, a button and a 42-pixel bottom margin. For example, with Height 550 it is 550 -
        /// 51 - 23 - 42 = 434. Close sits 25 pixels from the right edge and Thank You 5 pixels left
        /// of it, so at Width 870 Close is at Left 770 and Thank You at Left 670.
        /// </summary>
        private void FormDiffViewer_Resize(object sender, EventArgs e)
        {
            this.SuspendLayout();
            sideBySideRichTextBox.Width = panelHeader.Width;
            sideBySideRichTextBox.Height = this.Height - panelHeader.Height - btnClose.Height - 42;
            btnClose.Top = this.Height - 42 - btnClose.Height;
            btnThankYou.Top = this.Height - 42 - btnThankYou.Height;
            btnClose.Left = this.Width - btnClose.Width - 25;
            btnThankYou.Left = btnClose.Left - 5 - btnThankYou.Width;
            splitterHeader.Width = panelHeader.Width;
            this.ResumeLayout();
        }

        private void FormDiffViewer_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stores the outer size; the constructor reads it back next time and applies the 850 x
            // 500 floor.
            BelroRen.MSSQLSchemaDiff.Properties.Settings.Default.FormViewer_Height = this.Height;
            BelroRen.MSSQLSchemaDiff.Properties.Settings.Default.FormViewer_Width = this.Width;
            BelroRen.MSSQLSchemaDiff.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Only shows a credits message box with an OK button.
        /// </summary>
        private void btnThankYou_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Special thanks to the following folks at 'The Code Project' for making \n" +
                "source code available which SchemaDiff uses to perform side-by-side \n" +
                "comparisons:\n" +
                "- Alex Sample: \n" +
                "- Chris Example: \n" +
                "- Jordan Demo: \n" +
                "\n" +
                "Their articles below describe how to build a side-by-side comparison\n" +
                "control:\n" +
                "http://www.codeproject.com/KB/edit/syntaxhighlighting.aspx\n" +
                "http://www.codeproject.com/KB/database/sidebysidesqlcomparer.aspx\n" +
                "http://www.codeproject.com/KB/recipes/diffengine.aspx\n",
                "Side-by-Side Viewer Credits", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Call this after setting LeftDatabaseValue and RightDatabaseValue. Each call compares
        /// whatever values are stored at that moment.
        /// </summary>
        public void CompareValues()
        {
            sideBySideRichTextBox.LeftText = _leftDatabaseValue;
            sideBySideRichTextBox.RightText = _rightDatabaseValue;
            sideBySideRichTextBox.CompareText();
        }
    }
}
