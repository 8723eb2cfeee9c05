// SQL Server stand-in (written for this project): a DbCommand that holds T-SQL text and any kind of
// DbParameter (SqlParameter from EF's SQL Server provider or from the repositories, or plain values
// EF wrapped as @p0, @p1, ...), and at execution rewrites the text for PostgreSQL and runs it
// through Npgsql.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using Npgsql;
using NpgsqlTypes;

namespace CalvoVio.SqlServerStandIn
{
    public sealed class StandInCommand : DbCommand, ICloneable
    {
        private readonly StandInParameterCollection parameters = new StandInParameterCollection();
        private DbConnection connection;
        private DbTransaction transaction;
        private NpgsqlCommand running;

        public StandInCommand()
        {
            CommandType = CommandType.Text;
            CommandTimeout = 30;
            UpdatedRowSource = UpdateRowSource.Both;
        }

        public override string CommandText { get; set; }

        public override int CommandTimeout { get; set; }

        public override CommandType CommandType { get; set; }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        /// <summary>
        /// CLR types EF expects for each result column (from the command tree), or null.
        /// </summary>
        internal Type[] ExpectedTypes { get; set; }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = value; }
        }

        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set { transaction = value; }
        }

        public override void Cancel()
        {
            var r = running;
            if (r != null) r.Cancel();
        }

        /// <summary>
        /// Creates an NpgsqlParameter, where SqlCommand.CreateParameter gives a SqlParameter;
        /// ToNpgsql clones it again on execution.
        /// </summary>
        protected override DbParameter CreateDbParameter() { return new NpgsqlParameter(); }

        /// <summary>
        /// Does nothing, while SqlCommand.Prepare prepares the statement on the server; each
        /// execution here builds a fresh NpgsqlCommand instead.
        /// </summary>
        public override void Prepare() { }

        /// <summary>
        /// The PostgreSQL text this command runs.
        /// </summary>
        public string PostgreSqlText
        {
            get
            {
                if (CommandType == CommandType.StoredProcedure)
                    return TSqlRewriter.ProcedureCall(CommandText, parameters.Items
                        .Where(p => p.Direction != ParameterDirection.ReturnValue).Select(p => p.ParameterName));
                return TSqlRewriter.Rewrite(CommandText);
            }
        }

        private NpgsqlCommand Build()
        {
            NpgsqlConnection conn;
            if (connection is StandInConnection sc) conn = sc.Inner;
            else if (connection is NpgsqlConnection nc) conn = nc;
            else throw new InvalidOperationException("The SQL Server stand-in command needs a stand-in connection.");
            var cmd = new NpgsqlCommand(PostgreSqlText, conn);
            if (transaction is StandInTransaction st) cmd.Transaction = st.Inner;
            else if (transaction is NpgsqlTransaction nt) cmd.Transaction = nt;
            cmd.CommandTimeout = CommandTimeout;
            foreach (var p in parameters.Items)
            {
                // ReturnValue parameters are never sent and never given a value afterwards, while
                // SqlCommand fills them with a stored procedure's return code.
                if (p.Direction == ParameterDirection.ReturnValue) continue;
                cmd.Parameters.Add(ParameterConverter.ToNpgsql(p));
            }
            return cmd;
        }

        private void CopyOutputs(NpgsqlCommand cmd)
        {
            foreach (NpgsqlParameter np in cmd.Parameters)
            {
                if (np.Direction == ParameterDirection.Input) continue;
                int idx = parameters.IndexOf(np.ParameterName);
                if (idx >= 0) parameters.Items[idx].Value = np.Value;
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            var cmd = Build();
            running = cmd;
            try
            {
                // SequentialAccess is removed, so rows are read whole, and output parameters are
                // not copied back on this path, while SqlCommand fills them once its reader is
                // closed.
                var reader = cmd.ExecuteReader(behavior & ~CommandBehavior.SequentialAccess);
                return new StandInDataReader(reader, ExpectedTypes, cmd);
            }
            catch
            {
                cmd.Dispose();
                throw;
            }
            finally { running = null; }
        }

        public override int ExecuteNonQuery()
        {
            using (var cmd = Build())
            {
                running = cmd;
                try
                {
                    int n = cmd.ExecuteNonQuery();
                    CopyOutputs(cmd);
                    return n;
                }
                finally { running = null; }
            }
        }

        public override object ExecuteScalar()
        {
            using (var cmd = Build())
            {
                running = cmd;
                try
                {
                    var v = cmd.ExecuteScalar();
                    CopyOutputs(cmd);
                    return v;
                }
                finally { running = null; }
            }
        }

        public object Clone()
        {
            var c = new StandInCommand
            {
                CommandText = CommandText,
                CommandTimeout = CommandTimeout,
                CommandType = CommandType,
                DesignTimeVisible = DesignTimeVisible,
                UpdatedRowSource = UpdatedRowSource,
                ExpectedTypes = ExpectedTypes,
                connection = connection,
                transaction = transaction
            };
            foreach (var p in parameters.Items) c.parameters.Add(ParameterConverter.Clone(p));
            return c;
        }
    }

    /// <summary>
    /// Holds parameters of any provider; names are matched without their '@' and case-insensitively.
    /// </summary>
    public sealed class StandInParameterCollection : DbParameterCollection
    {
        internal readonly List<DbParameter> Items = new List<DbParameter>();

        private static string Bare(string name) { return (name ?? string.Empty).TrimStart('@', ':'); }

        public override int Count { get { return Items.Count; } }

        public override object SyncRoot { get { return ((ICollection)Items).SyncRoot; } }

        /// <summary>
        /// Any DbParameter is accepted, with no check for null or for membership in another
        /// collection, while SqlParameterCollection throws ArgumentNullException or
        /// ArgumentException in those cases.
        /// </summary>
        public override int Add(object value) { Items.Add((DbParameter)value); return Items.Count - 1; }

        public override void AddRange(Array values) { foreach (var v in values) Add(v); }

        public override void Clear() { Items.Clear(); }

        public override bool Contains(object value) { return Items.Contains((DbParameter)value); }

        public override bool Contains(string value) { return IndexOf(value) >= 0; }

        public override void CopyTo(Array array, int index) { ((ICollection)Items).CopyTo(array, index); }

        public override IEnumerator GetEnumerator() { return Items.GetEnumerator(); }

        protected override DbParameter GetParameter(int index) { return Items[index]; }

        protected override DbParameter GetParameter(string parameterName)
        {
            int i = IndexOf(parameterName);
            if (i < 0) throw new IndexOutOfRangeException("No parameter named " + parameterName);
            return Items[i];
        }

        public override int IndexOf(object value) { return Items.IndexOf((DbParameter)value); }

        public override int IndexOf(string parameterName)
        {
            string n = Bare(parameterName);
            return Items.FindIndex(p => string.Equals(Bare(p.ParameterName), n, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value) { Items.Insert(index, (DbParameter)value); }

        public override void Remove(object value) { Items.Remove((DbParameter)value); }

        public override void RemoveAt(int index) { Items.RemoveAt(index); }

        /// <summary>
        /// A name with no match is ignored, while SqlParameterCollection.RemoveAt(string) throws
        /// IndexOutOfRangeException.
        /// </summary>
        public override void RemoveAt(string parameterName) { int i = IndexOf(parameterName); if (i >= 0) Items.RemoveAt(i); }

        protected override void SetParameter(int index, DbParameter value) { Items[index] = value; }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            int i = IndexOf(parameterName);
            // A name with no match appends the parameter, while SqlParameterCollection's name
            // indexer throws IndexOutOfRangeException.
            if (i < 0) Items.Add(value); else Items[i] = value;
        }
    }

    /// <summary>
    /// SqlParameter (or any DbParameter) → NpgsqlParameter.
    /// </summary>
    internal static class ParameterConverter
    {
        public static DbParameter Clone(DbParameter p)
        {
            if (p is ICloneable c) return (DbParameter)c.Clone();
            return new NpgsqlParameter { ParameterName = p.ParameterName, DbType = p.DbType, Value = p.Value, Direction = p.Direction, Size = p.Size, IsNullable = p.IsNullable };
        }

        public static NpgsqlParameter ToNpgsql(DbParameter p)
        {
            string name = (p.ParameterName ?? string.Empty).TrimStart('@', ':');
            object value = p.Value ?? DBNull.Value;
            if (p is NpgsqlParameter np)
            {
                var c = np.Clone();
                c.ParameterName = name;
                c.Value = value;
                return c;
            }
            var result = new NpgsqlParameter { ParameterName = name, Direction = p.Direction };
            if (value is byte b) value = (short)b;
            if (p is SqlParameter sp)
            {
                var t = Map(sp.SqlDbType);
                if (value == DBNull.Value || value is DateTime || value is TimeSpan || value is string)
                {
                    if (t.HasValue) result.NpgsqlDbType = t.Value;
                }
                if (value is TimeSpan && t == NpgsqlDbType.Time) result.NpgsqlDbType = NpgsqlDbType.Time;
            }
            else if (value == DBNull.Value)
            {
                var t = Map(p.DbType);
                if (t.HasValue) result.NpgsqlDbType = t.Value;
            }
            if (value is string && (!(p is SqlParameter) || result.NpgsqlDbType == NpgsqlDbType.Unknown)) result.NpgsqlDbType = NpgsqlDbType.Text;
            result.Value = value;
            return result;
        }

        private static NpgsqlDbType? Map(SqlDbType t)
        {
            switch (t)
            {
                case SqlDbType.NVarChar: case SqlDbType.VarChar: case SqlDbType.NText: case SqlDbType.Text:
                case SqlDbType.NChar: case SqlDbType.Char: case SqlDbType.Xml:
                    return NpgsqlDbType.Text;
                case SqlDbType.Int: return NpgsqlDbType.Integer;
                case SqlDbType.BigInt: return NpgsqlDbType.Bigint;
                case SqlDbType.SmallInt: case SqlDbType.TinyInt: return NpgsqlDbType.Smallint;
                case SqlDbType.Bit: return NpgsqlDbType.Boolean;
                case SqlDbType.DateTime: case SqlDbType.DateTime2: case SqlDbType.SmallDateTime: return NpgsqlDbType.Timestamp;
                case SqlDbType.Date: return NpgsqlDbType.Date;
                case SqlDbType.Time: return NpgsqlDbType.Time;
                case SqlDbType.DateTimeOffset: return NpgsqlDbType.TimestampTz;
                case SqlDbType.Decimal: case SqlDbType.Money: case SqlDbType.SmallMoney: return NpgsqlDbType.Numeric;
                case SqlDbType.Float: return NpgsqlDbType.Double;
                case SqlDbType.Real: return NpgsqlDbType.Real;
                case SqlDbType.UniqueIdentifier: return NpgsqlDbType.Uuid;
                case SqlDbType.VarBinary: case SqlDbType.Binary: case SqlDbType.Image: case SqlDbType.Timestamp: return NpgsqlDbType.Bytea;
                default: return null;
            }
        }

        private static NpgsqlDbType? Map(DbType t)
        {
            switch (t)
            {
                case DbType.String: case DbType.AnsiString: case DbType.StringFixedLength: case DbType.AnsiStringFixedLength: case DbType.Xml:
                    return NpgsqlDbType.Text;
                case DbType.Int32: return NpgsqlDbType.Integer;
                case DbType.Int64: return NpgsqlDbType.Bigint;
                case DbType.Int16: case DbType.Byte: return NpgsqlDbType.Smallint;
                case DbType.Boolean: return NpgsqlDbType.Boolean;
                case DbType.DateTime: case DbType.DateTime2: return NpgsqlDbType.Timestamp;
                case DbType.Date: return NpgsqlDbType.Date;
                case DbType.Time: return NpgsqlDbType.Time;
                case DbType.DateTimeOffset: return NpgsqlDbType.TimestampTz;
                case DbType.Decimal: case DbType.Currency: return NpgsqlDbType.Numeric;
                case DbType.Double: return NpgsqlDbType.Double;
                case DbType.Single: return NpgsqlDbType.Real;
                case DbType.Guid: return NpgsqlDbType.Uuid;
                case DbType.Binary: return NpgsqlDbType.Bytea;
                default: return null;
            }
        }
    }
}
