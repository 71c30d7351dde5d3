// Stand-in for SQL Server: the built-in scalar functions the stand-in runs, with SQL Server's
// result types, NULL handling and edge cases (SUBSTRING from 0, STUFF past the end, LEN without
// trailing spaces, REPLACE ignoring case, ABS overflow, real MD5 and pass-phrase encryption).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace MssqlServer.Engine
{
    internal sealed partial class Binder
    {
        private Expr Function(string name, IList<ScalarExpression> ps, string written)
        {
            int n = ps.Count;
            switch (name)
            {
                case "NEWID":
                    Arity(name, n, 0);
                    return Fn(TypeInfo.Guid, a => Guid.NewGuid(), false);
                case "GETDATE":
                    Arity(name, n, 0);
                    return Fn(TypeInfo.DateTime, a => Conv.RoundDateTime(DateTime.Now), false);
                case "DB_NAME":
                    // A database id argument fails here with error 174. SQL Server's DB_NAME takes
                    // the id as an optional argument and returns the name of that database.
                    Arity(name, n, 0);
                    return new ConstExpr(x.Db.Name, TypeInfo.NVarChar(128));
                case "CHECKSUM":
                {
                    Expr[] args = ps.Select(Bind).ToArray();
                    return Fn(TypeInfo.Int, a => Checksum(a, args), false, true, args);
                }
                case "ABS":
                {
                    Arity(name, n, 1);
                    Expr arg = Numeric(Bind(ps[0]));
                    return Fn(arg.Type, a => Abs(a[0]), false, false, arg);
                }
                case "FLOOR":
                {
                    Arity(name, n, 1);
                    Expr arg = Numeric(Bind(ps[0]));
                    SqlType t = arg.Type.Kind == SqlKind.Decimal ? new SqlType(SqlKind.Decimal, 0, arg.Type.Precision, 0) : arg.Type;
                    return Fn(t, a => a[0] is decimal d ? Math.Floor(d) : a[0] is double f ? Math.Floor(f) : a[0] is float r ? (float)Math.Floor(r) : a[0], false, false, arg);
                }
                case "UPPER":
                case "LOWER":
                {
                    Arity(name, n, 1);
                    Expr s = Text(Bind(ps[0]), name, 1);
                    bool upper = name == "UPPER";
                    return Fn(s.Type, a => upper ? ((string)a[0]).ToUpperInvariant() : ((string)a[0]).ToLowerInvariant(), false, false, s);
                }
                case "LTRIM":
                case "RTRIM":
                {
                    Arity(name, n, 1);
                    Expr s = Text(Bind(ps[0]), name, 1);
                    bool left = name == "LTRIM";
                    SqlType t = new SqlType(TypeInfo.IsUnicode(s.Type.Kind) ? SqlKind.NVarChar : SqlKind.VarChar, s.Type.Length);
                    return Fn(t, a => left ? ((string)a[0]).TrimStart(' ') : ((string)a[0]).TrimEnd(' '), false, false, s);
                }
                case "CHAR":
                {
                    Arity(name, n, 1);
                    Expr code = Implicit(Bind(ps[0]), TypeInfo.Int);
                    return Fn(new SqlType(SqlKind.Char, 1), a =>
                    {
                        int c = (int)a[0];
                        return c < 0 || c > 255 ? null : TypeInfo.Cp1252.GetString(new[] { (byte)c });
                    }, false, false, code);
                }
                case "LEN":
                {
                    Arity(name, n, 1);
                    Expr s = Text(Bind(ps[0]), name, 1);
                    bool big = s.Type.Length < 0;
                    return Fn(big ? TypeInfo.BigInt : TypeInfo.Int, a =>
                    {
                        int len = ((string)a[0]).TrimEnd(' ').Length;
                        return big ? (object)(long)len : len;
                    }, false, false, s);
                }
                case "LEFT":
                {
                    Arity(name, n, 2);
                    Expr s = Text(Bind(ps[0]), name, 1);
                    Expr count = Implicit(Bind(ps[1]), TypeInfo.BigInt);
                    SqlType t = new SqlType(TypeInfo.IsUnicode(s.Type.Kind) ? SqlKind.NVarChar : SqlKind.VarChar, s.Type.Length);
                    return Fn(t, a =>
                    {
                        long c = (long)a[1];
                        if (c < 0)
                            throw new SqlError(536, "Invalid length parameter passed to the left function.");
                        string v = (string)a[0];
                        return c >= v.Length ? v : v.Substring(0, (int)c);
                    }, false, false, s, count);
                }
                case "SUBSTRING":
                {
                    Arity(name, n, 3);
                    Expr s = Bind(ps[0]);
                    if (TypeInfo.IsLob(s.Type.Kind))
                        s = new ConvertExpr(s, TypeInfo.IsUnicode(s.Type.Kind) ? TypeInfo.NVarChar(-1) : TypeInfo.VarChar(-1), ConvMode.Implicit);
                    else if (!TypeInfo.IsString(s.Type.Kind) && !TypeInfo.IsBinary(s.Type.Kind))
                        s = Implicit(s, TypeInfo.VarChar(30));
                    Expr start = Implicit(Bind(ps[1]), TypeInfo.BigInt);
                    Expr length = Implicit(Bind(ps[2]), TypeInfo.BigInt);
                    SqlKind kind = TypeInfo.IsBinary(s.Type.Kind) ? SqlKind.VarBinary : TypeInfo.IsUnicode(s.Type.Kind) ? SqlKind.NVarChar : SqlKind.VarChar;
                    return Fn(new SqlType(kind, s.Type.Length), a => Substring(a[0], (long)a[1], (long)a[2]), false, false, s, start, length);
                }
                case "REPLACE":
                {
                    Arity(name, n, 3);
                    Expr s = Text(Bind(ps[0]), name, 1);
                    Expr find = Text(Bind(ps[1]), name, 2);
                    Expr with = Text(Bind(ps[2]), name, 3);
                    bool unicode = TypeInfo.IsUnicode(s.Type.Kind) || TypeInfo.IsUnicode(find.Type.Kind) || TypeInfo.IsUnicode(with.Type.Kind);
                    SqlType t = new SqlType(unicode ? SqlKind.NVarChar : SqlKind.VarChar, s.Type.Length < 0 ? -1 : unicode ? 4000 : 8000);
                    return Fn(t, a => Replace((string)a[0], (string)a[1], (string)a[2], t.Length), false, false, s, find, with);
                }
                case "STUFF":
                {
                    Arity(name, n, 4);
                    Expr s = Text(Bind(ps[0]), name, 1);
                    Expr start = Implicit(Bind(ps[1]), TypeInfo.BigInt);
                    Expr length = Implicit(Bind(ps[2]), TypeInfo.BigInt);
                    Expr with = Text(Bind(ps[3]), name, 4);
                    bool unicode = TypeInfo.IsUnicode(s.Type.Kind) || TypeInfo.IsUnicode(with.Type.Kind);
                    SqlType t = new SqlType(unicode ? SqlKind.NVarChar : SqlKind.VarChar, s.Type.Length < 0 ? -1 : unicode ? 4000 : 8000);
                    return Fn(t, a => Stuff(a), true, false, s, start, length, with);
                }
                case "REPLICATE":
                {
                    Arity(name, n, 2);
                    Expr s = Text(Bind(ps[0]), name, 1);
                    Expr count = Implicit(Bind(ps[1]), TypeInfo.BigInt);
                    bool unicode = TypeInfo.IsUnicode(s.Type.Kind);
                    SqlType t = new SqlType(unicode ? SqlKind.NVarChar : SqlKind.VarChar, s.Type.Length < 0 ? -1 : unicode ? 4000 : 8000);
                    return Fn(t, a =>
                    {
                        long c = (long)a[1];
                        if (c < 0)
                            return null;
                        string v = (string)a[0];
                        long total = Math.Min(c * v.Length, t.Length < 0 ? int.MaxValue / 2 : t.Length);
                        StringBuilder sb = new StringBuilder();
                        while (sb.Length < total && v.Length > 0)
                            sb.Append(v);
                        return sb.Length > total ? sb.ToString(0, (int)total) : sb.ToString();
                    }, false, false, s, count);
                }
                case "DATEADD":
                    return DateAdd(ps);
                case "ISNULL":
                {
                    Arity(name, n, 2);
                    Expr first = Bind(ps[0]);
                    Expr second = Bind(ps[1]);
                    SqlType t = first.IsNullLiteral ? second.Type : first.Type;
                    Expr converted = Implicit(second, t, ConvMode.Explicit);
                    return Fn(t, a => a[0] ?? a[1], true, first.Nullable && converted.Nullable, first, converted);
                }
                case "HASHBYTES":
                {
                    Arity(name, n, 2);
                    Expr algorithm = Bind(ps[0]);
                    Expr input = Bind(ps[1]);
                    if (TypeInfo.IsLob(input.Type.Kind) || !(TypeInfo.IsString(input.Type.Kind) || TypeInfo.IsBinary(input.Type.Kind)))
                        throw ArgumentError(input, 2, name);
                    return Fn(new SqlType(SqlKind.VarBinary, 8000), a => HashBytes(Conv.Format(a[0], algorithm.Type), Conv.BytesOf(a[1], input.Type)), false, false, algorithm, input);
                }
                case "ENCRYPTBYPASSPHRASE":
                {
                    if (n != 2 && n != 4)
                        throw new SqlError(174, "The encryptbypassphrase function requires 2 or 4 argument(s).", 15);
                    Expr pass = Bind(ps[0]);
                    Expr input = Bind(ps[1]);
                    if (TypeInfo.IsLob(input.Type.Kind) || !(TypeInfo.IsString(input.Type.Kind) || TypeInfo.IsBinary(input.Type.Kind)))
                        throw ArgumentError(input, 2, name);
                    // With four arguments, the third and fourth (the authenticator flag and the
                    // authenticator) are never bound and are ignored in this stub. SQL Server
                    // folds the authenticator into the encrypted value, and decryption then
                    // requires it.
                    return Fn(new SqlType(SqlKind.VarBinary, 8000), a => EncryptByPassPhrase(a[0], pass.Type, Conv.BytesOf(a[1], input.Type)), false, false, pass, input);
                }
                case "FN_VARBINTOHEXSTR":
                {
                    Arity(written, n, 1);
                    Expr input = Implicit(Bind(ps[0]), new SqlType(SqlKind.VarBinary, -1));
                    return Fn(TypeInfo.NVarChar(-1), a => "0x" + Convert.ToHexString((byte[])a[0]).ToLowerInvariant(), false, false, input);
                }
                default:
                    throw new SqlError(195, "'" + (written ?? name) + "' is not a recognized built-in function name.", 15, 10);
            }
        }

        private static void Arity(string name, int given, int wanted)
        {
            if (given != wanted)
                throw new SqlError(174, "The " + name.ToLowerInvariant() + " function requires " + wanted + " argument(s).", 15);
        }

        private static FuncExpr Fn(SqlType type, Func<object[], object> fn, bool nullsIn, bool nullable = true, params Expr[] args)
        {
            return new FuncExpr { Type = type, Fn = fn, NullsIn = nullsIn, Args = args, Nullable = nullable };
        }

        private static SqlError ArgumentError(Expr e, int position, string function)
        {
            return new SqlError(8116, "Argument data type " + TypeInfo.Name(e.Type.Kind) + " is invalid for argument " + position + " of " + function.ToLowerInvariant() + " function.");
        }

        /// <summary>A character argument: text/ntext refused (8116), others converted to varchar.</summary>
        private static Expr Text(Expr e, string function, int position)
        {
            if (TypeInfo.IsLob(e.Type.Kind))
                throw ArgumentError(e, position, function);
            if (e.IsNullLiteral)
                return new ConstExpr(null, TypeInfo.VarChar(1));
            if (!TypeInfo.IsString(e.Type.Kind))
                return Implicit(e, TypeInfo.VarChar(TypeInfo.IsBinary(e.Type.Kind) ? e.Type.Length : 30));
            return e;
        }

        /// <summary>A numeric argument: strings become float, as SQL Server does.</summary>
        private static Expr Numeric(Expr e)
        {
            if (TypeInfo.IsNumber(e.Type.Kind))
                return e;
            if (e.IsNullLiteral)
                return new ConstExpr(null, TypeInfo.Int);
            return Implicit(e, TypeInfo.Float);
        }

        private static object Abs(object v)
        {
            switch (v)
            {
                case int i:
                    if (i == int.MinValue)
                        throw SqlError.Overflow("int");
                    return Math.Abs(i);
                case long l:
                    if (l == long.MinValue)
                        throw SqlError.Overflow("bigint");
                    return Math.Abs(l);
                case short s:
                    if (s == short.MinValue)
                        throw SqlError.Overflow("smallint");
                    return (short)Math.Abs(s);
                case byte b: return b;
                case decimal d: return Math.Abs(d);
                case double f: return Math.Abs(f);
                case float f: return Math.Abs(f);
                default: return v;
            }
        }

        /// <summary>SUBSTRING: characters start..start+length-1 that fall within 1..len.</summary>
        private static object Substring(object v, long start, long length)
        {
            if (length < 0)
                throw new SqlError(536, "Invalid length parameter passed to the substring function.");
            int total = v is byte[] b ? b.Length : ((string)v).Length;
            long from = Math.Max(start, 1);
            long to = Math.Min(start + length, (long)total + 1);
            int count = (int)Math.Max(0, to - from);
            if (v is byte[] bytes)
            {
                byte[] r = new byte[count];
                if (count > 0)
                    Array.Copy(bytes, (int)from - 1, r, 0, count);
                return r;
            }
            return count == 0 ? "" : ((string)v).Substring((int)from - 1, count);
        }

        /// <summary>REPLACE, case-insensitive as the CI collation compares.</summary>
        private static string Replace(string s, string find, string with, int limit)
        {
            if (find.Length == 0)
                return s;
            StringBuilder sb = new StringBuilder();
            int at = 0;
            while (true)
            {
                int hit = Collation.IndexOf(s, find, at);
                if (hit < 0)
                    break;
                sb.Append(s, at, hit - at).Append(with);
                at = hit + find.Length;
            }
            sb.Append(s, at, s.Length - at);
            return limit > 0 && sb.Length > limit ? sb.ToString(0, limit) : sb.ToString();
        }

        /// <summary>STUFF: NULL when start is outside 1..len or length is negative.</summary>
        private static object Stuff(object[] a)
        {
            if (a[0] == null || a[1] == null || a[2] == null)
                return null;
            string s = (string)a[0];
            long start = (long)a[1];
            long length = (long)a[2];
            if (start < 1 || start > s.Length || length < 0)
                return null;
            int removed = (int)Math.Min(length, s.Length - start + 1);
            return s.Substring(0, (int)start - 1) + (string)a[3] + s.Substring((int)start - 1 + removed);
        }

        /// <summary>
        /// The hash is this stub's own mix of the values' bytes. Its results will not match the
        /// numbers SQL Server's CHECKSUM returns for the same values.
        /// </summary>
        private static int Checksum(object[] values, Expr[] args)
        {
            uint h = 0x9E3779B9;
            for (int i = 0; i < values.Length; i++)
            {
                byte[] bytes;
                object v = values[i];
                if (v == null)
                    bytes = new byte[] { 0xFF };
                else if (v is string s)
                    bytes = Encoding.Unicode.GetBytes(Collation.Key(s));
                else
                    bytes = Conv.BytesOf(v, args[i].Type);
                foreach (byte b in bytes)
                    h = (h ^ b) * 0x01000193;
                h = (h << 4) | (h >> 28);
            }
            h ^= h >> 16;
            h *= 0x85EBCA6B;
            h ^= h >> 13;
            h *= 0xC2B2AE35;
            h ^= h >> 16;
            return unchecked((int)h);
        }

        private static object HashBytes(string algorithm, byte[] data)
        {
            // Any algorithm other than MD5 gives null in this stub. SQL Server's HASHBYTES also
            // computes SHA1, SHA2_256 and SHA2_512 hashes.
            return algorithm.Trim().Equals("MD5", StringComparison.OrdinalIgnoreCase) ? MD5.HashData(data) : null;
        }

        /// <summary>
        /// EncryptByPassPhrase as SQL Server's version 1 does it: TripleDES-CBC with a key from the
        /// SHA1 of the UTF-16 pass phrase, a random IV, output = version header 01000000 + IV +
        /// ciphertext of (magic, length, value).
        /// </summary>
        private static object EncryptByPassPhrase(object pass, SqlType passType, byte[] data)
        {
            string phrase = pass as string ?? Conv.Format(pass, passType);
            // A 128-bit (two-key) TripleDES key K1 K2, written out as K1 K2 K1.
            byte[] key = new byte[24];
            Array.Copy(SHA1.HashData(Encoding.Unicode.GetBytes(phrase)), key, 16);
            Array.Copy(key, 0, key, 16, 8);
            byte[] iv = RandomNumberGenerator.GetBytes(8);
            byte[] plain = new byte[8 + data.Length];
            BitConverter.GetBytes(0xBAADF00Du).CopyTo(plain, 0);
            BitConverter.GetBytes(data.Length).CopyTo(plain, 4);
            data.CopyTo(plain, 8);
            using (TripleDES des = TripleDES.Create())
            {
                des.Key = key;
                byte[] cipher = des.EncryptCbc(plain, iv, PaddingMode.PKCS7);
                byte[] result = new byte[4 + 8 + cipher.Length];
                result[0] = 1;
                iv.CopyTo(result, 4);
                cipher.CopyTo(result, 12);
                return result;
            }
        }

        private Expr DateAdd(IList<ScalarExpression> ps)
        {
            Arity("DATEADD", ps.Count, 3);
            string part = ps[0] is IdentifierLiteral il ? il.Value : ps[0] is ColumnReferenceExpression c ? c.MultiPartIdentifier.Identifiers.Last().Value : null;
            if (part == null)
                throw new SqlError(1023, "Invalid parameter 1 specified for dateadd.", 15);
            part = part.ToLowerInvariant();
            Expr number = Bind(ps[1]);
            if (TypeInfo.IsString(number.Type.Kind) || TypeInfo.IsDate(number.Type.Kind))
                number = Implicit(number, TypeInfo.Int);
            Expr date = Bind(ps[2]);
            SqlKind kind = TypeInfo.IsDate(date.Type.Kind) ? date.Type.Kind : SqlKind.DateTime;
            if (kind != date.Type.Kind)
                date = Implicit(date, new SqlType(kind));
            // Only the day datepart is accepted here. SQL Server's DATEADD also accepts year,
            // month, hour and its other dateparts.
            if (part != "day" && part != "dd" && part != "d")
                throw new SqlError(50000, "The SQL Server stand-in supports DATEADD with DAY only, not '" + part + "'.");
            return Fn(new SqlType(kind), a =>
            {
                // The number is truncated to int; the result keeps the date's type.
                int days = (int)Conv.Convert(a[0], number.Type, TypeInfo.Int);
                Func<SqlError> overflow = () => new SqlError(517, "Adding a value to a '" + TypeInfo.Name(kind) + "' column caused an overflow.");
                DateTime d = (DateTime)a[1];
                if (days > (DateTime.MaxValue - d).TotalDays || days < -(d - DateTime.MinValue).TotalDays)
                    throw overflow();
                return Conv.FitDate(d.AddDays(days), kind, overflow);
            }, false, false, number, date);
        }
    }
}
