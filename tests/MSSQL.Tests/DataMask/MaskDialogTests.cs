/*
 * Checks FormMaskTypeSelection's round trip between stored mask parameters and its combo boxes.
 * Reopen fills the form's properties as the main window would for a saved mask and calls PaintForm
 * last, since PaintForm reads those properties to fill and select the combo items. Accept types
 * into the first combo and invokes the non-public Accept handler by reflection; the DialogResult
 * and TableColumnMaskParameter it leaves show whether the entry was taken. The culture test runs
 * under de-DE, where the comma is the decimal separator.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BelroRen.MSSQLDataMask;
using Xunit;

namespace BelroRen.Tests.DataMask
{
    /// <summary>
    /// Reopening the mask dialog on a saved mask selects the saved choice again, and Accept stores
    /// the choice.
    /// </summary>
    public class MaskDialogTests
    {
        private static FormMaskTypeSelection Reopen(string dataType, string maskType, string parameter)
        {
            FormMaskTypeSelection form = new FormMaskTypeSelection();
            form.TableName = "dbo.T";
            form.TableColumnName = "C";
            form.TableColumnConstraintType = "";
            form.TableColumnAllowNulls = true;
            form.TableColumnDataType = dataType;
            form.TableColumnSize = null;
            form.TableColumnMaskType = maskType;
            form.TableColumnMaskParameter = parameter;
            form.PaintForm();
            return form;
        }

        private static string Combo(Form form, string name)
        {
            return ((ComboBox)form.Controls.Find(name, true)[0]).Text;
        }

        [Fact]
        public void Reopening_SelectsTheStoredVarianceItems()
        {
            // The stored parameter is a fraction: 0.1 selects the 10.0% item, shown as a factor of
            // 1.10.
            Assert.Equal("10.0%   (1.10x)", Combo(Reopen("int", "Transform: Numeric Variance...", "0.1"), "cmbComboBox1"));
            Assert.Equal("0.25%   (1.0025x)", Combo(Reopen("money", "Transform: Numeric Variance...", "0.0025"), "cmbComboBox1"));
            Assert.Equal("1 day", Combo(Reopen("date", "Transform: Date Variance...", "1"), "cmbComboBox1"));
            Assert.Equal("30 days   (1 month)", Combo(Reopen("date", "Transform: Date Variance...", "30"), "cmbComboBox1"));
            // A DateTime Variance parameter "1|5" holds days before the bar and minutes after it,
            // one per combo.
            FormMaskTypeSelection dateTime = Reopen("datetime", "Transform: DateTime Variance...", "1|5");
            Assert.Equal("1 day", Combo(dateTime, "cmbComboBox1"));
            Assert.Equal("5 minutes", Combo(dateTime, "cmbComboBox2"));
        }

        private static void Accept(FormMaskTypeSelection form, string comboText)
        {
            ((ComboBox)form.Controls.Find("cmbComboBox1", true)[0]).Text = comboText;
            typeof(FormMaskTypeSelection).GetMethod("cmdAccept_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        [Fact]
        public void NumericVariance_IsStoredWithADotInAnyCultureAndFreeTextIsRefused()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes decimals with a comma, so the stored "0.05" and "0.25" show that
            // parsing and storing keep the dot.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                FormMaskTypeSelection form = Reopen("int", "Transform: Numeric Variance...", "0.05");
                Assert.Equal("5.0%   (1.05x)", Combo(form, "cmbComboBox1"));
                // 25.0% is stored as "0.25".
                Accept(form, "25.0%   (1.25x)");
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("0.25", form.TableColumnMaskParameter);

                form = Reopen("int", "Transform: Numeric Variance...", "0.05");
                using (DialogAnswers answers = new DialogAnswers())
                {
                    // "a lot" fails the float check: a message box appears and DialogResult stays
                    // None, so the dialog does not close.
                    Accept(form, "a lot");
                    Assert.Contains("valid 'float' value", answers.Messages.Single());
                }
                Assert.Equal(DialogResult.None, form.DialogResult);
            }
            finally
            {
                // The culture is restored in finally so that a failed assert does not leave de-DE
                // on the thread for later tests.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
