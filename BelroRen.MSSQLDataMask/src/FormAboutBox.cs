using System;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;

namespace BelroRen.MSSQLDataMask
{
    public partial class FormAboutBox : Form
    {
        public FormAboutBox()
        {
            // Builds the controls and wires the Load, Click and LinkClicked handlers, so it must
            // run before any handler touches a control.
            InitializeComponent();
        }

        private void FormAboutBox_Load(object sender, EventArgs e)
        {
            try
            {
                // Initialize the AboutBox to display the product information from the assembly information.
                // Change assembly information settings for your application through either:
                // - Project->Properties->Application->Assembly Information
                // - AssemblyInfo.cs


                // Set Title
                this.Text = String.Format("About {0}  -  {1}",              // NOTE.  Included two spaces  (Company SPACE -!- SPACE Product)
                    ((AssemblyCompanyAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false)[0]).Company,
                    ((AssemblyProductAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0]).Product);

                // Set Details
                lblCorpProduct.Text = String.Format("{0}  -  {1}",          // NOTE.  Included two spaces  (Company SPACE -!- SPACE Product)
                    ((AssemblyCompanyAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false)[0]).Company,
                    ((AssemblyProductAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0]).Product);
                lblVersionBuild.Text = String.Format("Version {0}", Assembly.GetExecutingAssembly().GetName().Version.ToString());
                lblCopyright.Text = ((AssemblyCopyrightAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false)[0]).Copyright;
                // Replaces the designer's note, giving text such as "<Product> is free to use and
                // free to distribute!".
                txtFreewareNote.Text = String.Format("{0} {1}", ((AssemblyProductAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0]).Product, "is free to use and free to distribute!");
            }
            catch (Exception Ex)
            {
                // Add some information to the data collection and rethrow the exception.
                Ex.Data["Location"] = "[FormAboutBox.cs].[FormAboutBox_Load]";
                // These record whatever each control held at the failure: texts already set show
                // new values, later ones still show designer placeholders.
                Ex.Data["this.Text"] = this.Text;
                Ex.Data["this.lblCorpProduct.Text"] = lblCorpProduct.Text;
                Ex.Data["this.lblVersionBuild.Text"] = lblVersionBuild.Text;
                Ex.Data["this.lblCopyright.Text"] = lblCopyright.Text;
                Ex.Data["this.txtFreewareNote.Text"] = txtFreewareNote.Text;
                // A bare throw keeps the original stack trace.
                throw;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void linkMailTo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A text starting with mailto: is handed to the shell, which opens the default mail
            // handler.
            Process.Start(linkMailTo.Text);
        }

        private void lnkCompanyWebsite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(lnkCompanyWebsite.Text);
        }
    }
}
