using System.Windows.Forms;
using BelroRen.MSSQLSchemaDiff.Forms;
using Xunit;

namespace BelroRen.Tests.SchemaDiff
{
    public class SelectDatabasesTests
    {
        [Fact]
        public void ServerName_IsTheOneTypedForTheHistory()
        {
            FormSelectDatabases form = new FormSelectDatabases();
            form.LeftServerName = "OLDSERVER";
            form.RightServerName = "OLDSERVER";

            form.Controls.Find("cmbLeftServerName", true)[0].Text = "(local)";
            form.Controls.Find("cmbRightServerName", true)[0].Text = "OTHER";

            Assert.Equal("(local)", form.LeftServerName);
            Assert.Equal("OTHER", form.RightServerName);
        }
    }
}
