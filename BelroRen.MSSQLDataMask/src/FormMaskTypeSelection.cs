/*
 * Presents a dialog where the user picks a masking method for one database column and enters that
 * method's settings. The caller fills the Table* properties and calls PaintForm. PaintForm loads
 * the mask types that DataTypeUtilities allows for the column and restores the earlier choice and
 * its parameters. Each change of list selection sets the description texts and sample picture. It
 * then routes through a PaintMaskDataEntryBoxes overload to the four-settings overload, which
 * shows or hides two text boxes and two combo boxes. Keys typed into the text boxes are filtered
 * by the data type kept in each box's Tag. Accept validates the entries for the chosen mask,
 * writes TableColumnMaskType and TableColumnMaskParameter, and closes with OK only when they pass.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace BelroRen.MSSQLDataMask
{
    /// <summary>
    /// The caller supplies the column description through the Table* properties and reads the
    /// result back from TableColumnMaskType and TableColumnMaskParameter after the dialog closes
    /// with OK.
    /// </summary>
    public class FormMaskTypeSelection : System.Windows.Forms.Form
    {
        /// <summary>
        /// Width in pixels that PaintTextBox treats as the cap for a computed text box width. It is
        /// also the starting width in InitializeComponent and the default Width of TextBoxSettings.
        /// </summary>
        public const int MaxTextBoxWidth = 175;
        /// <summary>
        /// Height given to the first text box when it is painted for the "&lt;list&gt;:" entry, so
        /// list items can be typed one per line.
        /// </summary>
        public const int ListBoxHeight = 160;

        
        /// <summary>
        /// Owns the ImageList created with it in InitializeComponent, so disposing this container
        /// releases the image list.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListBox lstMaskType;
        private System.Windows.Forms.Label lblSelectMaskType;
        /// <summary>
        /// Has no DialogResult of its own, so the form only closes with OK when cmdAccept_Click
        /// sets DialogResult after validation passes.
        /// </summary>
        private System.Windows.Forms.Button cmdAccept;
        /// <summary>
        /// Its DialogResult is Cancel and it is the form's CancelButton, so Cancel or Escape closes
        /// the dialog without touching the mask properties.
        /// </summary>
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Label lblMaskCategoryTitle;
        private System.Windows.Forms.TextBox txtMaskCategoryDescription;
        private TextBox txtMaskTypeDescription;
        private Label lblMaskTypeTitle;
        private Label lblTextBox1;
        private TextBox txtTextBox1;
        private TextBox txtTextBox2;
        private Label lblTextBox2;
        /// <summary>
        /// Sits at nearly the same position as txtTextBox1, and cmbComboBox2 sits where txtTextBox2
        /// sits. The paint logic shows only one control of each pair, so they never overlap on
        /// screen.
        /// </summary>
        private ComboBox cmbComboBox1;
        private ComboBox cmbComboBox2;
        private Label lblComboBox1;
        private Label lblComboBox2;
        private Label lblSelectMaskParameters;
        private Label lblExample;
        /// <summary>
        /// Sample images are looked up by the key names assigned in InitializeComponent, such as
        /// "MaskScrubNull.png". A key used in the selection handler must match one of those names.
        /// </summary>
        private ImageList ImageListMaskType;
        /// <summary>
        /// Shows the sample image for the selected mask. The previous image is disposed when a new
        /// one replaces it.
        /// </summary>
        private PictureBox PicBoxSampleOutput;
        /// <summary>
        /// Groups the sample image, titles and descriptions. The four-settings paint overload hides
        /// it when "&lt; no mask &gt;" is selected.
        /// </summary>
        private Panel PanelMaskInformation;
        /// <summary>
        /// Read-only header that PaintForm fills with the table and column names.
        /// </summary>
        private TextBox txtTableFieldName;
        

        /// <summary>
        /// When disposing is true, the components container is released first, which frees the
        /// image list. The base call then disposes the form and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out every control and wires the list, accept and key-press handlers. The
        /// entry controls share screen rows at about y 272 and y 298 because the paint methods show
        /// only one kind in each row.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMaskTypeSelection));
            this.lstMaskType = new System.Windows.Forms.ListBox();
            this.lblSelectMaskType = new System.Windows.Forms.Label();
            this.cmdAccept = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.lblMaskCategoryTitle = new System.Windows.Forms.Label();
            this.txtMaskCategoryDescription = new System.Windows.Forms.TextBox();
            this.txtMaskTypeDescription = new System.Windows.Forms.TextBox();
            this.lblMaskTypeTitle = new System.Windows.Forms.Label();
            this.lblTextBox1 = new System.Windows.Forms.Label();
            this.txtTextBox1 = new System.Windows.Forms.TextBox();
            this.txtTextBox2 = new System.Windows.Forms.TextBox();
            this.lblTextBox2 = new System.Windows.Forms.Label();
            this.cmbComboBox1 = new System.Windows.Forms.ComboBox();
            this.cmbComboBox2 = new System.Windows.Forms.ComboBox();
            this.lblComboBox1 = new System.Windows.Forms.Label();
            this.lblComboBox2 = new System.Windows.Forms.Label();
            this.lblSelectMaskParameters = new System.Windows.Forms.Label();
            this.lblExample = new System.Windows.Forms.Label();
            this.ImageListMaskType = new System.Windows.Forms.ImageList(this.components);
            this.PicBoxSampleOutput = new System.Windows.Forms.PictureBox();
            this.PanelMaskInformation = new System.Windows.Forms.Panel();
            this.txtTableFieldName = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxSampleOutput)).BeginInit();
            this.PanelMaskInformation.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstMaskType
            // 
            this.lstMaskType.FormattingEnabled = true;
            this.lstMaskType.Location = new System.Drawing.Point(12, 62);
            this.lstMaskType.Name = "lstMaskType";
            this.lstMaskType.Size = new System.Drawing.Size(236, 173);
            this.lstMaskType.TabIndex = 0;
            this.lstMaskType.SelectedIndexChanged += new System.EventHandler(this.lstMaskType_SelectedIndexChanged);
            // 
            // lblSelectMaskType
            // 
            this.lblSelectMaskType.AutoSize = true;
            this.lblSelectMaskType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectMaskType.Location = new System.Drawing.Point(4, 46);
            this.lblSelectMaskType.Name = "lblSelectMaskType";
            this.lblSelectMaskType.Size = new System.Drawing.Size(113, 13);
            this.lblSelectMaskType.TabIndex = 1;
            this.lblSelectMaskType.Text = "Select Mask Type:";
            // 
            // cmdAccept
            // 
            this.cmdAccept.ForeColor = System.Drawing.Color.Black;
            this.cmdAccept.Location = new System.Drawing.Point(404, 468);
            this.cmdAccept.Name = "cmdAccept";
            this.cmdAccept.Size = new System.Drawing.Size(75, 23);
            this.cmdAccept.TabIndex = 2;
            this.cmdAccept.Text = "Accept";
            this.cmdAccept.UseVisualStyleBackColor = true;
            this.cmdAccept.Click += new System.EventHandler(this.cmdAccept_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(485, 468);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // lblMaskCategoryTitle
            // 
            this.lblMaskCategoryTitle.AutoSize = true;
            this.lblMaskCategoryTitle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaskCategoryTitle.ForeColor = System.Drawing.Color.Black;
            this.lblMaskCategoryTitle.Location = new System.Drawing.Point(8, 184);
            this.lblMaskCategoryTitle.Name = "lblMaskCategoryTitle";
            this.lblMaskCategoryTitle.Size = new System.Drawing.Size(93, 14);
            this.lblMaskCategoryTitle.TabIndex = 4;
            this.lblMaskCategoryTitle.Text = "Mask Category:";
            // 
            // txtMaskCategoryDescription
            // 
            this.txtMaskCategoryDescription.BackColor = System.Drawing.SystemColors.MenuBar;
            this.txtMaskCategoryDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtMaskCategoryDescription.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMaskCategoryDescription.ForeColor = System.Drawing.Color.Black;
            this.txtMaskCategoryDescription.Location = new System.Drawing.Point(16, 201);
            this.txtMaskCategoryDescription.Multiline = true;
            this.txtMaskCategoryDescription.Name = "txtMaskCategoryDescription";
            this.txtMaskCategoryDescription.ReadOnly = true;
            this.txtMaskCategoryDescription.Size = new System.Drawing.Size(272, 18);
            this.txtMaskCategoryDescription.TabIndex = 5;
            // 
            // txtMaskTypeDescription
            // 
            this.txtMaskTypeDescription.BackColor = System.Drawing.SystemColors.MenuBar;
            this.txtMaskTypeDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtMaskTypeDescription.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMaskTypeDescription.ForeColor = System.Drawing.Color.Black;
            this.txtMaskTypeDescription.Location = new System.Drawing.Point(16, 239);
            this.txtMaskTypeDescription.Multiline = true;
            this.txtMaskTypeDescription.Name = "txtMaskTypeDescription";
            this.txtMaskTypeDescription.ReadOnly = true;
            this.txtMaskTypeDescription.Size = new System.Drawing.Size(287, 174);
            this.txtMaskTypeDescription.TabIndex = 7;
            // 
            // lblMaskTypeTitle
            // 
            this.lblMaskTypeTitle.AutoSize = true;
            this.lblMaskTypeTitle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaskTypeTitle.ForeColor = System.Drawing.Color.Black;
            this.lblMaskTypeTitle.Location = new System.Drawing.Point(8, 222);
            this.lblMaskTypeTitle.Name = "lblMaskTypeTitle";
            this.lblMaskTypeTitle.Size = new System.Drawing.Size(70, 14);
            this.lblMaskTypeTitle.TabIndex = 6;
            this.lblMaskTypeTitle.Text = "Mask Type:";
            // 
            // lblTextBox1
            // 
            this.lblTextBox1.Location = new System.Drawing.Point(-3, 272);
            this.lblTextBox1.Name = "lblTextBox1";
            this.lblTextBox1.Size = new System.Drawing.Size(76, 20);
            this.lblTextBox1.TabIndex = 8;
            this.lblTextBox1.Text = "TextBox1:";
            this.lblTextBox1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtTextBox1
            // 
            this.txtTextBox1.Location = new System.Drawing.Point(73, 273);
            this.txtTextBox1.Name = "txtTextBox1";
            this.txtTextBox1.Size = new System.Drawing.Size(FormMaskTypeSelection.MaxTextBoxWidth, 20);
            this.txtTextBox1.TabIndex = 9;
            this.txtTextBox1.Text = "Enter text here";
            this.txtTextBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTextBox1_KeyPress);
            // 
            // txtTextBox2
            // 
            this.txtTextBox2.Location = new System.Drawing.Point(73, 299);
            this.txtTextBox2.Name = "txtTextBox2";
            this.txtTextBox2.Size = new System.Drawing.Size(FormMaskTypeSelection.MaxTextBoxWidth, 20);
            this.txtTextBox2.TabIndex = 11;
            this.txtTextBox2.Text = "Enter text here";
            this.txtTextBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTextBox2_KeyPress);
            // 
            // lblTextBox2
            // 
            this.lblTextBox2.Location = new System.Drawing.Point(-3, 298);
            this.lblTextBox2.Name = "lblTextBox2";
            this.lblTextBox2.Size = new System.Drawing.Size(76, 20);
            this.lblTextBox2.TabIndex = 10;
            this.lblTextBox2.Text = "TextBox2:";
            this.lblTextBox2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbComboBox1
            // 
            this.cmbComboBox1.FormattingEnabled = true;
            this.cmbComboBox1.Location = new System.Drawing.Point(74, 272);
            this.cmbComboBox1.Name = "cmbComboBox1";
            this.cmbComboBox1.Size = new System.Drawing.Size(128, 21);
            this.cmbComboBox1.TabIndex = 12;
            // 
            // cmbComboBox2
            // 
            this.cmbComboBox2.FormattingEnabled = true;
            this.cmbComboBox2.Location = new System.Drawing.Point(73, 298);
            this.cmbComboBox2.Name = "cmbComboBox2";
            this.cmbComboBox2.Size = new System.Drawing.Size(129, 21);
            this.cmbComboBox2.TabIndex = 13;
            // 
            // lblComboBox1
            // 
            this.lblComboBox1.Location = new System.Drawing.Point(5, 271);
            this.lblComboBox1.Name = "lblComboBox1";
            this.lblComboBox1.Size = new System.Drawing.Size(68, 20);
            this.lblComboBox1.TabIndex = 14;
            this.lblComboBox1.Text = "ComboBox1:";
            this.lblComboBox1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblComboBox2
            // 
            this.lblComboBox2.Location = new System.Drawing.Point(5, 298);
            this.lblComboBox2.Name = "lblComboBox2";
            this.lblComboBox2.Size = new System.Drawing.Size(68, 20);
            this.lblComboBox2.TabIndex = 15;
            this.lblComboBox2.Text = "ComboBox2:";
            this.lblComboBox2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSelectMaskParameters
            // 
            this.lblSelectMaskParameters.AutoSize = true;
            this.lblSelectMaskParameters.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectMaskParameters.Location = new System.Drawing.Point(12, 257);
            this.lblSelectMaskParameters.Name = "lblSelectMaskParameters";
            this.lblSelectMaskParameters.Size = new System.Drawing.Size(131, 13);
            this.lblSelectMaskParameters.TabIndex = 16;
            this.lblSelectMaskParameters.Text = "Select Mask Settings:";
            // 
            // lblExample
            // 
            this.lblExample.AutoSize = true;
            this.lblExample.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExample.ForeColor = System.Drawing.Color.Black;
            this.lblExample.Location = new System.Drawing.Point(8, 0);
            this.lblExample.Name = "lblExample";
            this.lblExample.Size = new System.Drawing.Size(124, 14);
            this.lblExample.TabIndex = 17;
            this.lblExample.Text = "Sample Mask Output:";
            // 
            // ImageListMaskType
            // 
            this.ImageListMaskType.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageListMaskType.ImageStream")));
            this.ImageListMaskType.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageListMaskType.Images.SetKeyName(0, "MaskScrubNull.png");
            this.ImageListMaskType.Images.SetKeyName(1, "MaskScrubEmptyString.png");
            this.ImageListMaskType.Images.SetKeyName(2, "MaskScrubFixedString.png");
            this.ImageListMaskType.Images.SetKeyName(3, "MaskScrub0.png");
            this.ImageListMaskType.Images.SetKeyName(4, "MaskScrubFixedNumber.png");
            this.ImageListMaskType.Images.SetKeyName(5, "MaskScrubFixedDate.png");
            this.ImageListMaskType.Images.SetKeyName(6, "MaskSubstituteIpsum.png");
            this.ImageListMaskType.Images.SetKeyName(7, "MaskSubstituteGUID.png");
            this.ImageListMaskType.Images.SetKeyName(8, "MaskSubstituteRandomNumber.png");
            this.ImageListMaskType.Images.SetKeyName(9, "MaskSubstituteStringRowNumber.png");
            this.ImageListMaskType.Images.SetKeyName(10, "MaskSubstituteRowNumber.png");
            this.ImageListMaskType.Images.SetKeyName(11, "MaskSubstituteFromList.png");
            this.ImageListMaskType.Images.SetKeyName(12, "MaskTransformAsteriskMask.png");
            this.ImageListMaskType.Images.SetKeyName(13, "MaskTransformPrefixSuffix.png");
            this.ImageListMaskType.Images.SetKeyName(14, "MaskTransformScramble.png");
            this.ImageListMaskType.Images.SetKeyName(15, "MaskTransformHash.png");
            this.ImageListMaskType.Images.SetKeyName(16, "MaskTransformFindReplace.png");
            this.ImageListMaskType.Images.SetKeyName(17, "MaskTransformShuffleRecords.png");
            this.ImageListMaskType.Images.SetKeyName(18, "MaskTransformNumericVariance.png");
            this.ImageListMaskType.Images.SetKeyName(19, "MaskTransformDateVariance.png");
            this.ImageListMaskType.Images.SetKeyName(20, "MaskTransformDateTimeVariance.png");
            this.ImageListMaskType.Images.SetKeyName(21, "MaskTransformTruncate.png");
            // 
            // PicBoxSampleOutput
            // 
            this.PicBoxSampleOutput.Location = new System.Drawing.Point(16, 16);
            this.PicBoxSampleOutput.Name = "PicBoxSampleOutput";
            this.PicBoxSampleOutput.Size = new System.Drawing.Size(272, 160);
            this.PicBoxSampleOutput.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PicBoxSampleOutput.TabIndex = 18;
            this.PicBoxSampleOutput.TabStop = false;
            // 
            // PanelMaskInformation
            // 
            this.PanelMaskInformation.Controls.Add(this.PicBoxSampleOutput);
            this.PanelMaskInformation.Controls.Add(this.txtMaskTypeDescription);
            this.PanelMaskInformation.Controls.Add(this.lblExample);
            this.PanelMaskInformation.Controls.Add(this.lblMaskTypeTitle);
            this.PanelMaskInformation.Controls.Add(this.txtMaskCategoryDescription);
            this.PanelMaskInformation.Controls.Add(this.lblMaskCategoryTitle);
            this.PanelMaskInformation.ForeColor = System.Drawing.Color.Black;
            this.PanelMaskInformation.Location = new System.Drawing.Point(254, 46);
            this.PanelMaskInformation.Name = "PanelMaskInformation";
            this.PanelMaskInformation.Size = new System.Drawing.Size(306, 416);
            this.PanelMaskInformation.TabIndex = 20;
            // 
            // txtTableFieldName
            // 
            this.txtTableFieldName.BackColor = System.Drawing.Color.Gray;
            this.txtTableFieldName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTableFieldName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTableFieldName.ForeColor = System.Drawing.Color.White;
            this.txtTableFieldName.Location = new System.Drawing.Point(7, 12);
            this.txtTableFieldName.Name = "txtTableFieldName";
            this.txtTableFieldName.ReadOnly = true;
            this.txtTableFieldName.Size = new System.Drawing.Size(553, 20);
            this.txtTableFieldName.TabIndex = 22;
            this.txtTableFieldName.Text = "Table: [TableName]     Field: [FieldName]";
            this.txtTableFieldName.WordWrap = false;
            // 
            // FormMaskTypeSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(571, 495);
            this.ControlBox = false;
            this.Controls.Add(this.txtTableFieldName);
            this.Controls.Add(this.PanelMaskInformation);
            this.Controls.Add(this.lblSelectMaskParameters);
            this.Controls.Add(this.lstMaskType);
            this.Controls.Add(this.cmbComboBox2);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdAccept);
            this.Controls.Add(this.cmbComboBox1);
            this.Controls.Add(this.txtTextBox2);
            this.Controls.Add(this.lblSelectMaskType);
            this.Controls.Add(this.txtTextBox1);
            this.Controls.Add(this.lblTextBox1);
            this.Controls.Add(this.lblTextBox2);
            this.Controls.Add(this.lblComboBox1);
            this.Controls.Add(this.lblComboBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMaskTypeSelection";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Mask Parameters...";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxSampleOutput)).EndInit();
            this.PanelMaskInformation.ResumeLayout(false);
            this.PanelMaskInformation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Shown in the header text by PaintForm.
        /// </summary>
        public string TableName { get; set; }
        /// <summary>
        /// Shown in the header text by PaintForm.
        /// </summary>
        public string TableColumnName { get; set; }
        /// <summary>
        /// Passed with the nullability, type and size to
        /// DataTypeUtilities.GetListMaskTypesForDataType to decide which mask types the list
        /// offers.
        /// </summary>
        public string TableColumnConstraintType { get; set; }
        public bool TableColumnAllowNulls { get; set; }
        /// <summary>
        /// Nullable column size. Several mask cases read it through .Value or scale it for a
        /// default, so those cases need it set before that mask is selected.
        /// </summary>
        public int? TableColumnSize { get; set; }
        /// <summary>
        /// SQL type name of the column. It chooses the offered masks, the max length of typed entry
        /// boxes through DataTypeUtilities, the key filter for typed boxes, and the numeric
        /// validation on Accept.
        /// </summary>
        public string TableColumnDataType { get; set; }
        /// <summary>
        /// On input, it names the mask that PaintForm preselects. On output, it is the list text
        /// chosen on Accept, or an empty string when "&lt; no mask &gt;" was accepted.
        /// </summary>
        public string TableColumnMaskType { get; set; }
        /// <summary>
        /// Its format depends on the mask. Single-value masks store the value itself and masks
        /// without settings store "". Random Number, Prefix/Suffix and Find/Replace store
        /// "first|second". Numeric Variance stores a fraction, Date Variance stores days, and
        /// DateTime Variance stores "days|minutes".
        /// </summary>
        public string TableColumnMaskParameter { get; set; }  //|-delimited  



        /// <summary>
        /// Only builds the controls. The list stays empty until PaintForm is called after the
        /// Table* properties are set.
        /// </summary>
        public FormMaskTypeSelection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Used by masks that take no settings. All four settings objects keep their default
        /// Visible = false, so the call hides every entry control and the parameter heading.
        /// </summary>
        private void PaintMaskDataEntryBoxes()
        {
            TextBoxSettings TextBox1Settings = new TextBoxSettings();
            TextBoxSettings TextBox2Settings = new TextBoxSettings();
            ComboBoxSettings ComboBox1Settings = new ComboBoxSettings();
            ComboBoxSettings ComboBox2Settings = new ComboBoxSettings();

            PaintMaskDataEntryBoxes(TextBox1Settings, TextBox2Settings, ComboBox1Settings, ComboBox2Settings);
        }

        /// <summary>
        /// Shows only the first text box, with explicit length limits. The other box and both combo
        /// boxes receive default settings, so they are hidden.
        /// </summary>
        private void PaintMaskDataEntryBoxes(string LabelTextBox, string DefaultValue, int MaxLength, int MinLength)
        {
            try
            {
                TextBoxSettings Settings = new TextBoxSettings();

                Settings.Visible = true;
                Settings.LabelBoxText = LabelTextBox;
                Settings.TextBoxText = DefaultValue;
                Settings.MinLength = MinLength;
                Settings.MaxLength = MaxLength;

                // The "<list>:" label is what turns the first box into a tall, multiline box. The
                // From List mask relies on this so its entries can be separated by line breaks.
                if (LabelTextBox == "<list>:")
                {
                    Settings.Height = FormMaskTypeSelection.ListBoxHeight;
                    Settings.Width = FormMaskTypeSelection.MaxTextBoxWidth;
                    Settings.Multiline = true;
                }

                // These default settings objects have Visible = false, which hides the second text
                // box and both combo boxes.
                TextBoxSettings EmptySettings = new TextBoxSettings();
                ComboBoxSettings EmptyCompSettings = new ComboBoxSettings();
                ComboBoxSettings EmptyComp2Settings = new ComboBoxSettings();

                PaintMaskDataEntryBoxes(Settings, EmptySettings, EmptyCompSettings, EmptyComp2Settings);
            }
            catch (Exception ex)
            {
                // Records where the failure happened and the arguments involved. The bare throw
                // then rethrows the same exception with its original stack trace.
                ex.Data["Location"] = "[FormMaskTypeSelection.cs].[PaintMaskDataEntryBoxes(Overload#2)]";
                ex.Data["LabelTextBox"] = LabelTextBox;
                ex.Data["DefaultValue"] = DefaultValue;
                ex.Data["MaxLength"] = MaxLength;
                ex.Data["MinLength"] = MinLength;
                throw;  //send the exception up to the next error handler
            }
        }

        /// <summary>
        /// Shows both text boxes with their own length limits and hides both combo boxes. It is
        /// used by Prefix/Suffix and Find/Replace, where each box may be as long as the column.
        /// </summary>
        private void PaintMaskDataEntryBoxes(string LabelTextBox1, string DefaultValue1, int MaxLength1, int MinLength1, string LabelTextBox2, string DefaultValue2, int MaxLength2, int MinLength2)
        {
            try
            {
                TextBoxSettings Settings1 = new TextBoxSettings();
                
                Settings1.Visible = true;
                Settings1.LabelBoxText = LabelTextBox1;
                Settings1.TextBoxText = DefaultValue1;
                Settings1.MinLength = MinLength1;
                Settings1.MaxLength = MaxLength1;
       
                TextBoxSettings Settings2 = new TextBoxSettings();

                Settings2.Visible = true;
                Settings2.LabelBoxText = LabelTextBox2;
                Settings2.TextBoxText = DefaultValue2;
                Settings2.MinLength = MinLength2;
                Settings2.MaxLength = MaxLength2;
                
                ComboBoxSettings EmptyCompSettings = new ComboBoxSettings();
                ComboBoxSettings EmptyComp2Settings = new ComboBoxSettings();

                PaintMaskDataEntryBoxes(Settings1, Settings2, EmptyCompSettings, EmptyComp2Settings);
            }
            catch (Exception ex)
            {
                // Records this overload's name and all eight arguments before rethrowing
                // unchanged.
                ex.Data["Location"] = "[FormMaskTypeSelection.cs].[PaintMaskDataEntryBoxes(Overload#3)]";
                ex.Data["LabelTextBox1"] = LabelTextBox1;
                ex.Data["DefaultValue1"] = DefaultValue1;
                ex.Data["MaxLength1"] = MaxLength1;
                ex.Data["MinLength1"] = MinLength1;
                ex.Data["LabelTextBox2"] = LabelTextBox2;
                ex.Data["DefaultValue2"] = DefaultValue2;
                ex.Data["MaxLength2"] = MaxLength2;
                ex.Data["MinLength2"] = MinLength2;
                throw;  //send the exception up to the next error handler
            }
        }

        
        /// <summary>
        /// Shows one text box whose Tag receives DataType, which drives key filtering. Its max
        /// length is looked up from the column's own data type, not from the DataType argument.
        /// Asterisk Mask and Truncate therefore filter keys as "tinyint" while their length still
        /// follows the column.
        /// </summary>
        private void PaintMaskDataEntryBoxes(string LabelTextBox, string DefaultValue, string DataType)
        {
            // Starts at -1 so the exception data shows whether the length lookup had run before a
            // failure.
            int intMaxLength = -1;

            try
            {
                TextBoxSettings Settings = new TextBoxSettings();

                Settings.Visible = true;
                Settings.LabelBoxText = LabelTextBox;
                Settings.TextBoxText = DefaultValue;
                Settings.DataType = DataType;
                intMaxLength = DataTypeUtilities.GetMaxLengthForDataType(this.TableColumnDataType);
                Settings.MaxLength = intMaxLength;

                TextBoxSettings EmptySettings = new TextBoxSettings();
                ComboBoxSettings EmptyCompSettings = new ComboBoxSettings();
                ComboBoxSettings EmptyCompSettings2 = new ComboBoxSettings();

                PaintMaskDataEntryBoxes(Settings, EmptySettings, EmptyCompSettings, EmptyCompSettings2); 
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMaskTypeSelection.cs].[PaintMaskDataEntryBoxes(Overload#4)]";
                ex.Data["LabelTextBox"] = LabelTextBox;
                ex.Data["DefaultValue"] = DefaultValue;
                ex.Data["DataType"] = DataType;
                ex.Data["MaxLength"] = intMaxLength;
                throw;  //send the exception up to the next error handler
            }
        }

        /// <summary>
        /// Shows two typed text boxes. Both get the single max length looked up from the column's
        /// data type, while each box gets its own DataType for key filtering.
        /// </summary>
        private void PaintMaskDataEntryBoxes(string LabelTextBox1, string DefaultValue1, string DataType1, 
                                                string LabelTextBox2, string DefaultValue2, string DataType2)
        {
            // Stays -1 in the exception data if the failure happens before the length lookup.
            int intMaxLength = -1;

            try
            {
                TextBoxSettings Settings1 = new TextBoxSettings();

                Settings1.Visible = true;
                Settings1.LabelBoxText = LabelTextBox1;
                Settings1.TextBoxText = DefaultValue1;
                Settings1.DataType = DataType1;
                intMaxLength = DataTypeUtilities.GetMaxLengthForDataType(this.TableColumnDataType);
                Settings1.MaxLength = intMaxLength;

                TextBoxSettings Settings2 = new TextBoxSettings();

                Settings2.Visible = true;
                Settings2.LabelBoxText = LabelTextBox2;
                Settings2.TextBoxText = DefaultValue2;
                Settings2.DataType = DataType2;
                Settings2.MaxLength = intMaxLength;

                ComboBoxSettings EmptyCompSettings = new ComboBoxSettings();
                ComboBoxSettings EmptyCompSettings2 = new ComboBoxSettings();

                PaintMaskDataEntryBoxes(Settings1, Settings2, EmptyCompSettings, EmptyCompSettings2); 
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMaskTypeSelection.cs].[PaintMaskDataEntryBoxes(Overload#5)]";
                ex.Data["LabelTextBox1"] = LabelTextBox1;
                ex.Data["DefaultValue1"] = DefaultValue1;
                ex.Data["DataType1"] = DataType1;
                ex.Data["LabelTextBox2"] = LabelTextBox2;
                ex.Data["DefaultValue2"] = DefaultValue2;
                ex.Data["MaxLength2"] = intMaxLength;
                throw;  //send the exception up to the next error handler
            }
        }


        /// <summary>
        /// Shows only the first combo box, filled from ListValues, and hides both text boxes.
        /// </summary>
        private void PaintMaskDataEntryBoxes(string LabelComboBox, string DefaultValue, List<string> ListValues)
        {
            try
            {
                ComboBoxSettings Settings = new ComboBoxSettings();

                Settings.Visible = true;
                Settings.LabelBoxText = LabelComboBox;
                Settings.ComboBoxText = DefaultValue;
                Settings.ComboBoxList = ListValues;

                ComboBoxSettings EmptyCompSettings = new ComboBoxSettings();
                TextBoxSettings EmptySettings = new TextBoxSettings();
                TextBoxSettings EmptySettings2 = new TextBoxSettings();

                // The four-settings overload takes the two text box settings first and the two
                // combo box settings last, so this combo lands in the first combo position.
                PaintMaskDataEntryBoxes(EmptySettings, EmptySettings2, Settings, EmptyCompSettings);
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMaskTypeSelection.cs].[PaintMaskDataEntryBoxes(Overload#6)]";
                ex.Data["LabelComboBox"] = LabelComboBox;
                ex.Data["DefaultValue"] = DefaultValue;
                ex.Data["ListValues.ToString()"] = ListValues.ToString();
                throw;  //send the exception up to the next error handler
            }
        }

        /// <summary>
        /// Shows both combo boxes, each with its own item list, and hides both text boxes. It is
        /// used by DateTime Variance for days and minutes.
        /// </summary>
        private void PaintMaskDataEntryBoxes(string LabelComboBox1, string DefaultValue1, List<string> ListValues1, 
                                                string LabelComboBox2, string DefaultValue2, List<string> ListValues2)
        {
            try
            {
                ComboBoxSettings Settings1 = new ComboBoxSettings();

                Settings1.Visible = true;
                Settings1.LabelBoxText = LabelComboBox1;
                Settings1.ComboBoxText = DefaultValue1;
                Settings1.ComboBoxList = ListValues1;
            
                ComboBoxSettings Settings2 = new ComboBoxSettings();

                Settings2.Visible = true;
                Settings2.LabelBoxText = LabelComboBox2;
                Settings2.ComboBoxText = DefaultValue2;
                Settings2.ComboBoxList = ListValues2;
                
                TextBoxSettings EmptySettings = new TextBoxSettings();
                TextBoxSettings EmptySettings2 = new TextBoxSettings();

                // Text box settings come first, so Settings1 and Settings2 drive cmbComboBox1 and
                // cmbComboBox2.
                PaintMaskDataEntryBoxes(EmptySettings, EmptySettings2, Settings1, Settings2);
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMaskTypeSelection.cs].[PaintMaskDataEntryBoxes(Overload#7)]";
                ex.Data["LabelComboBox1"] = LabelComboBox1;
                ex.Data["DefaultValue1"] = DefaultValue1;
                ex.Data["ListValues1.ToString()"] = ListValues1.ToString();
                ex.Data["LabelComboBox2"] = LabelComboBox2;
                ex.Data["DefaultValue2"] = DefaultValue2;
                ex.Data["ListValues2.ToString()"] = ListValues2.ToString();
                throw;  //send the exception up to the next error handler
            }
        }


        /// <summary>
        /// Every other PaintMaskDataEntryBoxes overload ends here. Each settings object decides one
        /// control's label, visibility and contents, so one call sets the state of all four entry
        /// controls at once.
        /// </summary>
        private void PaintMaskDataEntryBoxes(TextBoxSettings TextBox1, TextBoxSettings TextBox2, ComboBoxSettings ComboBox1, ComboBoxSettings ComboBox2)
        {
            try
            {
                // The "Select Mask Settings:" heading appears only if at least one entry control
                // will be visible. The parameterless overload therefore hides it.
                if (TextBox1.Visible == true || TextBox2.Visible == true 
                    || ComboBox1.Visible == true || ComboBox2.Visible == true)
                {
                    this.lblSelectMaskParameters.Visible = true;
                }
                else
                {
                    this.lblSelectMaskParameters.Visible = false;
                }
                
                // The list must have a selected value here, because SelectedValue is converted to
                // a string.
                if (this.lstMaskType.SelectedValue.ToString() == "< no mask >")
                {
                    this.PanelMaskInformation.Visible = false;
                }
                else 
                {
                    this.PanelMaskInformation.Visible = true;
                }

                // Each label and control pair is painted from its settings, so controls that are
                // not used for this mask are hidden and cleared.
                PaintTextBox(this.lblTextBox1, this.txtTextBox1, TextBox1);
                PaintTextBox(this.lblTextBox2, this.txtTextBox2, TextBox2);
                PaintComboBox(this.lblComboBox1, this.cmbComboBox1, ComboBox1);
                PaintComboBox(this.lblComboBox2, this.cmbComboBox2, ComboBox2);
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormMaskTypeSelection.cs].[PaintMaskDataEntryBoxes(Overload#8)]";
                ex.Data["TextBox1"] = TextBox1;
                ex.Data["TextBox2"] = TextBox2;
                ex.Data["ComboBox1"] = ComboBox1;
                ex.Data["ComboBox2"] = ComboBox2;
                throw;  //send the exception up to the next error handler
            }
        }


        /// <summary>
        /// Copies label text, visibility, text, wrapping, max length and multiline state onto the
        /// control. It then sizes the width from the max length and stores the data type in Tag.
        /// </summary>
        private void PaintTextBox(Label LabelControl, TextBox TextBoxControl, TextBoxSettings Settings)
        {
            try
            {
                LabelControl.Text = Settings.LabelBoxText;
                LabelControl.Visible = Settings.Visible;
                TextBoxControl.Text = Settings.TextBoxText;
                TextBoxControl.Visible = Settings.Visible;  
                TextBoxControl.WordWrap = Settings.WordWrap;
                TextBoxControl.MaxLength = Settings.MaxLength;
                // Multiline is assigned before Height because a single-line TextBox keeps its
                // font-based height. The 160-pixel list height would not take effect otherwise.
                TextBoxControl.Multiline = Settings.Multiline;
                TextBoxControl.Height = Settings.Height;

                // Vertical scroll bars are set only for multiline settings, such as the "<list>:"
                // box.
                if (Settings.Multiline) { TextBoxControl.ScrollBars = ScrollBars.Vertical; }

                // Starts at the cap, so a max length of 100000 or more skips the formula and falls
                // through to Settings.Width.
                int intWidth = FormMaskTypeSelection.MaxTextBoxWidth;

                if (TextBoxControl.MaxLength < 100000)
                {
                    // Allows about 7 pixels per character plus a 20-pixel margin. A max length of
                    // 10 gives 20 + 9 * 7 = 83 pixels, and 23 gives 174. A length of 24 gives 181,
                    // which is at or over the cap, so the branch below uses Settings.Width.
                    intWidth = 20 + ((TextBoxControl.MaxLength - 1) * 7);
                }

                if (intWidth < FormMaskTypeSelection.MaxTextBoxWidth)
                {
                    // Short fields get a narrow box, such as 83 pixels for 10 characters. This
                    // hints at how much may be typed.
                    TextBoxControl.Width = intWidth;
                }
                else
                {
                    // Long fields, including the default 8000 length, fall back to the width in
                    // the settings, which is 175 unless changed.
                    TextBoxControl.Width = Settings.Width;
                }

                // The KeyPress handlers read this Tag to pick the key filter. It always matches
                // the settings of the most recent paint.
                TextBoxControl.Tag = Settings.DataType;
            }
            catch (Exception ex)
            {
                //Install additional exception data fields
                ex.Data["Location"] = "[FormMaskTypeSelection.cs].[PaintTextBox]";
                ex.Data["Settings.LabelBoxText"] = Settings.LabelBoxText;
                ex.Data["TextBoxControl.Width"] = TextBoxControl.Width;
                ex.Data["TextBoxControl.Tag"] = TextBoxControl.Tag;
                ex.Data["Settings.Multiline"] = Settings.Multiline;

                throw;  //send the exception up to the next error handler
            }
        }

        /// <summary>
        /// Sets the label text, visibility and item list of one combo box. Items are cleared first,
        /// so switching masks never leaves the previous mask's choices behind. An empty
        /// ComboBoxList leaves the box with no items.
        /// </summary>
        private void PaintComboBox(Label LabelControl, ComboBox ComboBoxControl, ComboBoxSettings Settings)
        {
            try
            {
                LabelControl.Text = Settings.LabelBoxText;
                LabelControl.Visible = Settings.Visible;
                ComboBoxControl.Visible = Settings.Visible;

                ComboBoxControl.Items.Clear();
                // ComboBoxSettings starts with an empty list, so hidden combo boxes simply end up
                // empty.
                foreach (string comboBoxText in Settings.ComboBoxList)
                {
                    ComboBoxControl.Items.Add(comboBoxText);
                }
            }
            catch (Exception ex)
            {
                //Install additional exception data fields
                ex.Data["Location"] = "[FormMaskTypeSelection.cs].[PaintTextBox]";
                ex.Data["Settings.LabelBoxText"] = Settings.LabelBoxText;
                ex.Data["ComboBoxControl.Items.ToString()"] = ComboBoxControl.Items.ToString();

                throw;  //send the exception up to the next error handler
            }
        }


        /// <summary>
        /// Each label starts with the percent before '%', which cmdAccept_Click stores as a fraction
        /// and PaintForm compares with, so the label format must stay in step with both.
        /// </summary>
        private List<string> ListNumericVariances()
        {
            // The multiplier in parentheses is 1 plus the percent over 100. For example, "5.0%"
            // shows 1.05x and "200.0%" shows 3.00x.
            return new List<string>()
                {
                    "0.1%   (1.001x)"
                    , "0.25%   (1.0025x)"
                    , "0.5%   (1.005x)"
                    , "1.0%   (1.01x)"
                    , "1.5%   (1.015x)"
                    , "2.0%   (1.02x)"
                    , "3.0%   (1.03x)"
                    , "5.0%   (1.05x)"
                    , "10.0%   (1.10x)"
                    , "25.0%   (1.25x)"
                    , "50.0%   (1.50x)"
                    , "100.0%   (2.00x)"
                    , "200.0%   (3.00x)"
                    , "500.0%   (6.00x)"
                    , "1000.0%   (11.0x)"
                    , "2000.0%   (21.0x)"
                    , "5000.0%   (51.0x)"
                };
        }

        /// <summary>
        /// The leading number, before the first space, is what cmdAccept_Click stores and PaintForm
        /// compares with.
        /// </summary>
        private List<string> ListVarianceDays()
        {
            // Every leading number appears only once, so the match in PaintForm selects at most
            // one item.
            return new List<string>()
            {
                "0 days"
                , "1 day"
                , "2 days"
                , "3 days"
                , "4 days"
                , "5 days"
                , "6 days"
                , "7 days"
                , "14 days"
                , "21 days"
                , "28 days"
                , "30 days   (1 month)"
                , "60 days   (2 months)"
                , "91 days   (3 months)"
                , "182 days   (6 month)"
                , "365 days   (1 year)"
                , "730 days   (2 years)"
                , "1461 days  (4 years)"
                , "3652 days   (10 years)"
            };
        }

        /// <summary>
        /// Offers minute ranges for DateTime Variance. Only the leading number is stored on Accept.
        /// PaintForm finds the item again by looking for the stored number followed by " min". The
        /// items must stay in ascending order for that search, because "0 min" is also contained in
        /// "10 minutes", "30 minutes" and others.
        /// </summary>
        private List<string> ListVarianceMinutes()
        {
            return new List<string>()
            {
                "0 minutes"
                , "1 minute"
                , "2 minutes"
                , "3 minutes"
                , "4 minutes"
                , "5 minutes"
                , "10 minutes"
                , "30 minutes"
                , "60 minutes (1 hour)"
                , "120 minutes (2 hours)"
                , "240 minutes (4 hours)"
                , "480 minutes (8 hours)"
                , "960 minutes (16 hours)"
                , "1440 minutes (24 hours)"
                , "2880 minutes (48 hours)"
                , "4320 minutes (72 hours)"
            };
        }



        /// <summary>
        /// Runs on every selection change, including those caused by PaintForm. It sets both
        /// titles, the category and type descriptions, the sample image and the entry controls for
        /// the newly selected mask.
        /// </summary>
        private void lstMaskType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Images[key] gives a new copy on each call, so the copy it replaces is released.
            Image previousImage = this.PicBoxSampleOutput.Image;
            try
            {
                // With no mask there is no category to show. The description panel itself is
                // hidden later by the four-settings paint overload.
                if ((string)this.lstMaskType.SelectedValue == "< no mask >")   //if there's no mask, we do not show the category title
                {
                    this.lblMaskCategoryTitle.Visible = false;
                }
                else
                {
                    // Position of the colon that separates category from type. For "Scrub: Null"
                    // it is 5, so the category title reads "Scrub".
                    int intIndex = this.lstMaskType.SelectedValue.ToString().IndexOf(':');

                    string value = this.lstMaskType.SelectedValue.ToString();
                    // The conditional keeps the substring length within the string's length.
                    this.lblMaskCategoryTitle.Text = "Mask Category:  \"" + value.Substring(0,intIndex<value.Length?intIndex:value.Length)
                                                        + "\"";
                
                    // Everything after the first space becomes the type title. "Scrub: Fixed
                    // String..." gives "Fixed String...".
                    this.lblMaskTypeTitle.Text = "Mask Type:  \"" + this.lstMaskType.SelectedValue.ToString().Substring(this.lstMaskType.SelectedValue.ToString().IndexOf(' ') + 1)
                                                        + "\"";

                    this.lblMaskCategoryTitle.Visible = true;
                }

                // These case labels must match the list texts from DataTypeUtilities and the
                // labels in cmdAccept_Click and PaintForm. A text with no matching case leaves the
                // previous descriptions, image and entry boxes in place.
                switch (this.lstMaskType.SelectedValue.ToString())
                {
                    case "< no mask >":
                        // Only the entry controls are reset here. The description texts and image
                        // from the previous selection stay, inside the panel that gets hidden.
                        PaintMaskDataEntryBoxes();
                        break;
                    case "Scrub: Null":
                        this.txtMaskCategoryDescription.Text = "Overwrite all rows with the \"same\" value";
                        this.txtMaskTypeDescription.Text = "value = null" + "\r\n\r\nWhere:" + "\r\n  • null is the value nothing";
                        // The key must match a name assigned to ImageListMaskType in
                        // InitializeComponent.
                        this.PicBoxSampleOutput.Image = this.ImageListMaskType.Images["MaskScrubNull.png"];
                        PaintMaskDataEntryBoxes();
                        break;
                    case "Scrub: Empty String":
                        this.txtMaskCategoryDescription.Text = "Overwrite all rows with the \"same\" value";
                        this.txtMaskTypeDescription.Text = "value = \"\"" + "\r\n\r\nWhere:" + "\r\n  • \"\" is the empty string (use if nulls not allowed)";
                        this.PicBoxSampleOutput.Image = this.ImageListMaskType.Images["MaskScrubEmptyString.png"];
                        PaintMaskDataEntryBoxes();
                        break;
                    case "Scrub: Fixed String...":
                        this.txtMaskCategoryDescription.Text = "Overwrite all rows with the \"same\" value";
                        this.txtMaskTypeDescription.Text = "value = <string>" + "\r\n\r\nWhere:" + "\r\n  • <string> is text you enter";
                        this.PicBoxSampleOutput.Image = this.ImageListMaskType.Images["MaskScrubFixedString.png"];
                        // For the fixed-length char and nchar types, the minimum length passed
                        // equals the column size. Other string types get a minimum of 0, and both
                        // get the column size as maximum.
                        if (this.TableColumnDataType == "char" || this.TableColumnDataType == "nchar")
                        {
                            // TableColumnSize must be set, because .Value is read for this mask.
                            PaintMaskDataEntryBoxes("<string>:", "", this.TableColumnSize.Value, this.TableColumnSize.Value);
                        }
                        else
                        {
                            PaintMaskDataEntryBoxes("<string>:", "", this.TableColumnSize.Value, 0);
                        }
                        break;
                    case "Scrub: 0":
                        this.txtMaskCategoryDescription.Text = "Overwrite all rows with the \"same\" value";
                        this.txtMaskTypeDescription.Text = "value = 0" + "\r\n\r\nWhere:" + "\r\n  • 0 is the number zero";
                        this.PicBoxSampleOutput.Image = this.ImageListMaskType.Images["MaskScrub0.png"];
                        PaintMaskDataEntryBoxes();
                        break;
                    case "Scrub: Fixed Number...":
                        this.txtMaskCategoryDescription.Text = "Overwrite all rows with the \"same\" value";
                        this.txtMaskTypeDescription.Text = "value = <number>" + "\r\n\r\nWhere:" + "\r\n  • <number> is a number you enter";
                        this.PicBoxSampleOutput.Image = this.ImageListMaskType.Images["MaskScrubFixedNumber.png"];
                        // Passing the column's data type makes the key filter match the column. An
                        // int column, for example, accepts only digits.
                        PaintMaskDataEntryBoxes("<number>:", "", this.TableColumnDataType);
                        break;
                    case "Scrub: Fixed Date...":
                        this.txtMaskCategoryDescription.Text = "Overwrite all rows with the \"same\" value";
                        this.txtMaskTypeDescription.Text = "value = <date>" + "\r\n\r\nWhere:" + "\r\n  • <date> is a date you enter"
                                                                        + "\r\n  • Format = 'mm/dd/yyyy hh:mm:ss.nnn'";
                        this.PicBoxSampleOutput.Image = this.ImageListMaskType.Images["MaskScrubFixedDate.png"];
                        // For date, datetime and smalldatetime columns, the key filter allows
                        // digits plus '/', space, ':' and '.', which covers the format shown in
                        // the description.
                        PaintMaskDataEntryBoxes("<date>:", "", this.TableColumnDataType);
                        break;
                    case "Substitute: Lorem Gibberish":
                        this.txtMaskCategoryDescription.Text = "Overwrite all rows with a \"random\" value";
                        this.txtMaskTypeDescription.Text = "value = LoremGibberish()" + "\r\n\r\nWhere:" 
                                                                        + "\r\n  • LoremGibberish() is randomly extracted text from a " 
                                                                        + "\r\n    large embedded \"Lorem Ipsum\" string"
                                                                        + "\r\n  • The Lorem string length is set to the target column's"
                                                                        + "\r\n    size, or 400 characters...whichever is smaller"
                                                                        + "\r\n";
                        this.PicBoxSampleOutput.Image = this.ImageListMaskType.Images["MaskSubstituteIpsum.png"];
                        PaintMaskDataEntryBoxes();
                        break;
                    case "Substitute: GUID":
                        this.txtMaskCategoryDescription.Text = "Overwrite all rows with a \"random\" value";
                        this.txtMaskTypeDescription.Text = "value = GUID()" + "\r\n\r\nWhere:" 
                                                                        + "\r\n  • GUID() is a Globally Unique IDentifier that is randomly " 
                                                                        + "\r\n    generated by the system." + "\r\n  • GUID's in T-SQL = NEWID()"
                                                                        + "\r\n  • GUID's are 36 characters." + "\r\n";
                        this.PicBoxSampleOutput.Image = this.ImageListMaskType.Images["MaskSubstituteGUID.png"];
                        PaintMaskDataEntryBoxes();
                        break;
                    case "Substitute: Random Number...":
                        this.txtMaskCategoryDescription.Text = "Overwrite all rows with a \"random\" value";
                        this.txtMaskTypeDescription.Text = "value = Random(<low>, <high>) " + "\r\n\r\nWhere:"
                                                                        + "\r\n  • <low> is the lowest number you want"
                                                                        + "\r\n  • <high> is the highest number you want"
                                                                        + "\r\n  • Random() generates a random number between"
                                                                        + "\r\n    the <low> and <high> numbers you entered";
                        this.PicBoxSampleOutput.Image = this.ImageListMaskType.Images["MaskSubstituteRandomNumber.png"];
                        // The low box starts at "0" and the high box starts empty. Both are typed
                        // with the column's data type, so keys are filtered and both values are
                        // validated against that type on Accept.
                        PaintMaskDataEntryBoxes("<low>:", "0", this.TableColumnDataType, "<high>:", "", this.TableColumnDataType);
                        break;
                    case "Substitute: String RowNum...":
                        this.txtMaskCategoryDescription.Text = "Overwrite all rows with a \"unique\" value";
                        this.txtMaskTypeDescription.Text = "value = <string> + RowNumber()" + "\r\n\r\nWhere:" 
                                                                        + "\r\n  • <string> is text you enter"
                                                                        + "\r\n  • RowNumber() is each record's row number"
                                                                        + "\r\n  • Each row number is based on the sort order of the"
                                                                        + "\r\n    original values in the masked column";
                        this.PicBoxSampleOutput.Image = this.ImageListMaskType.Images["MaskSubstituteStringRowNumber.png"];
                        // The prefix text may be as long as the column. A minimum of 0 is passed.
                        PaintMaskDataEntryBoxes("<string>:", "", this.TableColumnSize.Value, 0);
                        break;
                    case "Substitute: RowNum":
                        this.txtMaskCategoryDescription.Text = "Overwrite all rows with a \"unique\" value";
                        this.txtMaskTypeDescription.Text = "value = RowNumber() " + "\r\n\r\nWhere:"
                                                                        + "\r\n  • RowNumber() is each record's row number"
                                                                        + "\r\n  • Each row number is based on the sort order of the"
                                                                        + "\r\n    original values in the masked column";
                        this.PicBoxSampleOutput.Image = this.ImageListMaskType.Images["MaskSubstituteRowNumber.png"];
                        PaintMaskDataEntryBoxes();
                        break;
                    case "Substitute: From List...":
                        this.txtMaskCategoryDescription.Text = "Overwrite all rows with a \"random\" value";
                        this.txtMaskTypeDescription.Text = "value = Pick(<list>) " + "\r\n\r\nWhere:"
                                                                        + "\r\n  • <list> contains all possible items you would like to"
                                                                        + "\r\n    randomly pick values from"
                                                                        + "\r\n  • Pick() randomly select values from list you entered"
                                                                        + "\r\n  • Type each item in and press enter to separate"
                                                                        + "\r\n  • For quick list population, simply copy-and-paste " 
                                                                        + "\r\n    a pre-existing list of values separated by carriage"
                                                                        + "\r\n    return + line feeds (one entry per row)"
                                                                        + "\r\n  • There is an 8,000 character limit";
                        this.PicBoxSampleOutput.Image = this.ImageListMaskType.Images["MaskSubstituteFromList.png"];
                        // The 8000 maximum matches the limit stated in the description. The
                        // "<list>:" label makes the box multiline and 160 pixels tall.
                        PaintMaskDataEntryBoxes("<list>:", "", 8000, 0);   
                        break;
                    case "Transform: Asterisk Mask...":
                        this.txtMaskCategoryDescription.Text = "Overwrite all rows with an \"obsfucated' original value";
                        this.txtMaskTypeDescription.Text = "value = Asterisk(<rowvalue>, <#chars>) " + "\r\n\r\nWhere:"
                                                                        + "\r\n  • <rowvalue> is each row's original value"
                                                                        + "\r\n  • <#chars> is the number of characters to mask;"
                                                                        + "\r\n    default <#chars> is 75% of total length"
                                                                        + "\r\n  • Asterisk() masks original characters with"
                                                                        + "\r\n    asterisks; leaving the trailing original"
                                                                        + "\r\n    characters at the end";
                        this.PicBoxSampleOutput.Image = this.ImageListMaskType.Images["MaskTransformAsteriskMask.png"];
                        // Defaults to three quarters of the column size, truncated toward zero. A
                        // size of 20 gives 15, and a size of 7 gives 5. The "tinyint" type
                        // restricts typing to digits, and Accept validates the value as tinyint.
                        PaintMaskDataEntryBoxes("<#chars>:", ((int)(this.TableColumnSize * .75)).ToString(), "tinyint");
                        break;
                    case "Transform: Prefix/Suffix...":
                        this.txtMaskCategoryDescription.Text = "Overwrite all rows with an \"obsfucated' original value";
                        this.txtMaskTypeDescription.Text = "value = <prefix> + <rowvalue> + <suffix>" + "\r\n\r\nWhere:" 
                                                                        + "\r\n  • <prefix> is a prefix you enter; leave blank for none" 
                                                                        + "\r\n  • <rowvalue> is each row's original value" 
                                                                        + "\r\n  • <suffix> is a suffix you enter; leave blank for none"
                                                                        + "\r\n";
                        this.PicBoxSampleOutput.Image = this.ImageListMaskType.Images["MaskTransformPrefixSuffix.png"];
                        // Both boxes may be as long as the column and may be left empty.
                        PaintMaskDataEntryBoxes("<prefix>:", "", this.TableColumnSize.Value, 0, 
                                                "<suffix>:", "", this.TableColumnSize.Value, 0);
                        break;
                    case "Transform: Scramble":
                        this.txtMaskCategoryDescription.Text = "Overwrite all rows with an \"obsfucated' original value";
                        this.txtMaskTypeDescription.Text = "value = Scramble(<rowvalue>, <password>) " + "\r\n\r\nWhere:"
                                                                        + "\r\n  • <rowvalue> is each row's original value"
                                                                        + "\r\n  • <password> is used as the encryption key"
                                                                        + "\r\n  • Scramble() encrypts the original row value"
                                                                        + "\r\n    - The incoming string is encrypted to hex"
                                                                        + "\r\n    - The first 11 encrypted characters are discarded"
                                                                        + "\r\n    - All encrypted characters beyond original row"
                                                                        + "\r\n      value length are discarded";
                        this.PicBoxSampleOutput.Image = this.ImageListMaskType.Images["MaskTransformScramble.png"];
                        // A single free-text box of up to 120 characters for the key text.
                        PaintMaskDataEntryBoxes("<password>:", "REPLACE_WITH_PASSWORD", 120, 0);
                        break;
                    case "Transform: Hash (MD5)":
                        this.txtMaskCategoryDescription.Text = "Overwrite all rows with an \"obsfucated' original value";
                        this.txtMaskTypeDescription.Text = "value = Hash(<rowvalue>) " + "\r\n\r\nWhere:"
                                                                        + "\r\n  • <rowvalue> is each row's original value"
                                                                        + "\r\n  • Hash() is a 16-byte hash of the original value"
                                                                        + "\r\n    - The hashed value should be unique"
                                                                        + "\r\n    - Uses the MD5 hash algorythm"
                                                                        + "\r\n    - Only applied on strings, not numeric data types";
                        this.PicBoxSampleOutput.Image = this.ImageListMaskType.Images["MaskTransformHash.png"];
                        // Hash takes no settings, so all entry controls are hidden.
                        PaintMaskDataEntryBoxes();
                        break;
                    case "Transform: Find/Replace...":
                        this.txtMaskCategoryDescription.Text = "Overwrite all rows with an \"obsfucated' original value";
                        this.txtMaskTypeDescription.Text = "value = Replace(<rowvalue>, <findtext>, <replacetext>) " + "\r\n\r\nWhere:"
                                                                        + "\r\n  • <rowvalue> is each row's original value"
                                                                        + "\r\n  • <findtext> is the text to find"
                                                                        + "\r\n  • <replacetext> is the text to replace with"
                                                                        + "\r\n  • Replace() will replace the <findtext> with the"
                                                                        + "\r\n    <replacetext> for each <rowvalue>";
                        this.PicBoxSampleOutput.Image = this.ImageListMaskType.Images["MaskTransformFindReplace.png"];
                        // Both boxes may be as long as the column. Accept requires only the find
                        // text.
                        PaintMaskDataEntryBoxes("<findtext>:", "", this.TableColumnSize.Value, 0, 
                                                "<replacetext>:", "", this.TableColumnSize.Value, 0);
                        break;
                    case "Transform: Shuffle Records":
                        this.txtMaskCategoryDescription.Text = "Overwrite all rows with an \"obsfucated' original value";
                        this.txtMaskTypeDescription.Text = "value = Shuffle(<rowvalue>)" + "\r\n\r\nWhere:"
                                                                        + "\r\n  • <rowvalue> is each row's original value"
                                                                        + "\r\n  • Shuffle() randomly swaps every row within a column"
                                                                        + "\r\n    - The original values are all interchanged and moved."
                                                                        + "\r\n    - Every row value is moved exactly one time to"
                                                                        + "\r\n      preserve the integrity of the test data.";
                        this.PicBoxSampleOutput.Image = this.ImageListMaskType.Images["MaskTransformShuffleRecords.png"];
                        PaintMaskDataEntryBoxes();
                        break;
                    case "Transform: Numeric Variance...":
                        this.txtMaskCategoryDescription.Text = "Overwrite all rows with an \"obsfucated' original value";
                        this.txtMaskTypeDescription.Text = "value = NumericVariance(<rowvalue>, <var%>) " + "\r\n\r\nWhere:"
                                                                        + "\r\n  • <rowvalue> is each row's original value"
                                                                        + "\r\n  • <var%> is the variance range percent"
                                                                        + "\r\n  • NumericVariance() will add or subtract a random " 
                                                                        + "\r\n    percent from each <rowvalue>"
                                                                        + "\r\n    - Example: if <var%> is 5, then each <rowvalue>"
                                                                        + "\r\n      will be multiplied by a random number between " 
                                                                        + "\r\n      0.95 and 1.05";
                        this.PicBoxSampleOutput.Image = this.ImageListMaskType.Images["MaskTransformNumericVariance.png"];
                        // The percent choices come from ListNumericVariances. Accept turns the
                        // chosen label into a fraction.
                        PaintMaskDataEntryBoxes("<n%>:", "", ListNumericVariances());
                        break;
                    case "Transform: Date Variance...":
                        this.txtMaskCategoryDescription.Text = "Overwrite all rows with an \"obsfucated' original value";
                        this.txtMaskTypeDescription.Text = "value = DateVariance(<rowvalue>, <vard>)" + "\r\n\r\nWhere:"
                                                                        + "\r\n  • <rowvalue> is each row's original value"
                                                                        + "\r\n  • <vard> is the variance range in days"
                                                                        + "\r\n  • DateVariance() will add or subtract a random number"
                                                                        + "\r\n    of days from each <rowvalue>"
                                                                        + "\r\n    - Example: if <vard> is 30, then each <rowvalue>"
                                                                        + "\r\n      will be adjusted by a random number between " 
                                                                        + "\r\n      -30 and +30 days";
                        this.PicBoxSampleOutput.Image = this.ImageListMaskType.Images["MaskTransformDateVariance.png"];
                        // Day choices come from ListVarianceDays. Only the leading number is kept
                        // on Accept.
                        PaintMaskDataEntryBoxes("<vardays>:", "", ListVarianceDays());
                        break;
                    case "Transform: DateTime Variance...":
                        this.txtMaskCategoryDescription.Text = "Overwrite all rows with an \"obsfucated' original value";
                        this.txtMaskTypeDescription.Text = "value = DateTimeVariance(<rowvalue>, <vard>, <varm>)" + "\r\n\r\nWhere:"
                                                                        + "\r\n  • <rowvalue> is each row's original value"
                                                                        + "\r\n  • <vard> is the variance range in days"
                                                                        + "\r\n  • <varm> is the variance range in minutes"
                                                                        + "\r\n  • DateVariance() will add or subtract a random" 
                                                                        + "\r\n    number of days and minutes from each <rowvalue>"
                                                                        + "\r\n    - Example: if <vard> is 30, and <varm> is 60," 
                                                                        + "\r\n      then each <rowvalue> will be adjusted by a"
                                                                        + "\r\n      random number of days between -30 and +30, and a"
                                                                        + "\r\n      random number of minutes between -60 and +60";
                        this.PicBoxSampleOutput.Image = this.ImageListMaskType.Images["MaskTransformDateTimeVariance.png"];
                        // Uses the two-combo overload, with days in the first box and minutes in
                        // the second.
                        PaintMaskDataEntryBoxes("<vardays>:", "", ListVarianceDays(), "<varmin>:", "", ListVarianceMinutes());
                        break;
                    case "Transform: Truncate...":
                        this.txtMaskCategoryDescription.Text = "Overwrite all rows with an \"obsfucated' original value";
                        this.txtMaskTypeDescription.Text = "value = Left(<rowvalue>, <#chars>) " + "\r\n\r\nWhere:"
                                                                        + "\r\n  • <rowvalue> is each row's original value"
                                                                        + "\r\n  • <#chars> is the number of characters to keep;"
                                                                        + "\r\n    default <#chars> is 10% of total length"
                                                                        + "\r\n  • Left() copies the leftmost <#chars> and then"
                                                                        + "\r\n    discards the rest";
                        this.PicBoxSampleOutput.Image = this.ImageListMaskType.Images["MaskTransformTruncate.png"];
                        // Defaults to a tenth of the column size, truncated. A size of 50 gives 5,
                        // and a size below 10 gives 0. Like Asterisk Mask, it is filtered and
                        // validated as "tinyint".
                        PaintMaskDataEntryBoxes("<#chars>:", ((int)(this.TableColumnSize * .1)).ToString(), "tinyint");
                        break;
                    default:
                        // don't do anything here...
                        break;
                }
                // The old image is disposed only when a new one replaced it. Selecting "< no mask
                // >" leaves the image as it was, so nothing is disposed in that case.
                if (previousImage != null && previousImage != this.PicBoxSampleOutput.Image)
                {
                    previousImage.Dispose();
                }
            }
            catch (Exception ex)
            {
                //Install additional exception data fields
                ex.Data["Location"] = "[FormMaskTypeSelection.cs].[lstMaskType_SelectedIndexChanged]";
                // Adds the selected value and both description texts to the exception before it is
                // rethrown.
                ex.Data["sender"] = sender.ToString(); 
                ex.Data["e"] = e.ToString();
                ex.Data["lstMaskType.SelectedValue"] = this.lstMaskType.SelectedValue.ToString();
                ex.Data["txtMaskCategoryDescription.Text"] = this.txtMaskCategoryDescription.Text;
                ex.Data["txtMaskTypeDescription.Text"] = this.txtMaskTypeDescription.Text;

                throw;  //send the exception up to the next error handler
            }
        }

        /// <summary>
        /// Reads every entry control, then validates according to the selected mask. On success it
        /// stores the parameter and closes with OK. A failed check shows a message from the
        /// validator and leaves the dialog open so the user can correct the entry.
        /// </summary>
        private void cmdAccept_Click(object sender, EventArgs e)
        {
            string TextBox1Value = "";
            string TextBox2Value = "";
            string LabelTextBox1Value = "";
            string LabelTextBox2Value = "";
            string ComboBox1Value = "";
            string ComboBox2Value = "";
            string LabelComboBox1Value = "";
            string LabelComboBox2Value = "";
            // Starts true, so every path that does not explicitly pass keeps the dialog open. This
            // includes the default case.
            bool VerificationError = true;

            try
            {
                // The mask type is written before validation, so it holds the selected text even
                // when validation later fails and the dialog stays open.
                this.TableColumnMaskType = this.lstMaskType.SelectedValue.ToString();
                // Each value is read up front so the catch block can report all of them.
                TextBox1Value = this.txtTextBox1.Text ?? ""; //get the text from the form, if null then empty string
                TextBox2Value = this.txtTextBox2.Text ?? ""; //get the text from the form, if null then empty string
                LabelTextBox1Value = this.lblTextBox1.Text ?? ""; //get the text from the form, if null then empty string
                LabelTextBox2Value = this.lblTextBox2.Text ?? ""; //get the text from the form, if null then empty string
                ComboBox1Value = this.cmbComboBox1.Text ?? ""; //get the text from the form, if null then empty string
                ComboBox2Value = this.cmbComboBox2.Text ?? ""; //get the text from the form, if null then empty string
                LabelComboBox1Value = this.lblComboBox1.Text ?? ""; //get the text from the form, if null then empty string
                LabelComboBox2Value = this.lblComboBox2.Text ?? ""; //get the text from the form, if null then empty string

                switch (this.lstMaskType.SelectedValue.ToString())
                {
                    // These masks take no settings, so an empty parameter is stored and acceptance
                    // always succeeds.
                    case "Scrub: Null":
                    case "Scrub: Empty String":
                    case "Scrub: 0":
                    case "Substitute: Lorem Gibberish":
                    case "Substitute: GUID":
                    case "Substitute: RowNum":
                    case "Transform: Hash (MD5)":
                    case "Transform: Shuffle Records":
                        this.TableColumnMaskParameter = "";
                        VerificationError = false;
                        break;
                    case "Scrub: Fixed String...":
                    case "Substitute: String RowNum...":
                    case "Substitute: From List...":
                    case "Transform: Scramble":
                        // These masks only require non-empty text. The From List text is stored as
                        // typed, line breaks included.
                        if (this.IsStringValueValid(TextBox1Value, LabelTextBox1Value))
                        {
                            this.TableColumnMaskParameter = TextBox1Value;
                            VerificationError = false;
                        }
                        break;
                    case "Scrub: Fixed Number...":
                    case "Scrub: Fixed Date...":
                        // Fixed dates go through the same DataTypeUtilities check as numbers,
                        // using the column's own data type, so the type decides what counts as
                        // valid.
                        if (this.IsNumericValueValid(TextBox1Value, TableColumnDataType, LabelTextBox1Value))
                        {
                            this.TableColumnMaskParameter = TextBox1Value;
                            VerificationError = false;
                        }
                        break;
                    case "Substitute: Random Number...":
                        if (this.IsNumericValueValid(TextBox1Value, TableColumnDataType, LabelTextBox1Value)
                            && this.IsNumericValueValid(TextBox2Value, TableColumnDataType, LabelTextBox2Value))
                        {
                            // Both values have already passed the type check. Equal values are
                            // accepted, while low 10 with high 5 shows an error and keeps the
                            // dialog open.
                            if (float.Parse(TextBox1Value) > float.Parse(TextBox2Value))
                            {
                                MessageBox.Show("The minimum value (" + TextBox1Value + ")" 
                                                 + "  must be less than \n the maximum value (" + TextBox2Value + ").", 
                                                    "MSSQL.DataMask", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                // For example, "0" and "100" are stored as "0|100". PaintForm
                                // splits on the bar to refill the two boxes.
                                this.TableColumnMaskParameter = TextBox1Value + "|" + TextBox2Value;
                                VerificationError = false;
                            }
                        }
                        break;
                    case "Transform: Asterisk Mask...":
                        // Validated as tinyint regardless of the column type, matching the
                        // "tinyint" filter used when the box was painted.
                        if (this.IsNumericValueValid(TextBox1Value, "tinyint", LabelTextBox1Value))
                        {
                            this.TableColumnMaskParameter = TextBox1Value;
                            VerificationError = false;
                        }
                        break;
                    case "Transform: Find/Replace...":
                        // Only the find text must be non-empty. An empty replacement stores
                        // "abc|", which means the found text is replaced by nothing.
                        if (this.IsStringValueValid(TextBox1Value, LabelTextBox1Value))
                        {
                            this.TableColumnMaskParameter = TextBox1Value + "|" + TextBox2Value;
                            VerificationError = false;
                        }
                        break;
                    case "Transform: Prefix/Suffix...":
                            // No check is made, so both parts may be empty. Two empty boxes store
                            // "|", which PaintForm splits back into two empty texts.
                            this.TableColumnMaskParameter = TextBox1Value + "|" + TextBox2Value;
                            VerificationError = false;
                        break;
                    case "Transform: Numeric Variance...":
                        if (this.IsStringValueValid(ComboBox1Value, LabelComboBox1Value)
                            && this.IsNumericValueValid(ComboBox1Value.Split('%')[0], "float", LabelComboBox1Value))
                        {
                            // "5.0%   (1.05x)" splits into "5.0" at the percent sign. Dividing by
                            // 100 stores "0.05"; PaintForm selects the item whose percent divided
                            // by 100 equals it. The items and the mask script write numbers with a
                            // dot, so they are read and stored in the invariant culture.
                            var ss = ComboBox1Value.Split('%');  //send just pure number without % sign
                            double DefaultDouble = System.Convert.ToDouble(ss[0], CultureInfo.InvariantCulture)/100.0;
                            this.TableColumnMaskParameter = DefaultDouble.ToString(CultureInfo.InvariantCulture);
                            VerificationError = false;
                        }
                        break;
                    case "Transform: Date Variance...":
                        if (this.IsStringValueValid(ComboBox1Value, LabelComboBox1Value))
                        {
                            // "30 days   (1 month)" becomes "30". Only the leading number is
                            // stored, and PaintForm selects the item whose leading number it is.
                            var ss = ComboBox1Value.Split(' ');  //send just pure number without any characters (i.e. days)
                            this.TableColumnMaskParameter = ss[0];
                            VerificationError = false;
                        }
                        break;
                    case "Transform: DateTime Variance...":
                        if (this.IsStringValueValid(ComboBox1Value, LabelComboBox1Value)
                            && this.IsStringValueValid(ComboBox2Value, LabelComboBox2Value))
                        {
                            // "30 days   (1 month)" and "60 minutes (1 hour)" give "30" and "60",
                            // which are stored as "30|60".
                            var ss = ComboBox1Value.Split(' ');
                            var mm = ComboBox2Value.Split(' ');
                            this.TableColumnMaskParameter = ss[0] + "|" + mm[0];   //send just the numbers without any units
                            VerificationError = false;
                        }
                        break;
                    case "Transform: Truncate...":
                        if (this.IsNumericValueValid(TextBox1Value, "tinyint", LabelTextBox1Value))
                        {
                            this.TableColumnMaskParameter = TextBox1Value;
                            VerificationError = false;
                        }
                        break;
                    case "< no mask >":
                        // Accepting no mask stores an empty mask type rather than the list text,
                        // together with an empty parameter.
                        this.TableColumnMaskType = "";
                        this.TableColumnMaskParameter = "";
                        VerificationError = false;
                        break;
                    default:
                        // An unknown mask text stores no parameter and leaves VerificationError
                        // true, so the dialog stays open without a message.
                        this.TableColumnMaskParameter = "";
                        break;
                }

                if (!VerificationError)     //only if there were no parameter errors
                {
                    // Setting DialogResult on a form shown modally closes it with OK. Hiding it
                    // also covers a form shown without ShowDialog.
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.Visible = false;
                }
            }
            catch (Exception ex)
            {
                //Install additional exception data fields
                ex.Data["Location"] = "[FormMaskTypeSelection.cs].[cmdAccept_Click]";
                ex.Data["sender"] = sender.ToString(); 
                ex.Data["e"] = e.ToString();
                ex.Data["lstMaskType.SelectedValue"] = this.lstMaskType.SelectedValue.ToString();
                ex.Data["txtMaskCategoryDescription.Text"] = this.txtMaskCategoryDescription.Text;
                ex.Data["txtMaskTypeDescription.Text"] = this.txtMaskTypeDescription.Text;
                ex.Data["TextBox1Value"] = TextBox1Value;
                ex.Data["TextBox2Value"] = TextBox2Value;
                ex.Data["LabelTextBox1Value"] = LabelTextBox1Value;
                ex.Data["LabelTextBox2Value"] = LabelTextBox2Value;
                ex.Data["ComboBox1Value"] = ComboBox1Value;
                ex.Data["ComboBox2Value"] = ComboBox2Value;
                ex.Data["LabelComboBox1Value"] = LabelComboBox1Value;
                ex.Data["LabelComboBox2Value"] = LabelComboBox2Value;
                ex.Data["lstMaskType.SelectedValue.ToString()"] = this.lstMaskType.SelectedValue.ToString();
                ex.Data["VerificationError"] = VerificationError;
                
                throw;  //send the exception up to the next error handler
            }
        }

        /// <summary>
        /// Returns the key to keep, or '\0' to drop it, according to the column data type stored in
        /// the box's Tag. For an int box, 'a' becomes '\0' and '7' passes through. For a decimal
        /// type, '.' also passes.
        /// </summary>
        private char ValidateKeyPress(char key, string DataType, string MaskType)
        {
            char OutKey;
            try
            {
                //if the key is a backspace, then handle it before any processing dependent on database datatype
                if (key == (char)8)
                {
                    // Backspace (character 8) is let through before the type switch, so editing
                    // works in every box.
                    OutKey = key;
                }
                else
                {
                    switch (DataType)
                    {
                        case "bigint":
                        case "int":
                        case "smallint":
                        case "tinyint":
                            if ((key < '0') || (key > '9'))
                            {
                                // The KeyPress handlers assign the returned '\0' back to KeyChar,
                                // which keeps the key out of the text box.
                                key = '\0'; //Set the key to empty so it does not affect the control.
                            }
                            break;

                        case "real":
                        case "float":
                        case "decimal":
                        case "numeric":
                        case "money":
                        case "smallmoney":
                            // Decimal-style types allow digits and '.'. Only the characters are
                            // filtered here, so the full value is still checked on Accept.
                            if (!(((key >= '0') && (key <= '9')) || (key == '.')))
                            {
                                key = '\0';
                            }
                            break;

                        case "date":               //allow SQL DATE type variables to have letters in them 
                        case "datetime":           //allow SQL DATETIME type variables to have letters in them
                        case "smalldatetime":      //allow SQL SMALLDATETIME type variables to have letters in them
                            if ((key < '0') || (key > '9'))
                            {
                                if (key != '/' && key != ' ' && key != ':' && key != '.')
                                {
                                    key = '\0';
                                }
                            }
                            break; 

                        // Covers the string types, the "string" default from TextBoxSettings, and
                        // any data type not named above. These keep every key, except for Random
                        // Number.
                        default:   //if this is a string do nothing or if it's a numeric variance then only allow numbers
                            // Random Number boxes are typed with the column's data type. If that
                            // type falls through to this branch, typing is still limited to digits
                            // and '.'.
                            if (MaskType == "Substitute: Random Number...")    //only numbers are allowed
                            {
                                if (((key < '0') || (key > '9')) && key != '.')
                                {
                                    key = '\0';
                                }
                            }
                            break;
                    }
                    
                    OutKey = key;
                }
            }
            catch (Exception ex)
            {
                //Install additional exception data fields
                ex.Data["Location"] = "[FormMaskTypeSelection.cs].[ValidateKeyPress]";
                ex.Data["key"] = key;
                ex.Data["DataType"] = DataType;
                ex.Data["MaskType"] = MaskType;

                throw;  //send the exception up to the next error handler
            }

            return OutKey;
        }

        /// <summary>
        /// Filters each key typed into the first text box using the data type that PaintTextBox
        /// stored in its Tag and the currently selected mask.
        /// </summary>
        private void txtTextBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            string DataType = "";
            try
            {
                DataType = this.txtTextBox1.Tag.ToString();
                // Writing the result back to KeyChar is what drops a rejected key.
                e.KeyChar = ValidateKeyPress(e.KeyChar, DataType, this.lstMaskType.SelectedValue.ToString());
            }
            catch (Exception ex)
            {
                //Install additional exception data fields
                ex.Data["Location"] = "[FormMaskTypeSelection.cs].[txtTextBox1_KeyPress]";
                ex.Data["sender"] = sender.ToString(); 
                ex.Data["e"] = e.ToString();
                ex.Data["DataType"] = DataType;   
                ex.Data["e.KeyChar"] = e.KeyChar.ToString();

                throw;  //send the exception up to the next error handler
            }
        }

        /// <summary>
        /// Same filtering as the first box, using the second box's Tag, which can differ from the
        /// first box's data type.
        /// </summary>
        private void txtTextBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            string DataType = "";
            try
            {
                DataType = this.txtTextBox2.Tag.ToString();
                e.KeyChar = ValidateKeyPress(e.KeyChar, DataType, this.lstMaskType.SelectedValue.ToString());
            }
            catch (Exception ex)
            {
                //Install additional exception data fields
                ex.Data["Location"] = "[FormMaskTypeSelection.cs].[txtTextBox2_KeyPress]";
                ex.Data["sender"] = sender.ToString();
                ex.Data["e"] = e.ToString();
                ex.Data["DataType"] = DataType;
                ex.Data["e.KeyChar"] = e.KeyChar.ToString();

                throw;  //send the exception up to the next error handler
            }
        }

        /// <summary>
        /// Rejects only an exactly empty string, so a value made of spaces passes. On rejection it
        /// shows an error naming the field's label and returns false.
        /// </summary>
        private bool IsStringValueValid(String StringValue, String DataFieldName)
        {
            if (StringValue == String.Empty)
            {
                MessageBox.Show("Please enter a valid string value in field '" + DataFieldName + "'. ", 
                    "MSSQL.DataMask", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validity and the range quoted in the message both come from DataTypeUtilities for the
        /// given type name. On failure it shows the message and returns false.
        /// </summary>
        private bool IsNumericValueValid(String NumericValue, String DataType, String DataFieldName)
        {
            if (!DataTypeUtilities.IsDataValid(DataType, NumericValue))
            {
                MessageBox.Show("Please enter a valid '" + DataType 
                                + "' value in field '" + DataFieldName + "'"
                                + "\nbetween the ranges of " + DataTypeUtilities.GetMinValueForDataType(DataType) 
                                + " to " + DataTypeUtilities.GetMaxValueForDataType(DataType),
                    "MSSQL.DataMask", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Must run after the Table* properties are set, because it reads all of them. It fills the
        /// header, loads the allowed mask types, selects the stored mask, and then writes the
        /// stored parameter back into the entry controls.
        /// </summary>
        public void PaintForm()
        {
            this.txtTableFieldName.Text = "Table: [" + this.TableName + "]     Field: [" + this.TableColumnName + "]";

            // Column constraint, nullability, type and size decide which mask names are offered.
            // The selection handler and cmdAccept_Click recognise only the names in their
            // switches.
            List<string> DataSourceList = DataTypeUtilities.GetListMaskTypesForDataType(this.TableColumnConstraintType, 
                                                                                        this.TableColumnAllowNulls,
                                                                                        this.TableColumnDataType, 
                                                                                        this.TableColumnSize);
            this.lstMaskType.DataSource = DataSourceList.ToArray();

            // Selecting the stored mask by its text raises the selection handler, which repaints
            // the entry boxes. That is why the parameter values are written only after this line.
            this.lstMaskType.Text = this.TableColumnMaskType;

            // Painting resets each box's text to its settings default, so the stored parameter has
            // to be written after the selection above has repainted them.
            switch (this.TableColumnMaskType)
            {
                case "< no mask >":
                case "Scrub: Null":
                case "Scrub: Empty String":
                case "Scrub: 0":
                case "Substitute: Lorem Gibberish":
                case "Substitute: GUID":
                case "Substitute: RowNum":
                case "Transform: Hash (MD5)":
                case "Transform: Shuffle Records":
                    // Masks without settings clear the first box.
                    this.txtTextBox1.Text = "";
                    break;
                case "Scrub: Fixed String...":
                case "Scrub: Fixed Number...":
                case "Scrub: Fixed Date...":
                case "Substitute: From List...":
                case "Substitute: String RowNum...":
                case "Transform: Asterisk Mask...":
                case "Transform: Scramble":
                case "Transform: Truncate...":
                    // Single-value masks put the stored text straight back. The From List text
                    // keeps its line breaks in the multiline box.
                    this.txtTextBox1.Text = this.TableColumnMaskParameter;
                    break;
                case "Substitute: Random Number...":
                case "Transform: Prefix/Suffix...":
                case "Transform: Find/Replace...":
                        // The parameter must contain a bar, as cmdAccept_Click writes for these
                        // masks. "0|100" refills the boxes with "0" and "100".
                        var parameterParts = TableColumnMaskParameter.Split('|');
                        this.txtTextBox1.Text = parameterParts[0];
                        this.txtTextBox2.Text = parameterParts[1];
                    break;
                case "Transform: Numeric Variance...":
                    // The stored parameter is a fraction, such as "0.05" for the "5.0%   (1.05x)"
                    // item, so the item whose percent divided by 100 equals it is the one chosen.
                    // This searches the combo items filled by the paint call that ran when
                    // lstMaskType.Text was set above. If nothing matches, nothing is selected.
                    for (int ix = 0; ix < cmbComboBox1.Items.Count; ix++) { if (Convert.ToDecimal(cmbComboBox1.Items[ix].ToString().Split('%')[0], CultureInfo.InvariantCulture) / 100 == Convert.ToDecimal(TableColumnMaskParameter, CultureInfo.InvariantCulture)) { cmbComboBox1.SelectedIndex = ix; break; } }
                    break;
                case "Transform: Date Variance...":
                    // A stored "30" selects the item whose leading number is 30, "30 days   (1
                    // month)", the same number cmdAccept_Click took from it.
                    for (int ix = 0; ix < cmbComboBox1.Items.Count; ix++) { if (cmbComboBox1.Items[ix].ToString().Split(' ')[0] == TableColumnMaskParameter) { cmbComboBox1.SelectedIndex = ix; break; } }
                    break;
                case "Transform: DateTime Variance...":
                    var daysAndMinutes = TableColumnMaskParameter.Split('|');  // {vardays}|{min} pure numbers...need to translate them to their corpus item for viz
                    // A stored "60" becomes "60 min", which is contained in the item "60 minutes
                    // (1 hour)".
                    daysAndMinutes[1] = daysAndMinutes[1] + " min";
                    // The days number is compared exactly with each item's leading number, the
                    // same number cmdAccept_Click took from it.
                    for (int ix = 0; ix < cmbComboBox1.Items.Count; ix++) { if (cmbComboBox1.Items[ix].ToString().Split(' ')[0] == daysAndMinutes[0]) { cmbComboBox1.SelectedIndex = ix; break; } }
                    // The first item that contains the text wins. Because the minute items ascend,
                    // "0 min" picks "0 minutes" before "10 minutes" or "30 minutes", and "60 min"
                    // picks "60 minutes (1 hour)".
                    for (int ix = 0; ix < cmbComboBox2.Items.Count; ix++) { if (cmbComboBox2.Items[ix].ToString().Contains(daysAndMinutes[1])) { cmbComboBox2.SelectedIndex = ix; break; } }
                    break;
                // Any other stored mask type, including an empty one, leaves the entry controls as
                // the paint left them.
                default:
                    break;
            }
        }


        /// <summary>
        /// Carries one text box's label, text, visibility, size, length limits and data type from
        /// the PaintMaskDataEntryBoxes overloads to PaintTextBox.
        /// </summary>
        public class TextBoxSettings
        {
            public String LabelBoxText { get; set; }
            public String TextBoxText { get; set; }
            public bool Visible { get; set; }
            public int Width { get; set; }
            public int Height { get; set; }
            public bool Multiline { get; set; }
            public bool WordWrap { get; set; }
            public int MaxLength { get; set; }
            public int MinLength { get; set; }
            public String DataType { get; set; }

            /// <summary>
            /// The defaults describe a hidden, single-line, 20-pixel-high box 175 pixels wide, so
            /// an unmodified instance hides its control.
            /// </summary>
            public TextBoxSettings()
            {
                this.LabelBoxText = "";
                this.TextBoxText = "";
                this.Visible = false;
                this.Width = FormMaskTypeSelection.MaxTextBoxWidth;
                this.Height = 20;
                this.Multiline = false;
                this.WordWrap = false;
                // With the default 8000, PaintTextBox's width formula exceeds the cap, so the box
                // uses Width.
                this.MaxLength = 8000;
                this.MinLength = 1;
                // "string" is not a case in ValidateKeyPress, so boxes with the default type
                // accept any key.
                this.DataType = "string";
            }
        }

        /// <summary>
        /// Carries one combo box's label, default text, item list and visibility to PaintComboBox.
        /// </summary>
        public class ComboBoxSettings
        {
            public String LabelBoxText { get; set; }
            public String ComboBoxText { get; set; }
            public List<String> ComboBoxList { get; set; }
            public bool Visible { get; set; }

            public ComboBoxSettings()
            {
                this.LabelBoxText = "";
                this.ComboBoxText = "";
                // Starts with an empty list, so a default instance can be painted without a list
                // being supplied and leaves the combo box with no items.
                this.ComboBoxList = new List<string>();
                this.Visible = false;
            }
        }

    }   //end class
}   // end namespace
