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
            DropHostTransaction();
            inner = new NpgsqlConnection();
            inner.StateChange += (s, e) => OnStateChange(e);
        }

        public StandInConnection(string connectionString) : this()
        {
            ConnectionString = connectionString;
        }

        internal NpgsqlConnection Inner { get { return inner; } }

        /// <summary>
        /// Mono's WCF leaves an ambient transaction on the thread that opens the service host: the
        /// help page's metadata binding (WSHttpBinding) brings a TransactionChannelListener whose
        /// OnOpen runs "new TransactionScope(new CommittableTransaction())" and never disposes it.
        /// That thread then serves calls, and with Enlist=true every connection opened there would
        /// join that transaction, which is never committed nor rolled back (sessions "idle in
        /// transaction" for good, holding their locks), and the repositories' TransactionScopes would
        /// only nest in it. The service's calls run with no ambient transaction (no transaction flow,
        /// no TransactionScopeRequired), and on Mono a TransactionScope makes a plain Transaction, never
        /// a CommittableTransaction: so such a one is the host's leftover and is taken off the thread
        /// before the connection enlists (each call writes its log before any repository opens a
        /// scope, so this happens outside the repositories' scopes).
        /// </summary>
        private static void DropHostTransaction()
        {
            if (IsMono && Transaction.Current is CommittableTransaction) Transaction.Current = null;
        }

        private static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;

        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value ?? string.Empty; inner.ConnectionString = connectionString; }
        }

        public override string Database { get { return inner.Database; } }

        public override string DataSource { get { return inner.DataSource; } }

        public override string ServerVersion { get { return inner.State == ConnectionState.Open ? inner.ServerVersion : string.Empty; } }

        public override ConnectionState State { get { return inner.State; } }

        public override int ConnectionTimeout { get { return inner.ConnectionTimeout; } }

        protected override DbProviderFactory DbProviderFactory { get { return StandInProviderFactory.Instance; } }

        public override void ChangeDatabase(string databaseName) { inner.ChangeDatabase(databaseName); }

        public override void Open()
        {
            DropHostTransaction();
            inner.Open();
        }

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
