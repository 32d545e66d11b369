/*
 * Stores each bairro with a valor in the bairros table, lists them, and merges several bairros
 * into one by moving clients before deleting the old rows, all as SQL strings run through
 * clsAcessoDados.
 */
using System.Data;
using MySql.Data.MySqlClient;

namespace AcessoBD
{
    public static class bairrosDAO
    {
        public static void updateBairro(string ini, string fim)
        {
            string[] Cod = new string[2];
            // ini is appended after IN unchanged, so callers must pass a parenthesized SQL list;
            // clients move to fim before the delete, in one transaction.
            Cod[0] = "UPDATE cliente SET bairro_cli = '" + MySqlHelper.EscapeString(fim ?? string.Empty) + "' WHERE bairro_cli IN " + ini;
            Cod[1] = "DELETE FROM bairros WHERE bairro IN " + ini;
            clsAcessoDados.TransactionExecute(Cod);
        }

        public static void saveBairro(string bairro, decimal valor)
        {
            // A bairro that already exists keeps its row and only takes the new valor.
            clsAcessoDados.executar("INSERT INTO bairros (bairro, valor) VALUES ('" + MySqlHelper.EscapeString(bairro ?? string.Empty) + "', " + FormataBD.Decimal(valor) + ")ON DUPLICATE KEY UPDATE valor = VALUES(valor)");
        }

        public static DataTable getBairrosPrecos()
        {
            return clsAcessoDados.executar("select bairro, valor from bairros");
        }

        public static DataTable getBairrosTodos()
        {
            // Client bairros missing from bairros are listed with valor 0, and everything is
            // sorted by bairro.
            return clsAcessoDados.executar("select * from (select bairro, valor from bairros union all select distinct(ifnull(bairro_cli, '')), 0 from cliente where bairro_cli not in (select bairro from bairros)) as t order by 1");
        }
    }
}
