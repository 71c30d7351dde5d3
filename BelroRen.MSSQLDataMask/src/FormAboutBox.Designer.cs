namespace BelroRen.MSSQLDataMask
{
    partial class FormAboutBox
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAboutBox));
            this.btnOk = new System.Windows.Forms.Button();
            this.lblCorpProduct = new System.Windows.Forms.Label();
            this.lblVersionBuild = new System.Windows.Forms.Label();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtFeedback = new System.Windows.Forms.TextBox();
            this.linkMailTo = new System.Windows.Forms.LinkLabel();
            this.txtFreewareNote = new System.Windows.Forms.TextBox();
            this.lnkCompanyWebsite = new System.Windows.Forms.LinkLabel();
            this.picRedBorderFadeIn = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.picAppIcon = new System.Windows.Forms.PictureBox();
            this.picLine = new System.Windows.Forms.PictureBox();
            this.picTopLogobar = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picRedBorderFadeIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAppIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTopLogobar)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnOk.Location = new System.Drawing.Point(317, 259);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblCorpProduct
            // 
            this.lblCorpProduct.AutoSize = true;
            this.lblCorpProduct.Location = new System.Drawing.Point(60, 92);
            this.lblCorpProduct.Name = "lblCorpProduct";
            this.lblCorpProduct.Size = new System.Drawing.Size(118, 13);
            this.lblCorpProduct.TabIndex = 7;
            this.lblCorpProduct.Text = "Company  -  Application";
            // 
            // lblVersionBuild
            // 
            this.lblVersionBuild.AutoSize = true;
            this.lblVersionBuild.Location = new System.Drawing.Point(60, 110);
            this.lblVersionBuild.Name = "lblVersionBuild";
            this.lblVersionBuild.Size = new System.Drawing.Size(104, 13);
            this.lblVersionBuild.TabIndex = 8;
            this.lblVersionBuild.Text = "Version 0.0  (Build 0)";
            // 
            // lblCopyright
            // 
            this.lblCopyright.AutoSize = true;
            this.lblCopyright.Location = new System.Drawing.Point(60, 128);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(78, 13);
            this.lblCopyright.TabIndex = 9;
            this.lblCopyright.Text = "Copyright 9999";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(60, 148);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(0, 13);
            this.lblDescription.TabIndex = 10;
            // 
            // txtFeedback
            // 
            this.txtFeedback.BackColor = System.Drawing.SystemColors.Control;
            this.txtFeedback.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtFeedback.Location = new System.Drawing.Point(63, 195);
            this.txtFeedback.Multiline = true;
            this.txtFeedback.Name = "txtFeedback";
            this.txtFeedback.ReadOnly = true;
            this.txtFeedback.Size = new System.Drawing.Size(304, 50);
            this.txtFeedback.TabIndex = 12;
            this.txtFeedback.Text = "Please forward bugs or product enhancement suggestions to:";
            // 
            // linkMailTo
            // 
            this.linkMailTo.AutoSize = true;
            this.linkMailTo.Location = new System.Drawing.Point(70, 212);
            this.linkMailTo.Name = "linkMailTo";
            this.linkMailTo.Size = new System.Drawing.Size(200, 13);
            this.linkMailTo.TabIndex = 13;
            this.linkMailTo.TabStop = true;
            this.linkMailTo.Text = "mailto:feedback@toolvendor.example";
            this.linkMailTo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkMailTo_LinkClicked);
            // 
            // txtFreewareNote
            // 
            this.txtFreewareNote.BackColor = System.Drawing.SystemColors.Control;
            this.txtFreewareNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFreewareNote.Location = new System.Drawing.Point(61, 156);
            this.txtFreewareNote.Multiline = true;
            this.txtFreewareNote.Name = "txtFreewareNote";
            this.txtFreewareNote.Size = new System.Drawing.Size(331, 22);
            this.txtFreewareNote.TabIndex = 14;
            this.txtFreewareNote.Text = "Application is a freeware product; free to use and free to distribute.";
            // 
            // lnkCompanyWebsite
            // 
            this.lnkCompanyWebsite.AutoSize = true;
            this.lnkCompanyWebsite.Location = new System.Drawing.Point(70, 227);
            this.lnkCompanyWebsite.Name = "lnkCompanyWebsite";
            this.lnkCompanyWebsite.Size = new System.Drawing.Size(147, 13);
            this.lnkCompanyWebsite.TabIndex = 15;
            this.lnkCompanyWebsite.TabStop = true;
            this.lnkCompanyWebsite.Text = "http://www.toolvendor.example/";
            this.lnkCompanyWebsite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkCompanyWebsite_LinkClicked);
            // 
            // picRedBorderFadeIn
            // 
            this.picRedBorderFadeIn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picRedBorderFadeIn.Image = ((System.Drawing.Image)(resources.GetObject("picRedBorderFadeIn.Image")));
            this.picRedBorderFadeIn.Location = new System.Drawing.Point(180, 0);
            this.picRedBorderFadeIn.Name = "picRedBorderFadeIn";
            this.picRedBorderFadeIn.Size = new System.Drawing.Size(226, 69);
            this.picRedBorderFadeIn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picRedBorderFadeIn.TabIndex = 16;
            this.picRedBorderFadeIn.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::BelroRen.MSSQLDataMask.Properties.Resources.Logo;
            this.pictureBox2.Location = new System.Drawing.Point(0, 8);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(168, 61);
            this.pictureBox2.TabIndex = 17;
            this.pictureBox2.TabStop = false;
            // 
            // picAppIcon
            // 
            this.picAppIcon.Image = global::BelroRen.MSSQLDataMask.Properties.Resources.Icon_MSSQL_DataMask;
            this.picAppIcon.Location = new System.Drawing.Point(12, 90);
            this.picAppIcon.Name = "picAppIcon";
            this.picAppIcon.Size = new System.Drawing.Size(33, 33);
            this.picAppIcon.TabIndex = 5;
            this.picAppIcon.TabStop = false;
            // 
            // picLine
            // 
            this.picLine.BackColor = System.Drawing.Color.Firebrick;
            this.picLine.Location = new System.Drawing.Point(0, 69);
            this.picLine.Name = "picLine";
            this.picLine.Size = new System.Drawing.Size(406, 4);
            this.picLine.TabIndex = 4;
            this.picLine.TabStop = false;
            // 
            // picTopLogobar
            // 
            this.picTopLogobar.BackColor = System.Drawing.Color.White;
            this.picTopLogobar.Dock = System.Windows.Forms.DockStyle.Top;
            this.picTopLogobar.Location = new System.Drawing.Point(0, 0);
            this.picTopLogobar.Name = "picTopLogobar";
            this.picTopLogobar.Size = new System.Drawing.Size(404, 69);
            this.picTopLogobar.TabIndex = 2;
            this.picTopLogobar.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(350, 110);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 18);
            this.label1.TabIndex = 18;
            this.label1.Text = "Beta";
            this.label1.Visible = false;
            // 
            // FormAboutBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(404, 294);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.picRedBorderFadeIn);
            this.Controls.Add(this.lnkCompanyWebsite);
            this.Controls.Add(this.txtFreewareNote);
            this.Controls.Add(this.linkMailTo);
            this.Controls.Add(this.txtFeedback);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.lblVersionBuild);
            this.Controls.Add(this.lblCorpProduct);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.picAppIcon);
            this.Controls.Add(this.picLine);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.picTopLogobar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(410, 320);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(410, 320);
            this.Name = "FormAboutBox";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About ...";
            this.Load += new System.EventHandler(this.FormAboutBox_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picRedBorderFadeIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAppIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTopLogobar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.PictureBox picTopLogobar;
        private System.Windows.Forms.PictureBox picLine;
        private System.Windows.Forms.PictureBox picAppIcon;
        private System.Windows.Forms.Label lblCorpProduct;
        private System.Windows.Forms.Label lblVersionBuild;
        private System.Windows.Forms.Label lblCopyright;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox txtFeedback;
        private System.Windows.Forms.LinkLabel linkMailTo;
        private System.Windows.Forms.TextBox txtFreewareNote;
        private System.Windows.Forms.LinkLabel lnkCompanyWebsite;
        private System.Windows.Forms.PictureBox picRedBorderFadeIn;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label1;
    }
}
