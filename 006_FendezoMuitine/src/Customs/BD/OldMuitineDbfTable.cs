/*
 * Reads a dBASE-format table in two stages. The constructor parses the header and field
 * descriptors at once, which gives the record count, the lengths, the encoding and each field's
 * byte offset. ReadRecords then streams the records lazily, and ReadValue turns each field's bytes
 * into a value by its type letter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Fendezo.Muitine.Customs.Bd
{
    /// <summary>
    /// A table of the old (Visual FoxPro) program: a .dbf file read record by record. Deleted
    /// records are left out; memo and general fields (kept in another file) read as null.
    /// </summary>
    public class OldMuitineDbfTable
    {
        private const int FieldDescriptorSize = 32;

        /// <summary>
        /// The header is read here, so a missing or unreadable file fails at construction, before
        /// any record is asked for.
        /// </summary>
        public OldMuitineDbfTable(string fileName)
        {
            FileName = fileName;
            ReadHeader();
        }

        public string FileName { get; }

        /// <summary>
        /// The table's name: the file's name without its extension.
        /// </summary>
        public string Name => Path.GetFileNameWithoutExtension(FileName);

        public int RecordCount { get; private set; }

        public List<OldMuitineDbfField> Fields { get; } = new List<OldMuitineDbfField>();

        private int headerLength;
        private int recordLength;
        private Encoding encoding;

        /// <summary>
        /// The records not marked deleted, each as field name -> value.
        /// </summary>
        public IEnumerable<Dictionary<string, object>> ReadRecords()
        {
            // As an iterator, this runs only when enumerated. The file stays open until
            // enumeration ends or is disposed, and each new enumeration opens it again.
            using (var stream = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Seek(headerLength, SeekOrigin.Begin);
                var buffer = new byte[recordLength];
                // The loop runs RecordCount times, deleted records included. It stops early on a
                // short read, so a truncated file yields fewer records without an error.
                for (int i = 0; i < RecordCount; i++)
                {
                    if (ReadFully(stream, buffer) < recordLength)
                        yield break;
                    if (buffer[0] == (byte)'*')
                        continue;
                    // A new dictionary per record lets callers keep earlier records while the
                    // shared buffer is overwritten. If two fields share a name, the later one
                    // wins.
                    var record = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    foreach (var field in Fields)
                        record[field.Name] = ReadValue(field, buffer);
                    yield return record;
                }
            }
        }

        private void ReadHeader()
        {
            using (var reader = new BinaryReader(new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                var header = reader.ReadBytes(32);
                RecordCount = BitConverter.ToInt32(header, 4);
                headerLength = BitConverter.ToInt16(header, 8);
                recordLength = BitConverter.ToInt16(header, 10);
                encoding = GetEncoding(header[29]);

                // Offsets start at 1 because each record's first byte is the deletion flag, and
                // each field's offset is the sum of the lengths before it. For example, a 10-byte
                // field followed by a 4-byte one gets offsets 1 and 11.
                int offset = 1;
                // Descriptors are read while a whole one still fits before headerLength. A 0x0D
                // terminator byte or a short read ends the list early.
                while (reader.BaseStream.Position + FieldDescriptorSize <= headerLength)
                {
                    var descriptor = reader.ReadBytes(FieldDescriptorSize);
                    if (descriptor.Length < FieldDescriptorSize || descriptor[0] == 0x0D)
                        break;
                    // A name fills up to 11 bytes and ends at the first zero byte; a name with no
                    // zero uses all 11.
                    int nameLength = Array.IndexOf(descriptor, (byte)0, 0, 11);
                    var name = Encoding.ASCII.GetString(descriptor, 0, nameLength < 0 ? 11 : nameLength);
                    var field = new OldMuitineDbfField(name, (char)descriptor[11], offset, descriptor[16], descriptor[17]);
                    // The offset advances before the null-flags check, so later fields stay
                    // aligned even though that field is dropped.
                    offset += field.Length;
                    // The hidden null flags of Visual FoxPro hold no value.
                    if (field.Type != '0')
                        Fields.Add(field);
                }
            }
        }

        private object ReadValue(OldMuitineDbfField field, byte[] record)
        {
            switch (field.Type)
            {
                case 'C':
                    return encoding.GetString(record, field.Offset, field.Length).TrimEnd(' ', '\0');
                case 'N':
                case 'F':
                    {
                        // Numbers are invariant ASCII text, so a point is the decimal separator.
                        // For example, "  12.50" gives 12.50m, while blank or unparsable text
                        // gives null.
                        var text = Encoding.ASCII.GetString(record, field.Offset, field.Length).Trim();
                        if (decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal number))
                            return number;
                        return null;
                    }
                case 'D':
                    {
                        var text = Encoding.ASCII.GetString(record, field.Offset, field.Length).Trim();
                        // Dates are eight digits: year, month, day. A blank date of spaces gives
                        // null.
                        if (DateTime.TryParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
                            return date;
                        return null;
                    }
                case 'T':
                    {
                        // The first four bytes are the day number and the next four the
                        // milliseconds added to that day; a day number of 0 means empty. For
                        // example, 2440590 gives two days after the base day.
                        int julianDay = BitConverter.ToInt32(record, field.Offset);
                        int milliseconds = BitConverter.ToInt32(record, field.Offset + 4);
                        if (julianDay == 0)
                            return null;
                        // Julian day 2440588 is 1970-01-01.
                        return new DateTime(1970, 1, 1).AddDays(julianDay - 2440588).AddMilliseconds(milliseconds);
                    }
                case 'L':
                    {
                        // Only the first byte counts. T or Y in either case is true, F or N is
                        // false, and anything else, such as a blank or '?', is null.
                        var value = char.ToUpperInvariant((char)record[field.Offset]);
                        if (value == 'T' || value == 'Y')
                            return true;
                        if (value == 'F' || value == 'N')
                            return false;
                        return null;
                    }
                case 'I':
                    return BitConverter.ToInt32(record, field.Offset);
                case 'Y':
                    // Currency is a 64-bit integer scaled by 10000, so a stored 123456 becomes
                    // 12.3456m.
                    return BitConverter.ToInt64(record, field.Offset) / 10000m;
                case 'B':
                    return BitConverter.ToDouble(record, field.Offset);
                default:
                    return null;
            }
        }

        private static int ReadFully(Stream stream, byte[] buffer)
        {
            int total = 0;
            // Stream.Read may return fewer bytes than asked for. Reading therefore repeats until
            // the buffer is full or the stream ends, and the byte count actually read is returned.
            while (total < buffer.Length)
            {
                int read = stream.Read(buffer, total, buffer.Length - total);
                if (read == 0)
                    break;
                total += read;
            }
            return total;
        }

        /// <summary>
        /// The code page the table's language driver byte names; the Baltic one (1257) when it
        /// names none.
        /// </summary>
        private static Encoding GetEncoding(byte languageDriver)
        {
            int codePage;
            switch (languageDriver)
            {
                case 0x01: codePage = 437; break;
                case 0x02: codePage = 850; break;
                case 0x03: codePage = 1252; break;
                case 0x64: codePage = 852; break;
                case 0x65: codePage = 866; break;
                case 0x7A: codePage = 936; break;
                case 0xC8: codePage = 1250; break;
                case 0xC9: codePage = 1251; break;
                case 0xCA: codePage = 1254; break;
                case 0xCB: codePage = 1253; break;
                case 0xCC: codePage = 1257; break;
                default: codePage = 1257; break;
            }
            // If the runtime cannot supply that code page, GetEncoding throws and ISO-8859-1 is
            // used instead.
            try
            {
                return Encoding.GetEncoding(codePage);
            }
            catch (Exception)
            {
                return Encoding.GetEncoding("ISO-8859-1");
            }
        }
    }
}
