namespace BelroRen.MSSQLSchemaDiff.Forms
{
   partial class FormSelectDatabases
   {
      private System.ComponentModel.IContainer components = null;

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Windows Form Designer generated code

      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSelectDatabases));
         this.lblServerNameLeft = new System.Windows.Forms.Label();
         this.cmbLeftServerName = new System.Windows.Forms.ComboBox();
         this.lblPasswordLeft = new System.Windows.Forms.Label();
         this.lblUserNameLeft = new System.Windows.Forms.Label();
         this.cmbLeftUserName = new System.Windows.Forms.ComboBox();
         this.txtLeftPassword = new System.Windows.Forms.TextBox();
         this.cmdCancel = new System.Windows.Forms.Button();
         this.gboxServerLogonLeft = new System.Windows.Forms.GroupBox();
         this.rbLeftSQLServerAuthentication = new System.Windows.Forms.RadioButton();
         this.rbLeftUseWindowsAuthentication = new System.Windows.Forms.RadioButton();
         this.gboxConnectToDatabaseLeft = new System.Windows.Forms.GroupBox();
         this.cmbLeftDatabaseName = new System.Windows.Forms.ComboBox();
         this.lblDatabaseNameLeft = new System.Windows.Forms.Label();
         this.cmdTestConnectionLeft = new System.Windows.Forms.Button();
         this.lblFormTitle = new System.Windows.Forms.Label();
         this.lblFormInstructions = new System.Windows.Forms.Label();
         this.gboxLeftDatabase = new System.Windows.Forms.GroupBox();
         this.gboxRightDatabase = new System.Windows.Forms.GroupBox();
         this.cmbRightServerName = new System.Windows.Forms.ComboBox();
         this.lblServerNameRight = new System.Windows.Forms.Label();
         this.gboxRightServerLogon = new System.Windows.Forms.GroupBox();
         this.rbRightSQLServerAuthentication = new System.Windows.Forms.RadioButton();
         this.rbRightUseWindowsAuthentication = new System.Windows.Forms.RadioButton();
         this.cmbRightUserName = new System.Windows.Forms.ComboBox();
         this.txtRightPassword = new System.Windows.Forms.TextBox();
         this.lblRightUserName = new System.Windows.Forms.Label();
         this.lblRightPassword = new System.Windows.Forms.Label();
         this.gboxRightConnectToDatabase = new System.Windows.Forms.GroupBox();
         this.cmbRightDatabaseName = new System.Windows.Forms.ComboBox();
         this.lblRightDatabaseName = new System.Windows.Forms.Label();
         this.cmdRightTestConnection = new System.Windows.Forms.Button();
         this.cmdOptions = new System.Windows.Forms.Button();
         this.picAppIcon = new System.Windows.Forms.PictureBox();
         this.cmdCompare = new System.Windows.Forms.Button();
         this.pnlHeader = new System.Windows.Forms.Panel();
         this.btnInformation = new System.Windows.Forms.Button();
         this.gboxServerLogonLeft.SuspendLayout();
         this.gboxConnectToDatabaseLeft.SuspendLayout();
         this.gboxLeftDatabase.SuspendLayout();
         this.gboxRightDatabase.SuspendLayout();
         this.gboxRightServerLogon.SuspendLayout();
         this.gboxRightConnectToDatabase.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.picAppIcon)).BeginInit();
         this.pnlHeader.SuspendLayout();
         this.SuspendLayout();
         // 
         // lblServerNameLeft
         // 
         this.lblServerNameLeft.AutoSize = true;
         this.lblServerNameLeft.Location = new System.Drawing.Point(12, 22);
         this.lblServerNameLeft.Name = "lblServerNameLeft";
         this.lblServerNameLeft.Size = new System.Drawing.Size(70, 13);
         this.lblServerNameLeft.TabIndex = 0;
         this.lblServerNameLeft.Text = "Server name:";
         this.lblServerNameLeft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // cmbLeftServerName
         // 
         this.cmbLeftServerName.FormattingEnabled = true;
         this.cmbLeftServerName.Location = new System.Drawing.Point(15, 38);
         this.cmbLeftServerName.Name = "cmbLeftServerName";
         this.cmbLeftServerName.Size = new System.Drawing.Size(311, 21);
         this.cmbLeftServerName.TabIndex = 0;
         this.cmbLeftServerName.SelectedIndexChanged += new System.EventHandler(this.cmbLeftServerName_SelectedIndexChanged);
         this.cmbLeftServerName.Leave += new System.EventHandler(this.cmbLeftServerName_Leave);
         // 
         // lblPasswordLeft
         // 
         this.lblPasswordLeft.AutoSize = true;
         this.lblPasswordLeft.Location = new System.Drawing.Point(26, 93);
         this.lblPasswordLeft.Name = "lblPasswordLeft";
         this.lblPasswordLeft.Size = new System.Drawing.Size(56, 13);
         this.lblPasswordLeft.TabIndex = 5;
         this.lblPasswordLeft.Text = "Password:";
         this.lblPasswordLeft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // lblUserNameLeft
         // 
         this.lblUserNameLeft.AutoSize = true;
         this.lblUserNameLeft.Location = new System.Drawing.Point(26, 69);
         this.lblUserNameLeft.Name = "lblUserNameLeft";
         this.lblUserNameLeft.Size = new System.Drawing.Size(61, 13);
         this.lblUserNameLeft.TabIndex = 4;
         this.lblUserNameLeft.Text = "User name:";
         this.lblUserNameLeft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // cmbLeftUserName
         // 
         this.cmbLeftUserName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
         this.cmbLeftUserName.Enabled = false;
         this.cmbLeftUserName.FormattingEnabled = true;
         this.cmbLeftUserName.Location = new System.Drawing.Point(93, 66);
         this.cmbLeftUserName.Name = "cmbLeftUserName";
         this.cmbLeftUserName.Size = new System.Drawing.Size(218, 21);
         this.cmbLeftUserName.TabIndex = 3;
         // 
         // txtLeftPassword
         // 
         this.txtLeftPassword.Enabled = false;
         this.txtLeftPassword.Location = new System.Drawing.Point(93, 93);
         this.txtLeftPassword.Name = "txtLeftPassword";
         this.txtLeftPassword.PasswordChar = '*';
         this.txtLeftPassword.Size = new System.Drawing.Size(218, 20);
         this.txtLeftPassword.TabIndex = 4;
         this.txtLeftPassword.UseSystemPasswordChar = true;
         // 
         // cmdCancel
         // 
         this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.cmdCancel.Location = new System.Drawing.Point(649, 384);
         this.cmdCancel.Name = "cmdCancel";
         this.cmdCancel.Size = new System.Drawing.Size(75, 23);
         this.cmdCancel.TabIndex = 17;
         this.cmdCancel.Text = "Cancel";
         this.cmdCancel.UseVisualStyleBackColor = true;
         // 
         // gboxServerLogonLeft
         // 
         this.gboxServerLogonLeft.Controls.Add(this.rbLeftSQLServerAuthentication);
         this.gboxServerLogonLeft.Controls.Add(this.rbLeftUseWindowsAuthentication);
         this.gboxServerLogonLeft.Controls.Add(this.cmbLeftUserName);
         this.gboxServerLogonLeft.Controls.Add(this.txtLeftPassword);
         this.gboxServerLogonLeft.Controls.Add(this.lblUserNameLeft);
         this.gboxServerLogonLeft.Controls.Add(this.lblPasswordLeft);
         this.gboxServerLogonLeft.Location = new System.Drawing.Point(15, 65);
         this.gboxServerLogonLeft.Name = "gboxServerLogonLeft";
         this.gboxServerLogonLeft.Size = new System.Drawing.Size(324, 126);
         this.gboxServerLogonLeft.TabIndex = 10;
         this.gboxServerLogonLeft.TabStop = false;
         this.gboxServerLogonLeft.Text = "Log on to the server";
         // 
         // rbLeftSQLServerAuthentication
         // 
         this.rbLeftSQLServerAuthentication.AutoSize = true;
         this.rbLeftSQLServerAuthentication.Location = new System.Drawing.Point(7, 43);
         this.rbLeftSQLServerAuthentication.Name = "rbLeftSQLServerAuthentication";
         this.rbLeftSQLServerAuthentication.Size = new System.Drawing.Size(173, 17);
         this.rbLeftSQLServerAuthentication.TabIndex = 2;
         this.rbLeftSQLServerAuthentication.TabStop = true;
         this.rbLeftSQLServerAuthentication.Text = "Use &SQL Server Authentication";
         this.rbLeftSQLServerAuthentication.UseVisualStyleBackColor = true;
         this.rbLeftSQLServerAuthentication.CheckedChanged += new System.EventHandler(this.rbLeftSQLServerAuthentication_CheckedChanged);
         // 
         // rbLeftUseWindowsAuthentication
         // 
         this.rbLeftUseWindowsAuthentication.AutoSize = true;
         this.rbLeftUseWindowsAuthentication.Location = new System.Drawing.Point(7, 20);
         this.rbLeftUseWindowsAuthentication.Name = "rbLeftUseWindowsAuthentication";
         this.rbLeftUseWindowsAuthentication.Size = new System.Drawing.Size(162, 17);
         this.rbLeftUseWindowsAuthentication.TabIndex = 1;
         this.rbLeftUseWindowsAuthentication.TabStop = true;
         this.rbLeftUseWindowsAuthentication.Text = "Use &Windows Authentication";
         this.rbLeftUseWindowsAuthentication.UseVisualStyleBackColor = true;
         // 
         // gboxConnectToDatabaseLeft
         // 
         this.gboxConnectToDatabaseLeft.Controls.Add(this.cmbLeftDatabaseName);
         this.gboxConnectToDatabaseLeft.Controls.Add(this.lblDatabaseNameLeft);
         this.gboxConnectToDatabaseLeft.Location = new System.Drawing.Point(16, 197);
         this.gboxConnectToDatabaseLeft.Name = "gboxConnectToDatabaseLeft";
         this.gboxConnectToDatabaseLeft.Size = new System.Drawing.Size(323, 71);
         this.gboxConnectToDatabaseLeft.TabIndex = 11;
         this.gboxConnectToDatabaseLeft.TabStop = false;
         this.gboxConnectToDatabaseLeft.Text = "Connect to a database:";
         // 
         // cmbLeftDatabaseName
         // 
         this.cmbLeftDatabaseName.FormattingEnabled = true;
         this.cmbLeftDatabaseName.Location = new System.Drawing.Point(19, 36);
         this.cmbLeftDatabaseName.Name = "cmbLeftDatabaseName";
         this.cmbLeftDatabaseName.Size = new System.Drawing.Size(291, 21);
         this.cmbLeftDatabaseName.TabIndex = 5;
         this.cmbLeftDatabaseName.Enter += new System.EventHandler(this.cmbLeftDatabaseName_Enter);
         // 
         // lblDatabaseNameLeft
         // 
         this.lblDatabaseNameLeft.AutoSize = true;
         this.lblDatabaseNameLeft.Location = new System.Drawing.Point(16, 20);
         this.lblDatabaseNameLeft.Name = "lblDatabaseNameLeft";
         this.lblDatabaseNameLeft.Size = new System.Drawing.Size(85, 13);
         this.lblDatabaseNameLeft.TabIndex = 4;
         this.lblDatabaseNameLeft.Text = "Database name:";
         this.lblDatabaseNameLeft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // cmdTestConnectionLeft
         // 
         this.cmdTestConnectionLeft.Location = new System.Drawing.Point(238, 274);
         this.cmdTestConnectionLeft.Name = "cmdTestConnectionLeft";
         this.cmdTestConnectionLeft.Size = new System.Drawing.Size(101, 23);
         this.cmdTestConnectionLeft.TabIndex = 6;
         this.cmdTestConnectionLeft.Text = "Test Connection";
         this.cmdTestConnectionLeft.UseVisualStyleBackColor = true;
         this.cmdTestConnectionLeft.Click += new System.EventHandler(this.cmdLeftTestConnection_Click);
         // 
         // lblFormTitle
         // 
         this.lblFormTitle.AutoSize = true;
         this.lblFormTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.lblFormTitle.Location = new System.Drawing.Point(10, 7);
         this.lblFormTitle.Name = "lblFormTitle";
         this.lblFormTitle.Size = new System.Drawing.Size(111, 13);
         this.lblFormTitle.TabIndex = 14;
         this.lblFormTitle.Text = "Select Databases:";
         // 
         // lblFormInstructions
         // 
         this.lblFormInstructions.Location = new System.Drawing.Point(33, 25);
         this.lblFormInstructions.Name = "lblFormInstructions";
         this.lblFormInstructions.Size = new System.Drawing.Size(641, 29);
         this.lblFormInstructions.TabIndex = 15;
         this.lblFormInstructions.Text = resources.GetString("lblFormInstructions.Text");
         // 
         // gboxLeftDatabase
         // 
         this.gboxLeftDatabase.Controls.Add(this.cmbLeftServerName);
         this.gboxLeftDatabase.Controls.Add(this.lblServerNameLeft);
         this.gboxLeftDatabase.Controls.Add(this.gboxServerLogonLeft);
         this.gboxLeftDatabase.Controls.Add(this.gboxConnectToDatabaseLeft);
         this.gboxLeftDatabase.Controls.Add(this.cmdTestConnectionLeft);
         this.gboxLeftDatabase.Location = new System.Drawing.Point(12, 73);
         this.gboxLeftDatabase.Name = "gboxLeftDatabase";
         this.gboxLeftDatabase.Size = new System.Drawing.Size(351, 305);
         this.gboxLeftDatabase.TabIndex = 17;
         this.gboxLeftDatabase.TabStop = false;
         this.gboxLeftDatabase.Text = "Left Database: ";
         // 
         // gboxRightDatabase
         // 
         this.gboxRightDatabase.Controls.Add(this.cmbRightServerName);
         this.gboxRightDatabase.Controls.Add(this.lblServerNameRight);
         this.gboxRightDatabase.Controls.Add(this.gboxRightServerLogon);
         this.gboxRightDatabase.Controls.Add(this.gboxRightConnectToDatabase);
         this.gboxRightDatabase.Controls.Add(this.cmdRightTestConnection);
         this.gboxRightDatabase.Location = new System.Drawing.Point(385, 73);
         this.gboxRightDatabase.Name = "gboxRightDatabase";
         this.gboxRightDatabase.Size = new System.Drawing.Size(351, 305);
         this.gboxRightDatabase.TabIndex = 18;
         this.gboxRightDatabase.TabStop = false;
         this.gboxRightDatabase.Text = "Right Database: ";
         // 
         // cmbRightServerName
         // 
         this.cmbRightServerName.FormattingEnabled = true;
         this.cmbRightServerName.Location = new System.Drawing.Point(15, 38);
         this.cmbRightServerName.Name = "cmbRightServerName";
         this.cmbRightServerName.Size = new System.Drawing.Size(311, 21);
         this.cmbRightServerName.TabIndex = 7;
         this.cmbRightServerName.SelectedIndexChanged += new System.EventHandler(this.cmbRightServerName_SelectedIndexChanged);
         this.cmbRightServerName.Leave += new System.EventHandler(this.cmbRightServerName_Leave);
         // 
         // lblServerNameRight
         // 
         this.lblServerNameRight.AutoSize = true;
         this.lblServerNameRight.Location = new System.Drawing.Point(12, 22);
         this.lblServerNameRight.Name = "lblServerNameRight";
         this.lblServerNameRight.Size = new System.Drawing.Size(70, 13);
         this.lblServerNameRight.TabIndex = 0;
         this.lblServerNameRight.Text = "Server name:";
         this.lblServerNameRight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // gboxRightServerLogon
         // 
         this.gboxRightServerLogon.Controls.Add(this.rbRightSQLServerAuthentication);
         this.gboxRightServerLogon.Controls.Add(this.rbRightUseWindowsAuthentication);
         this.gboxRightServerLogon.Controls.Add(this.cmbRightUserName);
         this.gboxRightServerLogon.Controls.Add(this.txtRightPassword);
         this.gboxRightServerLogon.Controls.Add(this.lblRightUserName);
         this.gboxRightServerLogon.Controls.Add(this.lblRightPassword);
         this.gboxRightServerLogon.Location = new System.Drawing.Point(15, 65);
         this.gboxRightServerLogon.Name = "gboxRightServerLogon";
         this.gboxRightServerLogon.Size = new System.Drawing.Size(324, 126);
         this.gboxRightServerLogon.TabIndex = 10;
         this.gboxRightServerLogon.TabStop = false;
         this.gboxRightServerLogon.Text = "Log on to the server";
         // 
         // rbRightSQLServerAuthentication
         // 
         this.rbRightSQLServerAuthentication.AutoSize = true;
         this.rbRightSQLServerAuthentication.Location = new System.Drawing.Point(7, 43);
         this.rbRightSQLServerAuthentication.Name = "rbRightSQLServerAuthentication";
         this.rbRightSQLServerAuthentication.Size = new System.Drawing.Size(173, 17);
         this.rbRightSQLServerAuthentication.TabIndex = 9;
         this.rbRightSQLServerAuthentication.TabStop = true;
         this.rbRightSQLServerAuthentication.Text = "Use &SQL Server Authentication";
         this.rbRightSQLServerAuthentication.UseVisualStyleBackColor = true;
         this.rbRightSQLServerAuthentication.CheckedChanged += new System.EventHandler(this.rbRightSQLServerAuthentication_CheckedChanged);
         // 
         // rbRightUseWindowsAuthentication
         // 
         this.rbRightUseWindowsAuthentication.AutoSize = true;
         this.rbRightUseWindowsAuthentication.Location = new System.Drawing.Point(7, 20);
         this.rbRightUseWindowsAuthentication.Name = "rbRightUseWindowsAuthentication";
         this.rbRightUseWindowsAuthentication.Size = new System.Drawing.Size(162, 17);
         this.rbRightUseWindowsAuthentication.TabIndex = 8;
         this.rbRightUseWindowsAuthentication.TabStop = true;
         this.rbRightUseWindowsAuthentication.Text = "Use &Windows Authentication";
         this.rbRightUseWindowsAuthentication.UseVisualStyleBackColor = true;
         // 
         // cmbRightUserName
         // 
         this.cmbRightUserName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
         this.cmbRightUserName.Enabled = false;
         this.cmbRightUserName.FormattingEnabled = true;
         this.cmbRightUserName.Location = new System.Drawing.Point(93, 66);
         this.cmbRightUserName.Name = "cmbRightUserName";
         this.cmbRightUserName.Size = new System.Drawing.Size(218, 21);
         this.cmbRightUserName.TabIndex = 10;
         // 
         // txtRightPassword
         // 
         this.txtRightPassword.Enabled = false;
         this.txtRightPassword.Location = new System.Drawing.Point(93, 93);
         this.txtRightPassword.Name = "txtRightPassword";
         this.txtRightPassword.PasswordChar = '*';
         this.txtRightPassword.Size = new System.Drawing.Size(218, 20);
         this.txtRightPassword.TabIndex = 11;
         this.txtRightPassword.UseSystemPasswordChar = true;
         // 
         // lblRightUserName
         // 
         this.lblRightUserName.AutoSize = true;
         this.lblRightUserName.Location = new System.Drawing.Point(26, 69);
         this.lblRightUserName.Name = "lblRightUserName";
         this.lblRightUserName.Size = new System.Drawing.Size(61, 13);
         this.lblRightUserName.TabIndex = 4;
         this.lblRightUserName.Text = "User name:";
         this.lblRightUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // lblRightPassword
         // 
         this.lblRightPassword.AutoSize = true;
         this.lblRightPassword.Location = new System.Drawing.Point(26, 93);
         this.lblRightPassword.Name = "lblRightPassword";
         this.lblRightPassword.Size = new System.Drawing.Size(56, 13);
         this.lblRightPassword.TabIndex = 5;
         this.lblRightPassword.Text = "Password:";
         this.lblRightPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // gboxRightConnectToDatabase
         // 
         this.gboxRightConnectToDatabase.Controls.Add(this.cmbRightDatabaseName);
         this.gboxRightConnectToDatabase.Controls.Add(this.lblRightDatabaseName);
         this.gboxRightConnectToDatabase.Location = new System.Drawing.Point(16, 197);
         this.gboxRightConnectToDatabase.Name = "gboxRightConnectToDatabase";
         this.gboxRightConnectToDatabase.Size = new System.Drawing.Size(323, 71);
         this.gboxRightConnectToDatabase.TabIndex = 11;
         this.gboxRightConnectToDatabase.TabStop = false;
         this.gboxRightConnectToDatabase.Text = "Connect to a database:";
         // 
         // cmbRightDatabaseName
         // 
         this.cmbRightDatabaseName.FormattingEnabled = true;
         this.cmbRightDatabaseName.Location = new System.Drawing.Point(19, 36);
         this.cmbRightDatabaseName.Name = "cmbRightDatabaseName";
         this.cmbRightDatabaseName.Size = new System.Drawing.Size(291, 21);
         this.cmbRightDatabaseName.TabIndex = 12;
         this.cmbRightDatabaseName.Enter += new System.EventHandler(this.cmbRightDatabaseName_Enter);
         // 
         // lblRightDatabaseName
         // 
         this.lblRightDatabaseName.AutoSize = true;
         this.lblRightDatabaseName.Location = new System.Drawing.Point(16, 20);
         this.lblRightDatabaseName.Name = "lblRightDatabaseName";
         this.lblRightDatabaseName.Size = new System.Drawing.Size(85, 13);
         this.lblRightDatabaseName.TabIndex = 4;
         this.lblRightDatabaseName.Text = "Database name:";
         this.lblRightDatabaseName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // cmdRightTestConnection
         // 
         this.cmdRightTestConnection.Location = new System.Drawing.Point(238, 274);
         this.cmdRightTestConnection.Name = "cmdRightTestConnection";
         this.cmdRightTestConnection.Size = new System.Drawing.Size(101, 23);
         this.cmdRightTestConnection.TabIndex = 13;
         this.cmdRightTestConnection.Text = "Test Connection";
         this.cmdRightTestConnection.UseVisualStyleBackColor = true;
         this.cmdRightTestConnection.Click += new System.EventHandler(this.cmdRightTestConnection_Click);
         // 
         // cmdOptions
         // 
         this.cmdOptions.Image = ((System.Drawing.Image)(resources.GetObject("cmdOptions.Image")));
         this.cmdOptions.Location = new System.Drawing.Point(12, 386);
         this.cmdOptions.Name = "cmdOptions";
         this.cmdOptions.Size = new System.Drawing.Size(88, 23);
         this.cmdOptions.TabIndex = 14;
         this.cmdOptions.Text = "Options";
         this.cmdOptions.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this.cmdOptions.UseVisualStyleBackColor = true;
         this.cmdOptions.Click += new System.EventHandler(this.cmdOptions_Click);
         // 
         // picAppIcon
         // 
         this.picAppIcon.Image = ((System.Drawing.Image)(resources.GetObject("picAppIcon.Image")));
         this.picAppIcon.Location = new System.Drawing.Point(693, 15);
         this.picAppIcon.Name = "picAppIcon";
         this.picAppIcon.Size = new System.Drawing.Size(34, 36);
         this.picAppIcon.TabIndex = 16;
         this.picAppIcon.TabStop = false;
         // 
         // cmdCompare
         // 
         this.cmdCompare.Image = ((System.Drawing.Image)(resources.GetObject("cmdCompare.Image")));
         this.cmdCompare.Location = new System.Drawing.Point(558, 384);
         this.cmdCompare.Name = "cmdCompare";
         this.cmdCompare.Size = new System.Drawing.Size(85, 23);
         this.cmdCompare.TabIndex = 16;
         this.cmdCompare.Text = "Compare";
         this.cmdCompare.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this.cmdCompare.UseVisualStyleBackColor = true;
         this.cmdCompare.Click += new System.EventHandler(this.cmdCompare_Click);
         // 
         // pnlHeader
         // 
         this.pnlHeader.BackColor = System.Drawing.SystemColors.Info;
         this.pnlHeader.Controls.Add(this.picAppIcon);
         this.pnlHeader.Controls.Add(this.lblFormInstructions);
         this.pnlHeader.Controls.Add(this.lblFormTitle);
         this.pnlHeader.Location = new System.Drawing.Point(0, -4);
         this.pnlHeader.Name = "pnlHeader";
         this.pnlHeader.Size = new System.Drawing.Size(736, 62);
         this.pnlHeader.TabIndex = 20;
         // 
         // btnInformation
         // 
         this.btnInformation.Image = ((System.Drawing.Image)(resources.GetObject("btnInformation.Image")));
         this.btnInformation.Location = new System.Drawing.Point(107, 386);
         this.btnInformation.Name = "btnInformation";
         this.btnInformation.Size = new System.Drawing.Size(88, 23);
         this.btnInformation.TabIndex = 15;
         this.btnInformation.Text = "Information";
         this.btnInformation.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this.btnInformation.UseVisualStyleBackColor = true;
         this.btnInformation.Click += new System.EventHandler(this.btnInformation_Click);
         // 
         // FormSelectDatabases
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.AutoSize = true;
         this.CancelButton = this.cmdCancel;
         this.ClientSize = new System.Drawing.Size(739, 417);
         this.Controls.Add(this.btnInformation);
         this.Controls.Add(this.pnlHeader);
         this.Controls.Add(this.cmdOptions);
         this.Controls.Add(this.gboxRightDatabase);
         this.Controls.Add(this.gboxLeftDatabase);
         this.Controls.Add(this.cmdCompare);
         this.Controls.Add(this.cmdCancel);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "FormSelectDatabases";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Text = "Select Databases and Options";
         this.TopMost = true;
         this.gboxServerLogonLeft.ResumeLayout(false);
         this.gboxServerLogonLeft.PerformLayout();
         this.gboxConnectToDatabaseLeft.ResumeLayout(false);
         this.gboxConnectToDatabaseLeft.PerformLayout();
         this.gboxLeftDatabase.ResumeLayout(false);
         this.gboxLeftDatabase.PerformLayout();
         this.gboxRightDatabase.ResumeLayout(false);
         this.gboxRightDatabase.PerformLayout();
         this.gboxRightServerLogon.ResumeLayout(false);
         this.gboxRightServerLogon.PerformLayout();
         this.gboxRightConnectToDatabase.ResumeLayout(false);
         this.gboxRightConnectToDatabase.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.picAppIcon)).EndInit();
         this.pnlHeader.ResumeLayout(false);
         this.pnlHeader.PerformLayout();
         this.ResumeLayout(false);

      }

      #endregion

      private System.Windows.Forms.Label lblServerNameLeft;
      private System.Windows.Forms.ComboBox cmbLeftServerName;
      private System.Windows.Forms.Label lblPasswordLeft;
      private System.Windows.Forms.Label lblUserNameLeft;
      private System.Windows.Forms.ComboBox cmbLeftUserName;
      private System.Windows.Forms.TextBox txtLeftPassword;
      private System.Windows.Forms.Button cmdCancel;
      private System.Windows.Forms.Button cmdCompare;
      private System.Windows.Forms.GroupBox gboxServerLogonLeft;
      private System.Windows.Forms.RadioButton rbLeftUseWindowsAuthentication;
      private System.Windows.Forms.RadioButton rbLeftSQLServerAuthentication;
      private System.Windows.Forms.GroupBox gboxConnectToDatabaseLeft;
      private System.Windows.Forms.ComboBox cmbLeftDatabaseName;
      private System.Windows.Forms.Label lblDatabaseNameLeft;
      private System.Windows.Forms.Button cmdTestConnectionLeft;
      private System.Windows.Forms.Label lblFormTitle;
      private System.Windows.Forms.Label lblFormInstructions;
      private System.Windows.Forms.PictureBox picAppIcon;
      private System.Windows.Forms.GroupBox gboxLeftDatabase;
      private System.Windows.Forms.GroupBox gboxRightDatabase;
      private System.Windows.Forms.ComboBox cmbRightServerName;
      private System.Windows.Forms.Label lblServerNameRight;
      private System.Windows.Forms.GroupBox gboxRightServerLogon;
      private System.Windows.Forms.RadioButton rbRightSQLServerAuthentication;
      private System.Windows.Forms.RadioButton rbRightUseWindowsAuthentication;
      private System.Windows.Forms.ComboBox cmbRightUserName;
      private System.Windows.Forms.TextBox txtRightPassword;
      private System.Windows.Forms.Label lblRightUserName;
      private System.Windows.Forms.Label lblRightPassword;
      private System.Windows.Forms.GroupBox gboxRightConnectToDatabase;
      private System.Windows.Forms.ComboBox cmbRightDatabaseName;
      private System.Windows.Forms.Label lblRightDatabaseName;
      private System.Windows.Forms.Button cmdRightTestConnection;
      private System.Windows.Forms.Button cmdOptions;
      private System.Windows.Forms.Panel pnlHeader;
      private System.Windows.Forms.Button btnInformation;
   }
}
