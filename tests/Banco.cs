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

        public static object Valor(string sql)
        {
            return clsAcessoDados.executar(sql).Rows[0][0];
        }
    }

    [CollectionDefinition("Banco")]
    public class BancoCollection : ICollectionFixture<Banco> { }
}
