/*
 * Reads and writes cedente rows with SQL built by string concatenation and maps result rows to
 * BLL.cedente objects. Single lookups share one query, joined to moeda and reserva, through
 * retornaPorCondicao, which returns the first row or null. Lists go through retornaCedentes, which
 * calls the row mapper once per row. Text values pass through escapa before being placed inside
 * quotes, while numeric fields are inserted unquoted.
 */
using BLL;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AcessoBD
{
    public class cedenteDAO : clsNegocios
    {
        /// <summary>
        /// Passes table cedente and key cod_c to the base; colunas then lists the columns with
        /// their display aliases.
        /// </summary>
        public cedenteDAO()
            : base("cedente", "cod_c", "")
        {
            colunas = "cod_c as Codigo, nome_c as Nome, banco as Banco, carteira as Carteira, tarifa_titulo_c as Tarifa";
        }

        public static DataTable getAll()
        {
            return clsAcessoDados.executar("select * from cedente");
        }

        public static List<BLL.cedente> getAllList()
        {
            return retornaCedentes(clsAcessoDados.executar("select c.*, m.* from cedente c left join moeda m on c.cod_moeda = m.cod_moeda"));
        }

        public static BLL.cedente retornaUm(DataRow row)
        {
            // Returns null when the row has no nome_c column. moeda.retornaUm reads the joined
            // moeda columns from the same row.
            if (row.Table.Columns.Contains("nome_c"))
                return new cedente(row["cod_c"].ToString(), moeda.retornaUm(row),
                    row["cod_reserva"].ToString(), row["tarifa_titulo_c"].ToString(), row["num_dias_c"].ToString(),
                    row["nome_c"].ToString(), row["agencia_c"].ToString(), row["conta_corrente_c"].ToString(),
                    row["cod_cedente_c"].ToString(),
                    row["banco"].ToString(),
                    row["carteira"].ToString(),
                    row["operacao"].ToString(),
                    row["modelo_remessa_c"].ToString(),
                    row["descricao_add_c"].ToString()
                );
            return null;
        }

        public static cedente getFirst()
        {
            // The condition is a subquery, so the lowest cod_c is loaded. On an empty table the
            // subquery yields NULL, the comparison matches nothing, and null is returned.
            return retornaPorCondicao("(select min(cod_c) from cedente)");
        }

        public static cedente retornaUm(string codigo)
        {
            // The code is escaped and quoted, so 5 becomes '5', and it is appended after "where
            // c.cod_c =".
            return retornaPorCondicao("'" + escapa(codigo) + "'");
        }

        private static cedente retornaPorCondicao(string condicao)
        {
            DataTable dtCedente = clsAcessoDados.executar("select c.*, m.*, r.* from cedente c left join moeda m on c.cod_moeda = m.cod_moeda left join reserva r on r.cod_reserva = c.cod_reserva where c.cod_c = " + condicao);
            // Only the first row is mapped; an empty result gives null.
            if (dtCedente.Rows.Count > 0)
                return retornaUm(dtCedente.Rows[0]);
            return null;
        }

        private static List<BLL.cedente> retornaCedentes(DataTable table)
        {
            List<BLL.cedente> lstCedente = new List<BLL.cedente>();
            foreach (DataRow dr in table.Rows)
            {
                // Rows without nome_c add null entries, so the list length always equals the row
                // count.
                BLL.cedente cedente = retornaUm(dr);
                lstCedente.Add(cedente);
            }
            return lstCedente;
        }

        public static void Insert(BLL.cedente Cedente)
        {
            // Values follow the table's column order, with null first for the generated key, so
            // this order must match the schema. Banco is written as its enum integer inside
            // quotes.
            clsAcessoDados.executar("insert into cedente values " +
                "(null, " + Cedente.ObjMoeda.Cod_moeda.ToString() +
                ", " + Cedente.Cod_reserva.ToString() +
                ", " + FormataBD.Decimal(Cedente.Tarifa_titulo_c) +
                ", " + Cedente.Num_dias_c.ToString() +
                ", '" + escapa(Cedente.Nome_c) +
                "', '" + escapa(Cedente.Agencia_c) +
                "', '" + escapa(Cedente.Conta_corrente_c) +
                "', '" + escapa(Cedente.Cod_cedente_c) +
                "', '" + ((int)Cedente.Banco).ToString() +
                "', '" + escapa(Cedente.Carteira) +
                "', '" + escapa(Cedente.Operacao) +
                "', '" + escapa(Cedente.Modelo_remessa_c) +
                "', '" + escapa(Cedente.Descricao_add_c) + "')");
        }

        public static void Update(BLL.cedente Cedente)
        {
            // Every column except cod_moeda is rewritten, matching on cod_c.
            clsAcessoDados.executar("update cedente set " +
                " cod_reserva = " + Cedente.Cod_reserva.ToString() +
                ", tarifa_titulo_c = " + FormataBD.Decimal(Cedente.Tarifa_titulo_c) +
                ", num_dias_c = " + Cedente.Num_dias_c.ToString() +
                ", nome_c = '" + escapa(Cedente.Nome_c) + 
                "', agencia_c = '" + escapa(Cedente.Agencia_c) +
                "', conta_corrente_c = '" + escapa(Cedente.Conta_corrente_c) +
                "', cod_cedente_c = '" + escapa(Cedente.Cod_cedente_c) +
                "', banco = '" + ((int)Cedente.Banco).ToString() +
                "', carteira = '" + escapa(Cedente.Carteira) +
                "', operacao = '" + escapa(Cedente.Operacao) +
                "', modelo_remessa_c = '" + escapa(Cedente.Modelo_remessa_c) +
                "', descricao_add_c = '" + escapa(Cedente.Descricao_add_c) +
                "' where cod_c = " + Cedente.Cod_c.ToString());
        }

        public static void Delete(BLL.cedente Cedente)
        {
            clsAcessoDados.executar("delete from cedente where cod_c = " + Cedente.Cod_c.ToString());
        }

        private static string escapa(object valor)
        {
            // Null becomes an empty string rather than SQL NULL, so a null field is saved as ''.
            return valor == null ? string.Empty : MySqlHelper.EscapeString(valor.ToString());
        }
    }
}
