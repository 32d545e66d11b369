/*
 * Static helpers run SQL text on one shared MySQL connection held in con, which the caller must
 * assign and open before any call. select and execute enlist their commands in whatever
 * transaction trans holds at that moment, so a caller can group several execute calls by setting
 * trans first and committing it afterwards. executeTransaction ignores trans and opens and commits
 * its own transaction on con.
 */
using AcessoBD;
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Data.SqlClient;

namespace ZalviDor
{
    static class BD
    {
        public static BancoDados bd { get; set; }

        public static MySqlConnection con { get; set; }
        public static MySqlTransaction trans { get; set; }

        public static DataTable select(string comando)
        {
            DataTable dt = new DataTable();

            var da = new MySqlDataAdapter(new MySqlCommand(comando, con, trans));
            // select allows 32767 seconds, while execute uses 600 and executeTransaction keeps the
            // command's default timeout.
            da.SelectCommand.CommandTimeout = 32767;
            da.Fill(dt);

            return dt;
        }

        public static void execute(string comando)
        {
            if (string.IsNullOrEmpty(comando))
            {
                return;
            }

            var command = con.CreateCommand();
            command.Connection = con;
            command.Transaction = trans;
            command.CommandTimeout = 600;
            command.CommandText = comando;
            command.ExecuteNonQuery();
        }

        public static void executeTransaction(string comandos)
        {
            if (string.IsNullOrEmpty(comandos))
            {
                return;
            }

            var transaction = con.BeginTransaction();

            try
            {
                // Splits on every ';'. A trailing ';' yields an empty piece, which is skipped, so
                // "a;b;" runs a and b. A failure in any piece rolls back the pieces already run.
                foreach (var comando in comandos.Split(';'))
                {
                    if (string.IsNullOrEmpty(comando))
                    {
                        continue;
                    }

                    var command = con.CreateCommand();
                    command.Connection = con;
                    command.Transaction = transaction;
                    command.CommandText = comando;
                    command.ExecuteNonQuery();

                }

                transaction.Commit();
            }
            catch (Exception e)
            {
                try
                {
                    transaction.Rollback();
                }
                catch (SqlException sqlEx)
                {
                    // A rollback SqlException is raised, wrapping the original error, only while
                    // the transaction still has a connection. Otherwise the original exception is
                    // rethrown below.
                    if (transaction.Connection != null)
                    {
                        throw new Exception(sqlEx.Message, e);
                    }
                }

                throw e;
            }
        }
    }
}
