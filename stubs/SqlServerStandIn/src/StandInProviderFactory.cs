// SQL Server stand-in (written for this project): the ADO.NET provider factory registered in config
// (<system.data><DbProviderFactories>) under the invariant name "CalvoVio.SqlServerStandIn".
using System.Data.Common;
using Npgsql;

namespace CalvoVio.SqlServerStandIn
{
    /// <summary>
    /// Creates the stand-in's connections and commands, which run on PostgreSQL through Npgsql.
    /// </summary>
    public sealed class StandInProviderFactory : DbProviderFactory
    {
        public const string InvariantName = "CalvoVio.SqlServerStandIn";

        public static readonly StandInProviderFactory Instance = new StandInProviderFactory();

        private StandInProviderFactory() { }

        public override DbConnection CreateConnection() { return new StandInConnection(); }

        public override DbCommand CreateCommand() { return new StandInCommand(); }

        public override DbParameter CreateParameter() { return new NpgsqlParameter(); }

        public override DbConnectionStringBuilder CreateConnectionStringBuilder() { return new NpgsqlConnectionStringBuilder(); }
    }
}
