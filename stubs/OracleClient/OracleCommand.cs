// Stand-in for System.Data.OracleClient.OracleCommand: no Oracle server or client runs here.
// ExecuteReader rewrites Oracle's (+) outer joins into LEFT JOINs (OuterJoinRewriter) and runs the
// statement on the connection's MariaDB session through MySqlConnector.
using MySqlConnector;

namespace System.Data.OracleClient
{
    /// <summary>
    /// Unlike OracleClient's OracleCommand, this stub has no Parameters, CommandType or
    /// Transaction, and offers no ExecuteNonQuery or ExecuteScalar, so a statement runs only
    /// through ExecuteReader.
    /// </summary>
    public sealed class OracleCommand
    {
        public OracleCommand()
        {
        }

        public string CommandText { get; set; } = "";

        public OracleConnection Connection { get; set; }

        public OracleDataReader ExecuteReader()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("ExecuteReader needs an open connection.");
            }
            Connection.CloseOpenReader();
            var cmd = new MySqlCommand(OuterJoinRewriter.Rewrite(CommandText), Connection.Inner);
            cmd.CommandTimeout = 0; // OracleClient has no command timeout either
            var reader = new OracleDataReader(cmd.ExecuteReader());
            Connection.SetOpenReader(reader);
            return reader;
        }
    }
}
