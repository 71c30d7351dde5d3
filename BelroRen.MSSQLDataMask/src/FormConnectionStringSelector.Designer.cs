namespace BelroRen.MSSQLDataMask
    {
    partial class FormConnectionStringSelector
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelroRen.MSSQLDataMask.FormConnectionStringSelector));
            this.lblServerName = new System.Windows.Forms.Label();
            this.cmbServerName = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbUserName = new System.Windows.Forms.ComboBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdConnect = new System.Windows.Forms.Button();
            this.gboxServerLogon = new System.Windows.Forms.GroupBox();
            this.rbSQLServerAuthentication = new System.Windows.Forms.RadioButton();
            this.rbUseWindowsAuthentication = new System.Windows.Forms.RadioButton();
            this.gboxConnectToDatabase = new System.Windows.Forms.GroupBox();
            this.cmbDatabaseName = new System.Windows.Forms.ComboBox();
            this.lblDatabaseName = new System.Windows.Forms.Label();
            this.cmdTestConnection = new System.Windows.Forms.Button();
            this.gboxServerLogon.SuspendLayout();
            this.gboxConnectToDatabase.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblServerName
            // 
            this.lblServerName.AutoSize = true;
            this.lblServerName.Location = new System.Drawing.Point(12, 9);
            this.lblServerName.Name = "lblServerName";
            this.lblServerName.Size = new System.Drawing.Size(70, 13);
            this.lblServerName.TabIndex = 0;
            this.lblServerName.Text = "Server name:";
            this.lblServerName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbServerName
            // 
            this.cmbServerName.FormattingEnabled = true;
            this.cmbServerName.Location = new System.Drawing.Point(15, 25);
            this.cmbServerName.Name = "cmbServerName";
            this.cmbServerName.Size = new System.Drawing.Size(311, 21);
            this.cmbServerName.TabIndex = 3;
            this.cmbServerName.SelectedIndexChanged += new System.EventHandler(this.cmbServerName_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 93);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Password:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(26, 69);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "User name:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbUserName
            // 
            this.cmbUserName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.cmbUserName.Enabled = false;
            this.cmbUserName.FormattingEnabled = true;
            this.cmbUserName.Location = new System.Drawing.Point(93, 66);
            this.cmbUserName.Name = "cmbUserName";
            this.cmbUserName.Size = new System.Drawing.Size(218, 21);
            this.cmbUserName.TabIndex = 6;
            // 
            // txtPassword
            // 
            this.txtPassword.Enabled = false;
            this.txtPassword.Location = new System.Drawing.Point(93, 93);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(218, 20);
            this.txtPassword.TabIndex = 7;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(263, 275);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 8;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // cmdConnect
            // 
            this.cmdConnect.Location = new System.Drawing.Point(182, 275);
            this.cmdConnect.Name = "cmdConnect";
            this.cmdConnect.Size = new System.Drawing.Size(75, 23);
            this.cmdConnect.TabIndex = 9;
            this.cmdConnect.Text = "Connect";
            this.cmdConnect.UseVisualStyleBackColor = true;
            this.cmdConnect.Click += new System.EventHandler(this.cmdConnect_Click);
            // 
            // gboxServerLogon
            // 
            this.gboxServerLogon.Controls.Add(this.rbSQLServerAuthentication);
            this.gboxServerLogon.Controls.Add(this.rbUseWindowsAuthentication);
            this.gboxServerLogon.Controls.Add(this.cmbUserName);
            this.gboxServerLogon.Controls.Add(this.txtPassword);
            this.gboxServerLogon.Controls.Add(this.label2);
            this.gboxServerLogon.Controls.Add(this.label1);
            this.gboxServerLogon.Location = new System.Drawing.Point(15, 52);
            this.gboxServerLogon.Name = "gboxServerLogon";
            this.gboxServerLogon.Size = new System.Drawing.Size(324, 126);
            this.gboxServerLogon.TabIndex = 10;
            this.gboxServerLogon.TabStop = false;
            this.gboxServerLogon.Text = "Log on to the server";
            // 
            // rbSQLServerAuthentication
            // 
            this.rbSQLServerAuthentication.AutoSize = true;
            this.rbSQLServerAuthentication.Location = new System.Drawing.Point(7, 43);
            this.rbSQLServerAuthentication.Name = "rbSQLServerAuthentication";
            this.rbSQLServerAuthentication.Size = new System.Drawing.Size(173, 17);
            this.rbSQLServerAuthentication.TabIndex = 1;
            this.rbSQLServerAuthentication.TabStop = true;
            this.rbSQLServerAuthentication.Text = "Use &SQL Server Authentication";
            this.rbSQLServerAuthentication.UseVisualStyleBackColor = true;
            this.rbSQLServerAuthentication.CheckedChanged += new System.EventHandler(this.rbSQLServerAuthentication_CheckedChanged);
            // 
            // rbUseWindowsAuthentication
            // 
            this.rbUseWindowsAuthentication.AutoSize = true;
            this.rbUseWindowsAuthentication.Location = new System.Drawing.Point(7, 20);
            this.rbUseWindowsAuthentication.Name = "rbUseWindowsAuthentication";
            this.rbUseWindowsAuthentication.Size = new System.Drawing.Size(162, 17);
            this.rbUseWindowsAuthentication.TabIndex = 0;
            this.rbUseWindowsAuthentication.TabStop = true;
            this.rbUseWindowsAuthentication.Text = "Use &Windows Authentication";
            this.rbUseWindowsAuthentication.UseVisualStyleBackColor = true;
            // 
            // gboxConnectToDatabase
            // 
            this.gboxConnectToDatabase.Controls.Add(this.cmbDatabaseName);
            this.gboxConnectToDatabase.Controls.Add(this.lblDatabaseName);
            this.gboxConnectToDatabase.Location = new System.Drawing.Point(16, 184);
            this.gboxConnectToDatabase.Name = "gboxConnectToDatabase";
            this.gboxConnectToDatabase.Size = new System.Drawing.Size(323, 71);
            this.gboxConnectToDatabase.TabIndex = 11;
            this.gboxConnectToDatabase.TabStop = false;
            this.gboxConnectToDatabase.Text = "Connect to a database:";
            // 
            // cmbDatabaseName
            // 
            this.cmbDatabaseName.FormattingEnabled = true;
            this.cmbDatabaseName.Location = new System.Drawing.Point(19, 36);
            this.cmbDatabaseName.Name = "cmbDatabaseName";
            this.cmbDatabaseName.Size = new System.Drawing.Size(291, 21);
            this.cmbDatabaseName.TabIndex = 5;
            this.cmbDatabaseName.Enter += new System.EventHandler(this.cmbDatabaseName_Enter);
            // 
            // lblDatabaseName
            // 
            this.lblDatabaseName.AutoSize = true;
            this.lblDatabaseName.Location = new System.Drawing.Point(16, 20);
            this.lblDatabaseName.Name = "lblDatabaseName";
            this.lblDatabaseName.Size = new System.Drawing.Size(85, 13);
            this.lblDatabaseName.TabIndex = 4;
            this.lblDatabaseName.Text = "Database name:";
            this.lblDatabaseName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmdTestConnection
            // 
            this.cmdTestConnection.Location = new System.Drawing.Point(15, 275);
            this.cmdTestConnection.Name = "cmdTestConnection";
            this.cmdTestConnection.Size = new System.Drawing.Size(101, 23);
            this.cmdTestConnection.TabIndex = 12;
            this.cmdTestConnection.Text = "Test Connection";
            this.cmdTestConnection.UseVisualStyleBackColor = true;
            this.cmdTestConnection.Click += new System.EventHandler(this.cmdTestConnection_Click);
            // 
            // FormConnectionStringSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(340, 304);
            this.ControlBox = false;
            this.Controls.Add(this.cmdTestConnection);
            this.Controls.Add(this.gboxConnectToDatabase);
            this.Controls.Add(this.gboxServerLogon);
            this.Controls.Add(this.cmdConnect);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmbServerName);
            this.Controls.Add(this.lblServerName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConnectionStringSelector";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SQL Connection";
            this.TopMost = true;
            this.gboxServerLogon.ResumeLayout(false);
            this.gboxServerLogon.PerformLayout();
            this.gboxConnectToDatabase.ResumeLayout(false);
            this.gboxConnectToDatabase.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblServerName;
        private System.Windows.Forms.ComboBox cmbServerName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbUserName;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdConnect;
        private System.Windows.Forms.GroupBox gboxServerLogon;
        private System.Windows.Forms.RadioButton rbUseWindowsAuthentication;
        private System.Windows.Forms.RadioButton rbSQLServerAuthentication;
        private System.Windows.Forms.GroupBox gboxConnectToDatabase;
        private System.Windows.Forms.ComboBox cmbDatabaseName;
        private System.Windows.Forms.Label lblDatabaseName;
        private System.Windows.Forms.Button cmdTestConnection;
        }
    }
