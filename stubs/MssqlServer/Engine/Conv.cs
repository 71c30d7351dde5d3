// Stand-in for SQL Server: conversions between data types (CAST, CONVERT, implicit conversion,
// assignment to a column), value formatting and value comparison, with SQL Server's results and
// error messages.
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace MssqlServer.Engine
{
    /// <summary>How a conversion is asked for.</summary>
    internal enum ConvMode
    {
        /// <summary>CAST/CONVERT: strings are cut to the target length silently.</summary>
        Explicit,
        /// <summary>Inside an expression: as CAST, but not every pair is allowed.</summary>
        Implicit,
        /// <summary>Storing into a column: too long a string or binary is error 8152.</summary>
        Assign
    }

    internal static class Conv
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        public static readonly DateTime Epoch = new DateTime(1900, 1, 1);
        private static readonly DateTime DateTimeMin = new DateTime(1753, 1, 1);
        private static readonly DateTime SmallMax = new DateTime(2079, 6, 6, 23, 59, 0);
        private static readonly string[] Months = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };

        /// <summary>
        /// Checks that a conversion between two types exists (explicitly or implicitly), raising
        /// 529 (explicit), 257 (implicit to binary) or 206 (operand type clash) as SQL Server does.
        /// </summary>
        public static void CheckAllowed(SqlType from, SqlType to, bool isExplicit)
        {
            SqlKind f = from.Kind;
            SqlKind t = to.Kind;
            if (f == t)
                return;
            bool ok;
            bool implicitToo = true;
            if (TypeInfo.IsLob(f) || TypeInfo.IsLob(t))
            {
                // text and ntext convert only to and from the string kinds.
                SqlKind other = TypeInfo.IsLob(f) ? t : f;
                ok = TypeInfo.IsString(other) || (TypeInfo.IsBinary(other) && isExplicit);
            }
            else if (f == SqlKind.UniqueIdentifier || t == SqlKind.UniqueIdentifier)
            {
                SqlKind other = f == SqlKind.UniqueIdentifier ? t : f;
                ok = TypeInfo.IsString(other) || TypeInfo.IsBinary(other);
            }
            else if (f == SqlKind.Date || t == SqlKind.Date)
            {
                SqlKind other = f == SqlKind.Date ? t : f;
                ok = TypeInfo.IsString(other) || TypeInfo.IsDate(other) || TypeInfo.IsBinary(other);
            }
            else if (TypeInfo.IsDate(f) && (TypeInfo.IsNumber(t) || t == SqlKind.Bit))
            {
                ok = t != SqlKind.Real && !TypeInfo.IsMoney(t) || isExplicit;
                implicitToo = false;
            }
            else if (TypeInfo.IsString(f) && TypeInfo.IsBinary(t))
            {
                ok = true;
                implicitToo = false;
            }
            else
                ok = true;
            if (!ok)
            {
                if (isExplicit)
                    throw new SqlError(529, "Explicit conversion from data type " + TypeInfo.Name(f) + " to " + TypeInfo.Name(t) + " is not allowed.");
                throw new SqlError(206, "Operand type clash: " + TypeInfo.Name(f) + " is incompatible with " + TypeInfo.Name(t));
            }
            if (!implicitToo && !isExplicit)
                throw new SqlError(257, "Implicit conversion from data type " + TypeInfo.Name(f) + " to " + TypeInfo.Name(t) + " is not allowed. Use the CONVERT function to run this query.");
        }

        /// <summary>Converts a value of type from to type to (null stays null).</summary>
        public static object Convert(object v, SqlType from, SqlType to, ConvMode mode = ConvMode.Implicit)
        {
            if (v == null)
                return null;
            switch (to.Kind)
            {
                case SqlKind.Bit: return ToBit(v, from);
                case SqlKind.TinyInt: return (byte)ToInteger(v, from, to.Kind);
                case SqlKind.SmallInt: return (short)ToInteger(v, from, to.Kind);
                case SqlKind.Int: return (int)ToInteger(v, from, to.Kind);
                case SqlKind.BigInt: return ToInteger(v, from, to.Kind);
                case SqlKind.Decimal: return ToDecimal(v, from, to.Precision, to.Scale);
                case SqlKind.Money:
                case SqlKind.SmallMoney: return ToMoney(v, from, to.Kind);
                case SqlKind.Float: return ToFloat(v, from);
                case SqlKind.Real: return ToReal(v, from);
                case SqlKind.DateTime:
                case SqlKind.SmallDateTime:
                case SqlKind.Date: return ToDateTime(v, from, to.Kind);
                case SqlKind.UniqueIdentifier: return ToGuid(v, from);
                case SqlKind.Binary:
                case SqlKind.VarBinary: return ToBinary(v, from, to, mode);
                default: return ToText(v, from, to, mode);
            }
        }

        // ---- numbers -------------------------------------------------------------------------

        private static bool ToBit(object v, SqlType from)
        {
            switch (v)
            {
                case bool b: return b;
                case string s:
                    string t = s.Trim();
                    if (t.Equals("true", StringComparison.OrdinalIgnoreCase))
                        return true;
                    if (t.Equals("false", StringComparison.OrdinalIgnoreCase))
                        return false;
                    decimal d;
                    if (decimal.TryParse(t, NumberStyles.Float, Inv, out d))
                        return d != 0;
                    throw ConversionFailed(s, from, "bit");
                case double f: return f != 0;
                case float r: return r != 0;
                default: return ToDecimalRaw(v, from) != 0;
            }
        }

        /// <summary>Whether an integer fits a narrower integer kind.</summary>
        private static bool Fits(long value, SqlKind kind)
        {
            switch (kind)
            {
                case SqlKind.TinyInt: return value >= 0 && value <= 255;
                case SqlKind.SmallInt: return value >= short.MinValue && value <= short.MaxValue;
                case SqlKind.Int: return value >= int.MinValue && value <= int.MaxValue;
                default: return true;
            }
        }

        private static long Range(long value, SqlKind kind, SqlType from)
        {
            if (Fits(value, kind))
                return value;
            if (!TypeInfo.IsInteger(from.Kind) && from.Kind != SqlKind.Bit)
                throw new SqlError(8115, "Arithmetic overflow error converting " + TypeInfo.Name(from.Kind) + " to data type " + TypeInfo.Name(kind) + ".");
            if (kind == SqlKind.Int)
                throw SqlError.Overflow("int");
            throw new SqlError(220, "Arithmetic overflow error for data type " + TypeInfo.Name(kind) + ", value = " + value.ToString(Inv) + ".");
        }

        private static long ToInteger(object v, SqlType from, SqlKind kind)
        {
            switch (v)
            {
                case bool b: return b ? 1 : 0;
                case byte x: return x;
                case short x: return Range(x, kind, from);
                case int x: return Range(x, kind, from);
                case long x: return Range(x, kind, from);
                case decimal d:
                    decimal t = TypeInfo.IsMoney(from.Kind) ? Math.Round(d, 0, MidpointRounding.AwayFromZero) : decimal.Truncate(d);
                    if (t < long.MinValue || t > long.MaxValue)
                        throw new SqlError(8115, "Arithmetic overflow error converting " + TypeInfo.Name(from.Kind) + " to data type " + TypeInfo.Name(kind) + ".");
                    return Range((long)t, kind, from);
                case double f:
                case float _:
                    double r = Math.Truncate(System.Convert.ToDouble(v, Inv));
                    if (!(r >= -9223372036854775808.0 && r < 9223372036854775807.0) || !Fits((long)r, kind))
                        throw new SqlError(232, "Arithmetic overflow error for type " + TypeInfo.Name(kind) + ", value = " + System.Convert.ToDouble(v, Inv).ToString("F6", Inv) + ".");
                    return (long)r;
                case string s:
                    string text = s.Trim(' ', '\t', '\r', '\n');
                    long value;
                    if (text.Length == 0)
                        return 0;
                    if (!Regex.IsMatch(text, @"^[+-]?[0-9]+$"))
                        throw ConversionFailed(s, from, TypeInfo.Name(kind));
                    if (!long.TryParse(text, NumberStyles.AllowLeadingSign, Inv, out value) || !Fits(value, kind))
                        throw new SqlError(248, "The conversion of the " + TypeInfo.Name(from.Kind) + " value '" + s + "' overflowed an " + TypeInfo.Name(kind) + " column.");
                    return value;
                default:
                    throw new SqlError(529, "Explicit conversion from data type " + TypeInfo.Name(from.Kind) + " to " + TypeInfo.Name(kind) + " is not allowed.");
            }
        }

        private static SqlError ConversionFailed(string s, SqlType from, string target)
        {
            return new SqlError(245, "Conversion failed when converting the " + TypeInfo.Name(from.Kind) + " value '" + s + "' to data type " + target + ".");
        }

        /// <summary>Any exact or approximate number (or bit) as a decimal, without rounding.</summary>
        public static decimal ToDecimalRaw(object v, SqlType from)
        {
            try
            {
                switch (v)
                {
                    case bool b: return b ? 1 : 0;
                    case byte x: return x;
                    case short x: return x;
                    case int x: return x;
                    case long x: return x;
                    case decimal d: return d;
                    case double f: return (decimal)f;
                    case float r: return (decimal)r;
                    case DateTime dt: return (decimal)DaysOf(dt);
                }
            }
            catch (OverflowException)
            {
                throw new SqlError(8115, "Arithmetic overflow error converting " + TypeInfo.Name(from.Kind) + " to data type numeric.");
            }
            throw new SqlError(529, "Explicit conversion from data type " + TypeInfo.Name(from.Kind) + " to numeric is not allowed.");
        }

        private static decimal ToDecimal(object v, SqlType from, int precision, int scale)
        {
            decimal d;
            if (v is string s)
            {
                if (!TryParseDecimal(s, out d))
                    throw new SqlError(8114, "Error converting data type " + TypeInfo.Name(from.Kind) + " to numeric.");
            }
            else
                d = ToDecimalRaw(v, from);
            return FitDecimal(d, precision, scale, TypeInfo.Name(from.Kind));
        }

        /// <summary>Rounds to the scale and checks the precision (8115 on overflow).</summary>
        public static decimal FitDecimal(decimal d, int precision, int scale, string fromName)
        {
            // The scale is capped at 28, and the precision check is skipped at 29 or more integer
            // digits, because a .NET decimal holds only 28 or 29 significant digits. SQL Server's
            // decimal keeps up to 38, so decimal(38,30) keeps only 28 places here.
            d = Math.Round(d, Math.Min(scale, 28), MidpointRounding.AwayFromZero);
            int intDigits = precision - scale;
            decimal limit = intDigits >= 29 ? decimal.MaxValue : Pow10(intDigits);
            if (Math.Abs(decimal.Truncate(d)) >= limit && intDigits < 29)
            {
                if (fromName == null)
                    throw SqlError.Overflow("numeric");
                throw new SqlError(8115, "Arithmetic overflow error converting " + fromName + " to data type numeric.");
            }
            return SetScale(d, scale);
        }

        /// <summary>Gives the decimal exactly the scale (trailing zeros) so it formats with it.</summary>
        public static decimal SetScale(decimal d, int scale)
        {
            if (scale > 28)
                scale = 28;
            try
            {
                decimal r = Math.Round(d, scale, MidpointRounding.AwayFromZero);
                int current = (decimal.GetBits(r)[3] >> 16) & 0xFF;
                if (current < scale)
                    r += new decimal(0, 0, 0, false, (byte)scale);
                return r;
            }
            catch (OverflowException)
            {
                return d;
            }
        }

        private static decimal Pow10(int n)
        {
            decimal r = 1;
            for (int i = 0; i < n; i++)
                r *= 10;
            return r;
        }

        private static bool TryParseDecimal(string s, out decimal d)
        {
            string t = s.Trim(' ', '\t', '\r', '\n');
            d = 0;
            if (t.Length == 0 || !Regex.IsMatch(t, @"^[+-]?(\d+\.?\d*|\.\d+)$"))
                return false;
            return decimal.TryParse(t, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, Inv, out d);
        }

        private static decimal ToMoney(object v, SqlType from, SqlKind kind)
        {
            decimal d;
            if (v is string s)
            {
                string t = s.Trim().Replace(",", "");
                // Only a leading dollar sign is removed. SQL Server also accepts other currency
                // symbols, such as the euro or pound sign, ahead of a money string, and those give
                // error 235 here.
                if (t.StartsWith("$", StringComparison.Ordinal))
                    t = t.Substring(1);
                if (t.Length == 0)
                    d = 0;
                else if (!TryParseDecimal(t, out d))
                    throw new SqlError(235, "Cannot convert a char value to money. The char value has incorrect syntax.");
            }
            else
                d = ToDecimalRaw(v, from);
            d = Math.Round(d, 4, MidpointRounding.AwayFromZero);
            decimal max = kind == SqlKind.Money ? 922337203685477.5807m : 214748.3647m;
            decimal min = kind == SqlKind.Money ? -922337203685477.5808m : -214748.3648m;
            if (d > max || d < min)
                throw new SqlError(8115, "Arithmetic overflow error converting " + TypeInfo.Name(from.Kind) + " to data type " + TypeInfo.Name(kind) + ".");
            return SetScale(d, 4);
        }

        private static double ToFloat(object v, SqlType from)
        {
            switch (v)
            {
                case double f: return f;
                case float r: return r;
                case bool b: return b ? 1 : 0;
                case byte x: return x;
                case short x: return x;
                case int x: return x;
                case long x: return x;
                case decimal d: return (double)d;
                case DateTime dt: return DaysOf(dt);
                case string s:
                    string t = s.Trim(' ', '\t', '\r', '\n');
                    if (t.Length == 0)
                        return 0;
                    double value;
                    if (Regex.IsMatch(t, @"^[+-]?(\d+\.?\d*|\.\d+)([eE][+-]?\d+)?$")
                        && double.TryParse(t, NumberStyles.Float, Inv, out value) && !double.IsInfinity(value))
                    {
                        return value;
                    }
                    throw new SqlError(8114, "Error converting data type " + TypeInfo.Name(from.Kind) + " to float.");
                default:
                    throw new SqlError(529, "Explicit conversion from data type " + TypeInfo.Name(from.Kind) + " to float is not allowed.");
            }
        }

        private static float ToReal(object v, SqlType from)
        {
            float r = (float)ToFloat(v, from);
            if (float.IsInfinity(r))
                throw new SqlError(8115, "Arithmetic overflow error converting " + TypeInfo.Name(from.Kind) + " to data type real.");
            return r;
        }

        // ---- dates ---------------------------------------------------------------------------

        /// <summary>Days since 1900-01-01, with the time as a fraction (datetime as a float).</summary>
        public static double DaysOf(DateTime d)
        {
            return (d - Epoch).Ticks / (double)TimeSpan.TicksPerDay;
        }

        /// <summary>A datetime rounded to SQL Server's 1/300 second, in whole milliseconds.</summary>
        public static DateTime RoundDateTime(DateTime d)
        {
            long ticks300 = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond, MidpointRounding.AwayFromZero);
            long ms = (long)(ticks300 / 0.3 + 0.5);
            return d.Date.AddMilliseconds(ms);
        }

        /// <summary>Fits a moment into a date kind: rounding, range check (the caller's overflow makes the error).</summary>
        public static DateTime FitDate(DateTime d, SqlKind kind, Func<SqlError> overflow)
        {
            switch (kind)
            {
                case SqlKind.Date:
                    return d.Date;
                case SqlKind.SmallDateTime:
                    DateTime r = RoundDateTime(d);
                    DateTime minute = new DateTime(r.Year, r.Month, r.Day, r.Hour, r.Minute, 0);
                    if ((r - minute).TotalMilliseconds >= 29999)
                        minute = minute.AddMinutes(1);
                    if (minute < Epoch || minute > SmallMax)
                        throw overflow();
                    return minute;
                default:
                    if (d < DateTimeMin)
                        throw overflow();
                    DateTime rounded = RoundDateTime(d);
                    if (rounded.Year > 9999 || rounded < DateTimeMin)
                        throw overflow();
                    return rounded;
            }
        }

        /// <summary>A float number of days since 1900-01-01 as a moment (may throw on range).</summary>
        public static DateTime FromDays(double days, SqlKind kind)
        {
            Func<SqlError> overflow = () => new SqlError(8115, "Arithmetic overflow error converting expression to data type " + TypeInfo.Name(kind) + ".");
            if (double.IsNaN(days) || days < -53690 || days > 2958464)
                throw overflow();
            DateTime d = Epoch.AddTicks((long)Math.Round(days * TimeSpan.TicksPerDay));
            return FitDate(d, kind, overflow);
        }

        private static DateTime ToDateTime(object v, SqlType from, SqlKind kind)
        {
            switch (v)
            {
                case DateTime dt:
                    return FitDate(dt, kind, () => new SqlError(242, "The conversion of a " + TypeInfo.Name(from.Kind) + " data type to a " + TypeInfo.Name(kind) + " data type resulted in an out-of-range value."));
                case string s:
                    DateTime parsed;
                    if (!TryParseDate(s, out parsed))
                        throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
                    return FitDate(parsed, kind, () => new SqlError(242, "The conversion of a " + TypeInfo.Name(from.Kind) + " data type to a " + TypeInfo.Name(kind) + " data type resulted in an out-of-range value."));
                default:
                    return FromDays(ToFloat(v, from), kind);
            }
        }

        private const string TimePart = @"(?<h>\d{1,2})(:(?<mi>\d{1,2})(:(?<s>\d{1,2})([.:](?<f>\d{1,7}))?)?)?\s*(?<ap>[AaPp][Mm])?";
        private static readonly Regex IsoDate = new Regex(@"^(?<y>\d{4})-(?<m>\d{1,2})-(?<d>\d{1,2})([T ]\s*" + TimePart + ")?$");
        private static readonly Regex MdyDate = new Regex(@"^(?<m>\d{1,2})[/.-](?<d>\d{1,2})[/.-](?<y>\d{4}|\d{2})(\s+" + TimePart + ")?$");

        /// <summary>
        /// Reads a date as us_english with DATEFORMAT mdy does: yyyy-mm-dd (also ISO 8601 with T)
        /// and mm/dd/yyyy, each with an optional time; the empty string is 1900-01-01.
        /// </summary>
        public static bool TryParseDate(string text, out DateTime result)
        {
            result = Epoch;
            string s = text.Trim();
            if (s.Length == 0)
                return true;
            // Only these two patterns are read. SQL Server also reads other forms, such as an
            // unseparated eight-digit year-month-day string, a month written as a name, or a time
            // with no date, and each of those gives error 241 here.
            Match m = IsoDate.Match(s);
            if (!m.Success)
                m = MdyDate.Match(s);
            if (!m.Success)
                return false;
            int year = int.Parse(m.Groups["y"].Value, Inv);
            if (m.Groups["y"].Value.Length == 2)
                year += year < 50 ? 2000 : 1900;
            int day = int.Parse(m.Groups["d"].Value, Inv);
            int month = int.Parse(m.Groups["m"].Value, Inv);
            if (year < 1 || month < 1 || month > 12 || day < 1 || day > DateTime.DaysInMonth(year, month))
                return false;
            double hour = 0, minute = 0, second = 0, fraction = 0;
            if (m.Groups["h"].Success)
            {
                hour = int.Parse(m.Groups["h"].Value, Inv);
                minute = m.Groups["mi"].Success ? int.Parse(m.Groups["mi"].Value, Inv) : 0;
                second = m.Groups["s"].Success ? int.Parse(m.Groups["s"].Value, Inv) : 0;
                // Digits after a colon are read as a fraction of a second, the same as digits
                // after a dot. SQL Server instead reads digits after a colon as milliseconds, so a
                // time ending in 20:1 means 20.001 seconds there but 20.1 seconds here.
                fraction = m.Groups["f"].Success ? double.Parse("0." + m.Groups["f"].Value, Inv) : 0;
                if (m.Groups["ap"].Success)
                {
                    if (hour > 12)
                        return false;
                    bool pm = char.ToUpperInvariant(m.Groups["ap"].Value[0]) == 'P';
                    hour = hour % 12 + (pm ? 12 : 0);
                }
                if (hour > 23 || minute > 59 || second > 59)
                    return false;
            }
            result = new DateTime(year, month, day).AddTicks((long)Math.Round((hour * 3600 + minute * 60 + second + fraction) * TimeSpan.TicksPerSecond));
            return true;
        }

        // ---- other kinds ---------------------------------------------------------------------

        private static Guid ToGuid(object v, SqlType from)
        {
            switch (v)
            {
                case Guid g: return g;
                case string s:
                    Guid r;
                    string t = s.Trim();
                    if (t.Length >= 36 && (Guid.TryParseExact(t.Substring(0, 36), "D", out r) || (t.Length >= 38 && Guid.TryParseExact(t.Substring(0, 38), "B", out r))))
                        return r;
                    throw new SqlError(8169, "Conversion failed when converting from a character string to uniqueidentifier.");
                case byte[] b when b.Length >= 16:
                    return new Guid(b.AsSpan(0, 16));
                default:
                    throw new SqlError(529, "Explicit conversion from data type " + TypeInfo.Name(from.Kind) + " to uniqueidentifier is not allowed.");
            }
        }

        /// <summary>The bytes of a value: code page 1252 for varchar, UTF-16LE for nvarchar.</summary>
        public static byte[] BytesOf(object v, SqlType from)
        {
            switch (v)
            {
                case byte[] b: return b;
                case Guid g: return g.ToByteArray();
                case string s: return TypeInfo.IsUnicode(from.Kind) ? Encoding.Unicode.GetBytes(s) : TypeInfo.Cp1252.GetBytes(s);
                // Any other value, such as an int, decimal or datetime, becomes the ASCII bytes of
                // its style 0 text here. SQL Server uses the stored form instead, so it casts the
                // int 1 to varbinary as the big-endian bytes 0x00000001 rather than the single
                // byte 0x31.
                default: return Encoding.ASCII.GetBytes(Format(v, from));
            }
        }

        private static byte[] ToBinary(object v, SqlType from, SqlType to, ConvMode mode)
        {
            byte[] b = BytesOf(v, from);
            int len = to.Length;
            if (len >= 0 && b.Length > len)
            {
                if (mode == ConvMode.Assign)
                    throw SqlError.Truncated();
                byte[] cut = new byte[len];
                Array.Copy(b, cut, len);
                b = cut;
            }
            if (to.Kind == SqlKind.Binary && len > 0 && b.Length < len)
            {
                byte[] pad = new byte[len];
                Array.Copy(b, pad, b.Length);
                b = pad;
            }
            return b;
        }

        private static string ToText(object v, SqlType from, SqlType to, ConvMode mode)
        {
            string s;
            if (v is byte[] bytes)
                s = TypeInfo.IsUnicode(to.Kind) ? Encoding.Unicode.GetString(bytes, 0, bytes.Length & ~1) + (bytes.Length % 2 == 1 ? ((char)bytes[bytes.Length - 1]).ToString() : "") : TypeInfo.Cp1252.GetString(bytes);
            else
                s = Format(v, from);
            if (!TypeInfo.IsUnicode(to.Kind) && TypeInfo.IsUnicode(from.Kind))
                s = ToCodePage(s);
            int len = to.Length;
            if (len > 0 && s.Length > len && !TypeInfo.IsLob(to.Kind))
            {
                if (v is Guid)
                    throw new SqlError(8170, "Insufficient result space to convert uniqueidentifier value to char.");
                if (mode == ConvMode.Assign && s.Substring(len).TrimEnd(' ').Length > 0)
                    throw SqlError.Truncated();
                if (mode != ConvMode.Assign && (TypeInfo.IsInteger(from.Kind) || from.Kind == SqlKind.Bit))
                    return "*";
                if (mode != ConvMode.Assign && (from.Kind == SqlKind.Decimal || TypeInfo.IsMoney(from.Kind)))
                    throw new SqlError(8115, "Arithmetic overflow error converting " + TypeInfo.Name(from.Kind) + " to data type " + TypeInfo.Name(to.Kind) + ".");
                s = s.Substring(0, len);
            }
            if ((to.Kind == SqlKind.Char || to.Kind == SqlKind.NChar) && len > 0 && s.Length < len)
                s = s.PadRight(len);
            return s;
        }

        /// <summary>Keeps only what code page 1252 holds (others become best-fit or '?').</summary>
        public static string ToCodePage(string s)
        {
            foreach (char c in s)
            {
                if (c > 0xFF)
                    return TypeInfo.Cp1252.GetString(TypeInfo.Cp1252.GetBytes(s));
            }
            return s;
        }

        /// <summary>A value as CAST(... AS varchar) shows it (style 0).</summary>
        public static string Format(object v, SqlType from)
        {
            switch (v)
            {
                case null: return null;
                case string s: return s;
                case bool b: return b ? "1" : "0";
                case decimal d:
                    if (TypeInfo.IsMoney(from.Kind))
                        return Math.Round(d, 2, MidpointRounding.AwayFromZero).ToString("F2", Inv);
                    int scale = from.Kind == SqlKind.Decimal ? from.Scale : (decimal.GetBits(d)[3] >> 16) & 0xFF;
                    return d.ToString("F" + scale, Inv);
                case double f: return FormatFloat(f);
                case float r: return FormatFloat(r);
                case DateTime dt:
                    if (from.Kind == SqlKind.Date)
                        return dt.ToString("yyyy-MM-dd", Inv);
                    int hour = dt.Hour % 12 == 0 ? 12 : dt.Hour % 12;
                    return Months[dt.Month - 1] + " " + dt.Day.ToString(Inv).PadLeft(2) + " " + dt.Year.ToString("0000", Inv) + " "
                        + hour.ToString(Inv).PadLeft(2) + ":" + dt.Minute.ToString("00", Inv) + (dt.Hour < 12 ? "AM" : "PM");
                case Guid g: return g.ToString("D").ToUpperInvariant();
                case byte[] bytes: return TypeInfo.Cp1252.GetString(bytes);
                default: return System.Convert.ToString(v, Inv);
            }
        }

        /// <summary>A float as SQL Server's style 0: at most six significant digits.</summary>
        public static string FormatFloat(double d)
        {
            if (d == 0)
                return "0";
            string e = d.ToString("E5", Inv);
            int exp = int.Parse(e.Substring(e.IndexOf('E') + 1), Inv);
            if (exp < -4 || exp >= 6)
            {
                string mantissa = e.Substring(0, e.IndexOf('E'));
                if (mantissa.Contains("."))
                    mantissa = mantissa.TrimEnd('0').TrimEnd('.');
                return mantissa + "e" + (exp < 0 ? "-" : "+") + Math.Abs(exp).ToString("000", Inv);
            }
            string f = d.ToString("F" + Math.Max(0, 5 - exp), Inv);
            if (f.Contains("."))
                f = f.TrimEnd('0').TrimEnd('.');
            return f;
        }

        // ---- comparison ----------------------------------------------------------------------

        /// <summary>Compares two non-null values of the same kind (strings by the collation).</summary>
        public static int Compare(object a, object b)
        {
            switch (a)
            {
                case string s: return Collation.Compare(s, (string)b);
                case Guid g: return CompareGuid(g, (Guid)b);
                case byte[] x:
                    byte[] y = (byte[])b;
                    int n = Math.Max(x.Length, y.Length);
                    for (int i = 0; i < n; i++)
                    {
                        int xi = i < x.Length ? x[i] : 0;
                        int yi = i < y.Length ? y[i] : 0;
                        if (xi != yi)
                            return xi < yi ? -1 : 1;
                    }
                    return 0;
                case IComparable c: return Math.Sign(c.CompareTo(b));
                default: return 0;
            }
        }

        /// <summary>uniqueidentifier order: bytes 10-15, then 8-9, 6-7, 4-5, 0-3 of the value.</summary>
        private static int CompareGuid(Guid a, Guid b)
        {
            byte[] x = a.ToByteArray();
            byte[] y = b.ToByteArray();
            int[] order = { 10, 11, 12, 13, 14, 15, 8, 9, 6, 7, 4, 5, 0, 1, 2, 3 };
            foreach (int i in order)
            {
                if (x[i] != y[i])
                    return x[i] < y[i] ? -1 : 1;
            }
            return 0;
        }

        /// <summary>A key under which values that compare equal hash together.</summary>
        public static object HashKey(object v)
        {
            switch (v)
            {
                case null: return DBNull.Value;
                case string s: return Collation.Key(s);
                case byte[] b:
                    int n = b.Length;
                    while (n > 0 && b[n - 1] == 0)
                        n--;
                    return System.Convert.ToHexString(b, 0, n);
                case byte x: return (long)x;
                case short x: return (long)x;
                case int x: return (long)x;
                default: return v;
            }
        }
    }
}
