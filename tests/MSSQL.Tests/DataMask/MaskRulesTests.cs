/*
 * Checks the rules in DataTypeUtilities and ColumnMaskFactory. Columns feeds the theory one
 * nullable, unkeyed column of each listed SQL type, all of size 50; every offered name after "< no
 * mask >" must build a mask whose MaskType matches it, except "Substitute: String RowNum...",
 * which builds the RowNum mask. The other tests pin how key constraints, nullability and size trim
 * the offer list, and the ranges that IsDataValid and the limit getters take from the SQL types.
 */
using System;
using System.Collections.Generic;
using BelroRen.MSSQLDataMask;
using BelroRen.MSSQLDataMask.ColumnMask;
using Xunit;

namespace BelroRen.Tests.DataMask
{
    /// <summary>
    /// The rules the masks rest on: which masks a column is offered, that every offered name
    /// builds a mask, and the value checks of the mask dialog.
    /// </summary>
    public class MaskRulesTests
    {
        public static IEnumerable<object[]> Columns()
        {
            foreach (string type in new[] { "varchar", "varchar(MAX)", "nvarchar", "char", "nchar", "text", "ntext",
                                            "bigint", "int", "smallint", "tinyint", "real", "float", "decimal", "money",
                                            "date", "datetime", "smalldatetime" })
            {
                // Size 50 is passed for every type and is large enough for size-bound masks such
                // as GUID, which needs 36.
                yield return new object[] { type, 50 };
            }
        }

        [Theory]
        [MemberData(nameof(Columns))]
        public void EveryOfferedMaskName_BuildsItsMask(string dataType, int size)
        {
            // Arguments are constraint type, whether nulls are allowed, data type and size; here
            // no constraint and nulls allowed.
            List<string> offered = DataTypeUtilities.GetListMaskTypesForDataType("", true, dataType, size);

            Assert.Equal("< no mask >", offered[0]);
            // Skips the first entry, which names no mask and builds none.
            foreach (string name in offered.GetRange(1, offered.Count - 1))
            {
                ColumnMask mask = ColumnMaskFactory.createColumnMask(name);
                // String RowNum shares the RowNum mask, which reports "Substitute: RowNum".
                Assert.Equal(name == "Substitute: String RowNum..." ? "Substitute: RowNum" : name, mask.MaskType);
            }
        }

        [Fact]
        public void UnknownMaskName_IsRefused()
        {
            ArgumentException ex = Assert.Throws<ArgumentException>(() => ColumnMaskFactory.createColumnMask("Scrub: Nothing"));
            // The refused name is kept in the exception's Data under "columnMaskType".
            Assert.Equal("Scrub: Nothing", ex.Data["columnMaskType"]);
        }

        [Fact]
        public void OfferLists_FollowKeysNullsAndSizes()
        {
            // A nullable, unkeyed nvarchar(50) gets 16 entries, "< no mask >" included.
            Assert.Equal(16, DataTypeUtilities.GetListMaskTypesForDataType("", true, "nvarchar", 50).Count);
            // A primary key column is offered no mask at all.
            Assert.Equal(new[] { "< no mask >" }, DataTypeUtilities.GetListMaskTypesForDataType("PKEY", false, "int", null));

            // A foreign key keeps only masks that write a fixed value or a hash.
            List<string> foreignKey = DataTypeUtilities.GetListMaskTypesForDataType("FKEY", true, "varchar", 40);
            Assert.Equal(new[] { "< no mask >", "Scrub: Null", "Scrub: Empty String", "Scrub: Fixed String...", "Transform: Hash (MD5)" }, foreignKey);

            // A NOT NULL varchar(4) loses Scrub: Null and Asterisk Mask, but Scramble is still
            // offered.
            List<string> notNullShort = DataTypeUtilities.GetListMaskTypesForDataType("", false, "varchar", 4);
            Assert.DoesNotContain("Scrub: Null", notNullShort);
            Assert.DoesNotContain("Transform: Asterisk Mask...", notNullShort);
            Assert.Contains("Transform: Scramble", notNullShort);
            // GUID needs 36 characters: size 35 drops it, 36 keeps it.
            Assert.DoesNotContain("Substitute: GUID", DataTypeUtilities.GetListMaskTypesForDataType("", true, "varchar", 35));
            Assert.Contains("Substitute: GUID", DataTypeUtilities.GetListMaskTypesForDataType("", true, "varchar", 36));
            // date columns are not offered the DateTime Variance mask.
            Assert.DoesNotContain("Transform: DateTime Variance...", DataTypeUtilities.GetListMaskTypesForDataType("", true, "date", null));
        }

        [Fact]
        public void ValueChecks_FollowTheSqlTypeRanges()
        {
            // tinyint takes 0 to 255, so 256 is refused.
            Assert.True(DataTypeUtilities.IsDataValid("tinyint", "255"));
            Assert.False(DataTypeUtilities.IsDataValid("tinyint", "256"));
            // 2147483648 is one past int's maximum but fits bigint.
            Assert.False(DataTypeUtilities.IsDataValid("int", "2147483648"));
            Assert.True(DataTypeUtilities.IsDataValid("bigint", "2147483648"));
            // Text is refused for varchar here, and "1" for uniqueidentifier.
            Assert.False(DataTypeUtilities.IsDataValid("varchar", "abc"));
            Assert.False(DataTypeUtilities.IsDataValid("uniqueidentifier", "1"));
            Assert.Equal("n/a", DataTypeUtilities.GetMaxValueForDataType("varchar"));
        }

        [Fact]
        public void Limits_AreThoseOfTheSqlTypes()
        {
            // SQL real is a 4-byte float and SQL float an 8-byte double.
            Assert.Equal(float.MaxValue.ToString(), DataTypeUtilities.GetMaxValueForDataType("real"));
            Assert.Equal(double.MinValue.ToString(), DataTypeUtilities.GetMinValueForDataType("float"));
            Assert.Equal(float.MaxValue.ToString().Length, DataTypeUtilities.GetMaxLengthForDataType("real"));
            // 1e300 is beyond the largest 4-byte float, about 3.4e38, but within a double.
            Assert.False(DataTypeUtilities.IsDataValid("real", "1e300"));
            Assert.True(DataTypeUtilities.IsDataValid("float", "1e300"));
            // Dates are compared as current-culture strings: datetime starts at 1753-01-01,
            // smalldatetime runs from 1900-01-01 to 2079-06-06 23:59.
            Assert.Equal(new DateTime(1753, 1, 1).ToString(), DataTypeUtilities.GetMinValueForDataType("datetime"));
            Assert.Equal(new DateTime(1900, 1, 1).ToString(), DataTypeUtilities.GetMinValueForDataType("smalldatetime"));
            Assert.Equal(new DateTime(2079, 6, 6, 23, 59, 0).ToString(), DataTypeUtilities.GetMaxValueForDataType("smalldatetime"));
            // money and smallmoney carry four decimals.
            Assert.Equal((-922337203685477.5808m).ToString(), DataTypeUtilities.GetMinValueForDataType("money"));
            Assert.Equal((214748.3647m).ToString(), DataTypeUtilities.GetMaxValueForDataType("smallmoney"));
        }
    }
}
