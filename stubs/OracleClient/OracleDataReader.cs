// Stand-in for System.Data.OracleClient.OracleDataReader: no Oracle server or client runs here.
// It hands on to MySqlConnector's reader and reports what OracleClient would: every numeric column
// (Oracle NUMBER) comes back as decimal, and the schema carries no key, unique or NOT NULL facts
// (OracleClient gives them only with CommandBehavior.KeyInfo), so DataTable.Load appends rows.
using System.Collections;
using System.Data.Common;

namespace System.Data.OracleClient
{
    /// <summary>
    /// Unlike OracleClient's reader, this stub has no GetOracleNumber, GetOracleString,
    /// GetOracleDateTime or other GetOracle* methods. Only the plain DbDataReader getters are
    /// offered.
    /// </summary>
    public sealed class OracleDataReader : DbDataReader
    {
        private readonly DbDataReader r;

        internal OracleDataReader(DbDataReader reader)
        {
            r = reader;
        }

        public override int Depth => r.Depth;
        public override int FieldCount => r.FieldCount;
        public override bool HasRows => r.HasRows;
        public override bool IsClosed => r.IsClosed;
        public override int RecordsAffected => r.RecordsAffected;
        public override object this[int ordinal] => GetValue(ordinal);
        public override object this[string name] => GetValue(GetOrdinal(name));

        public override bool Read() => r.Read();
        public override bool NextResult() => r.NextResult();
        public override void Close() => r.Close();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                r.Dispose();
            }
            base.Dispose(disposing);
        }

        public override DataTable GetSchemaTable()
        {
            DataTable schema = r.GetSchemaTable();
            if (schema == null)
            {
                return null;
            }
            schema = schema.Copy();
            foreach (DataRow row in schema.Rows)
            {
                if (schema.Columns.Contains("DataType") && row["DataType"] is Type t && IsNumber(t))
                {
                    row["DataType"] = typeof(decimal);
                }
                Set(row, "IsKey", false);
                Set(row, "IsUnique", false);
                Set(row, "IsAutoIncrement", false);
                Set(row, "IsReadOnly", false);
                Set(row, "AllowDBNull", true);
            }
            return schema;
        }

        public override Type GetFieldType(int ordinal)
        {
            Type t = r.GetFieldType(ordinal);
            return IsNumber(t) ? typeof(decimal) : t;
        }

        /// <summary>
        /// The type names come straight from MariaDB, such as INT or VARCHAR, where OracleClient
        /// would report Oracle names such as NUMBER or VARCHAR2. They also stay unchanged while
        /// GetFieldType reports decimal.
        /// </summary>
        public override string GetDataTypeName(int ordinal) => r.GetDataTypeName(ordinal);
        public override string GetName(int ordinal) => r.GetName(ordinal);
        public override int GetOrdinal(string name) => r.GetOrdinal(name);
        public override bool IsDBNull(int ordinal) => r.IsDBNull(ordinal);

        public override object GetValue(int ordinal) => ToOracle(r.GetValue(ordinal));

        public override int GetValues(object[] values)
        {
            int n = r.GetValues(values);
            for (int i = 0; i < n; i++)
            {
                values[i] = ToOracle(values[i]);
            }
            return n;
        }

        public override bool GetBoolean(int ordinal) => r.GetBoolean(ordinal);
        public override byte GetByte(int ordinal) => r.GetByte(ordinal);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => r.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => r.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => r.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        public override DateTime GetDateTime(int ordinal) => r.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => Convert.ToDecimal(r.GetValue(ordinal));
        public override double GetDouble(int ordinal) => Convert.ToDouble(r.GetValue(ordinal));
        public override float GetFloat(int ordinal) => Convert.ToSingle(r.GetValue(ordinal));
        public override Guid GetGuid(int ordinal) => r.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => Convert.ToInt16(r.GetValue(ordinal));
        public override int GetInt32(int ordinal) => Convert.ToInt32(r.GetValue(ordinal));
        public override long GetInt64(int ordinal) => Convert.ToInt64(r.GetValue(ordinal));
        public override string GetString(int ordinal) => r.GetString(ordinal);
        public override IEnumerator GetEnumerator() => new DbEnumerator(this, true);

        private static void Set(DataRow row, string column, bool value)
        {
            if (row.Table.Columns.Contains(column))
            {
                row[column] = value;
            }
        }

        private static bool IsNumber(Type t)
        {
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        private static object ToOracle(object value)
        {
            if (value == null || value is DBNull || value is decimal || !IsNumber(value.GetType()))
            {
                return value;
            }
            return Convert.ToDecimal(value);
        }
    }
}
