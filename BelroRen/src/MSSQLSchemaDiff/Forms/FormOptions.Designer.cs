namespace BelroRen.MSSQLSchemaDiff.Forms
{
    partial class FormOptions
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOptions));
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.lblFormTitle = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panelInfo = new System.Windows.Forms.Panel();
            this.picAppIcon = new System.Windows.Forms.PictureBox();
            this.chkCheckConstraints = new System.Windows.Forms.CheckBox();
            this.chkColumns = new System.Windows.Forms.CheckBox();
            this.chkRoles = new System.Windows.Forms.CheckBox();
            this.chkUsers = new System.Windows.Forms.CheckBox();
            this.chkSecurity = new System.Windows.Forms.CheckBox();
            this.chkTriggers = new System.Windows.Forms.CheckBox();
            this.chkKeys = new System.Windows.Forms.CheckBox();
            this.chkIndexes = new System.Windows.Forms.CheckBox();
            this.chkFunctions = new System.Windows.Forms.CheckBox();
            this.chkStoredProcedures = new System.Windows.Forms.CheckBox();
            this.chkSynonyms = new System.Windows.Forms.CheckBox();
            this.chkViews = new System.Windows.Forms.CheckBox();
            this.chkTables = new System.Windows.Forms.CheckBox();
            this.chkProgrammability = new System.Windows.Forms.CheckBox();
            this.chkDatabase = new System.Windows.Forms.CheckBox();
            this.chkIgnoreOrdinalValue = new System.Windows.Forms.CheckBox();
            this.gboxObjects = new System.Windows.Forms.GroupBox();
            this.chkIgnoreWithNoMerge = new System.Windows.Forms.CheckBox();
            this.chkIgnoreCollation = new System.Windows.Forms.CheckBox();
            this.chkIgnoreAnsiPadding = new System.Windows.Forms.CheckBox();
            this.panelInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picAppIcon)).BeginInit();
            this.gboxObjects.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(275, 433);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 19;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // cmdOK
            // 
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(194, 433);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 18;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // lblFormTitle
            // 
            this.lblFormTitle.AutoSize = true;
            this.lblFormTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFormTitle.Location = new System.Drawing.Point(5, 6);
            this.lblFormTitle.Name = "lblFormTitle";
            this.lblFormTitle.Size = new System.Drawing.Size(163, 13);
            this.lblFormTitle.TabIndex = 14;
            this.lblFormTitle.Text = "Select Comparison Options:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(21, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(273, 13);
            this.label3.TabIndex = 15;
            this.label3.Text = "Specify the objects to compare, and properties to ignore.";
            // 
            // panelInfo
            // 
            this.panelInfo.AutoSize = true;
            this.panelInfo.BackColor = System.Drawing.SystemColors.Info;
            this.panelInfo.Controls.Add(this.picAppIcon);
            this.panelInfo.Controls.Add(this.label3);
            this.panelInfo.Controls.Add(this.lblFormTitle);
            this.panelInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelInfo.Location = new System.Drawing.Point(0, 0);
            this.panelInfo.Name = "panelInfo";
            this.panelInfo.Size = new System.Drawing.Size(356, 42);
            this.panelInfo.TabIndex = 19;
            // 
            // picAppIcon
            // 
            this.picAppIcon.Image = ((System.Drawing.Image)(resources.GetObject("picAppIcon.Image")));
            this.picAppIcon.Location = new System.Drawing.Point(316, 3);
            this.picAppIcon.Name = "picAppIcon";
            this.picAppIcon.Size = new System.Drawing.Size(34, 36);
            this.picAppIcon.TabIndex = 16;
            this.picAppIcon.TabStop = false;
            // 
            // chkCheckConstraints
            // 
            this.chkCheckConstraints.Checked = true;
            this.chkCheckConstraints.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCheckConstraints.Image = ((System.Drawing.Image)(resources.GetObject("chkCheckConstraints.Image")));
            this.chkCheckConstraints.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkCheckConstraints.Location = new System.Drawing.Point(30, 118);
            this.chkCheckConstraints.Name = "chkCheckConstraints";
            this.chkCheckConstraints.Size = new System.Drawing.Size(128, 24);
            this.chkCheckConstraints.TabIndex = 3;
            this.chkCheckConstraints.Text = "Constraints";
            this.chkCheckConstraints.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkCheckConstraints.UseVisualStyleBackColor = true;
            this.chkCheckConstraints.CheckedChanged += new System.EventHandler(this.chkConstraints_CheckedChanged);
            // 
            // chkColumns
            // 
            this.chkColumns.Checked = true;
            this.chkColumns.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkColumns.Image = ((System.Drawing.Image)(resources.GetObject("chkColumns.Image")));
            this.chkColumns.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkColumns.Location = new System.Drawing.Point(30, 74);
            this.chkColumns.Name = "chkColumns";
            this.chkColumns.Size = new System.Drawing.Size(86, 24);
            this.chkColumns.TabIndex = 1;
            this.chkColumns.Text = "Columns";
            this.chkColumns.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkColumns.UseVisualStyleBackColor = true;
            this.chkColumns.CheckedChanged += new System.EventHandler(this.chkColumns_CheckedChanged);
            // 
            // chkRoles
            // 
            this.chkRoles.Checked = true;
            this.chkRoles.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRoles.Enabled = false;
            this.chkRoles.Image = ((System.Drawing.Image)(resources.GetObject("chkRoles.Image")));
            this.chkRoles.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkRoles.Location = new System.Drawing.Point(30, 370);
            this.chkRoles.Name = "chkRoles";
            this.chkRoles.Size = new System.Drawing.Size(100, 24);
            this.chkRoles.TabIndex = 13;
            this.chkRoles.Text = "Roles";
            this.chkRoles.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkRoles.UseVisualStyleBackColor = true;
            // 
            // chkUsers
            // 
            this.chkUsers.Checked = true;
            this.chkUsers.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUsers.Enabled = false;
            this.chkUsers.Image = ((System.Drawing.Image)(resources.GetObject("chkUsers.Image")));
            this.chkUsers.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkUsers.Location = new System.Drawing.Point(30, 348);
            this.chkUsers.Name = "chkUsers";
            this.chkUsers.Size = new System.Drawing.Size(93, 24);
            this.chkUsers.TabIndex = 12;
            this.chkUsers.Text = "Users";
            this.chkUsers.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkUsers.UseVisualStyleBackColor = true;
            // 
            // chkSecurity
            // 
            this.chkSecurity.Checked = true;
            this.chkSecurity.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSecurity.Image = ((System.Drawing.Image)(resources.GetObject("chkSecurity.Image")));
            this.chkSecurity.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkSecurity.Location = new System.Drawing.Point(12, 326);
            this.chkSecurity.Name = "chkSecurity";
            this.chkSecurity.Size = new System.Drawing.Size(98, 24);
            this.chkSecurity.TabIndex = 11;
            this.chkSecurity.Text = "Security";
            this.chkSecurity.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkSecurity.UseVisualStyleBackColor = true;
            this.chkSecurity.CheckedChanged += new System.EventHandler(this.chkSecurity_CheckedChanged);
            // 
            // chkTriggers
            // 
            this.chkTriggers.Checked = true;
            this.chkTriggers.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTriggers.Image = ((System.Drawing.Image)(resources.GetObject("chkTriggers.Image")));
            this.chkTriggers.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkTriggers.Location = new System.Drawing.Point(30, 140);
            this.chkTriggers.Name = "chkTriggers";
            this.chkTriggers.Size = new System.Drawing.Size(80, 24);
            this.chkTriggers.TabIndex = 4;
            this.chkTriggers.Text = "Triggers";
            this.chkTriggers.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkTriggers.UseVisualStyleBackColor = true;
            this.chkTriggers.CheckedChanged += new System.EventHandler(this.chkTriggers_CheckedChanged);
            // 
            // chkKeys
            // 
            this.chkKeys.Checked = true;
            this.chkKeys.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkKeys.Image = ((System.Drawing.Image)(resources.GetObject("chkKeys.Image")));
            this.chkKeys.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkKeys.Location = new System.Drawing.Point(30, 96);
            this.chkKeys.Name = "chkKeys";
            this.chkKeys.Size = new System.Drawing.Size(114, 24);
            this.chkKeys.TabIndex = 2;
            this.chkKeys.Text = "Keys";
            this.chkKeys.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkKeys.UseVisualStyleBackColor = true;
            this.chkKeys.CheckedChanged += new System.EventHandler(this.chkKeys_CheckedChanged);
            // 
            // chkIndexes
            // 
            this.chkIndexes.Checked = true;
            this.chkIndexes.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIndexes.Image = ((System.Drawing.Image)(resources.GetObject("chkIndexes.Image")));
            this.chkIndexes.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkIndexes.Location = new System.Drawing.Point(30, 162);
            this.chkIndexes.Name = "chkIndexes";
            this.chkIndexes.Size = new System.Drawing.Size(94, 24);
            this.chkIndexes.TabIndex = 5;
            this.chkIndexes.Text = "Indexes";
            this.chkIndexes.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkIndexes.UseVisualStyleBackColor = true;
            this.chkIndexes.CheckedChanged += new System.EventHandler(this.chkIndexes_CheckedChanged);
            // 
            // chkFunctions
            // 
            this.chkFunctions.Checked = true;
            this.chkFunctions.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFunctions.Enabled = false;
            this.chkFunctions.Image = ((System.Drawing.Image)(resources.GetObject("chkFunctions.Image")));
            this.chkFunctions.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkFunctions.Location = new System.Drawing.Point(30, 296);
            this.chkFunctions.Name = "chkFunctions";
            this.chkFunctions.Size = new System.Drawing.Size(104, 24);
            this.chkFunctions.TabIndex = 10;
            this.chkFunctions.Text = "Functions";
            this.chkFunctions.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkFunctions.UseVisualStyleBackColor = true;
            // 
            // chkStoredProcedures
            // 
            this.chkStoredProcedures.Checked = true;
            this.chkStoredProcedures.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkStoredProcedures.Enabled = false;
            this.chkStoredProcedures.Image = ((System.Drawing.Image)(resources.GetObject("chkStoredProcedures.Image")));
            this.chkStoredProcedures.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkStoredProcedures.Location = new System.Drawing.Point(30, 274);
            this.chkStoredProcedures.Name = "chkStoredProcedures";
            this.chkStoredProcedures.Size = new System.Drawing.Size(138, 24);
            this.chkStoredProcedures.TabIndex = 9;
            this.chkStoredProcedures.Text = "Stored Procedures";
            this.chkStoredProcedures.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkStoredProcedures.UseVisualStyleBackColor = true;
            // 
            // chkSynonyms
            // 
            this.chkSynonyms.Checked = true;
            this.chkSynonyms.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSynonyms.Image = ((System.Drawing.Image)(resources.GetObject("chkSynonyms.Image")));
            this.chkSynonyms.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkSynonyms.Location = new System.Drawing.Point(12, 222);
            this.chkSynonyms.Name = "chkSynonyms";
            this.chkSynonyms.Size = new System.Drawing.Size(114, 24);
            this.chkSynonyms.TabIndex = 7;
            this.chkSynonyms.Text = "Synonyms";
            this.chkSynonyms.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkSynonyms.UseVisualStyleBackColor = true;
            // 
            // chkViews
            // 
            this.chkViews.Checked = true;
            this.chkViews.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkViews.Image = ((System.Drawing.Image)(resources.GetObject("chkViews.Image")));
            this.chkViews.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkViews.Location = new System.Drawing.Point(12, 192);
            this.chkViews.Name = "chkViews";
            this.chkViews.Size = new System.Drawing.Size(74, 24);
            this.chkViews.TabIndex = 6;
            this.chkViews.Text = "Views";
            this.chkViews.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkViews.UseVisualStyleBackColor = true;
            // 
            // chkTables
            // 
            this.chkTables.Checked = true;
            this.chkTables.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTables.Image = ((System.Drawing.Image)(resources.GetObject("chkTables.Image")));
            this.chkTables.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkTables.Location = new System.Drawing.Point(12, 52);
            this.chkTables.Name = "chkTables";
            this.chkTables.Size = new System.Drawing.Size(74, 24);
            this.chkTables.TabIndex = 0;
            this.chkTables.Text = "Tables";
            this.chkTables.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkTables.UseVisualStyleBackColor = true;
            this.chkTables.CheckedChanged += new System.EventHandler(this.chkTables_CheckedChanged);
            // 
            // chkProgrammability
            // 
            this.chkProgrammability.Checked = true;
            this.chkProgrammability.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkProgrammability.Image = ((System.Drawing.Image)(resources.GetObject("chkProgrammability.Image")));
            this.chkProgrammability.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkProgrammability.Location = new System.Drawing.Point(12, 252);
            this.chkProgrammability.Name = "chkProgrammability";
            this.chkProgrammability.Size = new System.Drawing.Size(138, 24);
            this.chkProgrammability.TabIndex = 8;
            this.chkProgrammability.Text = "Programmability";
            this.chkProgrammability.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkProgrammability.UseVisualStyleBackColor = true;
            this.chkProgrammability.CheckedChanged += new System.EventHandler(this.chkProgrammability_CheckedChanged);
            // 
            // chkDatabase
            // 
            this.chkDatabase.Checked = true;
            this.chkDatabase.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDatabase.Image = ((System.Drawing.Image)(resources.GetObject("chkDatabase.Image")));
            this.chkDatabase.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkDatabase.Location = new System.Drawing.Point(12, 22);
            this.chkDatabase.Name = "chkDatabase";
            this.chkDatabase.Size = new System.Drawing.Size(98, 24);
            this.chkDatabase.TabIndex = 8;
            this.chkDatabase.Text = "Database";
            this.chkDatabase.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkDatabase.UseVisualStyleBackColor = true;
            // 
            // chkIgnoreOrdinalValue
            // 
            this.chkIgnoreOrdinalValue.AutoSize = true;
            this.chkIgnoreOrdinalValue.Checked = true;
            this.chkIgnoreOrdinalValue.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIgnoreOrdinalValue.Location = new System.Drawing.Point(213, 75);
            this.chkIgnoreOrdinalValue.Name = "chkIgnoreOrdinalValue";
            this.chkIgnoreOrdinalValue.Size = new System.Drawing.Size(122, 17);
            this.chkIgnoreOrdinalValue.TabIndex = 14;
            this.chkIgnoreOrdinalValue.Text = "Ignore Ordinal Value";
            this.chkIgnoreOrdinalValue.UseVisualStyleBackColor = true;
            // 
            // gboxObjects
            // 
            this.gboxObjects.Controls.Add(this.chkDatabase);
            this.gboxObjects.Controls.Add(this.chkProgrammability);
            this.gboxObjects.Controls.Add(this.chkColumns);
            this.gboxObjects.Controls.Add(this.chkRoles);
            this.gboxObjects.Controls.Add(this.chkUsers);
            this.gboxObjects.Controls.Add(this.chkSecurity);
            this.gboxObjects.Controls.Add(this.chkTriggers);
            this.gboxObjects.Controls.Add(this.chkCheckConstraints);
            this.gboxObjects.Controls.Add(this.chkKeys);
            this.gboxObjects.Controls.Add(this.chkIndexes);
            this.gboxObjects.Controls.Add(this.chkFunctions);
            this.gboxObjects.Controls.Add(this.chkStoredProcedures);
            this.gboxObjects.Controls.Add(this.chkSynonyms);
            this.gboxObjects.Controls.Add(this.chkViews);
            this.gboxObjects.Controls.Add(this.chkTables);
            this.gboxObjects.Location = new System.Drawing.Point(7, 48);
            this.gboxObjects.Name = "gboxObjects";
            this.gboxObjects.Size = new System.Drawing.Size(170, 408);
            this.gboxObjects.TabIndex = 21;
            this.gboxObjects.TabStop = false;
            this.gboxObjects.Text = "Objects:";
            // 
            // chkIgnoreWithNoMerge
            // 
            this.chkIgnoreWithNoMerge.AutoSize = true;
            this.chkIgnoreWithNoMerge.Checked = true;
            this.chkIgnoreWithNoMerge.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIgnoreWithNoMerge.Location = new System.Drawing.Point(213, 98);
            this.chkIgnoreWithNoMerge.Name = "chkIgnoreWithNoMerge";
            this.chkIgnoreWithNoMerge.Size = new System.Drawing.Size(137, 17);
            this.chkIgnoreWithNoMerge.TabIndex = 15;
            this.chkIgnoreWithNoMerge.Text = "Ignore With (No) Merge";
            this.chkIgnoreWithNoMerge.UseVisualStyleBackColor = true;
            // 
            // chkIgnoreCollation
            // 
            this.chkIgnoreCollation.AutoSize = true;
            this.chkIgnoreCollation.Checked = true;
            this.chkIgnoreCollation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIgnoreCollation.Location = new System.Drawing.Point(213, 121);
            this.chkIgnoreCollation.Name = "chkIgnoreCollation";
            this.chkIgnoreCollation.Size = new System.Drawing.Size(99, 17);
            this.chkIgnoreCollation.TabIndex = 16;
            this.chkIgnoreCollation.Text = "Ignore Collation";
            this.chkIgnoreCollation.UseVisualStyleBackColor = true;
            // 
            // chkIgnoreAnsiPadding
            // 
            this.chkIgnoreAnsiPadding.AutoSize = true;
            this.chkIgnoreAnsiPadding.Location = new System.Drawing.Point(213, 144);
            this.chkIgnoreAnsiPadding.Name = "chkIgnoreAnsiPadding";
            this.chkIgnoreAnsiPadding.Size = new System.Drawing.Size(126, 17);
            this.chkIgnoreAnsiPadding.TabIndex = 17;
            this.chkIgnoreAnsiPadding.Text = "Ignore ANSI Padding";
            this.chkIgnoreAnsiPadding.UseVisualStyleBackColor = true;
            // 
            // FormOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(356, 463);
            this.Controls.Add(this.chkIgnoreAnsiPadding);
            this.Controls.Add(this.chkIgnoreCollation);
            this.Controls.Add(this.chkIgnoreWithNoMerge);
            this.Controls.Add(this.gboxObjects);
            this.Controls.Add(this.chkIgnoreOrdinalValue);
            this.Controls.Add(this.panelInfo);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOptions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Comparison Options";
            this.TopMost = true;
            this.panelInfo.ResumeLayout(false);
            this.panelInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picAppIcon)).EndInit();
            this.gboxObjects.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Label lblFormTitle;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox picAppIcon;
        private System.Windows.Forms.Panel panelInfo;
        private System.Windows.Forms.CheckBox chkTables;
        private System.Windows.Forms.CheckBox chkViews;
        private System.Windows.Forms.CheckBox chkSynonyms;
        private System.Windows.Forms.CheckBox chkStoredProcedures;
        private System.Windows.Forms.CheckBox chkFunctions;
        private System.Windows.Forms.CheckBox chkIndexes;
        private System.Windows.Forms.CheckBox chkKeys;
        private System.Windows.Forms.CheckBox chkCheckConstraints;
        private System.Windows.Forms.CheckBox chkTriggers;
        private System.Windows.Forms.CheckBox chkRoles;
        private System.Windows.Forms.CheckBox chkUsers;
        private System.Windows.Forms.CheckBox chkSecurity;
        private System.Windows.Forms.CheckBox chkColumns;
        private System.Windows.Forms.CheckBox chkProgrammability;
        private System.Windows.Forms.CheckBox chkDatabase;
        private System.Windows.Forms.CheckBox chkIgnoreOrdinalValue;
        private System.Windows.Forms.GroupBox gboxObjects;
        private System.Windows.Forms.CheckBox chkIgnoreWithNoMerge;
        private System.Windows.Forms.CheckBox chkIgnoreCollation;
        private System.Windows.Forms.CheckBox chkIgnoreAnsiPadding;
    }
}
