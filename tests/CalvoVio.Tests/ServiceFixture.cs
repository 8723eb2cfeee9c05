using System;
using System.ServiceModel;
using CalvoVio.Webservice;
using Npgsql;

// The test classes insert shared reference rows (Status ids as max + 1) and build WCF clients: one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CalvoVio.Tests
{
    /// <summary>
    /// Reaches the service as its users do: a WCF client over the SOAP endpoint that the README's start
    /// command serves, with CustomBehavior on the endpoint and the credentials in ClientContext; and
    /// reads what the calls left in the service's PostgreSQL database.
    /// </summary>
    public static class Service
    {
        // The start command serves it on 127.0.0.1:8080; CALVOVIO_SERVICE_URL points elsewhere.
        public static readonly string Url = Environment.GetEnvironmentVariable("CALVOVIO_SERVICE_URL") ?? "http://127.0.0.1:8080/CalvoVioWebService.svc/soap";
        // The seed user (CalvoVio.DAL/Database/seed.sql).
        public const string UserName = "webservice@example.com";
        public const string Password = "Zalvevia#2024";

        public static ICalvoVioWebService Client(string userName = UserName, string password = Password)
        {
            ClientContext.UserName = userName;
            ClientContext.Password = password;
            var factory = new ChannelFactory<ICalvoVioWebService>(new BasicHttpBinding { MaxReceivedMessageSize = 10 * 1024 * 1024 }, new EndpointAddress(Url));
            factory.Endpoint.Behaviors.Add(new CustomBehavior());
            return factory.CreateChannel();
        }

        /// <summary>A name no earlier run has used, for external references and the like.</summary>
        public static string Unique(string prefix)
        {
            return prefix + "-" + Guid.NewGuid().ToString("N").Substring(0, 10);
        }
    }

    public static class Db
    {
        public const string ConnectionString = "Host=127.0.0.1;Port=5432;Database=calvovio;Username=calvovio;Password=calvovio";

        public static object Scalar(string sql, params object[] values)
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                using (var command = Command(connection, sql, values))
                {
                    object result = command.ExecuteScalar();
                    return result == DBNull.Value ? null : result;
                }
            }
        }

        public static int Execute(string sql, params object[] values)
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                using (var command = Command(connection, sql, values))
                {
                    return command.ExecuteNonQuery();
                }
            }
        }

        // Values travel as parameters @p0, @p1, … in the order given.
        private static NpgsqlCommand Command(NpgsqlConnection connection, string sql, object[] values)
        {
            var command = new NpgsqlCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
            }
            return command;
        }
    }
}
