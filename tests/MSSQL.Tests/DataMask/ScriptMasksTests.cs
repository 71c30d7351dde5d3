/*
 * Builds the mask grid from a new three-column table, sets masks on its first and third columns,
 * and checks the script that ColumnMasks.ScriptColumnMasks returns: a comment header, one numbered
 * block per chosen column in grid order, no block for the unmasked Notes column, and the exact
 * UPDATE text two masks write.
 */
using System.Data;
using System.Linq;
using BelroRen.MSSQLDataMask.ColumnMask;
using BelroRen.MSSQLDataMask.DAL;
using Xunit;

namespace BelroRen.Tests.DataMask
{
    /// <summary>
    /// Script masks: the masks chosen in the grid become one T-SQL script.
    /// </summary>
    public class ScriptMasksTests
    {
        [Fact]
        public void ScriptColumnMasks_WritesOneNumberedBlockPerChosenMask()
        {
            DataSet masks = TableColumnMaskSelectionFactory.CreateTableColumnMaskSelection(TestServer.CreateDatabase(
                "CREATE TABLE dbo.Customer (LastName varchar(20) NULL, Notes varchar(200) NULL, Balance money NULL);"));
            // The asserts expect rows in column order: rows[0] is LastName and rows[2] is Balance.
            DataRow[] rows = masks.Tables["TablesColumnsMasks"].Rows.Cast<DataRow>().ToArray();
            rows[0]["ColumnMaskType"] = "Scrub: Fixed String...";
            rows[0]["ColumnMaskParameter"] = "O'Hara";
            rows[2]["ColumnMaskType"] = "Substitute: Random Number...";
            rows[2]["ColumnMaskParameter"] = "10|99";

            string script = new ColumnMasks(masks).ScriptColumnMasks();

            Assert.StartsWith("/*----", script);
            int first = script.IndexOf("Mask #1: [dbo].[Customer].[LastName]");
            // Numbers count only chosen masks, so Balance is #2 though it is the third column.
            int second = script.IndexOf("Mask #2: [dbo].[Customer].[Balance]");
            Assert.True(first > 0 && second > first);
            Assert.DoesNotContain("Mask #3", script);
            Assert.DoesNotContain("[Notes]", script);
            // The apostrophe is doubled and LEFT cuts the value to LastName's size of 20.
            Assert.Contains("UPDATE [dbo].[Customer] \r\nSET [LastName] = LEFT('O''Hara', 20)", script);
            // CHECKSUM(NEWID()) over 2147483648 gives a fraction below 1, scaled by 99 - 10 and
            // floored, so values run from 10 to 98.
            Assert.Contains("SET [Balance]  = 10 + FLOOR((CAST(ABS(CHECKSUM(NEWID())) AS FLOAT) / 2147483648) * (99 - 10))", script);
        }
    }
}
