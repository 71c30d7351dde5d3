using System;
using System.Windows.Forms;
using BelroRen.MSSQLDataMask;

namespace BelroRen.MSSQLDataMask
{
    public partial class FormStatusBox : Form
    {
        #region Constructor
        public FormStatusBox()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Set when the user confirms the cancel, or by the caller when its work failed. This form
        /// never reads it.
        /// </summary>
        public bool Cancel { get; set; }

        public string WindowTitle
        {
            set { this.Text = value; }
        }

        /// <summary>
        /// The share of the work done, 0 to 100, shown on the progress bar. The bar stays hidden
        /// until this is first set.
        /// </summary>
        public int StatusValue
        {
            set
            {
                progressStatus.Visible = true;
                progressStatus.Value = value;
                progressStatus.Refresh();
            }
        }

        /// <summary>
        /// The Name of the form that opened this box.
        /// </summary>
        public string ParentFormName { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// With ControlBox off, these two buttons are the only way out of the form. After this call
        /// only Ok works.
        /// </summary>
        public void EnableOk()
        {
            btnOk.Enabled = true;
            btnCancel.Enabled = false;
        }

        public void AddStatus(string value)
        {
            try
            {
                // The whole text is reassigned on each call. Refresh repaints at once so the lines
                // appear while the calling thread is busy.
                txtStatus.Text = txtStatus.Text + value + "\r\n";
                txtStatus.Refresh();
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormStatusBox.cs].[AddStatus]";
                ex.Data["value"] = value;
                throw;
            }
        }
        #endregion

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Button3 (Cancel) is the default, so pressing Enter does not confirm. Only Yes
                // sets the flag.
                if (MessageBox.Show("Are you sure you want to cancel?", "Confirm Cancel", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3) == DialogResult.Yes)
                {
                    AddStatus("\r\nCancelling now...please wait!");
                    this.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                ex.Data["Location"] = "[FormStatusBox.cs].[btnCancel_Click]";
                throw;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Hide keeps the form object alive so it can be shown again.
            this.Hide();
        }

        /// <summary>
        /// Hiding a modal box ends its ShowDialog with Cancel, as on Windows. Mono re-enables the
        /// forms that ShowDialog disabled only once the dialog has a result, so without one the
        /// owner would stay disabled.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (!this.Visible && this.Modal && this.DialogResult == DialogResult.None)
            {
                this.DialogResult = DialogResult.Cancel;
            }
            base.OnVisibleChanged(e);
        }
    }
}
