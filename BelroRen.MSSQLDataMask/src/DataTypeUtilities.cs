/*
 * Maps SQL Server data type names, in the DATA_TYPE form INFORMATION_SCHEMA reports, to value
 * ranges, display lengths, parse checks and the list of mask types a column may be given. Every
 * method compares exact lower-case type names. An unlisted or differently cased name falls to a
 * default: "n/a", 10, false, or a mask list holding only "< no mask >". The methods keep no state
 * and can be called in any order. The mask list also depends on the constraint code and
 * nullability produced when columns are read from the catalog.
 */
using System;
using System.Collections.Generic;

namespace BelroRen.MSSQLDataMask
{
    class DataTypeUtilities
    {
       #region Public Static Voids
        /// <summary>
        /// Returns the smallest value of the type as text, formatted by ToString with the current
        /// culture. For example, "int" gives "-2147483648" and "smallmoney" gives "-214748.3648",
        /// with the decimal separator set by the culture. The date types give a date-time string in
        /// the culture's format, and "date" uses DateTime.MinValue, year 1.
        /// </summary>
        public static string GetMinValueForDataType(string DataType)
        {
            switch(DataType)
            {
                case "bigint":
                    return long.MinValue.ToString();
                case "int":
                    return int.MinValue.ToString();
                case "smallint":
                    return short.MinValue.ToString();
                case "tinyint":
                    // tinyint is unsigned in SQL Server, so its range 0..255 is written out rather
                    // than taken from a CLR type.
                    return "0";
                case "real":
                    return float.MinValue.ToString();
                case "float":
                    return double.MinValue.ToString();
                case "decimal":
                case "numeric":
                    return Decimal.MinValue.ToString();
                case "money":
                    // money and smallmoney have no CLR counterpart, so their SQL Server limits are
                    // given as decimal literals.
                    return (-922337203685477.5808m).ToString();
                case "smallmoney":
                    return (-214748.3648m).ToString();
                case "datetime":
                    // SQL Server datetime starts at 1753-01-01 and smalldatetime at 1900-01-01,
                    // both later than DateTime.MinValue.
                    return new DateTime(1753, 1, 1).ToString();
                case "smalldatetime":
                    return new DateTime(1900, 1, 1).ToString();
                case "date":
                    return DateTime.MinValue.ToString();
                default:
                    return "n/a";
            }
        }

        /// <summary>
        /// Works like GetMinValueForDataType for the upper bound, with the same culture-dependent
        /// formatting; for example, "bigint" gives "9223372036854775807".
        /// </summary>
        public static string GetMaxValueForDataType(string DataType)
        {
            switch (DataType)
            {
                case "bigint":
                    return long.MaxValue.ToString();
                case "int":
                    return int.MaxValue.ToString();
                case "smallint":
                    return short.MaxValue.ToString();
                case "tinyint":
                    return "255";
                case "real":
                    return float.MaxValue.ToString();
                case "float":
                    return double.MaxValue.ToString();
                case "decimal":
                case "numeric":
                    return Decimal.MaxValue.ToString();
                case "money":
                    return (922337203685477.5807m).ToString();
                case "smallmoney":
                    return (214748.3647m).ToString();
                case "smalldatetime":
                    // smalldatetime ends at 2079-06-06 23:59, so this value is built explicitly;
                    // datetime and date fall through to DateTime.MaxValue.
                    return new DateTime(2079, 6, 6, 23, 59, 0).ToString();
                case "datetime":
                case "date":
                    return DateTime.MaxValue.ToString();
                default:
                    return "n/a";
            }
        }

        /// <summary>
        /// Returns a character count for the type. For integer types it is the digit count of the
        /// positive maximum: int gives "2147483647", so 10; bigint gives 19 and smallint 5. A minus
        /// sign is therefore not counted. The real and float lengths come from ToString, so they
        /// follow the runtime's and culture's formatting. The four exact-numeric and money types
        /// share the 29 digits of Decimal.MaxValue. Any unlisted type, including the text types,
        /// gets 10.
        /// </summary>
        public static int GetMaxLengthForDataType(string DataType)
        {
            switch (DataType)
            {
                case "bigint":
                    return long.MaxValue.ToString().Length;
                case "int":
                    return int.MaxValue.ToString().Length;
                case "smallint":
                    return short.MaxValue.ToString().Length;
                case "tinyint":
                    return 3;
                case "real":
                    return float.MaxValue.ToString().Length;
                case "float":
                    return double.MaxValue.ToString().Length;
                case "decimal":
                case "numeric":
                case "money":
                case "smallmoney":
                    return Decimal.MaxValue.ToString().Length;
                case "datetime":
                case "smalldatetime":
                    return 23;
                case "date":
                    return 10; //  Len -> 10/10/2013 <-
                default:
                    return 10;
            }
        }

