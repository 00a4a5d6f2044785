// Stands in for the data reader of a MySQL store provider for Entity Framework 4
// (System.Data.Entity): every row of every result set of a MySqlDataReader, held in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Text;

namespace QuadaVan.MySqlEf
{
    /// <summary>
    /// Reads a DbDataReader to its end when built (values as its GetValues gives them, names and field
    /// types), so that the reader it copies can be closed at once. The typed getters convert the value
    /// as MySqlDataReader's do, so a BIGINT read through GetInt32 (COUNT...) still works.
    /// </summary>
    public sealed class MySqlEfDataReader : DbDataReader
    {
        private sealed class ResultSet
        {
            public readonly string[] Names;
            public readonly Type[] Types;
            public readonly string[] TypeNames;
            public readonly List<object[]> Rows = new List<object[]>();

            public ResultSet(int fieldCount)
            {
                Names = new string[fieldCount];
                Types = new Type[fieldCount];
                TypeNames = new string[fieldCount];
            }
        }

        private readonly Queue<ResultSet> next = new Queue<ResultSet>();
        private readonly int recordsAffected;
        private ResultSet set;
        private int row = -1;
        private bool closed;

        public MySqlEfDataReader(DbDataReader reader)
        {
            do
            {
                ResultSet result = new ResultSet(reader.FieldCount);
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    result.Names[i] = reader.GetName(i);
                    result.Types[i] = reader.GetFieldType(i);
                    result.TypeNames[i] = reader.GetDataTypeName(i);
                }
                while (reader.Read())
                {
                    object[] values = new object[reader.FieldCount];
                    reader.GetValues(values);
                    result.Rows.Add(values);
                }
                next.Enqueue(result);
            }
            while (reader.NextResult());
            reader.Close();
            recordsAffected = reader.RecordsAffected;
            set = next.Dequeue();
        }

        public override int Depth
        {
            get { return 0; }
        }

        public override int FieldCount
        {
            get { return set.Names.Length; }
        }

        public override bool HasRows
        {
            get { return set.Rows.Count > 0; }
        }

        public override bool IsClosed
        {
            get { return closed; }
        }

        public override int RecordsAffected
        {
            get { return recordsAffected; }
        }

        public override object this[int ordinal]
        {
            get { return GetValue(ordinal); }
        }

        public override object this[string name]
        {
            get { return GetValue(GetOrdinal(name)); }
        }

        /// <summary>
        /// Only sets the flag, so Read and the getters still answer after Close, whereas
        /// DbDataReader readers such as SqlDataReader throw InvalidOperationException when used
        /// once closed.
        /// </summary>
        public override void Close()
        {
            closed = true;
        }

        public override bool NextResult()
        {
            row = -1;
            if (next.Count == 0)
            {
                set = new ResultSet(0);
                return false;
            }
            set = next.Dequeue();
            return true;
        }

        public override bool Read()
        {
            return ++row < set.Rows.Count;
        }

        public override object GetValue(int ordinal)
        {
            return set.Rows[row][ordinal];
        }

        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, FieldCount);
            Array.Copy(set.Rows[row], values, count);
            return count;
        }

        public override bool IsDBNull(int ordinal)
        {
            return GetValue(ordinal) is DBNull;
        }

        public override string GetName(int ordinal)
        {
            return set.Names[ordinal];
        }

        public override Type GetFieldType(int ordinal)
        {
            return set.Types[ordinal];
        }

        public override string GetDataTypeName(int ordinal)
        {
            return set.TypeNames[ordinal];
        }

        public override int GetOrdinal(string name)
        {
            int ordinal = Array.IndexOf(set.Names, name);
            if (ordinal < 0)
            {
                ordinal = Array.FindIndex(set.Names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            }
            if (ordinal < 0)
            {
                throw new IndexOutOfRangeException("Could not find specified column in results: " + name);
            }
            return ordinal;
        }

        public override bool GetBoolean(int ordinal)
        {
            return Convert.ToBoolean(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override byte GetByte(int ordinal)
        {
            return Convert.ToByte(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override char GetChar(int ordinal)
        {
            return Convert.ToChar(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override DateTime GetDateTime(int ordinal)
        {
            return Convert.ToDateTime(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override decimal GetDecimal(int ordinal)
        {
            return Convert.ToDecimal(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override double GetDouble(int ordinal)
        {
            return Convert.ToDouble(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override float GetFloat(int ordinal)
        {
            return Convert.ToSingle(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override Guid GetGuid(int ordinal)
        {
            object value = GetValue(ordinal);
            return value is Guid ? (Guid)value : new Guid(Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        public override short GetInt16(int ordinal)
        {
            return Convert.ToInt16(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override int GetInt32(int ordinal)
        {
            return Convert.ToInt32(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override long GetInt64(int ordinal)
        {
            return Convert.ToInt64(GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public override string GetString(int ordinal)
        {
            object value = GetValue(ordinal);
            return value is byte[] ? Encoding.UTF8.GetString((byte[])value) : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            byte[] value = (byte[])GetValue(ordinal);
            if (buffer == null)
            {
                return value.Length;
            }
            int count = (int)Math.Max(0, Math.Min(length, value.Length - dataOffset));
            Array.Copy(value, dataOffset, buffer, bufferOffset, count);
            return count;
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            string value = GetString(ordinal);
            if (buffer == null)
            {
                return value.Length;
            }
            int count = (int)Math.Max(0, Math.Min(length, value.Length - dataOffset));
            value.CopyTo((int)dataOffset, buffer, bufferOffset, count);
            return count;
        }

        public override IEnumerator GetEnumerator()
        {
            return new DbEnumerator(this);
        }

        public override System.Data.DataTable GetSchemaTable()
        {
            throw new NotSupportedException();
        }
    }
}
