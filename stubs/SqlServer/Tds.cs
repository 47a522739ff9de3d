// SQL Server stand-in: not SQL Server. This file holds the part of the TDS wire format that
// Mono's System.Data.SqlClient uses: packets, the tokens of a reply, and the typed values of
// RPC parameters and result columns.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>A column type as SQL Server declares it: BigInt, Char(1), VarChar(MAX) ...</summary>
    class SqlType
    {
        public string Name;   // lower case, without the size
        public int Size;      // characters for text types, -1 for MAX

        public static SqlType Parse(string declared)
        {
            var m = System.Text.RegularExpressions.Regex.Match(declared ?? "", @"^\s*(\w+)\s*(?:\(\s*(-?\d+|MAX)\s*(?:,\s*\d+\s*)?\))?", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (!m.Success) return null;
            string size = m.Groups[2].Value;
            return new SqlType
            {
                Name = m.Groups[1].Value.ToLowerInvariant(),
                Size = size == "" ? 1 : size.Equals("MAX", StringComparison.OrdinalIgnoreCase) ? -1 : int.Parse(size)
            };
        }

        /// <summary>The type of a value that carries no declared type.</summary>
        public static SqlType Of(object value)
        {
            if (value is long || value is int) return new SqlType { Name = "bigint" };
            if (value is double || value is float) return new SqlType { Name = "float" };
            if (value is decimal) return new SqlType { Name = "money" };
            if (value is DateTime) return new SqlType { Name = "datetime" };
            return new SqlType { Name = "nvarchar", Size = 4000 };
        }
    }

    /// <summary>Builds one reply message and sends it in packets of the session's size.</summary>
    class TdsWriter
    {
        public const byte DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10;
        public const ushort CmdSelect = 0xC1, CmdOther = 0xC3;
        static readonly Encoding Ansi = Encoding.GetEncoding(1252);
        /// <summary>
        /// Every text column and value in this stub uses this one collation, whereas SQL Server
        /// reports each column's own collation.
        /// </summary>
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS

        readonly MemoryStream buffer = new MemoryStream();

        public void Byte(int b) { buffer.WriteByte((byte)b); }
        public void Bytes(byte[] b) { buffer.Write(b, 0, b.Length); }
        public void UShort(int v) { Bytes(BitConverter.GetBytes((ushort)v)); }
        public void Int(int v) { Bytes(BitConverter.GetBytes(v)); }
        public void Long(long v) { Bytes(BitConverter.GetBytes(v)); }
        public void BVarChar(string s) { Byte(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void UsVarChar(string s) { UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        public void EnvChange(int type, string newValue, string oldValue)
        {
            Byte(0xE3); UShort(3 + 2 * (newValue.Length + oldValue.Length)); Byte(type); BVarChar(newValue); BVarChar(oldValue);
        }

        public void EnvChange(int type, byte[] newValue, byte[] oldValue)
        {
            Byte(0xE3); UShort(3 + newValue.Length + oldValue.Length); Byte(type);
            Byte(newValue.Length); Bytes(newValue); Byte(oldValue.Length); Bytes(oldValue);
        }

        public void LoginAck()
        {
            const string program = "SQL Server stand-in";
            Byte(0xAD); UShort(10 + 2 * program.Length); Byte(1);
            Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });          // TDS 7.4
            BVarChar(program);
            Bytes(new byte[] { 10, 0, 0x06, 0x40 });               // server version 10.0.1600
        }

        public void Error(int number, int severity, string message)
        {
            const string server = "127.0.0.1";
            // The state (1), procedure name (empty), server name and line number (1) are fixed
            // here, whereas SQL Server reports the values for the actual error.
            Byte(0xAA); UShort(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 2 * server.Length + 1 + 4);
            Int(number); Byte(1); Byte(severity); UsVarChar(message); BVarChar(server); BVarChar(""); Int(1);
        }

        public void Done(int token, int status, ushort command, long rows)
        {
            Byte(token); UShort(status); UShort(command); Long(rows);
        }

        public void ReturnStatus(int value) { Byte(0x79); Int(value); }

        public void ColumnMetadata(IList<string> names, IList<SqlType> types)
        {
            Byte(0x81); UShort(names.Count);
            for (int i = 0; i < names.Count; i++)
            {
                // Every column is flagged nullable and updatable, whatever the declaration says,
                // whereas SQL Server sends each column's real flags.
                Int(0); UShort(0x0009);                             // nullable, updatable
                TypeInfo(types[i]);
                BVarChar(names[i]);
            }
        }

        void TypeInfo(SqlType t)
        {
            switch (t.Name)
            {
                case "bigint": case "integer": Byte(0x26); Byte(8); break;
                case "int": Byte(0x26); Byte(4); break;
                case "smallint": Byte(0x26); Byte(2); break;
                case "real": Byte(0x6D); Byte(4); break;
                case "float": Byte(0x6D); Byte(8); break;
                case "money": Byte(0x6E); Byte(8); break;
                case "smalldatetime": Byte(0x6F); Byte(4); break;
                case "datetime": Byte(0x6F); Byte(8); break;
                case "char": case "varchar":
                    Byte(t.Name == "char" ? 0xAF : 0xA7); UShort(t.Size < 0 ? 0xFFFF : t.Size); Bytes(Collation); break;
                default:
                    // Any type name not matched above goes out as nvarchar or nchar, whereas SQL
                    // Server sends its own type for bit, decimal, binary and so on.
                    Byte(t.Name == "nchar" ? 0xEF : 0xE7); UShort(t.Size < 0 ? 0xFFFF : 2 * t.Size); Bytes(Collation); break;
            }
        }

        /// <summary>One value of a row, in the form TypeInfo announced for its column.</summary>
        public void Value(SqlType t, object v)
        {
            bool isNull = v == null || v is DBNull;
            switch (t.Name)
            {
                case "bigint": case "integer": case "int": case "smallint":
                    int size = t.Name == "int" ? 4 : t.Name == "smallint" ? 2 : 8;
                    if (isNull) { Byte(0); break; }
                    Byte(size); Bytes(BitConverter.GetBytes(Convert.ToInt64(v)), size); break;
                case "real": case "float":
                    if (isNull) { Byte(0); break; }
                    if (t.Name == "real") { Byte(4); Bytes(BitConverter.GetBytes(Convert.ToSingle(v))); }
                    else { Byte(8); Bytes(BitConverter.GetBytes(Convert.ToDouble(v))); }
                    break;
                case "money":
                    if (isNull) { Byte(0); break; }
                    long money = (long)Math.Round(Convert.ToDecimal(v) * 10000);
                    Byte(8); Int((int)(money >> 32)); Int((int)(money & 0xFFFFFFFF));
                    break;
                case "smalldatetime": case "datetime":
                    if (isNull) { Byte(0); break; }
                    DateTime d = v is DateTime ? (DateTime)v : DateTime.Parse(Convert.ToString(v), System.Globalization.CultureInfo.InvariantCulture);
                    int days = (d.Date - new DateTime(1900, 1, 1)).Days;
                    if (t.Name == "smalldatetime") { Byte(4); UShort(days); UShort((int)d.TimeOfDay.TotalMinutes); }
                    else { Byte(8); Int(days); Int((int)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3)); }
                    break;
                default:
                    bool wide = t.Name.StartsWith("n");
                    byte[] text = isNull ? null : (wide ? Encoding.Unicode : Ansi).GetBytes(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
                    if (t.Size >= 0) { if (isNull) UShort(0xFFFF); else { UShort(text.Length); Bytes(text); } break; }
                    if (isNull) { Long(-1); break; }
                    Long(text.Length);
                    if (text.Length > 0) { Int(text.Length); Bytes(text); }
                    Int(0);
                    break;
            }
        }

        void Bytes(byte[] b, int count) { buffer.Write(b, 0, count); }

        /// <summary>Sends the message as packets of type 4 (tabular result), each at most packetSize long.</summary>
        public void Send(Stream stream, int packetSize)
        {
            byte[] body = buffer.ToArray();
            int offset = 0, id = 1;
            do
            {
                int chunk = Math.Min(packetSize - 8, body.Length - offset);
                bool last = offset + chunk >= body.Length;
                var packet = new byte[chunk + 8];
                // The SPID bytes are always zero here, whereas SQL Server puts the session's
                // process ID in each reply header.
                new byte[] { 4, (byte)(last ? 1 : 0), (byte)((chunk + 8) >> 8), (byte)(chunk + 8), 0, 0, (byte)id++, 0 }.CopyTo(packet, 0);
                Array.Copy(body, offset, packet, 8, chunk);
                stream.Write(packet, 0, packet.Length);
                offset += chunk;
            } while (offset < body.Length);
            stream.Flush();
            buffer.SetLength(0);
        }
    }

    /// <summary>Reads the fields of a request message.</summary>
    class TdsReader
    {
        static readonly Encoding Ansi = Encoding.GetEncoding(1252);
        readonly byte[] data;
        public int Position;

        public TdsReader(byte[] data, int position = 0) { this.data = data; Position = position; }

        public bool AtEnd { get { return Position >= data.Length; } }
        public byte Byte() { return data[Position++]; }
        public byte[] Bytes(int n) { var b = new byte[n]; Array.Copy(data, Position, b, 0, n); Position += n; return b; }
        public ushort UShort() { Position += 2; return BitConverter.ToUInt16(data, Position - 2); }
        public int Int() { Position += 4; return BitConverter.ToInt32(data, Position - 4); }
        public long Long() { Position += 8; return BitConverter.ToInt64(data, Position - 8); }
        public string Unicode(int chars) { return Encoding.Unicode.GetString(Bytes(2 * chars)); }
        public string BVarChar() { return Unicode(Byte()); }

        /// <summary>Skips the ALL_HEADERS block that starts batches, RPCs and transaction requests.</summary>
        public void SkipAllHeaders() { Position += BitConverter.ToInt32(data, Position); }

        /// <summary>Reads a TYPE_INFO and then the value that follows it, as a .NET value.</summary>
        public object TypedValue()
        {
            byte type = Byte();
            switch (type)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F:
                {
                    Byte();
                    int len = Byte();
                    if (len == 0) return null;
                    if (type == 0x26 || type == 0x68)
                        return len == 1 ? Byte() : len == 2 ? BitConverter.ToInt16(Bytes(2), 0) : len == 4 ? Int() : Long();
                    if (type == 0x6D) return len == 4 ? BitConverter.ToSingle(Bytes(4), 0) : BitConverter.ToDouble(Bytes(8), 0);
                    if (type == 0x6E) return len == 4 ? Int() / 10000m : Money8();
                    return len == 4 ? SmallDateTime() : DateTime8();
                }
                case 0x6A: case 0x6C:
                {
                    Byte(); Byte(); int scale = Byte();
                    int len = Byte();
                    if (len == 0) return null;
                    bool positive = Byte() == 1;
                    var digits = new byte[16];
                    Array.Copy(Bytes(len - 1), digits, len - 1);
                    return new decimal(BitConverter.ToInt32(digits, 0), BitConverter.ToInt32(digits, 4), BitConverter.ToInt32(digits, 8), !positive, (byte)scale);
                }
                case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                {
                    int max = UShort();
                    Bytes(5);
                    byte[] bytes = max == 0xFFFF ? Plp() : ShortBytes();
                    if (bytes == null) return null;
                    return (type == 0xE7 || type == 0xEF ? Encoding.Unicode : Ansi).GetString(bytes);
                }
                default:
                    // Parameter types such as datetime2, uniqueidentifier and varbinary throw in
                    // this stub, whereas SQL Server accepts them.
                    throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported by the stand-in.");
            }
        }

        byte[] ShortBytes() { int len = UShort(); return len == 0xFFFF ? null : Bytes(len); }

        byte[] Plp()
        {
            long total = Long();
            if (total == -1) return null;
            var result = new MemoryStream();
            for (int chunk = Int(); chunk != 0; chunk = Int())
                result.Write(Bytes(chunk), 0, chunk);
            return result.ToArray();
        }

        DateTime SmallDateTime() { int days = UShort(); return new DateTime(1900, 1, 1).AddDays(days).AddMinutes(UShort()); }
        DateTime DateTime8() { int days = Int(); return new DateTime(1900, 1, 1).AddDays(days).AddMilliseconds(Math.Round((uint)Int() / 0.3)); }
        decimal Money8() { long high = Int(); long low = (uint)Int(); return ((high << 32) | low) / 10000m; }
    }
}
