// Stand-in for SQL Server: TYPE_INFO and values on the wire, for result columns.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Numerics;
using System.Text;

namespace MssqlServer.Tds
{
    /// <summary>How one result column goes on the wire, chosen from its type and its values.</summary>
    internal sealed class ColumnFormat
    {
        /// <summary>SQL_Latin1_General_CP1_CI_AS.</summary>
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private static readonly DateTime SqlEpoch = new DateTime(1900, 1, 1);

        private static Encoding Ansi => Encoding.GetEncoding(1252);

        private static readonly IFormatProvider Inv = CultureInfo.InvariantCulture;

        /// <summary>Kinds of fixed size: the nullable TDS type, its size and the NOT NULL type.</summary>
        private static readonly Dictionary<SqlKind, (byte Type, int Size, byte NotNull)> Fixed = new()
        {
            [SqlKind.Bit] = (0x68, 1, 0x32),
            [SqlKind.TinyInt] = (0x26, 1, 0x30),
            [SqlKind.SmallInt] = (0x26, 2, 0x34),
            [SqlKind.Int] = (0x26, 4, 0x38),
            [SqlKind.BigInt] = (0x26, 8, 0x7F),
            [SqlKind.Real] = (0x6D, 4, 0x3B),
            [SqlKind.Float] = (0x6D, 8, 0x3E),
            [SqlKind.SmallMoney] = (0x6E, 4, 0x7A),
            [SqlKind.Money] = (0x6E, 8, 0x3C),
            [SqlKind.SmallDateTime] = (0x6F, 4, 0x3A),
            [SqlKind.DateTime] = (0x6F, 8, 0x3D),
            [SqlKind.UniqueIdentifier] = (0x24, 16, 0),
            [SqlKind.Date] = (0x28, 3, 0)
        };

        private readonly SqlKind _kind;
        private readonly byte _tdsType;
        private readonly int _size;
        private readonly bool _plp;
        private readonly byte _precision;
        private readonly byte _scale;
        private readonly byte _fixedType;

        /// <summary>Whether the column is sent as nullable (also when a value is NULL despite its declaration).</summary>
        public readonly bool Nullable;

        public ColumnFormat(SqlType type, bool nullable, List<object[]> rows, int index)
        {
            _kind = type.Kind;
            // SQL Server reports a column's declared nullability; here a NOT NULL column that
            // still holds a NULL is sent as nullable.
            Nullable = nullable || rows.Exists(row => row[index] == null);
            if (Fixed.TryGetValue(_kind, out var f))
            {
                // SqlClient reads a NOT NULL column of these kinds as the fixed-length type.
                (_tdsType, _size, _fixedType) = (f.Type, f.Size, Nullable ? (byte)0 : f.NotNull);
                return;
            }
            switch (_kind)
            {
                case SqlKind.Decimal:
                    _tdsType = 0x6A;
                    _precision = (byte)(type.Precision == 0 ? 18 : Math.Min((int)type.Precision, 38));
                    _scale = Math.Min(type.Scale, _precision);
                    foreach (object[] row in rows)
                    {
                        // A value too wide for the declared precision widens the column.
                        if (row[index] != null && _precision - _scale <= 28
                            && Math.Abs(Convert.ToDecimal(row[index], Inv)) >= (decimal)Math.Pow(10, _precision - _scale))
                        {
                            // SQL Server keeps the declared precision; here the column is widened
                            // to 38 instead.
                            _precision = 38;
                        }
                    }
                    _size = _precision <= 9 ? 5 : _precision <= 19 ? 9 : _precision <= 28 ? 13 : 17;
                    break;
                default:
                    // Character and binary kinds: sized in bytes, PLP (MAX) beyond 8000 bytes.
                    bool fixedLength = _kind == SqlKind.Char || _kind == SqlKind.NChar || _kind == SqlKind.Binary;
                    int size = type.Length < 0 || _kind == SqlKind.Text || _kind == SqlKind.NText
                        ? int.MaxValue : Math.Max(1, type.Length) * (IsUnicode ? 2 : 1);
                    foreach (object[] row in rows)
                    {
                        if (row[index] != null)
                        {
                            // A declared length is likewise raised to fit the longest value, where
                            // SQL Server sends the declared length.
                            size = Math.Max(size, Encode(row[index]).Length);
                        }
                    }
                    _plp = size > 8000;
                    _size = _plp ? 0xFFFF : size;
                    _tdsType = IsBinary ? (byte)0xA5 : IsUnicode ? (byte)0xE7 : (byte)0xA7;
                    if (fixedLength && !_plp)
                    {
                        _tdsType += 8; // BIGBINARY, NCHAR, BIGCHAR
                    }
                    break;
            }
        }

        private bool IsUnicode => _kind == SqlKind.NChar || _kind == SqlKind.NVarChar || _kind == SqlKind.NText;

        private bool IsBinary => _kind == SqlKind.Binary || _kind == SqlKind.VarBinary;

