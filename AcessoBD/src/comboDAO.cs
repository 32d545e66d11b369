/*
 * Saves, deletes and loads produto_combo rows, each linking a combo product code to an item
 * product with the item's price in the combo. All SQL runs through clsAcessoDados.executar on the
 * shared query connection. Loads join each row to its produto row, and that one DataRow builds
 * both the combo_item and its produto.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BLL;
using MySql.Data.MySqlClient;

namespace AcessoBD
{
    public class comboDAO
    {
        public static void save(combo_item c)
        {
            if (c.Id == 0)
            {
                // The insert and last_insert_id() share one command text on the same session, so
                // the returned table holds the new id; NULL lets the server assign the id.
                c.Id = Convert.ToInt32(clsAcessoDados.executar("INSERT INTO produto_combo VALUES (NULL, " + c.Cod_prod_combo.ToString() +
                    ", " + c.ObjProd.Cod_prod.ToString() + ", " + FormataBD.Decimal(c.Preco_item) + ");" +
                    "select last_insert_id();").Rows[0][0]);
                }
            else
                clsAcessoDados.executar("UPDATE produto_combo SET preco_item = " + FormataBD.Decimal(c.Preco_item) + " where id = " + c.Id.ToString());
        }

        public static void delete(combo_item c)
        {
            clsAcessoDados.executar("delete from produto_combo where id = " + c.Id.ToString());
        }

        public static List<combo_item> retornaCombo(string codigo)
        {
            // The code is escaped and quoted as a string; null becomes an empty string.
            return retornaCombo(clsAcessoDados.executar("select c.*, p.* from produto_combo c" +
                " inner join produto p on c.cod_prod_item = p.cod_prod" +
                " where cod_prod_combo = '" + MySqlHelper.EscapeString(codigo ?? string.Empty) + "'"));
        }

        public static List<combo_item> retornaCombos()
        {
            return retornaCombo(clsAcessoDados.executar("select c.*, p.* from produto_combo c" +
                " inner join produto p on c.cod_prod_item = p.cod_prod"));
        }

        public static List<combo_item> retornaCombo(DataTable table)
        {
            List<combo_item> lista = new List<combo_item>();
            foreach (DataRow row in table.Rows)
                lista.Add(retornaCombo(row));
            return lista;
        }

        private static combo_item retornaCombo(DataRow row)
        {
            // produto_combo and produto columns share one row and are read by name; retornaProduto
            // maps the produto part.
            return new combo_item(row["id"].ToString(), row["cod_prod_combo"].ToString(), produto.retornaProduto(row), row["preco_item"].ToString());
        }
    }
}
