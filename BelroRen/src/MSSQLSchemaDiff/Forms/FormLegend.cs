/*
 * Fixed-size dialog that shows two resource images, a color legend and the button icons, above an
 * Ok button.
 */
#region Namespaces
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
#endregion


namespace BelroRen.MSSQLSchemaDiff.Forms
{
	public class FormLegend : Form
	{
		private PictureBox picbox_Colors;
		private PictureBox picbox_ButtonIcons;
		/// <summary>
		/// Set as CancelButton with DialogResult.Cancel, so both Ok and Esc close a modal showing
		/// of the dialog.
		/// </summary>
		private Button buttonOK;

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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLegend));
            this.picbox_Colors = new System.Windows.Forms.PictureBox();
            this.picbox_ButtonIcons = new System.Windows.Forms.PictureBox();
            this.buttonOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picbox_Colors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbox_ButtonIcons)).BeginInit();
            this.SuspendLayout();
            // 
            // picbox_Colors
            // 
            this.picbox_Colors.Image = global::BelroRen.MSSQLSchemaDiff.Properties.Resources.Help_LegendColors;
            this.picbox_Colors.Location = new System.Drawing.Point(9, 16);
            this.picbox_Colors.Name = "picbox_Colors";
            this.picbox_Colors.Size = new System.Drawing.Size(324, 73);
            this.picbox_Colors.TabIndex = 0;
            this.picbox_Colors.TabStop = false;
            // 
            // picbox_ButtonIcons
            // 
            this.picbox_ButtonIcons.Image = global::BelroRen.MSSQLSchemaDiff.Properties.Resources.Help_ButtonIcons;
            this.picbox_ButtonIcons.Location = new System.Drawing.Point(9, 95);
            this.picbox_ButtonIcons.Name = "picbox_ButtonIcons";
            this.picbox_ButtonIcons.Size = new System.Drawing.Size(324, 178);
            this.picbox_ButtonIcons.TabIndex = 1;
            this.picbox_ButtonIcons.TabStop = false;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonOK.Location = new System.Drawing.Point(130, 279);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 24);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "Ok";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // FormLegend
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(343, 312);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.picbox_ButtonIcons);
            this.Controls.Add(this.picbox_Colors);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormLegend";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Legend";
            ((System.ComponentModel.ISupportInitialize)(this.picbox_Colors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbox_ButtonIcons)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		public FormLegend()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
	}
}
