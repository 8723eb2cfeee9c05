// SQL Server stand-in (written for this project): writes EF's DDL for CalvoVio.DAL.CalvoVioDBContext,
// made by EF's SQL Server provider and rewritten by the stand-in, into PostgreSQL.
//   CalvoVio.SqlServerStandIn.SchemaTool.exe print    print the PostgreSQL DDL
//   CalvoVio.SqlServerStandIn.SchemaTool.exe create   run the stand-in setup SQL and the DDL (idempotent)
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using CalvoVio.DAL;

namespace CalvoVio.SqlServerStandIn.SchemaTool
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string mode = args.Length > 0 ? args[0] : "create";
            Database.SetInitializer<CalvoVioDBContext>(null);
            using (var context = new CalvoVioDBContext())
            {
                string ddl = ((IObjectContextAdapter)context).ObjectContext.CreateDatabaseScript();
                if (mode == "print")
                {
                    Console.WriteLine(ddl);
                    return 0;
                }
                if (mode != "create")
                {
                    Console.Error.WriteLine("usage: CalvoVio.SqlServerStandIn.SchemaTool.exe [print|create]");
                    return 2;
                }
                StandInProviderServices.RunScript(context.Database.Connection, StandInProviderServices.SetupSql());
                StandInProviderServices.RunStatements(context.Database.Connection, ddl);
                Console.WriteLine("schema: setup SQL and EF model tables are in place");
                return 0;
            }
        }
    }
}
