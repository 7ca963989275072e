// Stand-in for System.Data.OracleClient.OracleConnection: no Oracle server or client runs here.
// It takes Oracle's connection string (Data Source=host:port/SERVICE;User ID=..;Password=..),
// opens a MariaDB connection through MySqlConnector on host:port with database SERVICE, and puts
// the session in sql_mode ORACLE (NVL, DECODE, ROWNUM, /*+ hints */ run as in Oracle).
using System.Data.Common;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace System.Data.OracleClient
{
    public sealed class OracleConnection : IDisposable
    {
        private string connectionString = "";
        private MySqlConnection inner;
        private OracleDataReader openReader;

        public OracleConnection()
        {
        }

        public OracleConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString
        {
            get { return connectionString; }
            set
            {
                if (State != ConnectionState.Closed)
                {
                    throw new InvalidOperationException("The connection is open.");
                }
                connectionString = value ?? "";
                if (inner != null)
                {
                    inner.Dispose();
                    inner = null;
                }
            }
        }

        public ConnectionState State
        {
            get { return inner == null ? ConnectionState.Closed : inner.State; }
        }

        internal MySqlConnection Inner
        {
            get { return inner; }
        }

        public void Open()
        {
            if (inner == null)
            {
                inner = new MySqlConnection(ToMySql(connectionString));
            }
            inner.Open();
            using (var cmd = new MySqlCommand("SET SESSION sql_mode='ORACLE'", inner))
            {
                cmd.ExecuteNonQuery();
            }
        }

        public void Close()
        {
            CloseOpenReader();
            if (inner != null)
            {
                inner.Close();
            }
        }

        public void Dispose()
        {
            Close();
            if (inner != null)
            {
                inner.Dispose();
                inner = null;
            }
        }

        // Oracle lets a connection run a command while an earlier reader is still open; MySQL does
        // not, so a reader left open is closed before the next command runs.
        internal void CloseOpenReader()
        {
            if (openReader != null && !openReader.IsClosed)
            {
                openReader.Close();
            }
            openReader = null;
        }

        internal void SetOpenReader(OracleDataReader reader)
        {
            openReader = reader;
        }

        // "Data Source=localhost:3306/MATE;User ID=mate;Password=mate" -> MariaDB host, port, database.
        // A Data Source without '/' and ':' (a TNS alias) is taken as a database on localhost:3306.
        internal static string ToMySql(string oracle)
        {
            var source = new DbConnectionStringBuilder { ConnectionString = oracle };
            string dataSource = Get(source, "Data Source", "Server") ?? "";
            var m = Regex.Match(dataSource.Trim(), @"^(?://)?(?<host>[^:/]+)(?::(?<port>\d+))?(?:/(?<db>[^:/]+))?$");
            // A Data Source in any other form fails with ArgumentException when Open is called.
            // OracleClient would instead report an OracleException from the Oracle client.
            if (!m.Success)
            {
                throw new ArgumentException("Data Source must be host[:port]/database: " + dataSource);
            }
            // Only the host, port, database, user and password are carried over. Other
            // OracleClient keys, such as Integrated Security or Pooling, are dropped.
            var result = new MySqlConnectionStringBuilder();
            if (!m.Groups["db"].Success && !m.Groups["port"].Success)
            {
                result.Server = "localhost";
                result.Database = m.Groups["host"].Value;
            }
            else
            {
                if (!m.Groups["db"].Success)
                {
                    throw new ArgumentException("Data Source names no database: " + dataSource);
                }
                result.Server = m.Groups["host"].Value;
                result.Database = m.Groups["db"].Value;
            }
            // When the Data Source has no port, this stub uses 3306, not Oracle's listener default
            // of 1521. For example, "db1/MATE" connects to db1:3306 with database MATE.
            result.Port = m.Groups["port"].Success ? uint.Parse(m.Groups["port"].Value) : 3306u;
            result.UserID = Get(source, "User ID", "UID") ?? "";
            result.Password = Get(source, "Password", "PWD") ?? "";
            return result.ConnectionString;
        }

        private static string Get(DbConnectionStringBuilder b, string key, string alias)
        {
            object value;
            if (b.TryGetValue(key, out value) || b.TryGetValue(alias, out value))
            {
                return Convert.ToString(value);
            }
            return null;
        }
    }
}
