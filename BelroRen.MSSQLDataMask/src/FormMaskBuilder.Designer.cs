namespace BelroRen.MSSQLDataMask
{
    partial class FormMaskBuilder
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMaskBuilder));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.TreeTables = new System.Windows.Forms.TreeView();
            this.ImageListForTree = new System.Windows.Forms.ImageList(this.components);
            this.MenuStripMain = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.saveMasksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadMasksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.masksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generateScriptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.executeMasksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpDocToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuDiv1 = new System.Windows.Forms.ToolStripSeparator();
            this.freewareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuDiv2 = new System.Windows.Forms.ToolStripSeparator();
            this.belroRenWebsiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.DataGridColumns = new System.Windows.Forms.DataGridView();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.ButtonConnect = new System.Windows.Forms.ToolStripButton();
            this.ButtonDisconnect = new System.Windows.Forms.ToolStripButton();
            this.ButtonSaveMask = new System.Windows.Forms.ToolStripButton();
            this.ButtonOpenMask = new System.Windows.Forms.ToolStripButton();
            this.ButtonScriptMasks = new System.Windows.Forms.ToolStripButton();
            this.ButtonExecuteMask = new System.Windows.Forms.ToolStripButton();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.ImageListForDataGrid = new System.Windows.Forms.ImageList(this.components);
            this.MenuStripMain.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridColumns)).BeginInit();
            this.toolStrip.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TreeTables
            // 
            this.TreeTables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeTables.HideSelection = false;
            this.TreeTables.ImageIndex = 0;
            this.TreeTables.ImageList = this.ImageListForTree;
            this.TreeTables.ImeMode = System.Windows.Forms.ImeMode.On;
            this.TreeTables.Location = new System.Drawing.Point(0, 0);
            this.TreeTables.Name = "TreeTables";
            this.TreeTables.SelectedImageIndex = 1;
            this.TreeTables.ShowLines = false;
            this.TreeTables.Size = new System.Drawing.Size(249, 428);
            this.TreeTables.TabIndex = 0;
            this.TreeTables.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeTables_AfterSelect);
            this.TreeTables.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.TreeTables_BeforeSelect);
            // 
            // ImageListForTree
            // 
            this.ImageListForTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageListForTree.ImageStream")));
            this.ImageListForTree.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageListForTree.Images.SetKeyName(0, "Icon_Database.bmp");
            this.ImageListForTree.Images.SetKeyName(1, "Icon_Table.bmp");
            // 
            // MenuStripMain
            // 
            this.MenuStripMain.Dock = System.Windows.Forms.DockStyle.None;
            this.MenuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.masksToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.MenuStripMain.Location = new System.Drawing.Point(0, 0);
            this.MenuStripMain.Name = "MenuStripMain";
            this.MenuStripMain.Size = new System.Drawing.Size(938, 24);
            this.MenuStripMain.TabIndex = 2;
            this.MenuStripMain.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.disconnectToolStripMenuItem,
            this.toolStripMenuItem2,
            this.saveMasksToolStripMenuItem,
            this.loadMasksToolStripMenuItem,
            this.toolStripMenuItem3,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // connectToolStripMenuItem
            // 
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.connectToolStripMenuItem.Text = "Connect...";
            this.connectToolStripMenuItem.Click += new System.EventHandler(this.connectToolStripMenuItem_Click);
            // 
            // disconnectToolStripMenuItem
            // 
            this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
            this.disconnectToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.disconnectToolStripMenuItem.Text = "Disconnect";
            this.disconnectToolStripMenuItem.Click += new System.EventHandler(this.disconnectToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(130, 6);
            // 
            // saveMasksToolStripMenuItem
            // 
            this.saveMasksToolStripMenuItem.Name = "saveMasksToolStripMenuItem";
            this.saveMasksToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.saveMasksToolStripMenuItem.Text = "Save...";
            this.saveMasksToolStripMenuItem.Click += new System.EventHandler(this.saveMasksToolStripMenuItem_Click);
            // 
            // loadMasksToolStripMenuItem
            // 
            this.loadMasksToolStripMenuItem.Name = "loadMasksToolStripMenuItem";
            this.loadMasksToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.loadMasksToolStripMenuItem.Text = "Open...";
            this.loadMasksToolStripMenuItem.Click += new System.EventHandler(this.loadMasksToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(130, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // masksToolStripMenuItem
            // 
            this.masksToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.generateScriptToolStripMenuItem,
            this.executeMasksToolStripMenuItem});
            this.masksToolStripMenuItem.Name = "masksToolStripMenuItem";
            this.masksToolStripMenuItem.Size = new System.Drawing.Size(52, 20);
            this.masksToolStripMenuItem.Text = "Masks";
            // 
            // generateScriptToolStripMenuItem
            // 
            this.generateScriptToolStripMenuItem.Name = "generateScriptToolStripMenuItem";
            this.generateScriptToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.generateScriptToolStripMenuItem.Text = "Script...";
            this.generateScriptToolStripMenuItem.Click += new System.EventHandler(this.generateScriptToolStripMenuItem_Click);
            // 
            // executeMasksToolStripMenuItem
            // 
            this.executeMasksToolStripMenuItem.Name = "executeMasksToolStripMenuItem";
            this.executeMasksToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.executeMasksToolStripMenuItem.Text = "Execute";
            this.executeMasksToolStripMenuItem.Click += new System.EventHandler(this.executeMasksToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpDocToolStripMenuItem,
            this.toolStripMenuDiv1,
            this.freewareToolStripMenuItem,
            this.toolStripMenuDiv2,
            this.belroRenWebsiteToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // helpDocToolStripMenuItem
            // 
            this.helpDocToolStripMenuItem.Name = "helpDocToolStripMenuItem";
            this.helpDocToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.helpDocToolStripMenuItem.Text = "Help";
            this.helpDocToolStripMenuItem.Click += new System.EventHandler(this.helpDocToolStripMenuItem_Click);
            // 
            // toolStripMenuDiv1
            // 
            this.toolStripMenuDiv1.Name = "toolStripMenuDiv1";
            this.toolStripMenuDiv1.Size = new System.Drawing.Size(183, 6);
            // 
            // freewareToolStripMenuItem
            // 
            this.freewareToolStripMenuItem.Name = "freewareToolStripMenuItem";
            this.freewareToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.freewareToolStripMenuItem.Text = "Freeware";
            this.freewareToolStripMenuItem.Click += new System.EventHandler(this.freewareToolStripMenuItem_Click);
            // 
            // toolStripMenuDiv2
            // 
            this.toolStripMenuDiv2.Name = "toolStripMenuDiv2";
            this.toolStripMenuDiv2.Size = new System.Drawing.Size(183, 6);
            // 
            // belroRenWebsiteToolStripMenuItem
            // 
            this.belroRenWebsiteToolStripMenuItem.Name = "belroRenWebsiteToolStripMenuItem";
            this.belroRenWebsiteToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.belroRenWebsiteToolStripMenuItem.Text = "BelroRen Website";
            this.belroRenWebsiteToolStripMenuItem.Click += new System.EventHandler(this.belroRenWebsiteToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.aboutToolStripMenuItem.Text = "About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.TreeTables);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.AutoScroll = true;
            this.splitContainer.Panel2.Controls.Add(this.DataGridColumns);
            this.splitContainer.Size = new System.Drawing.Size(938, 428);
            this.splitContainer.SplitterDistance = 249;
            this.splitContainer.TabIndex = 4;
            // 
            // DataGridColumns
            // 
            this.DataGridColumns.AllowUserToAddRows = false;
            this.DataGridColumns.AllowUserToDeleteRows = false;
            this.DataGridColumns.AllowUserToResizeRows = false;
            this.DataGridColumns.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DataGridColumns.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.DataGridColumns.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DataGridColumns.DefaultCellStyle = dataGridViewCellStyle2;
            this.DataGridColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataGridColumns.Location = new System.Drawing.Point(0, 0);
            this.DataGridColumns.MultiSelect = false;
            this.DataGridColumns.Name = "DataGridColumns";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DataGridColumns.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.DataGridColumns.RowHeadersVisible = false;
            this.DataGridColumns.ShowEditingIcon = false;
            this.DataGridColumns.Size = new System.Drawing.Size(685, 428);
            this.DataGridColumns.TabIndex = 2;
            this.DataGridColumns.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.DataGridColumns_MouseDoubleClick);
            this.DataGridColumns.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridColumns_CellContentClick);
            // 
            // toolStrip
            // 
            this.toolStrip.BackColor = System.Drawing.SystemColors.Control;
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ButtonConnect,
            this.ButtonDisconnect,
            this.ButtonSaveMask,
            this.ButtonOpenMask,
            this.ButtonScriptMasks,
            this.ButtonExecuteMask});
            this.toolStrip.Location = new System.Drawing.Point(3, 24);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(277, 25);
            this.toolStrip.TabIndex = 5;
            this.toolStrip.Text = "ToolStrip";
            // 
            // ButtonConnect
            // 
            this.ButtonConnect.Image = ((System.Drawing.Image)(resources.GetObject("ButtonConnect.Image")));
            this.ButtonConnect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonConnect.Name = "ButtonConnect";
            this.ButtonConnect.Size = new System.Drawing.Size(72, 22);
            this.ButtonConnect.Text = "Connect";
            this.ButtonConnect.Click += new System.EventHandler(this.ButtonConnect_Click);
            // 
            // ButtonDisconnect
            // 
            this.ButtonDisconnect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ButtonDisconnect.Image = ((System.Drawing.Image)(resources.GetObject("ButtonDisconnect.Image")));
            this.ButtonDisconnect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonDisconnect.Name = "ButtonDisconnect";
            this.ButtonDisconnect.Size = new System.Drawing.Size(23, 22);
            this.ButtonDisconnect.Text = "Disconnect";
            this.ButtonDisconnect.Click += new System.EventHandler(this.ButtonDisconnect_Click);
            // 
            // ButtonSaveMask
            // 
            this.ButtonSaveMask.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ButtonSaveMask.Image = ((System.Drawing.Image)(resources.GetObject("ButtonSaveMask.Image")));
            this.ButtonSaveMask.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonSaveMask.Name = "ButtonSaveMask";
            this.ButtonSaveMask.Size = new System.Drawing.Size(23, 22);
            this.ButtonSaveMask.Text = "Save";
            this.ButtonSaveMask.Click += new System.EventHandler(this.ButtonSaveMask_Click);
            // 
            // ButtonOpenMask
            // 
            this.ButtonOpenMask.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ButtonOpenMask.Image = ((System.Drawing.Image)(resources.GetObject("ButtonOpenMask.Image")));
            this.ButtonOpenMask.ImageTransparentColor = System.Drawing.Color.Red;
            this.ButtonOpenMask.Name = "ButtonOpenMask";
            this.ButtonOpenMask.Size = new System.Drawing.Size(23, 22);
            this.ButtonOpenMask.Text = "Open";
            this.ButtonOpenMask.Click += new System.EventHandler(this.ButtonOpenMask_Click);
            // 
            // ButtonScriptMasks
            // 
            this.ButtonScriptMasks.Image = ((System.Drawing.Image)(resources.GetObject("ButtonScriptMasks.Image")));
            this.ButtonScriptMasks.ImageTransparentColor = System.Drawing.Color.Red;
            this.ButtonScriptMasks.Name = "ButtonScriptMasks";
            this.ButtonScriptMasks.Size = new System.Drawing.Size(57, 22);
            this.ButtonScriptMasks.Text = "Script";
            this.ButtonScriptMasks.Click += new System.EventHandler(this.ButtonScriptMasks_Click);
            // 
            // ButtonExecuteMask
            // 
            this.ButtonExecuteMask.Image = ((System.Drawing.Image)(resources.GetObject("ButtonExecuteMask.Image")));
            this.ButtonExecuteMask.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonExecuteMask.Name = "ButtonExecuteMask";
            this.ButtonExecuteMask.Size = new System.Drawing.Size(67, 22);
            this.ButtonExecuteMask.Text = "Execute";
            this.ButtonExecuteMask.Click += new System.EventHandler(this.ButtonExecuteMask_Click);
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.AutoScroll = true;
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainer);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(938, 428);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(938, 477);
            this.toolStripContainer1.TabIndex = 6;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.MenuStripMain);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip);
            // 
            // ImageListForDataGrid
            // 
            this.ImageListForDataGrid.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageListForDataGrid.ImageStream")));
            this.ImageListForDataGrid.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageListForDataGrid.Images.SetKeyName(0, "Icon_ColumnPrimaryKey.bmp");
            this.ImageListForDataGrid.Images.SetKeyName(1, "Icon_ColumnForeignKey.bmp");
            this.ImageListForDataGrid.Images.SetKeyName(2, "Icon_ColumnStandard.bmp");
            this.ImageListForDataGrid.Images.SetKeyName(3, "Icon_DropDown.bmp");
            this.ImageListForDataGrid.Images.SetKeyName(4, "Icon_Blank.bmp");
            // 
            // FormMaskBuilder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(938, 477);
            this.Controls.Add(this.toolStripContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.MenuStripMain;
            this.Name = "FormMaskBuilder";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MSSQL.DataMask";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMaskBuilder_FormClosing);
            this.MenuStripMain.ResumeLayout(false);
            this.MenuStripMain.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DataGridColumns)).EndInit();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView TreeTables;
        private System.Windows.Forms.MenuStrip MenuStripMain;
        private System.Windows.Forms.ImageList ImageListForTree;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton ButtonConnect;
        private System.Windows.Forms.ToolStripButton ButtonDisconnect;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.DataGridView DataGridColumns;
        private System.Windows.Forms.ImageList ImageListForDataGrid;
        private System.Windows.Forms.ToolStripButton ButtonSaveMask;
        private System.Windows.Forms.ToolStripButton ButtonExecuteMask;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem freewareToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuDiv2;
        private System.Windows.Forms.ToolStripMenuItem belroRenWebsiteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton ButtonOpenMask;
        private System.Windows.Forms.ToolStripButton ButtonScriptMasks;
        private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveMasksToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadMasksToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem masksToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem generateScriptToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem executeMasksToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem helpDocToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuDiv1;
    }
}
