// Stand-in for SQL Server: reads an RPC parameter (TYPE_INFO and value, MS-TDS 2.2.5) and writes result columns
// (COLMETADATA type and ROW value) for the SQL Server types of the schema.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServer
{
    public static class TdsValue
    {
        private static readonly DateTime DateZero = new DateTime(1, 1, 1);
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        public static object Read(BinaryReader reader)
        {
            var type = reader.ReadByte();
            switch (type)
            {
                case 0x26: // INTN
                case 0x68: // BITN
                case 0x6D: // FLTN
                case 0x6F: // DATETIMN
                    reader.ReadByte();
                    return FixedLength(type, reader.ReadBytes(reader.ReadByte()));
                case 0x6A: // DECIMALN
                case 0x6C: // NUMERICN
                    reader.ReadBytes(2);
                    var scale = reader.ReadByte();
                    var bytes = reader.ReadBytes(reader.ReadByte());
                    if (bytes.Length == 0)
                    {
                        return null;
                    }
                    var magnitude = new System.Numerics.BigInteger(bytes.AsSpan(1), isUnsigned: true);
                    magnitude = bytes[0] == 1 ? magnitude : -magnitude;
                    return (decimal)magnitude / (decimal)Math.Pow(10, scale);
                case 0x2A: // DATETIME2N
                case 0x2B: // DATETIMEOFFSETN
                    var timeScale = reader.ReadByte();
                    var value = reader.ReadBytes(reader.ReadByte());
                    if (value.Length == 0)
                    {
                        return null;
                    }
                    var timeLength = value.Length - (type == 0x2B ? 5 : 3);
                    var ticks = UInt(value, 0, timeLength) * (long)Math.Pow(10, 7 - timeScale);
                    var moment = DateZero.AddDays(UInt(value, timeLength, 3)).AddTicks(ticks);
                    if (type == 0x2A)
                    {
                        return moment;
                    }
                    var offset = TimeSpan.FromMinutes(BitConverter.ToInt16(value, timeLength + 3));
                    return new DateTimeOffset(moment.Add(offset), offset);
                case 0xE7: // NVARCHAR
                    var maxLength = reader.ReadUInt16();
                    reader.ReadBytes(5);
                    var text = maxLength == 0xFFFF ? ReadPlp(reader) : ReadShort(reader);
                    return text == null ? null : Encoding.Unicode.GetString(text);
                default:
                    // Parameters of other types, such as VARBINARY or UNIQUEIDENTIFIER, throw
                    // here, which SQL Server accepts.
                    throw new NotSupportedException("TDS type 0x" + type.ToString("X2"));
            }
        }

        private static object FixedLength(byte type, byte[] value)
        {
            if (value.Length == 0)
            {
                return null;
            }
            switch (type)
            {
                case 0x26:
                    return value.Length == 1 ? value[0] : value.Length == 2 ? BitConverter.ToInt16(value, 0) : value.Length == 4 ? BitConverter.ToInt32(value, 0) : (object)BitConverter.ToInt64(value, 0);
                case 0x68:
                    return value[0] != 0;
                case 0x6D:
                    return value.Length == 4 ? BitConverter.ToSingle(value, 0) : (object)BitConverter.ToDouble(value, 0);
                default:
                    return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(value, 0)).AddTicks(BitConverter.ToUInt32(value, 4) * TimeSpan.TicksPerSecond / 300);
            }
        }

        private static byte[] ReadShort(BinaryReader reader)
        {
            var length = reader.ReadUInt16();
            return length == 0xFFFF ? null : reader.ReadBytes(length);
        }

        private static byte[] ReadPlp(BinaryReader reader)
        {
            if (reader.ReadUInt64() == ulong.MaxValue)
            {
                return null;
            }
            var data = new MemoryStream();
            for (var chunk = reader.ReadUInt32(); chunk != 0; chunk = reader.ReadUInt32())
            {
                data.Write(reader.ReadBytes((int)chunk), 0, (int)chunk);
            }
            return data.ToArray();
        }

        private static long UInt(byte[] value, int start, int length)
        {
            long result = 0;
            for (var i = length - 1; i >= 0; i--)
            {
                result = (result << 8) | value[start + i];
            }
            return result;
        }

        public static void WriteType(BinaryWriter writer, string type)
        {
            switch (type)
            {
                case "BIGINT":
                case "INT":
                case "SMALLINT":
                case "TINYINT":
                    writer.Write((byte)0x26);
                    writer.Write((byte)IntLength(type));
                    break;
                case "BIT":
                    writer.Write((byte)0x68);
                    writer.Write((byte)1);
                    break;
                case "REAL":
                case "FLOAT":
                    writer.Write((byte)0x6D);
                    writer.Write((byte)(type == "REAL" ? 4 : 8));
                    break;
                // DATETIME columns are sent as DATETIME2(7), where SQL Server sends DATETIMEN, and
                // DATETIME2 and DATETIMEOFFSET always get scale 7, whatever the schema declares.
                case "DATETIMEOFFSET":
                case "DATETIME2":
                case "DATETIME":
                    writer.Write((byte)(type == "DATETIMEOFFSET" ? 0x2B : 0x2A));
                    writer.Write((byte)7);
                    break;
                // Every other type, DECIMAL included, goes out as NVARCHAR(MAX) text, unlike SQL
                // Server, which sends each in its own type.
                default:
                    writer.Write((byte)0xE7);
                    writer.Write((ushort)0xFFFF);
                    writer.Write(Collation);
                    break;
            }
        }

        public static void WriteValue(BinaryWriter writer, string type, object value)
        {
            if (value is DBNull)
            {
                value = null;
            }
            switch (type)
            {
                case "BIGINT":
                case "INT":
                case "SMALLINT":
                case "TINYINT":
                    var length = IntLength(type);
                    writer.Write((byte)(value == null ? 0 : length));
                    if (value != null)
                    {
                        writer.Write(BitConverter.GetBytes(Convert.ToInt64(value, CultureInfo.InvariantCulture)), 0, length);
                    }
                    break;
                case "BIT":
                    writer.Write((byte)(value == null ? 0 : 1));
                    if (value != null)
                    {
                        writer.Write((byte)(Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0 ? 1 : 0));
                    }
                    break;
                case "REAL":
                case "FLOAT":
                    var real = type == "REAL";
                    writer.Write((byte)(value == null ? 0 : real ? 4 : 8));
                    if (value != null)
                    {
                        var number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                        writer.Write(real ? BitConverter.GetBytes((float)number) : BitConverter.GetBytes(number));
                    }
                    break;
                case "DATETIMEOFFSET":
                case "DATETIME2":
                case "DATETIME":
                    DateTime moment;
                    if (!(value is string) || !DateTime.TryParse((string)value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out moment))
                    {
                        // A date value that is not parseable text is sent as NULL rather than
                        // raising an error.
                        writer.Write((byte)0);
                        break;
                    }
                    var offset = type == "DATETIMEOFFSET";
                    writer.Write((byte)(offset ? 10 : 8));
                    writer.Write(BitConverter.GetBytes(moment.TimeOfDay.Ticks), 0, 5);
                    writer.Write(BitConverter.GetBytes((int)(moment.Date - DateZero).TotalDays), 0, 3);
                    if (offset)
                    {
                        // The offset is always 0, so a DATETIMEOFFSET stored with another offset
                        // comes back shifted to UTC, not with its own offset.
                        writer.Write((short)0);
                    }
                    break;
                default:
                    if (value == null)
                    {
                        writer.Write(ulong.MaxValue);
                        break;
                    }
                    var bytes = Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
                    writer.Write((ulong)bytes.Length);
                    if (bytes.Length > 0)
                    {
                        writer.Write((uint)bytes.Length);
                        writer.Write(bytes);
                    }
                    writer.Write(0u);
                    break;
            }
        }

        private static int IntLength(string type)
        {
            return type == "BIGINT" ? 8 : type == "INT" ? 4 : type == "SMALLINT" ? 2 : 1;
        }
    }
}
