// SQL Server stand-in (written for this project): a DbConnection over an NpgsqlConnection, so that
// EF and the repositories' raw SQL reach PostgreSQL through the stand-in's commands.
using System;
using System.Data;
using System.Data.Common;
using System.Transactions;
using IsolationLevel = System.Data.IsolationLevel;
using Npgsql;

namespace CalvoVio.SqlServerStandIn
{
    /// <summary>
    /// The connection string is Npgsql's (Host=127.0.0.1;Database=...;Username=...;Password=...).
    /// </summary>
    public sealed class StandInConnection : DbConnection
    {
        private readonly NpgsqlConnection inner;
        private string connectionString = string.Empty;

        public StandInConnection()
        {
            inner = new NpgsqlConnection();
            inner.StateChange += (s, e) => OnStateChange(e);
        }

        public StandInConnection(string connectionString) : this()
        {
            ConnectionString = connectionString;
        }

        internal NpgsqlConnection Inner { get { return inner; } }

        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value ?? string.Empty; inner.ConnectionString = connectionString; }
        }

        public override string Database { get { return inner.Database; } }

        public override string DataSource { get { return inner.DataSource; } }

        /// <summary>
        /// Gives an empty string while the connection is not open, whereas
        /// SqlConnection.ServerVersion throws InvalidOperationException on a closed connection;
        /// when open it is PostgreSQL's version string, not SQL Server's.
        /// </summary>
        public override string ServerVersion { get { return inner.State == ConnectionState.Open ? inner.ServerVersion : string.Empty; } }

        public override ConnectionState State { get { return inner.State; } }

        public override int ConnectionTimeout { get { return inner.ConnectionTimeout; } }

        protected override DbProviderFactory DbProviderFactory { get { return StandInProviderFactory.Instance; } }

        public override void ChangeDatabase(string databaseName) { inner.ChangeDatabase(databaseName); }

        public override void Open() { inner.Open(); }

        public override void Close() { inner.Close(); }

        public override void EnlistTransaction(Transaction transaction) { inner.EnlistTransaction(transaction); }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new StandInTransaction(this, inner.BeginTransaction(isolationLevel == IsolationLevel.Unspecified ? IsolationLevel.ReadCommitted : isolationLevel));
        }

        protected override DbCommand CreateDbCommand() { return new StandInCommand { Connection = this }; }

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A DbTransaction over an NpgsqlTransaction, tied to its stand-in connection.
    /// </summary>
    public sealed class StandInTransaction : DbTransaction
    {
        private readonly StandInConnection connection;

        internal StandInTransaction(StandInConnection connection, NpgsqlTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        internal NpgsqlTransaction Inner { get; private set; }

        protected override DbConnection DbConnection { get { return connection; } }

        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }

        public override void Commit() { Inner.Commit(); }

        public override void Rollback() { Inner.Rollback(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