        /// <summary>
        /// Tests whether TestValue parses as the CLR type matching DataType, using TryParse with
        /// the current culture. The out parameter overwrites each local's initial value, and the
        /// parsed value is discarded. The range follows the CLR type: "256" fails for tinyint
        /// because byte tops out at 255, while "300" passes for smallint.
        /// </summary>
        public static bool IsDataValid(string DataType, string TestValue)
        {
            switch (DataType)
            {
                case "bigint":
                    long l = long.MaxValue;
                    return long.TryParse(TestValue, out l);
                case "int":
                    int i = int.MaxValue;
                    return int.TryParse(TestValue, out i);
                case "smallint":
                    short s = short.MaxValue;
                    return short.TryParse(TestValue, out s);
                case "tinyint":
                    byte t = byte.MaxValue;
                    return byte.TryParse(TestValue, out t);
                case "real":
                    float f = float.MaxValue;
                    return float.TryParse(TestValue, out f);
                case "float":
                    double dbl = double.MaxValue;
                    return double.TryParse(TestValue, out dbl);
                case "decimal":
                case "numeric":
                case "money":
                case "smallmoney":
                // Text types are checked as decimals, so "123" is valid for varchar but "abc" is
                // not.
                case "varchar":  // check nonsense values
                case "nvarchar": // check nonsense values
                    decimal dec = decimal.MinValue;
                    // money and smallmoney are tested against decimal's range here, not the
                    // narrower limits given by GetMinValueForDataType and GetMaxValueForDataType.
                    return decimal.TryParse(TestValue, out dec);
                case "datetime":
                case "smalldatetime":
                case "date":
                    DateTime d = new DateTime(DateTime.MinValue.Ticks);
                    return DateTime.TryParse(TestValue, out d);
                // Any other type, such as char, nchar or bit, is reported invalid whatever the
                // value.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Builds the mask choices for one column in a fixed order: "&lt; no mask &gt;" first, then
        /// the scrub, substitute and transform options, each added when its type, size and
        /// constraint tests pass. The constraint codes are "PKEY" and "FKEY"; any other string,
        /// including empty, counts as unconstrained. A null size fails every size test, because
        /// lifted comparisons with null are false, and so does a size below the threshold,
        /// including a negative one. A nullable nvarchar of size 50 with no constraint gets 16
        /// entries, while a NOT NULL int foreign key gets only "&lt; no mask &gt;".
        /// </summary>
        public static List<String> GetListMaskTypesForDataType(string TableColumnConstraintType, bool TableColumnAllowNulls, string TableColumnDataType, int? TableColumnSize)
        {
            List<String> listMaskTypes = new List<string>();

            // DATA SANITIZATION...................
            listMaskTypes.Add("< no mask >");

            // Primary-key columns are never offered Null. Foreign keys are, when the column allows
            // nulls and its type is one of the listed text, numeric or date types.
            if (TableColumnConstraintType != "PKEY")
            {
                if (TableColumnAllowNulls == true)
                {
                    // Type names must match exactly; "varchar(MAX)" and "nvarchar(MAX)" are
                    // compared as literal strings alongside the plain names.
                    if (TableColumnDataType == "varchar" || TableColumnDataType == "varchar(MAX)" || TableColumnDataType == "nvarchar" || TableColumnDataType == "nvarchar(MAX)" || TableColumnDataType == "ntext" || TableColumnDataType == "text" || TableColumnDataType == "char" || TableColumnDataType == "nchar"
                     || TableColumnDataType == "bigint" || TableColumnDataType == "int" || TableColumnDataType == "smallint" || TableColumnDataType == "tinyint" || TableColumnDataType == "real" || TableColumnDataType == "float" || TableColumnDataType == "decimal" || TableColumnDataType == "numeric" || TableColumnDataType == "money" || TableColumnDataType == "smallmoney"
                     || TableColumnDataType == "date" || TableColumnDataType == "datetime" || TableColumnDataType == "smalldatetime")
                        listMaskTypes.Add("Scrub: Null");
                }
            }

            // Empty and fixed strings are offered to foreign-key text columns too, unlike every
            // later option except the hash.
            if (TableColumnConstraintType != "PKEY")
            {
                if (TableColumnDataType == "varchar" || TableColumnDataType == "varchar(MAX)" || TableColumnDataType == "nvarchar" || TableColumnDataType == "nvarchar(MAX)" || TableColumnDataType == "ntext" || TableColumnDataType == "text" || TableColumnDataType == "char" || TableColumnDataType == "nchar")
                {
                    listMaskTypes.Add("Scrub: Empty String");
                    listMaskTypes.Add("Scrub: Fixed String...");
                }
            }

            // The numeric and date scrubs that follow exclude both kinds of key and have no size
            // limit.
            if (TableColumnConstraintType != "PKEY" && TableColumnConstraintType != "FKEY")
            {
                if (TableColumnDataType == "bigint" || TableColumnDataType == "int" || TableColumnDataType == "smallint" || TableColumnDataType == "tinyint" || TableColumnDataType == "real" || TableColumnDataType == "float" || TableColumnDataType == "decimal" || TableColumnDataType == "numeric" || TableColumnDataType == "money" || TableColumnDataType == "smallmoney")
                {
                    listMaskTypes.Add("Scrub: 0");
                    listMaskTypes.Add("Scrub: Fixed Number..."); // numeric
                }
            }

            if (TableColumnConstraintType != "PKEY" && TableColumnConstraintType != "FKEY")
            {
                if (TableColumnDataType == "date" || TableColumnDataType == "datetime" || TableColumnDataType == "smalldatetime")
                {
                    listMaskTypes.Add("Scrub: Fixed Date...");
                }
            }

            // DATA SUBSTITUTION..................
            if (TableColumnConstraintType != "PKEY" && TableColumnConstraintType != "FKEY")
            {
                // Size tests count characters. Lorem needs at least 10, and GUID needs at least
                // 36, the length of a GUID's hyphenated text form. So nvarchar(20) gets Lorem but
                // not GUID.
                if (TableColumnSize >= 10 && TableColumnSize != null)
                {
                    if (TableColumnDataType == "varchar" || TableColumnDataType == "varchar(MAX)" || TableColumnDataType == "nvarchar" || TableColumnDataType == "nvarchar(MAX)" || TableColumnDataType == "ntext" || TableColumnDataType == "text" || TableColumnDataType == "char" || TableColumnDataType == "nchar")
                    {
                        listMaskTypes.Add("Substitute: Lorem Gibberish");
                    }
                }
            }

            if (TableColumnConstraintType != "PKEY" && TableColumnConstraintType != "FKEY")
            {
                if (TableColumnSize >= 36 && TableColumnSize != null)
                {
                    if (TableColumnDataType == "varchar" || TableColumnDataType == "varchar(MAX)" || TableColumnDataType == "nvarchar" || TableColumnDataType == "nvarchar(MAX)" || TableColumnDataType == "ntext" || TableColumnDataType == "text" || TableColumnDataType == "char" || TableColumnDataType == "nchar")
                    {
                        listMaskTypes.Add("Substitute: GUID");
                    }
                }
            }

            if (TableColumnConstraintType != "PKEY" && TableColumnConstraintType != "FKEY")
            {
                // Random Number is offered to text and numeric types but not to char or nchar, and
                // it needs no size.
                if (TableColumnDataType == "varchar" || TableColumnDataType == "varchar(MAX)" || TableColumnDataType == "nvarchar" || TableColumnDataType == "nvarchar(MAX)" || TableColumnDataType == "ntext" || TableColumnDataType == "text" || TableColumnDataType == "bigint" || TableColumnDataType == "int" || TableColumnDataType == "smallint" || TableColumnDataType == "tinyint" || TableColumnDataType == "real" || TableColumnDataType == "float" || TableColumnDataType == "decimal" || TableColumnDataType == "numeric" || TableColumnDataType == "money" || TableColumnDataType == "smallmoney")
                {
                    listMaskTypes.Add("Substitute: Random Number...");  // number
                }
            }

            if (TableColumnConstraintType != "PKEY" && TableColumnConstraintType != "FKEY")
            {
                if (TableColumnSize >= 5 && TableColumnSize != null)
                {
                    // String RowNum also leaves out char and nchar, and it needs a size of 5 or
                    // more.
                    if (TableColumnDataType == "varchar" || TableColumnDataType == "varchar(MAX)" || TableColumnDataType == "nvarchar" || TableColumnDataType == "nvarchar(MAX)" || TableColumnDataType == "ntext" || TableColumnDataType == "text")
                    {
                        listMaskTypes.Add("Substitute: String RowNum...");
                    }
                }
            }

            if (TableColumnConstraintType != "PKEY" && TableColumnConstraintType != "FKEY")
            {
                // RowNum is limited to the four integer types.
                if (TableColumnDataType == "bigint" || TableColumnDataType == "int" || TableColumnDataType == "smallint" || TableColumnDataType == "tinyint")
                {
                    listMaskTypes.Add("Substitute: RowNum");
                }
            }

            if (TableColumnConstraintType != "PKEY" && TableColumnConstraintType != "FKEY")
            {
                if (TableColumnSize >= 2 && TableColumnSize != null)
                {
                    if (TableColumnDataType == "varchar" || TableColumnDataType == "varchar(MAX)" || TableColumnDataType == "nvarchar" || TableColumnDataType == "nvarchar(MAX)" || TableColumnDataType == "ntext" || TableColumnDataType == "text" || TableColumnDataType == "char" || TableColumnDataType == "nchar")
                    {
                        listMaskTypes.Add("Substitute: From List...");
                    }
                }
            }

            // DATA TRANSFORMATION................
            if (TableColumnConstraintType != "PKEY" && TableColumnConstraintType != "FKEY")
            {
                // Asterisk Mask and Prefix/Suffix need a size of 5, Scramble and Truncate need 3,
                // and From List and Find/Replace need 2.
                if (TableColumnSize >= 5 && TableColumnSize != null)
                {
                    if (TableColumnDataType == "varchar" || TableColumnDataType == "varchar(MAX)" || TableColumnDataType == "nvarchar" || TableColumnDataType == "nvarchar(MAX)" || TableColumnDataType == "ntext" || TableColumnDataType == "text" || TableColumnDataType == "char" || TableColumnDataType == "nchar")
                    {
                        listMaskTypes.Add("Transform: Asterisk Mask..."); // asterisk
                    }
                }
            }

            if (TableColumnConstraintType != "PKEY" && TableColumnConstraintType != "FKEY")
            {
                if (TableColumnDataType == "varchar" || TableColumnDataType == "varchar(MAX)" || TableColumnDataType == "nvarchar" || TableColumnDataType == "nvarchar(MAX)" || TableColumnDataType == "ntext" || TableColumnDataType == "text" || TableColumnDataType == "char" || TableColumnDataType == "nchar")
                {
                    if (TableColumnSize >= 5 && TableColumnSize != null)
                    {
                        listMaskTypes.Add("Transform: Prefix/Suffix..."); // prefix/suffix
                    }
                }
            }

            if (TableColumnConstraintType != "PKEY" && TableColumnConstraintType != "FKEY")
            {
                if (TableColumnSize >= 3 && TableColumnSize != null)
                {
                    if (TableColumnDataType == "varchar" || TableColumnDataType == "varchar(MAX)" || TableColumnDataType == "nvarchar" || TableColumnDataType == "nvarchar(MAX)" || TableColumnDataType == "ntext" || TableColumnDataType == "text" || TableColumnDataType == "char" || TableColumnDataType == "nchar")
                    {
                        listMaskTypes.Add("Transform: Scramble"); // scramble
                    }
                }
            }

            // The hash test has no constraint check, so key columns of a text type with size 16 or
            // more get this option too. A varchar(32) primary key ends up with "< no mask >" and
            // "Transform: Hash (MD5)".
            if (TableColumnDataType == "varchar" || TableColumnDataType == "varchar(MAX)" || TableColumnDataType == "nvarchar" || TableColumnDataType == "nvarchar(MAX)" || TableColumnDataType == "ntext" || TableColumnDataType == "text" || TableColumnDataType == "char" || TableColumnDataType == "nchar")
            {
                if (TableColumnSize >= 16 && TableColumnSize != null)
                {
                    listMaskTypes.Add("Transform: Hash (MD5)");
                }
            }

            if (TableColumnConstraintType != "PKEY" && TableColumnConstraintType != "FKEY")
            {
                if (TableColumnDataType == "varchar" || TableColumnDataType == "varchar(MAX)" || TableColumnDataType == "nvarchar" || TableColumnDataType == "nvarchar(MAX)" || TableColumnDataType == "ntext" || TableColumnDataType == "text" || TableColumnDataType == "char" || TableColumnDataType == "nchar")
                {
                    if (TableColumnSize >= 2 && TableColumnSize != null)
                    {
                        listMaskTypes.Add("Transform: Find/Replace..."); // find/replace
                    }
                }
            }

            if (TableColumnConstraintType != "PKEY" && TableColumnConstraintType != "FKEY")
            {
                // Shuffle Records takes the text and numeric types but no date types.
                if (TableColumnDataType == "varchar" || TableColumnDataType == "varchar(MAX)" || TableColumnDataType == "nvarchar" || TableColumnDataType == "nvarchar(MAX)" || TableColumnDataType == "ntext" || TableColumnDataType == "text" || TableColumnDataType == "char" || TableColumnDataType == "nchar"
                 || TableColumnDataType == "bigint" || TableColumnDataType == "int" || TableColumnDataType == "smallint" || TableColumnDataType == "tinyint" || TableColumnDataType == "real" || TableColumnDataType == "float" || TableColumnDataType == "decimal" || TableColumnDataType == "numeric" || TableColumnDataType == "money" || TableColumnDataType == "smallmoney")
                {
                    listMaskTypes.Add("Transform: Shuffle Records");
                }
            }

            if (TableColumnConstraintType != "PKEY" && TableColumnConstraintType != "FKEY")
            {
                if (TableColumnDataType == "bigint" || TableColumnDataType == "int" || TableColumnDataType == "smallint" || TableColumnDataType == "tinyint" || TableColumnDataType == "real" || TableColumnDataType == "float" || TableColumnDataType == "decimal" || TableColumnDataType == "numeric" || TableColumnDataType == "money" || TableColumnDataType == "smallmoney")
                {
                    listMaskTypes.Add("Transform: Numeric Variance...");
                }
            }

            if (TableColumnConstraintType != "PKEY" && TableColumnConstraintType != "FKEY")
            {
                if (TableColumnDataType == "date" || TableColumnDataType == "datetime" || TableColumnDataType == "smalldatetime")
                {
                    listMaskTypes.Add("Transform: Date Variance...");
                }
            }

            // DateTime Variance leaves out date, which gets only Date Variance.
            if (TableColumnConstraintType != "PKEY" && TableColumnConstraintType != "FKEY")
            {
                if (TableColumnDataType == "datetime" || TableColumnDataType == "smalldatetime")
                {
                    listMaskTypes.Add("Transform: DateTime Variance...");
                }
            }

            if (TableColumnConstraintType != "PKEY" && TableColumnConstraintType != "FKEY")
            {
                if (TableColumnSize >= 3 && TableColumnSize != null)
                {
                    if (TableColumnDataType == "varchar" || TableColumnDataType == "varchar(MAX)" || TableColumnDataType == "nvarchar" || TableColumnDataType == "nvarchar(MAX)" || TableColumnDataType == "ntext" || TableColumnDataType == "text" || TableColumnDataType == "char" || TableColumnDataType == "nchar")
                    {
                        listMaskTypes.Add("Transform: Truncate..."); // truncate
                    }
                }
            }

            // A new list is built on every call, and it is never empty because "< no mask >" is
            // always added.
            return listMaskTypes;
        }
        #endregion
    }
}
