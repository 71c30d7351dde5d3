namespace BelroRen.MSSQLSchemaDiff.Forms
{
    partial class FormMain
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.ObjectTree = new System.Windows.Forms.TreeView();
            this.ImageListForTree = new System.Windows.Forms.ImageList(this.components);
            this.MenuStripMain = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SchemaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CompareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewDifferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.viewMatchingButUnequalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMismatchRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMismatchLeftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMatchingAndEqualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.showLegendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpDocToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuDiv1 = new System.Windows.Forms.ToolStripSeparator();
            this.freewareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuDiv2 = new System.Windows.Forms.ToolStripSeparator();
            this.belroRenWebsiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitterBody = new System.Windows.Forms.SplitContainer();
            this.splitterDatabaseNames = new System.Windows.Forms.SplitContainer();
            this.txtLeftDatabaseHeader = new System.Windows.Forms.TextBox();
            this.txtLeftDatabase = new System.Windows.Forms.TextBox();
            this.txtRightDatabase = new System.Windows.Forms.TextBox();
            this.txtRightDatabaseLabel = new System.Windows.Forms.TextBox();
            this.DataGridSchemaObjects = new System.Windows.Forms.DataGridView();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.ButtonCompare = new System.Windows.Forms.ToolStripButton();
            this.ButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.Button_ViewAll = new System.Windows.Forms.ToolStripButton();
            this.Button_ViewAllDifferences = new System.Windows.Forms.ToolStripButton();
            this.Button_ViewUnequal = new System.Windows.Forms.ToolStripButton();
            this.Button_ViewMissingRight = new System.Windows.Forms.ToolStripButton();
            this.Button_ViewMissingLeft = new System.Windows.Forms.ToolStripButton();
            this.Button_ViewEqual = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.Button_Legend = new System.Windows.Forms.ToolStripButton();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.ImageListForDataGrid = new System.Windows.Forms.ImageList(this.components);
            this.ImageListForDepressedButtons = new System.Windows.Forms.ImageList(this.components);
            this.MenuStripMain.SuspendLayout();
            this.splitterBody.Panel1.SuspendLayout();
            this.splitterBody.Panel2.SuspendLayout();
            this.splitterBody.SuspendLayout();
            this.splitterDatabaseNames.Panel1.SuspendLayout();
            this.splitterDatabaseNames.Panel2.SuspendLayout();
            this.splitterDatabaseNames.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridSchemaObjects)).BeginInit();
            this.toolStrip.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ObjectTree
            // 
            this.ObjectTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ObjectTree.HideSelection = false;
            this.ObjectTree.ImageIndex = 0;
            this.ObjectTree.ImageList = this.ImageListForTree;
            this.ObjectTree.ImeMode = System.Windows.Forms.ImeMode.On;
            this.ObjectTree.Location = new System.Drawing.Point(0, 0);
            this.ObjectTree.Name = "ObjectTree";
            this.ObjectTree.SelectedImageIndex = 0;
            this.ObjectTree.ShowLines = false;
            this.ObjectTree.Size = new System.Drawing.Size(249, 424);
            this.ObjectTree.TabIndex = 0;
            this.ObjectTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeTables_AfterSelect);
            this.ObjectTree.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.TreeTables_BeforeSelect);
            // 
            // ImageListForTree
            // 
            this.ImageListForTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageListForTree.ImageStream")));
            this.ImageListForTree.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageListForTree.Images.SetKeyName(0, "ObjectFolders.ico");
            this.ImageListForTree.Images.SetKeyName(1, "ObjectColumns.ico");
            this.ImageListForTree.Images.SetKeyName(2, "ObjectForeignKeys.ico");
            this.ImageListForTree.Images.SetKeyName(3, "ObjectFunctions.ico");
            this.ImageListForTree.Images.SetKeyName(4, "ObjectIndexes.ico");
            this.ImageListForTree.Images.SetKeyName(5, "ObjectRoles.ico");
            this.ImageListForTree.Images.SetKeyName(6, "ObjectStoredProcedures.ico");
            this.ImageListForTree.Images.SetKeyName(7, "ObjectSynonyms.ico");
            this.ImageListForTree.Images.SetKeyName(8, "ObjectTables.ico");
            this.ImageListForTree.Images.SetKeyName(9, "ObjectTriggers.ico");
            this.ImageListForTree.Images.SetKeyName(10, "ObjectUsers.ico");
            this.ImageListForTree.Images.SetKeyName(11, "ObjectViews.ico");
            this.ImageListForTree.Images.SetKeyName(12, "ObjectDatabases.bmp");
            this.ImageListForTree.Images.SetKeyName(13, "ObjectDefaultConstraints.ico");
            this.ImageListForTree.Images.SetKeyName(14, "ObjectPrimaryKeys.ico");
            this.ImageListForTree.Images.SetKeyName(15, "ObjectCheckConstraints.ico");
            this.ImageListForTree.Images.SetKeyName(16, "ObjectClusteredIndexes.ico");
            this.ImageListForTree.Images.SetKeyName(17, "SchemaLeft.ico");
            this.ImageListForTree.Images.SetKeyName(18, "SchemaRight.ico");
            // 
            // MenuStripMain
            // 
            this.MenuStripMain.Dock = System.Windows.Forms.DockStyle.None;
            this.MenuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.SchemaToolStripMenuItem,
            this.viewToolStripMenuItem,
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
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // SchemaToolStripMenuItem
            // 
            this.SchemaToolStripMenuItem.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.SchemaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CompareToolStripMenuItem,
            this.refreshToolStripMenuItem});
            this.SchemaToolStripMenuItem.Name = "SchemaToolStripMenuItem";
            this.SchemaToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.SchemaToolStripMenuItem.Text = "Schema";
            // 
            // CompareToolStripMenuItem
            // 
            this.CompareToolStripMenuItem.Name = "CompareToolStripMenuItem";
            this.CompareToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.CompareToolStripMenuItem.Text = "Compare...";
            this.CompareToolStripMenuItem.Click += new System.EventHandler(this.executeCompareToolStripMenuItem_Click);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewAllToolStripMenuItem,
            this.viewDifferencesToolStripMenuItem,
            this.toolStripMenuItem2,
            this.viewMatchingButUnequalToolStripMenuItem,
            this.viewMismatchRightToolStripMenuItem,
            this.viewMismatchLeftToolStripMenuItem,
            this.viewMatchingAndEqualToolStripMenuItem,
            this.toolStripMenuItem1,
            this.showLegendToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.viewToolStripMenuItem.Text = "View";
            // 
            // viewAllToolStripMenuItem
            // 
            this.viewAllToolStripMenuItem.Name = "viewAllToolStripMenuItem";
            this.viewAllToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.viewAllToolStripMenuItem.Text = "View All";
            this.viewAllToolStripMenuItem.Click += new System.EventHandler(this.viewAllToolStripMenuItem_Click);
            // 
            // viewDifferencesToolStripMenuItem
            // 
            this.viewDifferencesToolStripMenuItem.Name = "viewDifferencesToolStripMenuItem";
            this.viewDifferencesToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.viewDifferencesToolStripMenuItem.Text = "View All Differences";
            this.viewDifferencesToolStripMenuItem.Click += new System.EventHandler(this.viewDifferencesToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(218, 6);
            // 
            // viewMatchingButUnequalToolStripMenuItem
            // 
            this.viewMatchingButUnequalToolStripMenuItem.Checked = true;
            this.viewMatchingButUnequalToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.viewMatchingButUnequalToolStripMenuItem.Name = "viewMatchingButUnequalToolStripMenuItem";
            this.viewMatchingButUnequalToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.viewMatchingButUnequalToolStripMenuItem.Text = "View Matching but Unequal";
            this.viewMatchingButUnequalToolStripMenuItem.Click += new System.EventHandler(this.viewMatchingButUnequalToolStripMenuItem_Click);
            // 
            // viewMismatchRightToolStripMenuItem
            // 
            this.viewMismatchRightToolStripMenuItem.Checked = true;
            this.viewMismatchRightToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.viewMismatchRightToolStripMenuItem.Name = "viewMismatchRightToolStripMenuItem";
            this.viewMismatchRightToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.viewMismatchRightToolStripMenuItem.Text = "View Mismatch Right";
            this.viewMismatchRightToolStripMenuItem.Click += new System.EventHandler(this.viewMismatchRightToolStripMenuItem_Click);
            // 
            // viewMismatchLeftToolStripMenuItem
            // 
            this.viewMismatchLeftToolStripMenuItem.Checked = true;
            this.viewMismatchLeftToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.viewMismatchLeftToolStripMenuItem.Name = "viewMismatchLeftToolStripMenuItem";
            this.viewMismatchLeftToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.viewMismatchLeftToolStripMenuItem.Text = "View Mismatch Left";
            this.viewMismatchLeftToolStripMenuItem.Click += new System.EventHandler(this.viewMismatchLeftToolStripMenuItem_Click);
            // 
            // viewMatchingAndEqualToolStripMenuItem
            // 
            this.viewMatchingAndEqualToolStripMenuItem.Checked = true;
            this.viewMatchingAndEqualToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.viewMatchingAndEqualToolStripMenuItem.Name = "viewMatchingAndEqualToolStripMenuItem";
            this.viewMatchingAndEqualToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.viewMatchingAndEqualToolStripMenuItem.Text = "View Matching and Equal";
            this.viewMatchingAndEqualToolStripMenuItem.Click += new System.EventHandler(this.viewMatchingAndEqualToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(218, 6);
            // 
            // showLegendToolStripMenuItem
            // 
            this.showLegendToolStripMenuItem.Name = "showLegendToolStripMenuItem";
            this.showLegendToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.showLegendToolStripMenuItem.Text = "Show Legend...";
            this.showLegendToolStripMenuItem.Click += new System.EventHandler(this.showLegendToolStripMenuItem_Click);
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
            // splitterBody
            // 
            this.splitterBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitterBody.Location = new System.Drawing.Point(0, 0);
            this.splitterBody.Name = "splitterBody";
            // 
            // splitterBody.Panel1
            // 
            this.splitterBody.Panel1.Controls.Add(this.ObjectTree);
            // 
            // splitterBody.Panel2
            // 
            this.splitterBody.Panel2.Controls.Add(this.splitterDatabaseNames);
            this.splitterBody.Panel2.Controls.Add(this.DataGridSchemaObjects);
            this.splitterBody.Size = new System.Drawing.Size(938, 424);
            this.splitterBody.SplitterDistance = 249;
            this.splitterBody.TabIndex = 4;
            // 
            // splitterDatabaseNames
            // 
            this.splitterDatabaseNames.BackColor = System.Drawing.SystemColors.Info;
            this.splitterDatabaseNames.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitterDatabaseNames.Location = new System.Drawing.Point(0, 0);
            this.splitterDatabaseNames.Name = "splitterDatabaseNames";
            // 
            // splitterDatabaseNames.Panel1
            // 
            this.splitterDatabaseNames.Panel1.BackColor = System.Drawing.SystemColors.Info;
            this.splitterDatabaseNames.Panel1.Controls.Add(this.txtLeftDatabaseHeader);
            this.splitterDatabaseNames.Panel1.Controls.Add(this.txtLeftDatabase);
            this.splitterDatabaseNames.Panel1MinSize = 56;
            // 
            // splitterDatabaseNames.Panel2
            // 
            this.splitterDatabaseNames.Panel2.BackColor = System.Drawing.SystemColors.Info;
            this.splitterDatabaseNames.Panel2.Controls.Add(this.txtRightDatabase);
            this.splitterDatabaseNames.Panel2.Controls.Add(this.txtRightDatabaseLabel);
            this.splitterDatabaseNames.Panel2MinSize = 56;
            this.splitterDatabaseNames.Size = new System.Drawing.Size(685, 22);
            this.splitterDatabaseNames.SplitterDistance = 339;
            this.splitterDatabaseNames.TabIndex = 3;
            // 
            // txtLeftDatabaseHeader
            // 
            this.txtLeftDatabaseHeader.BackColor = System.Drawing.SystemColors.Info;
            this.txtLeftDatabaseHeader.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtLeftDatabaseHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLeftDatabaseHeader.Location = new System.Drawing.Point(6, 5);
            this.txtLeftDatabaseHeader.Name = "txtLeftDatabaseHeader";
            this.txtLeftDatabaseHeader.ReadOnly = true;
            this.txtLeftDatabaseHeader.Size = new System.Drawing.Size(30, 13);
            this.txtLeftDatabaseHeader.TabIndex = 3;
            this.txtLeftDatabaseHeader.Text = "Left:";
            // 
            // txtLeftDatabase
            // 
            this.txtLeftDatabase.BackColor = System.Drawing.SystemColors.Info;
            this.txtLeftDatabase.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtLeftDatabase.Location = new System.Drawing.Point(37, 5);
            this.txtLeftDatabase.Name = "txtLeftDatabase";
            this.txtLeftDatabase.ReadOnly = true;
            this.txtLeftDatabase.Size = new System.Drawing.Size(600, 13);
            this.txtLeftDatabase.TabIndex = 2;
            this.txtLeftDatabase.Text = "?";
            // 
            // txtRightDatabase
            // 
            this.txtRightDatabase.BackColor = System.Drawing.SystemColors.Info;
            this.txtRightDatabase.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtRightDatabase.Location = new System.Drawing.Point(44, 5);
            this.txtRightDatabase.Name = "txtRightDatabase";
            this.txtRightDatabase.ReadOnly = true;
            this.txtRightDatabase.Size = new System.Drawing.Size(600, 13);
            this.txtRightDatabase.TabIndex = 3;
            this.txtRightDatabase.Text = "?";
            // 
            // txtRightDatabaseLabel
            // 
            this.txtRightDatabaseLabel.BackColor = System.Drawing.SystemColors.Info;
            this.txtRightDatabaseLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtRightDatabaseLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRightDatabaseLabel.Location = new System.Drawing.Point(6, 5);
            this.txtRightDatabaseLabel.Name = "txtRightDatabaseLabel";
            this.txtRightDatabaseLabel.ReadOnly = true;
            this.txtRightDatabaseLabel.Size = new System.Drawing.Size(100, 13);
            this.txtRightDatabaseLabel.TabIndex = 1;
            this.txtRightDatabaseLabel.Text = "Right:";
            // 
            // DataGridSchemaObjects
            // 
            this.DataGridSchemaObjects.AllowUserToAddRows = false;
            this.DataGridSchemaObjects.AllowUserToDeleteRows = false;
            this.DataGridSchemaObjects.AllowUserToResizeRows = false;
            this.DataGridSchemaObjects.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DataGridSchemaObjects.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.DataGridSchemaObjects.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DataGridSchemaObjects.DefaultCellStyle = dataGridViewCellStyle2;
            this.DataGridSchemaObjects.Location = new System.Drawing.Point(0, 26);
            this.DataGridSchemaObjects.MultiSelect = false;
            this.DataGridSchemaObjects.Name = "DataGridSchemaObjects";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DataGridSchemaObjects.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.DataGridSchemaObjects.RowHeadersVisible = false;
            this.DataGridSchemaObjects.ShowEditingIcon = false;
            this.DataGridSchemaObjects.Size = new System.Drawing.Size(685, 400);
            this.DataGridSchemaObjects.TabIndex = 1;
            this.DataGridSchemaObjects.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DataGridSchemaObjects_ColumnHeaderMouseClick);
            this.DataGridSchemaObjects.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridSchemaObjects_CellContentClick);
            // 
            // toolStrip
            // 
            this.toolStrip.BackColor = System.Drawing.Color.WhiteSmoke;
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ButtonCompare,
            this.ButtonRefresh,
            this.toolStripSeparator2,
            this.Button_ViewAll,
            this.Button_ViewAllDifferences,
            this.Button_ViewUnequal,
            this.Button_ViewMissingRight,
            this.Button_ViewMissingLeft,
            this.Button_ViewEqual,
            this.toolStripSeparator3,
            this.Button_Legend});
            this.toolStrip.Location = new System.Drawing.Point(3, 24);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(300, 29);
            this.toolStrip.TabIndex = 5;
            this.toolStrip.Text = "ToolStrip";
            // 
            // ButtonCompare
            // 
            this.ButtonCompare.Image = ((System.Drawing.Image)(resources.GetObject("ButtonCompare.Image")));
            this.ButtonCompare.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ButtonCompare.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonCompare.Name = "ButtonCompare";
            this.ButtonCompare.Size = new System.Drawing.Size(76, 26);
            this.ButtonCompare.Text = "Compare";
            this.ButtonCompare.ToolTipText = "Compare Databases";
            this.ButtonCompare.Click += new System.EventHandler(this.ButtonCompare_Click);
            // 
            // ButtonRefresh
            // 
            this.ButtonRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ButtonRefresh.Image = global::BelroRen.MSSQLSchemaDiff.Properties.Resources.Refresh;
            this.ButtonRefresh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ButtonRefresh.ImageTransparentColor = System.Drawing.Color.Yellow;
            this.ButtonRefresh.Name = "ButtonRefresh";
            this.ButtonRefresh.Size = new System.Drawing.Size(23, 26);
            this.ButtonRefresh.ToolTipText = "Re-Compare Databases";
            this.ButtonRefresh.Click += new System.EventHandler(this.ButtonRefresh_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 29);
            // 
            // Button_ViewAll
            // 
            this.Button_ViewAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Button_ViewAll.Image = global::BelroRen.MSSQLSchemaDiff.Properties.Resources.ViewAll;
            this.Button_ViewAll.ImageTransparentColor = System.Drawing.Color.Yellow;
            this.Button_ViewAll.Name = "Button_ViewAll";
            this.Button_ViewAll.Size = new System.Drawing.Size(23, 26);
            this.Button_ViewAll.Text = "*";
            this.Button_ViewAll.ToolTipText = "View All";
            this.Button_ViewAll.Click += new System.EventHandler(this.Button_ViewAll_Click);
            // 
            // Button_ViewAllDifferences
            // 
            this.Button_ViewAllDifferences.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Button_ViewAllDifferences.Image = global::BelroRen.MSSQLSchemaDiff.Properties.Resources.ViewAllDifferences;
            this.Button_ViewAllDifferences.ImageTransparentColor = System.Drawing.Color.Yellow;
            this.Button_ViewAllDifferences.Name = "Button_ViewAllDifferences";
            this.Button_ViewAllDifferences.Size = new System.Drawing.Size(23, 26);
            this.Button_ViewAllDifferences.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.Button_ViewAllDifferences.ToolTipText = "View All Differences";
            this.Button_ViewAllDifferences.Click += new System.EventHandler(this.Button_ViewAllDifferences_Click);
            // 
            // Button_ViewUnequal
            // 
            this.Button_ViewUnequal.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Button_ViewUnequal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Button_ViewUnequal.Image = ((System.Drawing.Image)(resources.GetObject("Button_ViewUnequal.Image")));
            this.Button_ViewUnequal.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.Button_ViewUnequal.ImageTransparentColor = System.Drawing.Color.Yellow;
            this.Button_ViewUnequal.Name = "Button_ViewUnequal";
            this.Button_ViewUnequal.Size = new System.Drawing.Size(27, 26);
            this.Button_ViewUnequal.ToolTipText = "View Matching but Unequal";
            this.Button_ViewUnequal.Click += new System.EventHandler(this.Button_ViewUnequal_Click);
            // 
            // Button_ViewMissingRight
            // 
            this.Button_ViewMissingRight.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Button_ViewMissingRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Button_ViewMissingRight.Image = ((System.Drawing.Image)(resources.GetObject("Button_ViewMissingRight.Image")));
            this.Button_ViewMissingRight.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.Button_ViewMissingRight.ImageTransparentColor = System.Drawing.Color.Yellow;
            this.Button_ViewMissingRight.Name = "Button_ViewMissingRight";
            this.Button_ViewMissingRight.Size = new System.Drawing.Size(27, 26);
            this.Button_ViewMissingRight.ToolTipText = "View Mismatch Right";
            this.Button_ViewMissingRight.Click += new System.EventHandler(this.Button_ViewMissingRight_Click);
            // 
            // Button_ViewMissingLeft
            // 
            this.Button_ViewMissingLeft.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Button_ViewMissingLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Button_ViewMissingLeft.Image = ((System.Drawing.Image)(resources.GetObject("Button_ViewMissingLeft.Image")));
            this.Button_ViewMissingLeft.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.Button_ViewMissingLeft.ImageTransparentColor = System.Drawing.Color.Yellow;
            this.Button_ViewMissingLeft.Name = "Button_ViewMissingLeft";
            this.Button_ViewMissingLeft.Size = new System.Drawing.Size(27, 26);
            this.Button_ViewMissingLeft.ToolTipText = "View Mismatch Left";
            this.Button_ViewMissingLeft.Click += new System.EventHandler(this.Button_ViewMissingLeft_Click);
            // 
            // Button_ViewEqual
            // 
            this.Button_ViewEqual.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Button_ViewEqual.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Button_ViewEqual.Image = ((System.Drawing.Image)(resources.GetObject("Button_ViewEqual.Image")));
            this.Button_ViewEqual.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.Button_ViewEqual.ImageTransparentColor = System.Drawing.Color.Yellow;
            this.Button_ViewEqual.Name = "Button_ViewEqual";
            this.Button_ViewEqual.Size = new System.Drawing.Size(27, 26);
            this.Button_ViewEqual.ToolTipText = "View Matching and Equal";
            this.Button_ViewEqual.Click += new System.EventHandler(this.Button_ViewEqual_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 29);
            // 
            // Button_Legend
            // 
            this.Button_Legend.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Button_Legend.Image = global::BelroRen.MSSQLSchemaDiff.Properties.Resources.Legend;
            this.Button_Legend.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.Button_Legend.ImageTransparentColor = System.Drawing.Color.Yellow;
            this.Button_Legend.Name = "Button_Legend";
            this.Button_Legend.Size = new System.Drawing.Size(23, 26);
            this.Button_Legend.Text = "toolStripButton1";
            this.Button_Legend.ToolTipText = "Show Legend";
            this.Button_Legend.Click += new System.EventHandler(this.Button_Legend_Click);
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.AutoScroll = true;
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitterBody);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(938, 424);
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
            this.ImageListForDataGrid.Images.SetKeyName(0, "SchemaBlank.ico");
            this.ImageListForDataGrid.Images.SetKeyName(1, "SchemaEqual.ico");
            this.ImageListForDataGrid.Images.SetKeyName(2, "SchemaLeft.ico");
            this.ImageListForDataGrid.Images.SetKeyName(3, "SchemaRight.ico");
            this.ImageListForDataGrid.Images.SetKeyName(4, "SchemasUnequal.ico");
            this.ImageListForDataGrid.Images.SetKeyName(5, "ViewSideBySide.ico");
            // 
            // ImageListForDepressedButtons
            // 
            this.ImageListForDepressedButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageListForDepressedButtons.ImageStream")));
            this.ImageListForDepressedButtons.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageListForDepressedButtons.Images.SetKeyName(0, "ButtonEqual.png");
            this.ImageListForDepressedButtons.Images.SetKeyName(1, "ButtonDepressedEqual.png");
            this.ImageListForDepressedButtons.Images.SetKeyName(2, "ButtonUnequal.png");
            this.ImageListForDepressedButtons.Images.SetKeyName(3, "ButtonDepressedUnequal.png");
            this.ImageListForDepressedButtons.Images.SetKeyName(4, "ButtonMissingRight.png");
            this.ImageListForDepressedButtons.Images.SetKeyName(5, "ButtonDepressedMissingRight.png");
            this.ImageListForDepressedButtons.Images.SetKeyName(6, "ButtonMissingLeft.png");
            this.ImageListForDepressedButtons.Images.SetKeyName(7, "ButtonDepressedMissingLeft.png");
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(938, 477);
            this.Controls.Add(this.toolStripContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.MenuStripMain;
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MSSQL.SchemaDiff";
            this.Shown += new System.EventHandler(this.FormMain_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Resize += new System.EventHandler(this.FormMain_Resize);
            this.MenuStripMain.ResumeLayout(false);
            this.MenuStripMain.PerformLayout();
            this.splitterBody.Panel1.ResumeLayout(false);
            this.splitterBody.Panel2.ResumeLayout(false);
            this.splitterBody.ResumeLayout(false);
            this.splitterDatabaseNames.Panel1.ResumeLayout(false);
            this.splitterDatabaseNames.Panel1.PerformLayout();
            this.splitterDatabaseNames.Panel2.ResumeLayout(false);
            this.splitterDatabaseNames.Panel2.PerformLayout();
            this.splitterDatabaseNames.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DataGridSchemaObjects)).EndInit();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TreeView ObjectTree;
        private System.Windows.Forms.MenuStrip MenuStripMain;
        private System.Windows.Forms.ImageList ImageListForTree;
        private System.Windows.Forms.SplitContainer splitterBody;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.DataGridView DataGridSchemaObjects;
        private System.Windows.Forms.ImageList ImageListForDataGrid;
        private System.Windows.Forms.ToolStripButton ButtonCompare;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem freewareToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuDiv2;
        private System.Windows.Forms.ToolStripMenuItem belroRenWebsiteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SchemaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CompareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpDocToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuDiv1;
        private System.Windows.Forms.SplitContainer splitterDatabaseNames;
        private System.Windows.Forms.TextBox txtLeftDatabaseHeader;
        private System.Windows.Forms.TextBox txtLeftDatabase;
        private System.Windows.Forms.TextBox txtRightDatabase;
        private System.Windows.Forms.TextBox txtRightDatabaseLabel;
        private System.Windows.Forms.ToolStripButton ButtonRefresh;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton Button_ViewAll;
        private System.Windows.Forms.ToolStripButton Button_ViewUnequal;
        private System.Windows.Forms.ToolStripButton Button_ViewMissingRight;
        private System.Windows.Forms.ToolStripButton Button_ViewMissingLeft;
        private System.Windows.Forms.ToolStripButton Button_ViewEqual;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton Button_Legend;
        private System.Windows.Forms.ImageList ImageListForDepressedButtons;
        private System.Windows.Forms.ToolStripButton Button_ViewAllDifferences;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewDifferencesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewMatchingButUnequalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewMismatchRightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewMismatchLeftToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewMatchingAndEqualToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem showLegendToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
    }
}
