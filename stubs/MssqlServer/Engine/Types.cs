// Stand-in for SQL Server: data types, their names and precedence, and the collation used for
// strings (SQL_Latin1_General_CP1_CI_AS: case-insensitive, accent-sensitive, trailing spaces
// ignored).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace MssqlServer.Engine
{
    /// <summary>Facts about SQL Server types: names, precedence, families, declarations.</summary>
    internal static class TypeInfo
    {
        public const string DefaultCollation = "SQL_Latin1_General_CP1_CI_AS";

        public static readonly Encoding Cp1252;

        static TypeInfo()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Cp1252 = Encoding.GetEncoding(1252);
        }

        public static readonly SqlType Int = new SqlType(SqlKind.Int);
        public static readonly SqlType BigInt = new SqlType(SqlKind.BigInt);
        public static readonly SqlType Float = new SqlType(SqlKind.Float);
        public static readonly SqlType Bit = new SqlType(SqlKind.Bit);
        public static readonly SqlType DateTime = new SqlType(SqlKind.DateTime);
        public static readonly SqlType Guid = new SqlType(SqlKind.UniqueIdentifier);

        public static SqlType NVarChar(int length)
        {
            return new SqlType(SqlKind.NVarChar, length);
        }

        public static SqlType VarChar(int length)
        {
            return new SqlType(SqlKind.VarChar, length);
        }

        /// <summary>Rank in SQL Server's data type precedence: the higher wins.</summary>
        public static int Precedence(SqlKind k)
        {
            switch (k)
            {
                case SqlKind.DateTime: return 22;
                case SqlKind.SmallDateTime: return 21;
                case SqlKind.Date: return 20;
                case SqlKind.Float: return 19;
                case SqlKind.Real: return 18;
                case SqlKind.Decimal: return 17;
                case SqlKind.Money: return 16;
                case SqlKind.SmallMoney: return 15;
                case SqlKind.BigInt: return 14;
                case SqlKind.Int: return 13;
                case SqlKind.SmallInt: return 12;
                case SqlKind.TinyInt: return 11;
                case SqlKind.Bit: return 10;
                case SqlKind.NText: return 9;
                case SqlKind.Text: return 8;
                case SqlKind.UniqueIdentifier: return 7;
                case SqlKind.NVarChar: return 6;
                case SqlKind.NChar: return 5;
                case SqlKind.VarChar: return 4;
                case SqlKind.Char: return 3;
                case SqlKind.VarBinary: return 2;
                default: return 1;
            }
        }

        public static bool IsString(SqlKind k)
        {
            return k == SqlKind.Char || k == SqlKind.VarChar || k == SqlKind.NChar || k == SqlKind.NVarChar
                || k == SqlKind.Text || k == SqlKind.NText;
        }

        public static bool IsUnicode(SqlKind k)
        {
            return k == SqlKind.NChar || k == SqlKind.NVarChar || k == SqlKind.NText;
        }

        public static bool IsLob(SqlKind k)
        {
            return k == SqlKind.Text || k == SqlKind.NText;
        }

        public static bool IsBinary(SqlKind k)
        {
            return k == SqlKind.Binary || k == SqlKind.VarBinary;
        }

        public static bool IsInteger(SqlKind k)
        {
            return k == SqlKind.TinyInt || k == SqlKind.SmallInt || k == SqlKind.Int || k == SqlKind.BigInt;
        }

        public static bool IsMoney(SqlKind k)
        {
            return k == SqlKind.Money || k == SqlKind.SmallMoney;
        }

        public static bool IsApprox(SqlKind k)
        {
            return k == SqlKind.Float || k == SqlKind.Real;
        }

        /// <summary>Integer, decimal, money, real and float (bit excluded).</summary>
        public static bool IsNumber(SqlKind k)
        {
            return IsInteger(k) || k == SqlKind.Decimal || IsMoney(k) || IsApprox(k);
        }

        public static bool IsDate(SqlKind k)
        {
            return k == SqlKind.DateTime || k == SqlKind.SmallDateTime || k == SqlKind.Date;
        }

        /// <summary>The lower-case name SQL Server uses (INFORMATION_SCHEMA, messages).</summary>
        public static string Name(SqlKind k)
        {
            switch (k)
            {
                case SqlKind.Decimal: return "numeric";
                case SqlKind.UniqueIdentifier: return "uniqueidentifier";
                default: return k.ToString().ToLowerInvariant();
            }
        }

        /// <summary>The name with its size, e.g. varchar(10), nvarchar(max), decimal(10,2).</summary>
        public static string Display(SqlType t)
        {
            string n = Name(t.Kind);
            if (t.Kind == SqlKind.Decimal)
                return "decimal(" + t.Precision + "," + t.Scale + ")";
            if ((IsString(t.Kind) && !IsLob(t.Kind)) || IsBinary(t.Kind))
                return n + "(" + (t.Length < 0 ? "max" : t.Length.ToString(CultureInfo.InvariantCulture)) + ")";
            return n;
        }

        /// <summary>Precision and scale of the exact numeric kinds, as decimal arithmetic sees them.</summary>
        public static void DecimalShape(SqlType t, out int p, out int s)
        {
            switch (t.Kind)
            {
                case SqlKind.Bit: p = 1; s = 0; break;
                case SqlKind.TinyInt: p = 3; s = 0; break;
                case SqlKind.SmallInt: p = 5; s = 0; break;
                case SqlKind.Int: p = 10; s = 0; break;
                case SqlKind.BigInt: p = 19; s = 0; break;
                case SqlKind.Money: p = 19; s = 4; break;
                case SqlKind.SmallMoney: p = 10; s = 4; break;
                case SqlKind.Decimal: p = t.Precision; s = t.Scale; break;
                default: p = 38; s = 6; break;
            }
        }

        /// <summary>Maximum bytes a value of the type takes (for sizes and DATALENGTH-like use).</summary>
        public static int MaxLengthBytes(SqlType t)
        {
            switch (t.Kind)
            {
                case SqlKind.Bit: return 1;
                case SqlKind.TinyInt: return 1;
                case SqlKind.SmallInt: return 2;
                case SqlKind.Int: return 4;
                case SqlKind.BigInt: return 8;
                case SqlKind.Real: return 4;
                case SqlKind.Float: return 8;
                case SqlKind.Money: return 8;
                case SqlKind.SmallMoney: return 4;
                case SqlKind.DateTime: return 8;
                case SqlKind.SmallDateTime: return 4;
                case SqlKind.Date: return 3;
                case SqlKind.UniqueIdentifier: return 16;
                case SqlKind.Text:
                case SqlKind.NText: return 16;
                case SqlKind.Decimal: return t.Precision <= 9 ? 5 : t.Precision <= 19 ? 9 : t.Precision <= 28 ? 13 : 17;
                case SqlKind.NChar:
                case SqlKind.NVarChar: return t.Length < 0 ? -1 : t.Length * 2;
                default: return t.Length;
            }
        }

        /// <summary>
        /// Turns a ScriptDom data type into a SqlType. typeName receives the name as SQL Server
        /// keeps it (numeric and decimal stay apart). defaultLength is the length of char types
        /// written without one: 1 in declarations, 30 in CAST and CONVERT.
        /// </summary>
        public static SqlType FromReference(DataTypeReference reference, int defaultLength, int position, out string typeName)
        {
            // Among user type names only sysname is known here. Any other alias or user-defined
            // type fails with error 2715 in the branch below, whereas SQL Server resolves a type
            // made with CREATE TYPE.
            if (reference is UserDataTypeReference user && user.Name.BaseIdentifier.Value.Equals("sysname", StringComparison.OrdinalIgnoreCase))
            {
                typeName = "nvarchar";
                return new SqlType(SqlKind.NVarChar, 128);
            }
            SqlDataTypeReference sql = reference as SqlDataTypeReference;
            if (sql == null)
            {
                string n = reference.Name == null ? "?" : reference.Name.BaseIdentifier.Value;
                throw new SqlError(2715, "Column, parameter, or variable #" + position + ": Cannot find data type " + n + ".");
            }
            IList<Literal> ps = sql.Parameters;
            bool isMax = ps.Count > 0 && ps[0] is MaxLiteral;
            int p0 = ps.Count > 0 && !isMax ? ParseInt(ps[0]) : -1;
            int p1 = ps.Count > 1 ? ParseInt(ps[1]) : -1;
            switch (sql.SqlDataTypeOption)
            {
                case SqlDataTypeOption.Bit: typeName = "bit"; return NoSize(sql, SqlKind.Bit, position);
                case SqlDataTypeOption.TinyInt: typeName = "tinyint"; return NoSize(sql, SqlKind.TinyInt, position);
                case SqlDataTypeOption.SmallInt: typeName = "smallint"; return NoSize(sql, SqlKind.SmallInt, position);
                case SqlDataTypeOption.Int: typeName = "int"; return NoSize(sql, SqlKind.Int, position);
                case SqlDataTypeOption.BigInt: typeName = "bigint"; return NoSize(sql, SqlKind.BigInt, position);
                case SqlDataTypeOption.Money: typeName = "money"; return NoSize(sql, SqlKind.Money, position);
                case SqlDataTypeOption.SmallMoney: typeName = "smallmoney"; return NoSize(sql, SqlKind.SmallMoney, position);
                case SqlDataTypeOption.Real: typeName = "real"; return NoSize(sql, SqlKind.Real, position);
                case SqlDataTypeOption.DateTime: typeName = "datetime"; return NoSize(sql, SqlKind.DateTime, position);
                case SqlDataTypeOption.SmallDateTime: typeName = "smalldatetime"; return NoSize(sql, SqlKind.SmallDateTime, position);
                case SqlDataTypeOption.Date: typeName = "date"; return NoSize(sql, SqlKind.Date, position);
                case SqlDataTypeOption.UniqueIdentifier: typeName = "uniqueidentifier"; return NoSize(sql, SqlKind.UniqueIdentifier, position);
                case SqlDataTypeOption.Text: typeName = "text"; return NoSize(sql, SqlKind.Text, position, -1);
                case SqlDataTypeOption.NText: typeName = "ntext"; return NoSize(sql, SqlKind.NText, position, -1);
                case SqlDataTypeOption.Float:
                    if (p0 > 53 || p0 == 0)
                        throw new SqlError(2750, "Column or parameter #" + position + ": Specified column precision " + p0 + " is greater than the maximum precision of 53.");
                    if (p0 > 0 && p0 <= 24)
                    {
                        typeName = "real";
                        return new SqlType(SqlKind.Real);
                    }
                    typeName = "float";
                    return new SqlType(SqlKind.Float);
                case SqlDataTypeOption.Decimal:
                case SqlDataTypeOption.Numeric:
                    typeName = sql.SqlDataTypeOption == SqlDataTypeOption.Numeric ? "numeric" : "decimal";
                    int prec = p0 < 0 ? 18 : p0;
                    int scale = p1 < 0 ? 0 : p1;
                    if (prec < 1 || prec > 38)
                        throw new SqlError(2750, "Column or parameter #" + position + ": Specified column precision " + prec + " is greater than the maximum precision of 38.");
                    if (scale > prec)
                        throw new SqlError(2751, "Column or parameter #" + position + ": Specified column scale " + scale + " is greater than the specified precision of " + prec + ".");
                    return new SqlType(SqlKind.Decimal, 0, (byte)prec, (byte)scale);
                case SqlDataTypeOption.Char: typeName = "char"; return Sized(SqlKind.Char, isMax, p0, defaultLength, 8000, "char", false);
                case SqlDataTypeOption.VarChar: typeName = "varchar"; return Sized(SqlKind.VarChar, isMax, p0, defaultLength, 8000, "varchar", true);
                case SqlDataTypeOption.NChar: typeName = "nchar"; return Sized(SqlKind.NChar, isMax, p0, defaultLength, 4000, "nchar", false);
                case SqlDataTypeOption.NVarChar: typeName = "nvarchar"; return Sized(SqlKind.NVarChar, isMax, p0, defaultLength, 4000, "nvarchar", true);
                case SqlDataTypeOption.Binary: typeName = "binary"; return Sized(SqlKind.Binary, isMax, p0, defaultLength, 8000, "binary", false);
                case SqlDataTypeOption.VarBinary: typeName = "varbinary"; return Sized(SqlKind.VarBinary, isMax, p0, defaultLength, 8000, "varbinary", true);
                // Types this stub lacks end here with error 2715, though SQL Server accepts them.
                // These include datetime2, time, datetimeoffset, image, timestamp and sql_variant.
                default:
                    throw new SqlError(2715, "Column, parameter, or variable #" + position + ": Cannot find data type " + sql.Name.BaseIdentifier.Value + ".");
            }
        }

        private static SqlType NoSize(SqlDataTypeReference sql, SqlKind kind, int position, int length = 0)
        {
            if (sql.Parameters.Count > 0)
                throw new SqlError(2716, "Column, parameter, or variable #" + position + ": Cannot specify a column width on data type " + Name(kind) + ".");
            return new SqlType(kind, length);
        }

        private static SqlType Sized(SqlKind kind, bool isMax, int length, int defaultLength, int limit, string name, bool allowMax)
        {
            if (isMax)
            {
                if (!allowMax)
                    throw SqlError.Syntax("max");
                return new SqlType(kind, -1);
            }
            if (length < 0)
                length = defaultLength;
            if (length > limit)
                throw new SqlError(131, "The size (" + length + ") given to the type '" + name + "' exceeds the maximum allowed for any data type (" + limit + ").", 15);
            if (length == 0)
                throw new SqlError(1001, "Line 1: Length or precision specification 0 is invalid.", 15);
            return new SqlType(kind, length);
        }

        private static int ParseInt(Literal l)
        {
            int v;
            if (!int.TryParse(l.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
                throw SqlError.Syntax(l.Value);
            return v;
        }
    }

    /// <summary>
    /// SQL_Latin1_General_CP1_CI_AS as far as the stand-in needs it: case-insensitive,
    /// accent-sensitive, trailing spaces ignored. Two strings are equal only when their upper-case
    /// forms are, so hashing on the upper-case form agrees with equality.
    /// </summary>
    internal static class Collation
    {
        /// <summary>
        /// Only this one collation is implemented. In SQL Server a database, a column or a COLLATE
        /// clause can choose others.
        /// </summary>
        private static readonly CompareInfo Info = CultureInfo.InvariantCulture.CompareInfo;
        private const CompareOptions Options = CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth;

        public static int Compare(string a, string b)
        {
            a = a.TrimEnd(' ');
            b = b.TrimEnd(' ');
            int r = Info.Compare(a, b, Options);
            if (r != 0)
                return r < 0 ? -1 : 1;
            r = string.CompareOrdinal(a.ToUpperInvariant(), b.ToUpperInvariant());
            return r < 0 ? -1 : r > 0 ? 1 : 0;
        }

        /// <summary>The form that equal strings share (for hashing).</summary>
        public static string Key(string a)
        {
            return a.TrimEnd(' ').ToUpperInvariant();
        }

        /// <summary>Ordinal search ignoring case (REPLACE under the CI collation).</summary>
        public static int IndexOf(string s, string find, int start)
        {
            return s.IndexOf(find, start, StringComparison.OrdinalIgnoreCase);
        }
    }
}
