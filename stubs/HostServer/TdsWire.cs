// Part of the stand-in SQL endpoint of the host stand-in (TDS subset over SQLite, see TdsServer.cs):
// token writing, RPC parameter reading and result sets, per the public MS-TDS specification.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace HostServer
{
    /// <summary>Builds a stream of TDS tokens (little-endian).</summary>
    internal class TdsWriter
    {
        /// <summary>Latin1_General, case-insensitive (LCID 0x0409, sort id 52: code page 1252).</summary>
        internal static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly MemoryStream _ms = new MemoryStream();

        internal byte[] ToArray() { return _ms.ToArray(); }
        internal int Position { get { return (int)_ms.Position; } }

        internal void Byte(int b) { _ms.WriteByte((byte)b); }
        internal void Bytes(byte[] b) { _ms.Write(b, 0, b.Length); }
        internal void UInt16(int v) { Byte(v); Byte(v >> 8); }
        internal void Int32(int v) { Bytes(BitConverter.GetBytes(v)); }
        internal void Int64(long v) { Bytes(BitConverter.GetBytes(v)); }

        /// <summary>B_VARCHAR: character count in one byte, then UCS-2.</summary>
        internal void BVarChar(string s)
        {
            s = s ?? "";
            if (s.Length > 255) s = s.Substring(0, 255);
            Byte(s.Length);
            Bytes(Encoding.Unicode.GetBytes(s));
        }

        /// <summary>US_VARCHAR: character count in two bytes, then UCS-2.</summary>
        internal void USVarChar(string s)
        {
            s = s ?? "";
            UInt16(s.Length);
            Bytes(Encoding.Unicode.GetBytes(s));
        }

        private void WithLength(byte token, Action<TdsWriter> body)
        {
            TdsWriter inner = new TdsWriter();
            body(inner);
            byte[] b = inner.ToArray();
            Byte(token);
            UInt16(b.Length);
            Bytes(b);
        }

        internal void EnvChange(byte type, string newValue, string oldValue)
        {
            WithLength(0xE3, t => { t.Byte(type); t.BVarChar(newValue); t.BVarChar(oldValue); });
        }

        internal void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue)
        {
            WithLength(0xE3, t => { t.Byte(type); t.Byte(newValue.Length); t.Bytes(newValue); t.Byte(oldValue.Length); t.Bytes(oldValue); });
        }

        internal void LoginAck(string programName)
        {
            // Interface SQL_TSQL, TDS 7.4 (sent high byte first), then the server version 12.0.2000.
            WithLength(0xAD, t =>
            {
                t.Byte(1);
                t.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                t.BVarChar(programName);
                t.Bytes(new byte[] { 12, 0, 0x07, 0xD0 });
            });
        }

        internal void Error(int number, int severity, string message, int line)
        {
            WithLength(0xAA, t =>
            {
                t.Int32(number);
                // The error state is always 1 and the procedure name is empty here, where SQL
                // Server sends the real state and procedure.
                t.Byte(1);
                t.Byte(severity);
                t.USVarChar(message);
                t.BVarChar("TdsServer");
                t.BVarChar("");
                t.Int32(line);
            });
        }

        internal void ReturnStatus(int value)
        {
            Byte(0x79);
            Int32(value);
        }

        /// <summary>DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF); returns its position.</summary>
        internal int Done(byte token, ushort status, ushort command, long rowCount)
        {
            int position = Position;
            Byte(token);
            UInt16(status);
            UInt16(command);
            Int64(rowCount);
            return position;
        }

        internal void ClearDoneMore(int donePosition)
        {
            byte[] buffer = _ms.GetBuffer();
            buffer[donePosition + 1] &= 0xFE;
        }
    }

    /// <summary>Reads an RPC request: names, TYPE_INFO and values of the parameters.</summary>
    internal class TdsReader
    {
        private static readonly DateTime Epoch1900 = new DateTime(1900, 1, 1);
        private readonly byte[] _p;
        private int _pos;

        internal TdsReader(byte[] payload, int start)
        {
            _p = payload;
            _pos = start;
        }

        internal bool AtEnd { get { return _pos >= _p.Length; } }
        internal byte Peek() { return _p[_pos]; }

        private void Need(int n)
        {
            if (n < 0 || _pos + n > _p.Length) throw new InvalidDataException("RPC data ends early");
        }

        internal byte Byte() { Need(1); return _p[_pos++]; }
        internal ushort UInt16() { Need(2); ushort v = BitConverter.ToUInt16(_p, _pos); _pos += 2; return v; }
        internal int Int32() { Need(4); int v = BitConverter.ToInt32(_p, _pos); _pos += 4; return v; }
        internal long Int64() { Need(8); long v = BitConverter.ToInt64(_p, _pos); _pos += 8; return v; }
        internal byte[] Bytes(int n) { Need(n); byte[] b = new byte[n]; Buffer.BlockCopy(_p, _pos, b, 0, n); _pos += n; return b; }
        internal string Unicode(int chars) { return Encoding.Unicode.GetString(Bytes(chars * 2)); }

        /// <summary>Partially length-prefixed data (the MAX types): total length, chunks, zero chunk.</summary>
        private byte[] Plp()
        {
            long total = Int64();
            if (total == -1) return null;
            MemoryStream ms = new MemoryStream();
            int chunk;
            while ((chunk = Int32()) != 0) ms.Write(Bytes(chunk), 0, chunk);
            return ms.ToArray();
        }

        private static long LittleEndian(byte[] b, int start, int count)
        {
            long v = 0;
            for (int i = count - 1; i >= 0; i--) v = (v << 8) | b[start + i];
            return v;
        }

        private static Encoding AnsiEncoding
        {
            get
            {
                try { return Encoding.GetEncoding(1252); }
                catch (Exception) { return Encoding.GetEncoding("iso-8859-1"); }
            }
        }

        /// <summary>Reads TYPE_INFO and the value that follows; DBNull for NULL.</summary>
        internal object TypedValue()
        {
            byte type = Byte();
            switch (type)
            {
                // fixed length
                case 0x1F: return DBNull.Value;
                case 0x30: return (int)Byte();
                case 0x32: return Byte() != 0;
                case 0x34: return (int)(short)UInt16();
                case 0x38: return Int32();
                case 0x7F: return Int64();
                case 0x3B: return (double)BitConverter.ToSingle(Bytes(4), 0);
                case 0x3E: return BitConverter.ToDouble(Bytes(8), 0);
                case 0x3C: return Money(Bytes(8));
                case 0x7A: return Money(Bytes(4));
                case 0x3D: return DateTimeValue(Bytes(8));
                case 0x3A: return DateTimeValue(Bytes(4));
                // one-byte length
                case 0x24: case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F:
                    {
                        Byte(); // max length
                        int len = Byte();
                        if (len == 0) return DBNull.Value;
                        byte[] b = Bytes(len);
                        switch (type)
                        {
                            case 0x24: return new Guid(b).ToString();
                            case 0x26: return len == 8 ? LittleEndian(b, 0, 8) : len == 4 ? BitConverter.ToInt32(b, 0) : len == 2 ? BitConverter.ToInt16(b, 0) : (object)(int)b[0];
                            case 0x68: return b[0] != 0;
                            case 0x6D: return len == 8 ? BitConverter.ToDouble(b, 0) : (double)BitConverter.ToSingle(b, 0);
                            case 0x6E: return Money(b);
                            default: return DateTimeValue(b);
                        }
                    }
                case 0x6A: case 0x6C:
                    {
                        Byte(); // max length
                        Byte(); // precision
                        byte scale = Byte();
                        int len = Byte();
                        if (len == 0) return DBNull.Value;
                        byte[] b = Bytes(len);
                        byte[] m = new byte[16];
                        Buffer.BlockCopy(b, 1, m, 0, Math.Min(16, len - 1));
                        // SQL Server's decimal holds up to 38 digits in 128 bits; here any value
                        // that needs the top 32 bits throws OverflowException instead of being
                        // read.
                        if (BitConverter.ToInt32(m, 12) != 0) throw new OverflowException("decimal parameter too large");
                        return new decimal(BitConverter.ToInt32(m, 0), BitConverter.ToInt32(m, 4), BitConverter.ToInt32(m, 8), b[0] == 0, scale);
                    }
                case 0x28:
                    {
                        int len = Byte();
                        if (len == 0) return DBNull.Value;
                        return new DateTime(1, 1, 1).AddDays(LittleEndian(Bytes(3), 0, 3));
                    }
                case 0x29: case 0x2A: case 0x2B:
                    {
                        int scale = Byte();
                        int len = Byte();
                        if (len == 0) return DBNull.Value;
                        byte[] b = Bytes(len);
                        int timeLen = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                        long ticks = LittleEndian(b, 0, timeLen);
                        for (int i = scale; i < 7; i++) ticks *= 10;
                        if (type == 0x29) return new DateTime(1, 1, 1).AddTicks(ticks).ToString("HH:mm:ss.fffffff", CultureInfo.InvariantCulture);
                        DateTime value = new DateTime(1, 1, 1).AddDays(LittleEndian(b, timeLen, 3)).AddTicks(ticks);
                        if (type == 0x2B) value = value.AddMinutes(BitConverter.ToInt16(b, timeLen + 3));
                        return value;
                    }
                // two-byte length, or PLP for the MAX types
                case 0xA5: case 0xAD: case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                    {
                        ushort max = UInt16();
                        bool text = type != 0xA5 && type != 0xAD;
                        if (text) Bytes(5); // collation
                        byte[] b;
                        if (max == 0xFFFF) b = Plp();
                        else
                        {
                            ushort len = UInt16();
                            b = len == 0xFFFF ? null : Bytes(len);
                        }
                        if (b == null) return DBNull.Value;
                        if (!text) return b;
                        return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(b) : AnsiEncoding.GetString(b);
                    }
                // four-byte length: TEXT, NTEXT, IMAGE
                case 0x23: case 0x63: case 0x22:
                    {
                        Int32(); // max length
                        if (type != 0x22) Bytes(5);
                        int len = Int32();
                        if (len == -1) return DBNull.Value;
                        byte[] b = Bytes(len);
                        return type == 0x22 ? (object)b : type == 0x63 ? Encoding.Unicode.GetString(b) : AnsiEncoding.GetString(b);
                    }
                default:
                    // Parameter types that SQL Server accepts but that have no case above, such as
                    // sql_variant, xml, user-defined and table-valued types, end here and fail the
                    // call.
                    throw new NotSupportedException("parameter type 0x" + type.ToString("X2") + " is not supported");
            }
        }

        private static decimal Money(byte[] b)
        {
            long v = b.Length == 4 ? BitConverter.ToInt32(b, 0) : ((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4);
            return v / 10000m;
        }

        private static DateTime DateTimeValue(byte[] b)
        {
            if (b.Length == 4)
                return Epoch1900.AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2));
            // days since 1900-01-01, then 1/300 seconds since midnight
            return Epoch1900.AddDays(BitConverter.ToInt32(b, 0)).AddTicks((long)Math.Round(BitConverter.ToUInt32(b, 4) * (TimeSpan.TicksPerSecond / 300.0)));
        }

        /// <summary>The value as SQLite binds it best: whole decimals as integers.</summary>
        internal static object ForSqlite(object value)
        {
            if (value is decimal)
            {
                decimal d = (decimal)value;
                if (d == decimal.Truncate(d) && d >= long.MinValue && d <= long.MaxValue) return (long)d;
                return (double)d;
            }
            return value;
        }
    }

    /// <summary>Writes a SQLite result as COLMETADATA and ROW tokens, each column typed from its values.</summary>
    internal static class TdsResultSet
    {
        private enum Kind { NVarChar, NVarCharMax, Int, BigInt, Float, Bit, DateTime, DateTime2, Decimal, VarBinary, VarBinaryMax }

        private static readonly DateTime Epoch1900 = new DateTime(1900, 1, 1);
        private static readonly DateTime MinDateTime = new DateTime(1753, 1, 1);

        internal static long Write(TdsWriter w, SqliteDataReader reader)
        {
            int count = reader.FieldCount;
            List<object[]> rows = new List<object[]>();
            while (reader.Read())
            {
                object[] row = new object[count];
                for (int i = 0; i < count; i++)
                {
                    object v;
                    try { v = reader.GetValue(i); }
                    catch (Exception) { v = ReadRaw(reader, i); }
                    row[i] = v is DBNull ? null : v;
                }
                rows.Add(row);
            }

            Kind[] kinds = new Kind[count];
            byte[] scales = new byte[count];
            for (int i = 0; i < count; i++)
            {
                Type declared = null;
                string declaredName = null;
                try { declared = reader.GetFieldType(i); declaredName = reader.GetDataTypeName(i); } catch (Exception) { }
                // Column types are inferred from the values actually returned, so the same query
                // can report different types on different data, where SQL Server sends each
                // column's declared type.
                kinds[i] = ChooseKind(rows, i, declared, out scales[i]);
                // An untyped expression column whose texts all look like dates is sent as
                // datetime, where SQL Server would report the expression's own type.
                if (kinds[i] == Kind.NVarChar && string.IsNullOrEmpty(declaredName) && LooksLikeDates(rows, i)) kinds[i] = Kind.DateTime;
            }

            w.Byte(0x81);
            w.UInt16(count);
            for (int i = 0; i < count; i++)
            {
                w.Int32(0);      // user type
                // Every column is flagged nullable here, including columns that SQL Server would
                // report as NOT NULL.
                w.UInt16(0x0009); // nullable, updatable unknown
                switch (kinds[i])
                {
                    case Kind.NVarChar: w.Byte(0xE7); w.UInt16(8000); w.Bytes(TdsWriter.Collation); break;
                    case Kind.NVarCharMax: w.Byte(0xE7); w.UInt16(0xFFFF); w.Bytes(TdsWriter.Collation); break;
                    case Kind.Int: w.Byte(0x26); w.Byte(4); break;
                    case Kind.BigInt: w.Byte(0x26); w.Byte(8); break;
                    case Kind.Float: w.Byte(0x6D); w.Byte(8); break;
                    case Kind.Bit: w.Byte(0x68); w.Byte(1); break;
                    case Kind.DateTime: w.Byte(0x6F); w.Byte(8); break;
                    // datetime2 is always described with scale 7 here, not with the column's own
                    // scale as in SQL Server.
                    case Kind.DateTime2: w.Byte(0x2A); w.Byte(7); break;
                    // Decimal columns always claim precision 38 and the largest scale found in the
                    // data, where SQL Server reports the column's declared precision and scale.
                    case Kind.Decimal: w.Byte(0x6A); w.Byte(17); w.Byte(38); w.Byte(scales[i]); break;
                    case Kind.VarBinary: w.Byte(0xA5); w.UInt16(8000); break;
                    case Kind.VarBinaryMax: w.Byte(0xA5); w.UInt16(0xFFFF); break;
                }
                w.BVarChar(reader.GetName(i));
            }

            foreach (object[] row in rows)
            {
                w.Byte(0xD1);
                for (int i = 0; i < count; i++) WriteValue(w, kinds[i], scales[i], row[i]);
            }
            return rows.Count;
        }

        /// <summary>The stored text or bytes of a cell whose typed read failed (e.g. a date column holding other text).</summary>
        private static object ReadRaw(SqliteDataReader reader, int i)
        {
            try
            {
                return reader.GetString(i);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static Kind KindOf(Type t, out byte scale)
        {
            scale = 0;
            if (t == typeof(string) || t == typeof(char) || t == typeof(Guid)) return Kind.NVarChar;
            if (t == typeof(int) || t == typeof(short) || t == typeof(byte) || t == typeof(sbyte) || t == typeof(ushort)) return Kind.Int;
            if (t == typeof(long) || t == typeof(uint) || t == typeof(ulong)) return Kind.BigInt;
            if (t == typeof(double) || t == typeof(float)) return Kind.Float;
            if (t == typeof(decimal)) return Kind.Decimal;
            if (t == typeof(bool)) return Kind.Bit;
            if (t == typeof(DateTime)) return Kind.DateTime;
            if (t == typeof(byte[])) return Kind.VarBinary;
            return Kind.NVarChar;
        }

        private static Kind ChooseKind(List<object[]> rows, int column, Type declared, out byte scale)
        {
            Kind? kind = null;
            scale = 0;
            foreach (object[] row in rows)
            {
                object v = row[column];
                if (v == null) continue;
                byte s;
                Kind k = KindOf(v.GetType(), out s);
                if (k == Kind.Decimal) s = (byte)((decimal.GetBits((decimal)v)[3] >> 16) & 0xFF);
                if (kind == null) kind = k;
                else if (kind != k)
                {
                    bool numeric = (kind == Kind.Int || kind == Kind.BigInt) && (k == Kind.Int || k == Kind.BigInt);
                    kind = numeric ? Kind.BigInt : IsNumber(kind.Value) && IsNumber(k) ? Kind.Float : Kind.NVarChar;
                }
                scale = Math.Max(scale, s);
                if (v is ulong && (ulong)v > long.MaxValue) kind = Kind.Decimal;
            }
            if (kind == null) kind = declared != null && declared != typeof(object) ? KindOf(declared, out scale) : Kind.NVarChar;

            foreach (object[] row in rows)
            {
                object v = row[column];
                if (v == null) continue;
                // Text longer than 4000 characters turns the whole column into nvarchar(max), so
                // the reported type depends on the longest value rather than on the column
                // definition.
                if (kind == Kind.NVarChar && Text(v).Length > 4000) kind = Kind.NVarCharMax;
                if (kind == Kind.VarBinary && ((byte[])v).Length > 8000) kind = Kind.VarBinaryMax;
                if (kind == Kind.DateTime && ((DateTime)v < MinDateTime)) kind = Kind.DateTime2;
                // A fractional decimal of 1e20 or more switches the column to float, which loses
                // digits that SQL Server would keep as decimal.
                if (kind == Kind.Decimal && scale > 0 && Math.Abs(Convert.ToDecimal(v)) >= 1e20m) kind = Kind.Float;
            }
            return kind.Value;
        }

        private static readonly Regex DateText = new Regex(@"^\d{4}-\d{2}-\d{2}( \d{2}:\d{2}:\d{2}(\.\d+)?)?$");

        /// <summary>An expression column (no declared type, e.g. GETDATE()) whose texts are all dates is a date column.</summary>
        private static bool LooksLikeDates(List<object[]> rows, int column)
        {
            bool any = false;
            DateTime d;
            foreach (object[] row in rows)
            {
                if (row[column] == null) continue;
                string text = row[column] as string;
                if (text == null || !DateText.IsMatch(text) || !DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out d) || d < MinDateTime) return false;
                any = true;
            }
            foreach (object[] row in rows)
                if (row[column] != null) row[column] = DateTime.Parse((string)row[column], CultureInfo.InvariantCulture);
            return any;
        }

        private static bool IsNumber(Kind k)
        {
            return k == Kind.Int || k == Kind.BigInt || k == Kind.Float || k == Kind.Decimal || k == Kind.Bit;
        }

        private static string Text(object v)
        {
            if (v is string) return (string)v;
            if (v is DateTime) return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            if (v is byte[]) return BitConverter.ToString((byte[])v).Replace("-", "");
            IFormattable f = v as IFormattable;
            return f != null ? f.ToString(null, CultureInfo.InvariantCulture) : v.ToString();
        }

        private static void WriteValue(TdsWriter w, Kind kind, byte scale, object v)
        {
            switch (kind)
            {
                case Kind.NVarChar:
                    if (v == null) { w.UInt16(0xFFFF); return; }
                    {
                        byte[] b = Encoding.Unicode.GetBytes(Text(v));
                        w.UInt16(b.Length);
                        w.Bytes(b);
                    }
                    return;
                case Kind.NVarCharMax:
                    WritePlp(w, v == null ? null : Encoding.Unicode.GetBytes(Text(v)));
                    return;
                case Kind.VarBinary:
                    if (v == null) { w.UInt16(0xFFFF); return; }
                    w.UInt16(((byte[])v).Length);
                    w.Bytes((byte[])v);
                    return;
                case Kind.VarBinaryMax:
                    WritePlp(w, (byte[])v);
                    return;
            }
            if (v == null) { w.Byte(0); return; }
            switch (kind)
            {
                case Kind.Int: w.Byte(4); w.Int32(Convert.ToInt32(v)); break;
                case Kind.BigInt: w.Byte(8); w.Int64(v is ulong ? unchecked((long)(ulong)v) : Convert.ToInt64(v)); break;
                case Kind.Float: w.Byte(8); w.Bytes(BitConverter.GetBytes(Convert.ToDouble(v))); break;
                case Kind.Bit: w.Byte(1); w.Byte(Convert.ToBoolean(v) ? 1 : 0); break;
                case Kind.DateTime:
                    {
                        DateTime d = (DateTime)v;
                        int days = (d.Date - Epoch1900).Days;
                        long ticks = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                        if (ticks >= 300L * 86400) { days++; ticks = 0; }
                        w.Byte(8);
                        w.Int32(days);
                        w.Int32((int)ticks);
                        break;
                    }
                case Kind.DateTime2:
                    {
                        DateTime d = (DateTime)v;
                        long time = d.TimeOfDay.Ticks;
                        int days = (d.Date - DateTime.MinValue).Days;
                        w.Byte(8);
                        for (int i = 0; i < 5; i++) w.Byte((int)(time >> (8 * i)));
                        for (int i = 0; i < 3; i++) w.Byte(days >> (8 * i));
                        break;
                    }
                case Kind.Decimal:
                    {
                        decimal d = Convert.ToDecimal(v);
                        for (int i = 0; i < scale; i++) d *= 10;
                        d = decimal.Truncate(d);
                        int[] bits = decimal.GetBits(d);
                        w.Byte(17);
                        w.Byte(d < 0 ? 0 : 1);
                        w.Int32(bits[0]); w.Int32(bits[1]); w.Int32(bits[2]); w.Int32(0);
                        break;
                    }
            }
        }

        private static void WritePlp(TdsWriter w, byte[] b)
        {
            if (b == null) { w.Int64(-1); return; }
            w.Int64(b.Length);
            if (b.Length > 0) { w.Int32(b.Length); w.Bytes(b); }
            w.Int32(0);
        }
    }
}
