// SQL Server stand-in (written for this project): a DbDataReader over Npgsql's reader that hands EF
// each value in the CLR type EF's SQL Server model expects (PostgreSQL's COUNT/SUM give bigint where
// SQL Server gives int, and so on).
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Npgsql;

namespace CalvoVio.SqlServerStandIn
{
    public sealed class StandInDataReader : DbDataReader
    {
        private readonly NpgsqlDataReader inner;
        private readonly NpgsqlCommand command;
        private Type[] expected;

        internal StandInDataReader(NpgsqlDataReader inner, Type[] expectedTypes, NpgsqlCommand command)
        {
            this.inner = inner;
            this.command = command;
            expected = expectedTypes != null && expectedTypes.Length == inner.FieldCount ? expectedTypes : null;
        }

        private Type Expected(int i) { return expected != null ? expected[i] : null; }

        public override object GetValue(int ordinal)
        {
            return Convert(inner.GetValue(ordinal), Expected(ordinal));
        }

        internal static object Convert(object v, Type t)
        {
            if (v == null || v is DBNull || t == null) return v;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>)) t = Nullable.GetUnderlyingType(t);
            if (t.IsInstanceOfType(v)) return v;
            if (t == typeof(DateTimeOffset) && v is DateTime dt) return new DateTimeOffset(DateTime.SpecifyKind(dt, DateTimeKind.Utc));
            if (t == typeof(TimeSpan) && v is DateTime d2) return d2.TimeOfDay;
            if (t == typeof(Guid) && v is string gs) return Guid.Parse(gs);
            if (t == typeof(bool) && !(v is bool)) return System.Convert.ToInt64(v, CultureInfo.InvariantCulture) != 0;
            if (v is IConvertible && typeof(IConvertible).IsAssignableFrom(t)) return System.Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
            return v;
        }

        private T Get<T>(int ordinal) { return (T)GetValue(ordinal); }

        public override bool GetBoolean(int ordinal) { return (bool)Convert(GetValue(ordinal), typeof(bool)); }
        /// <summary>
        /// The typed getters convert with Convert.To*, so a bigint column read by GetInt32 gives an
        /// int, while SqlDataReader throws InvalidCastException when the column type differs; a
        /// null column makes GetString return an empty string where SqlDataReader throws
        /// SqlNullValueException.
        /// </summary>
        public override byte GetByte(int ordinal) { return System.Convert.ToByte(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override char GetChar(int ordinal) { return System.Convert.ToChar(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override DateTime GetDateTime(int ordinal) { return System.Convert.ToDateTime(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override decimal GetDecimal(int ordinal) { return System.Convert.ToDecimal(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override double GetDouble(int ordinal) { return System.Convert.ToDouble(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override float GetFloat(int ordinal) { return System.Convert.ToSingle(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override Guid GetGuid(int ordinal) { return (Guid)Convert(inner.GetValue(ordinal), typeof(Guid)); }
        public override short GetInt16(int ordinal) { return System.Convert.ToInt16(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override int GetInt32(int ordinal) { return System.Convert.ToInt32(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override long GetInt64(int ordinal) { return System.Convert.ToInt64(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override string GetString(int ordinal) { return System.Convert.ToString(GetValue(ordinal), CultureInfo.InvariantCulture); }

        public override T GetFieldValue<T>(int ordinal)
        {
            object v = GetValue(ordinal);
            // For a null column this returns null when T is a reference or Nullable type, where
            // SqlDataReader throws SqlNullValueException; for other value types the cast of DBNull
            // throws InvalidCastException.
            if (v is DBNull && default(T) == null) return default(T);
            return (T)Convert(v, typeof(T));
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override string GetDataTypeName(int ordinal) { return inner.GetDataTypeName(ordinal); }
        public override Type GetFieldType(int ordinal)
        {
            var t = Expected(ordinal);
            if (t != null) return Nullable.GetUnderlyingType(t) ?? t;
            return inner.GetFieldType(ordinal);
        }
        public override string GetName(int ordinal) { return inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++) values[i] = GetValue(i);
            return n;
        }
        public override bool IsDBNull(int ordinal) { return inner.IsDBNull(ordinal); }
        public override int FieldCount { get { return inner.FieldCount; } }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override int RecordsAffected { get { return inner.RecordsAffected; } }
        public override bool HasRows { get { return inner.HasRows; } }
        public override bool IsClosed { get { return inner.IsClosed; } }
        public override int Depth { get { return inner.Depth; } }
        public override bool Read() { return inner.Read(); }
        public override bool NextResult()
        {
            bool more = inner.NextResult();
            expected = null;
            return more;
        }
        public override DataTable GetSchemaTable() { return inner.GetSchemaTable(); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this, false); }
        public override void Close()
        {
            inner.Close();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                inner.Dispose();
                command.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
