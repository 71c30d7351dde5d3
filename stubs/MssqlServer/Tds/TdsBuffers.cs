// Stand-in for SQL Server: little-endian readers and writers for TDS payloads and tokens.
using System;
using System.IO;
using System.Text;

namespace MssqlServer.Tds
{
    /// <summary>A malformed or unsupported client message; the connection is dropped.</summary>
    internal sealed class TdsProtocolException : Exception
    {
        public TdsProtocolException(string message) : base(message) { }
    }

    /// <summary>Reads one client message (all packets joined).</summary>
    internal sealed class TdsReader
    {
        private readonly byte[] _data;
        private int _position;

        public TdsReader(byte[] data)
        {
            _data = data;
        }

        public int Remaining => _data.Length - _position;

        private int Take(int count)
        {
            if (count < 0 || count > Remaining)
            {
                throw new TdsProtocolException("message too short");
            }
            _position += count;
            return _position - count;
        }

        public byte Byte() => _data[Take(1)];

        public byte Peek() => Remaining > 0 ? _data[_position] : throw new TdsProtocolException("message too short");

        public ushort UShort() => BitConverter.ToUInt16(_data, Take(2));

        public uint UInt() => BitConverter.ToUInt32(_data, Take(4));

        /// <summary>UCS-2 text of the given number of characters.</summary>
        public string Chars(int count) => Encoding.Unicode.GetString(_data, Take(count * 2), count * 2);

        /// <summary>Skips ALL_HEADERS (TDS 7.2+) at the start of a SQLBatch or RPC request.</summary>
        public void SkipAllHeaders() => Take((int)UInt() - 4);
    }

    /// <summary>Builds a server response token by token.</summary>
    internal sealed class TdsWriter
    {
        private readonly MemoryStream _stream = new MemoryStream();
        private readonly BinaryWriter _out;

        public TdsWriter()
        {
            _out = new BinaryWriter(_stream);
        }

        public int Length => (int)_stream.Length;

        public byte[] Buffer => _stream.GetBuffer();

        public void Byte(int value) => _out.Write((byte)value);

        public void UShort(int value) => _out.Write((ushort)value);

        public void Int(int value) => _out.Write(value);

        public void Long(long value) => _out.Write(value);

        public void Bytes(byte[] value) => _out.Write(value);

        /// <summary>B_VARCHAR (byte length) or US_VARCHAR (USHORT length): length in characters, then UCS-2.</summary>
        public void VarChar(string value, bool wide = false)
        {
            value ??= "";
            value = value.Substring(0, Math.Min(value.Length, wide ? 32767 : 255));
            if (wide)
            {
                UShort(value.Length);
            }
            else
            {
                Byte(value.Length);
            }
            Bytes(Encoding.Unicode.GetBytes(value));
        }

        /// <summary>Writes a placeholder USHORT length; EndLength fills it in.</summary>
        public int BeginLength()
        {
            UShort(0);
            return Length;
        }

        public void EndLength(int start) => PatchUShort(start - 2, Length - start);

        /// <summary>Changes a USHORT already written (used to clear DONE_MORE on the final DONE).</summary>
        public void PatchUShort(int position, int value)
        {
            Buffer[position] = (byte)value;
            Buffer[position + 1] = (byte)(value >> 8);
        }

        public int UShortAt(int position) => Buffer[position] | (Buffer[position + 1] << 8);
    }
}