        /// <summary>The bytes of a character or binary value.</summary>
        private byte[] Encode(object value)
        {
            if (IsBinary)
            {
                return value as byte[] ?? throw new InvalidCastException("binary column value is " + value.GetType().Name);
            }
            string text = value as string ?? Convert.ToString(value, Inv);
            return IsUnicode ? Encoding.Unicode.GetBytes(text) : Ansi.GetBytes(text);
        }

        /// <summary>TYPE_INFO as in COLMETADATA.</summary>
        public void WriteTypeInfo(TdsWriter w)
        {
            if (_fixedType != 0)
            {
                w.Byte(_fixedType);
                return;
            }
            w.Byte(_tdsType);
            if (_tdsType >= 0xA5)
            {
                w.UShort(_size);
                if (!IsBinary)
                {
                    // Every character column carries the same SQL_Latin1_General_CP1_CI_AS
                    // collation, where SQL Server sends each column's own collation.
                    w.Bytes(Collation);
                }
            }
            else if (_tdsType != 0x28)
            {
                w.Byte(_size);
                if (_tdsType == 0x6A)
                {
                    w.Byte(_precision);
                    w.Byte(_scale);
                }
            }
        }

        /// <summary>One value as in a ROW token.</summary>
        public void WriteValue(TdsWriter w, object value)
        {
            if (_tdsType >= 0xA5)
            {
                WriteVariable(w, value == null ? null : Encode(value));
                return;
            }
            if (value == null)
            {
                w.Byte(0);
                return;
            }
            byte[] bytes = _kind switch
            {
                SqlKind.Bit => new[] { (byte)(Convert.ToBoolean(value, Inv) ? 1 : 0) },
                SqlKind.TinyInt => new[] { Convert.ToByte(value, Inv) },
                SqlKind.SmallInt => BitConverter.GetBytes(Convert.ToInt16(value, Inv)),
                SqlKind.Int => BitConverter.GetBytes(Convert.ToInt32(value, Inv)),
                SqlKind.BigInt => BitConverter.GetBytes(Convert.ToInt64(value, Inv)),
                SqlKind.Real => BitConverter.GetBytes(Convert.ToSingle(value, Inv)),
                SqlKind.Float => BitConverter.GetBytes(Convert.ToDouble(value, Inv)),
                SqlKind.Money or SqlKind.SmallMoney => Money(Convert.ToDecimal(value, Inv)),
                SqlKind.Decimal => Decimal(Convert.ToDecimal(value, Inv)),
                SqlKind.UniqueIdentifier => (value is Guid g ? g : Guid.Parse(value.ToString())).ToByteArray(),
                _ => Date(Convert.ToDateTime(value, Inv))
            };
            if (_fixedType == 0)
            {
                w.Byte(bytes.Length);
            }
            w.Bytes(bytes);
        }

        private void WriteVariable(TdsWriter w, byte[] bytes)
        {
            if (!_plp)
            {
                w.UShort(bytes == null ? 0xFFFF : bytes.Length);
                w.Bytes(bytes ?? Array.Empty<byte>());
                return;
            }
            w.Long(bytes == null ? -1 : bytes.Length);
            if (bytes != null)
            {
                if (bytes.Length > 0)
                {
                    w.Int(bytes.Length);
                    w.Bytes(bytes);
                }
                w.Int(0);
            }
        }

        private byte[] Money(decimal value)
        {
            long money = (long)decimal.Round(value * 10000m, 0, MidpointRounding.AwayFromZero);
            return _size == 4 ? BitConverter.GetBytes(checked((int)money))
                : BitConverter.GetBytes((money << 32) | (long)((ulong)money >> 32));
        }

        private byte[] Decimal(decimal value)
        {
            value = decimal.Round(value, _scale, MidpointRounding.AwayFromZero);
            int[] bits = decimal.GetBits(value);
            var magnitude = ((BigInteger)(uint)bits[2] << 64) | ((BigInteger)(uint)bits[1] << 32) | (uint)bits[0];
            magnitude *= BigInteger.Pow(10, _scale - ((bits[3] >> 16) & 0xFF));
            byte[] result = new byte[_size];
            result[0] = (byte)(value < 0 ? 0 : 1);
            magnitude.ToByteArray(true, false).CopyTo(result, 1);
            return result;
        }

        /// <summary>DATEN: days since 0001-01-01; SMALLDATETIME: days since 1900 and minutes; DATETIME: days and 1/300 s.</summary>
        private byte[] Date(DateTime value)
        {
            if (_kind == SqlKind.Date)
            {
                return BitConverter.GetBytes((value.Date - DateTime.MinValue).Days)[..3];
            }
            long days = (value.Date - SqlEpoch).Days;
            if (_kind == SqlKind.SmallDateTime)
            {
                int minutes = (int)Math.Round(value.TimeOfDay.TotalMinutes, MidpointRounding.AwayFromZero);
                return BitConverter.GetBytes((int)(days + minutes / 1440) | (minutes % 1440 << 16));
            }
            long ticks = (long)Math.Round(value.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond, MidpointRounding.AwayFromZero);
            return BitConverter.GetBytes(((days + ticks / 25920000) & 0xFFFFFFFF) | (ticks % 25920000 << 32));
        }
    }
}
