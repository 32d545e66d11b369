using System.IO;
using AcessoBD;
using MySql.Data.MySqlClient;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The store's database, created once per run by the code's own CreateDbIfNotExist from
    /// script.sql and ncm.sql when the settings are loaded (MariaDB is started by .ci/run).
    /// </summary>
    public class Banco
    {
        public const string SENHA = "<ROOT_PASSWORD>";

        public Banco()
        {
            Directory.SetCurrentDirectory(Path.GetDirectoryName(typeof(Banco).Assembly.Location));
            using (var conn = new MySqlConnection(new BancoDados("localhost", "root", SENHA, "mysql").getConnection(null)))
            {
                conn.Open();
                new MySqlCommand("drop database if exists sispallas", conn).ExecuteNonQuery();
            }
            // The settings load creates the database, opens the connections and reads the
            // parameters, as every program does at its start.
            global::CustomControls.Configuracao.Carregar();
        }

        /// <summary>The first value of the query, its values bound to ?0, ?1, ...</summary>
        public static object Valor(string sql, params object[] valores)
        {
            return Tabela(sql, valores).Rows[0][0];
        }

        /// <summary>The rows of the query (or command), its values bound to ?0, ?1, ...</summary>
        public static System.Data.DataTable Tabela(string sql, params object[] valores)
        {
            var cmd = new MySqlCommand(sql);
            for (int i = 0; i < valores.Length; i++)
                cmd.Parameters.AddWithValue("?" + i, valores[i]);
            return clsAcessoDados.executar(cmd);
        }
    }

    [CollectionDefinition("Banco")]
    public class BancoCollection : ICollectionFixture<Banco> { }
}
