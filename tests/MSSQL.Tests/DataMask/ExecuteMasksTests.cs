/*
 * Runs chosen column masks against new test databases and checks the rows that come back. Each
 * test creates a table with seed rows through TestServer.CreateDatabase, then Execute fills the
 * mask grid from triples of column, mask type and parameter, builds ColumnMasks, reads its
 * non-public list of selected masks and runs each mask's command in list order on one open
 * connection. Rows reads the table back sorted by Id, so assertions can pair rows with their seed
 * rows by position. The last test checks that a server error from a mask's command leaves Execute
 * as a SqlException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using BelroRen.MSSQLDataMask.ColumnMask;
using BelroRen.MSSQLDataMask.DAL;
using Xunit;

namespace BelroRen.Tests.DataMask
{
    /// <summary>
    /// Execute masks: each chosen mask's T-SQL runs on the database, one mask after the
    /// other, as the worker of ColumnMasks.ExecuteColumnMasks runs them, and the rows read back
    /// show what the mask promises.
    /// </summary>
    public class ExecuteMasksTests
    {
        /// <summary>
        /// Loads the columns as Connect does, sets the masks as the mask dialog leaves them, builds
        /// ColumnMasks and runs its masks through one open connection.
        /// </summary>
        private static void Execute(string connectionString, string table, params string[] columnMaskParameter)
        {
            DataSet set = TableColumnMaskSelectionFactory.CreateTableColumnMaskSelection(connectionString);
            // The params array is read as flat triples of column, mask type and parameter, so i
            // steps by 3; the single triple "Code", "Substitute: Random Number...",
            // "100000|100001" runs the loop once with i = 0.
            for (int i = 0; i < columnMaskParameter.Length; i += 3)
            {
                // Single throws unless exactly one grid row matches both table and column, so a
                // misspelt column fails here instead of leaving the column unmasked.
                DataRow row = set.Tables["TablesColumnsMasks"].Select("TableName = '" + table + "' AND ColumnName = '" + columnMaskParameter[i] + "'").Single();
                row["ColumnMaskType"] = columnMaskParameter[i + 1];
                row["ColumnMaskParameter"] = columnMaskParameter[i + 2];
            }
            ColumnMasks masks = new ColumnMasks(set);
            // The selected masks sit in a non-public field; reading it by reflection lets the test
            // call each mask itself. The cast expects that field to hold a List<ColumnMask>.
            List<ColumnMask> selected = (List<ColumnMask>)typeof(ColumnMasks)
                .GetField("SelectedTablesColumnsMasksField", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(masks);
            // Every triple sets a mask, so the count must equal the number of triples: the scrub
            // test passes 18 strings and expects 6 masks.
            Assert.Equal(columnMaskParameter.Length / 3, selected.Count);
            SqlConnection connection = new SqlConnection(connectionString);
            connection.Open();
            try
            {
                foreach (ColumnMask mask in selected)
                {
                    // The connection is passed by ref, so a mask may replace it; the finally block
                    // closes whatever the variable holds after the loop.
                    mask.ExecuteMaskCommand(ref connection);
                }
            }
            finally
            {
                // Closing in finally releases the connection even when a mask throws, as in the
                // server error test; masks after the failing one do not run.
                connection.Close();
            }
        }

        private static DataRow[] Rows(string connectionString, string table)
        {
            // ORDER BY Id fixes the order, so rows[i] is the row inserted with Id i + 1.
            return TestServer.Query(connectionString, "SELECT * FROM " + table + " ORDER BY Id").Rows.Cast<DataRow>().ToArray();
        }

        [Fact]
        public void ScrubMasks_WriteTheSameValueInEveryRow()
        {
            // Row 3 holds NULL in every nullable column, so the test shows that scrub masks
            // overwrite NULLs as well as values.
            string db = TestServer.CreateDatabase(
                "CREATE TABLE dbo.Scrub (Id int NOT NULL PRIMARY KEY, A varchar(20) NULL, B varchar(20) NOT NULL, " +
                "  C varchar(10) NULL, D int NULL, E decimal(8,2) NULL, F datetime NULL); " +
                "INSERT INTO dbo.Scrub VALUES (1, 'ann', 'x1', 'c1', 5, 1.25, '2001-02-03'), (2, 'bob', 'x2', 'c2', 7, 2.5, '2002-03-04'), " +
                "  (3, NULL, 'x3', NULL, NULL, NULL, NULL);");

            // C is varchar(10) while the fixed string has 16 characters and an apostrophe. F's
            // parameter is written month first.
            Execute(db, "dbo.Scrub", "A", "Scrub: Null", "", "B", "Scrub: Empty String", "", "C", "Scrub: Fixed String...", "O'Brien-Smithson",
                    "D", "Scrub: 0", "", "E", "Scrub: Fixed Number...", "12.5", "F", "Scrub: Fixed Date...", "03/15/2020");

            foreach (DataRow row in Rows(db, "dbo.Scrub"))
            {
                Assert.Equal(DBNull.Value, row["A"]);
                Assert.Equal("", row["B"]);
                // The first ten characters of "O'Brien-Smithson": the apostrophe survives quoting
                // and the value is cut to the column's size.
                Assert.Equal("O'Brien-Sm", row["C"]);
                Assert.Equal(0, row["D"]);
                Assert.Equal(12.5m, row["E"]);
                Assert.Equal(new DateTime(2020, 3, 15), row["F"]);
            }
        }

        [Fact]
        public void SubstituteMasks_WriteNewValuesOfTheirKind()
        {
            // The RN numbers and SR strings are seeded in an order different from Id, so the row
            // number masks' ordering can be told apart from insertion order.
            string db = TestServer.CreateDatabase(
                "CREATE TABLE dbo.Subst (Id int NOT NULL PRIMARY KEY, Lorem varchar(30) NULL, G varchar(36) NULL, R int NULL, " +
                "  RN int NULL, SR varchar(6) NULL, L varchar(6) NULL); " +
                "INSERT INTO dbo.Subst VALUES (1, 'a', 'g', 1, 40, 'delta', 'l1'), (2, 'b', 'g', 2, 10, 'alpha', 'l2'), " +
                "  (3, 'c', 'g', 3, 30, 'charly', 'l3'), (4, 'd', 'g', 4, 20, 'bravo', 'l4'), (5, 'e', 'g', 5, 60, 'golf', 'l5'), (6, 'f', 'g', 6, 50, 'echo', 'l6');");

            // R's "10|20" gives the bounds of the random numbers; the list for L holds three
            // values separated by CRLF, with a trailing CRLF.
            Execute(db, "dbo.Subst", "Lorem", "Substitute: Lorem Gibberish", "", "G", "Substitute: GUID", "",
                    "R", "Substitute: Random Number...", "10|20", "RN", "Substitute: RowNum", "",
                    "SR", "Substitute: String RowNum...", "Cust", "L", "Substitute: From List...", "Red\r\nGreen\r\nBobby's\r\n");

            DataRow[] rows = Rows(db, "dbo.Subst");
            foreach (DataRow row in rows)
            {
                string lorem = (string)row["Lorem"];
                Assert.InRange(lorem.Length, 1, 30);
                Assert.InRange(lorem[0], 'A', 'V');
                Assert.Equal(36, ((string)row["G"]).Length);
                // Guid.Parse throws on text that is not a GUID, which fails the test without an
                // Assert.
                Guid.Parse((string)row["G"]);
                // The upper bound 20 is excluded: with "10|20" every value is between 10 and 19.
                Assert.InRange((int)row["R"], 10, 19);
            }
            // All six GUIDs differ, so a new value is drawn for each row and not once for the
            // whole update.
            Assert.Equal(6, rows.Select(r => r["G"]).Distinct().Count());
            // Row numbers follow the order of the column's own old values.
            Assert.Equal(new[] { 4, 1, 3, 2, 6, 5 }, rows.Select(r => (int)r["RN"]));
            // Sorted old strings: alpha (Id 2) is 1, bravo (Id 4) 2, charly (Id 3) 3, delta (Id 1)
            // 4, echo (Id 6) 5, golf (Id 5) 6, each after the prefix "Cust".
            Assert.Equal(new[] { "Cust4", "Cust1", "Cust3", "Cust2", "Cust6", "Cust5" }, rows.Select(r => (string)r["SR"]));
            // Six rows and three list values, each cut to the column's six characters: every value twice.
            Assert.Equal(new[] { "Bobby'", "Bobby'", "Green", "Green", "Red", "Red" }, rows.Select(r => (string)r["L"]).OrderBy(v => v));
        }

        [Fact]
        public void TransformMasks_ChangeEachValueAsPromised()
        {
            // Every word has at least five characters, so Substring(3) and Substring(0, 3) below
            // never run past the end; the mixed case of o and O tests Find/Replace.
            string[] words = { "Alpha Romeo", "bravo", "Charlie Oscar", "delta", "Echo" };
            // Row i gets Id i + 1, the word in every text column, (i + 1) * 100 in ShN and NV, and
            // June (i + 10) at 12:00 in both date columns; i = 0 inserts 1, 'Alpha Romeo', 100,
            // '2010-06-10 12:00'.
            string db = TestServer.CreateDatabase(
                "CREATE TABLE dbo.Trans (Id int NOT NULL PRIMARY KEY, Ast varchar(20) NULL, PS varchar(20) NULL, Scr varchar(20) NULL, " +
                "  H varchar(20) NULL, FR varchar(20) NULL, Sh varchar(20) NULL, ShN int NULL, NV int NULL, DV datetime NULL, DTV datetime NULL, T varchar(20) NULL); " +
                string.Concat(words.Select((w, i) => string.Format(
                "INSERT INTO dbo.Trans VALUES ({0}, '{1}', '{1}', '{1}', '{1}', '{1}', '{1}', {2}, {2}, '2010-06-{3:00} 12:00', '2010-06-{3:00} 12:00', '{1}'); ",
                i + 1, w, (i + 1) * 100, i + 10))));

            // Sh and ShN both get Shuffle Records, one on text and one on numbers.
            Execute(db, "dbo.Trans", "Ast", "Transform: Asterisk Mask...", "3", "PS", "Transform: Prefix/Suffix...", "<|>",
                    "Scr", "Transform: Scramble", "pass", "H", "Transform: Hash (MD5)", "", "FR", "Transform: Find/Replace...", "o|0",
                    "Sh", "Transform: Shuffle Records", "", "ShN", "Transform: Shuffle Records", "", "NV", "Transform: Numeric Variance...", "0.1",
                    "DV", "Transform: Date Variance...", "30", "DTV", "Transform: DateTime Variance...", "1|60", "T", "Transform: Truncate...", "3");

            DataRow[] rows = Rows(db, "dbo.Trans");
            MD5 md5 = MD5.Create();
            // Each MD5 byte is read back as one code page 1252 character, which is how the H
            // column's text is expected to look.
            Encoding latin = Encoding.GetEncoding(1252);
            for (int i = 0; i < words.Length; i++)
            {
                string w = words[i];
                DataRow row = rows[i];
                // The parameter "3" stars the first three characters: "Alpha Romeo" becomes "***ha
                // Romeo".
                Assert.Equal("***" + w.Substring(3), row["Ast"]);
                Assert.Equal("<" + w + ">", row["PS"]);
                string scrambled = (string)row["Scr"];
                Assert.Equal(w.Length, scrambled.Length);
                Assert.Matches("^[0-9a-f]+$", scrambled);
                Assert.Equal(latin.GetString(md5.ComputeHash(latin.GetBytes(w))), row["H"]);
                // Both cases are replaced: "Charlie Oscar" becomes "Charlie 0scar".
                Assert.Equal(w.Replace("o", "0").Replace("O", "0"), row["FR"]);
                // A variance of 0.1 on 100 allows 90 to 110; on row 5, with 500, 450 to 550.
                Assert.InRange((int)row["NV"], (i + 1) * 90, (i + 1) * 110);
                DateTime old = new DateTime(2010, 6, i + 10, 12, 0, 0);
                Assert.InRange((DateTime)row["DV"], old.AddDays(-30), old.AddDays(30));
                // Date Variance moves only the day; the 12:00 time is kept.
                Assert.Equal(old.TimeOfDay, ((DateTime)row["DV"]).TimeOfDay);
                // "1|60" allows one day and 60 minutes either way around the old value.
                Assert.InRange((DateTime)row["DTV"], old.AddDays(-1).AddMinutes(-60), old.AddDays(1).AddMinutes(60));
                Assert.Equal(w.Substring(0, 3), row["T"]);
            }
            // The sorted values match the sorted seeds, so the shuffle moved values among rows
            // without losing or inventing any.
            Assert.Equal(words.OrderBy(w => w), rows.Select(r => (string)r["Sh"]).OrderBy(w => w));
            Assert.Equal(new[] { 100, 200, 300, 400, 500 }, rows.Select(r => (int)r["ShN"]).OrderBy(n => n));
        }

        [Fact]
        public void ServerError_ReachesTheCaller()
        {
            // Code is varchar(5).
            string db = TestServer.CreateDatabase(
                "CREATE TABLE dbo.Codes (Id int NOT NULL PRIMARY KEY, Code varchar(5) NULL); INSERT INTO dbo.Codes VALUES (1, 'abc');");

            // Numbers from 100000 have six digits and cannot fit in varchar(5), so the server
            // refuses the update.
            SqlException ex = Assert.Throws<SqlException>(() => Execute(db, "dbo.Codes", "Code", "Substitute: Random Number...", "100000|100001"));

            Assert.Contains("truncated", ex.Message);
            // The exception carries the bracketed table name in Data under "TableName".
            Assert.Equal("[dbo].[Codes]", ex.Data["TableName"]);
        }
    }
}
