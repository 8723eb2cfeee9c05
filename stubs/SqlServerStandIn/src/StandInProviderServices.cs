// SQL Server stand-in (written for this project): the EF6 DbProviderServices registered in config
// (<entityFramework><providers>) under "CalvoVio.SqlServerStandIn". EF6's own SQL Server provider
// (SqlProviderServices, manifest token "2012", which needs no server) builds each command from EF's
// command tree; the stand-in rewrites that T-SQL for PostgreSQL and runs it through Npgsql.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.SqlServer;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Npgsql;

namespace CalvoVio.SqlServerStandIn
{
    public sealed class StandInProviderServices : DbProviderServices
    {
        public const string ManifestToken = "2012";

        public static readonly StandInProviderServices Instance = new StandInProviderServices();

        private static DbProviderServices Sql { get { return SqlProviderServices.Instance; } }

        private StandInProviderServices() { }

        protected override string GetDbProviderManifestToken(DbConnection connection) { return ManifestToken; }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return Sql.GetProviderManifest(ManifestToken);
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            DbCommand sqlCommand = Sql.CreateCommandDefinition(providerManifest, commandTree).CreateCommand();
            var command = new StandInCommand
            {
                CommandText = sqlCommand.CommandText,
                CommandType = sqlCommand.CommandType,
                ExpectedTypes = ResultTypes(commandTree)
            };
            foreach (DbParameter p in sqlCommand.Parameters) command.Parameters.Add(p);
            return CreateCommandDefinition(command);
        }

        /// <summary>
        /// The CLR type of each column EF reads back (a query's rows, or an insert's/update's
        /// server-generated values).
        /// </summary>
        private static Type[] ResultTypes(DbCommandTree tree)
        {
            TypeUsage tu = null;
            if (tree is DbQueryCommandTree q) tu = q.Query.ResultType;
            else if (tree is DbInsertCommandTree i && i.Returning != null) tu = i.Returning.ResultType;
            else if (tree is DbUpdateCommandTree u && u.Returning != null) tu = u.Returning.ResultType;
            if (tu == null) return null;
            if (tu.EdmType is CollectionType ct) tu = ct.TypeUsage;
            if (!(tu.EdmType is RowType rt)) return null;
            return rt.Properties.Select(p => p.TypeUsage.EdmType is PrimitiveType pt ? pt.ClrEquivalentType : null).ToArray();
        }

        protected override void SetDbParameterValue(DbParameter parameter, TypeUsage parameterType, object value)
        {
            parameter.Value = value ?? DBNull.Value;
        }

        /// <summary>
        /// The PostgreSQL DDL for a model: SqlProviderServices' script, rewritten. Every statement
        /// can run again on a database that already has the tables.
        /// </summary>
        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
        {
            string tsql = Sql.CreateDatabaseScript(ManifestToken, storeItemCollection);
            var schemas = storeItemCollection.GetItems<EntityContainer>()
                .SelectMany(c => c.BaseEntitySets.OfType<EntitySet>())
                .Select(s => s.Schema ?? "dbo").Distinct();
            var sb = new System.Text.StringBuilder();
            foreach (var s in schemas) sb.Append("CREATE SCHEMA IF NOT EXISTS \"").Append(s.Replace("\"", "\"\"")).Append("\";\n");
            sb.Append(TSqlRewriter.RewriteDdl(tsql));
            return GuardConstraints(sb.ToString());
        }

        /// <summary>
        /// "alter table t add constraint c ..." fails when run twice, and locks both tables even when
        /// it then fails: wrap each one in a block that runs it only when the table has no
        /// constraint of that name, and ignores one made meanwhile.
        /// </summary>
        private static readonly Regex AddConstraint = new Regex(
            "^alter table\\s+(.+?)\\s+add constraint\\s+\"((?:[^\"]|\"\")+)\"", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private static string GuardConstraints(string ddl)
        {
            var statements = ddl.Split(new[] { ";\n", ";\r\n" }, StringSplitOptions.None);
            var sb = new System.Text.StringBuilder();
            foreach (var raw in statements)
            {
                string s = raw.Trim().TrimEnd(';');
                if (s.Length == 0) continue;
                var m = AddConstraint.Match(s);
                if (m.Success)
                    sb.Append("DO $standin$ BEGIN IF NOT EXISTS (SELECT 1 FROM pg_constraint WHERE conrelid = to_regclass('")
                      .Append(m.Groups[1].Value.Replace("'", "''")).Append("') AND conname = '")
                      .Append(m.Groups[2].Value.Replace("\"\"", "\"").Replace("'", "''")).Append("') THEN ")
                      .Append(s).Append("; END IF; EXCEPTION WHEN duplicate_object OR duplicate_table THEN NULL; END $standin$;\n");
                else
                    sb.Append(s).Append(";\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// The PostgreSQL database itself is made by scripts/db-setup.sh; this creates the stand-in's
        /// setup functions and the model's schema and tables in it.
        /// </summary>
        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            RunScript(connection, SetupSql(), commandTimeout);
            RunStatements(connection, DbCreateDatabaseScript(ManifestToken, storeItemCollection), commandTimeout);
        }

        /// <summary>
        /// The database exists when a connection to it opens.
        /// </summary>
        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            var npg = new NpgsqlConnection(connection.ConnectionString);
            try
            {
                npg.Open();
                return true;
            }
            catch (PostgresException)
            {
                return false;
            }
            finally { npg.Dispose(); }
        }

        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            throw new NotSupportedException("The SQL Server stand-in does not drop databases; use scripts/db-setup.sh.");
        }

        /// <summary>
        /// The stand-in's own setup SQL (functions and operators that stand in for SQL Server's).
        /// </summary>
        public static string SetupSql()
        {
            using (var s = typeof(StandInProviderServices).Assembly.GetManifestResourceStream("CalvoVio.SqlServerStandIn.standin-setup.sql"))
            using (var r = new StreamReader(s))
                return r.ReadToEnd();
        }

        /// <summary>
        /// Runs the statements of a DDL script (each ending in ";" at the end of a line, as
        /// DbCreateDatabaseScript writes them) one by one, each in its own transaction, so that
        /// no lock taken by one is held while the others run.
        /// </summary>
        public static void RunStatements(DbConnection connection, string ddl, int? commandTimeout = null)
        {
            using (var npg = new NpgsqlConnection(connection.ConnectionString))
            {
                npg.Open();
                foreach (var raw in ddl.Split(new[] { ";\n", ";\r\n" }, StringSplitOptions.None))
                {
                    if (raw.Trim().Length == 0) continue;
                    using (var cmd = new NpgsqlCommand(raw.Trim() + ";", npg))
                    {
                        cmd.CommandTimeout = commandTimeout ?? 300;
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Runs a PostgreSQL script (several statements, in one implicit transaction) on the
        /// stand-in connection's database.
        /// </summary>
        public static void RunScript(DbConnection connection, string script, int? commandTimeout = null)
        {
            using (var npg = new NpgsqlConnection(connection.ConnectionString))
            {
                npg.Open();
                using (var cmd = new NpgsqlCommand(script, npg))
                {
                    cmd.CommandTimeout = commandTimeout ?? 300;
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
