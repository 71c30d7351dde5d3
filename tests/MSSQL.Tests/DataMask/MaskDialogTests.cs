using System.Windows.Forms;
using BelroRen.MSSQLDataMask;
using Xunit;

namespace BelroRen.Tests.DataMask
{
    /// <summary>
    /// Reopening the mask dialog on a saved mask selects the saved choice again.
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
            Assert.Equal("10.0%   (1.10x)", Combo(Reopen("int", "Transform: Numeric Variance...", (0.1).ToString()), "cmbComboBox1"));
            Assert.Equal("0.25%   (1.0025x)", Combo(Reopen("money", "Transform: Numeric Variance...", (0.0025).ToString()), "cmbComboBox1"));
            Assert.Equal("1 day", Combo(Reopen("date", "Transform: Date Variance...", "1"), "cmbComboBox1"));
            Assert.Equal("30 days   (1 month)", Combo(Reopen("date", "Transform: Date Variance...", "30"), "cmbComboBox1"));
            FormMaskTypeSelection dateTime = Reopen("datetime", "Transform: DateTime Variance...", "1|5");
            Assert.Equal("1 day", Combo(dateTime, "cmbComboBox1"));
            Assert.Equal("5 minutes", Combo(dateTime, "cmbComboBox2"));
        }
    }
}
