/*
 * Holds MySQL connection settings and turns them into a connection string, a backup-tool argument
 * line, or an argument array for a batch run. The constructor can split a port off the host and
 * store it in the static PORT. Every builder reads PORT when no port is given.
 */
using System;
using System.Linq;
using MySql.Data.MySqlClient;

namespace AcessoBD
{
    public class BancoDados
    {
        private string server;
        private string userid;
        private string password;
        private string database;


        public BancoDados(string server, string userid, string password, string database)
        {
            this.server = server;
            this.userid = userid;
            this.password = password;
            this.database = database;
            // A server given as host:port, for example "db:3307", keeps "db" as the host and sets
            // PORT to "3307". Only the first two colon-separated parts are used. Because PORT is
            // static, this changes the port for every instance.
            if (server.Contains(':'))
            {
                string[] dados = server.Split(':');
                this.server = dados[0];
                PORT = dados[1];
            }
        }

        public string[] getBatchArgs(string source)
        {
            // Spaces in source become the literal token [SPACE] and the result is wrapped in
            // double quotes, so "my file" becomes "\"my[SPACE]file\"".
            return new string[] { server, PORT, userid, password, database, "\"" + source.Replace(" ", "[SPACE]") + "\"" };
        }

        public string getConnection(string port = null)
        {
            // The port argument only overrides PORT for this one string; passing null uses the
            // shared value.
            return String.Format("server={0}; port={1};  userid={2}; password={3}; database={4}; pooling=false; Convert Zero Datetime=True; SslMode=none; CharSet=utf8mb4",
                server, port == null ? PORT : port, userid, password, database);
        }

        public string getBackup(string path)
        {
            return string.Format("-h{0} -u{1} -p{2} --databases {3} --port={5} --routines --triggers --lock-all-tables --flush-logs --add-drop-database -r \"{4}\"", server, userid, password, database, path, PORT);
        }

        public string getBackupEstrutura(string path)
        {
            return string.Format("-h{0} -u{1} -p{2} --databases {3} --port={5} --add-drop-database --no-data -r \"{4}\"", server, userid, password, database, path, PORT);
        }

        /// <summary>
        /// Default port shared by all instances. It is overwritten by any constructor call whose
        /// server contains a colon.
        /// </summary>
        public static string PORT = "3366";
    }
}
