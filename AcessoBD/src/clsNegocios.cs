/*
 * Base for the table access classes. Each subclass passes its table, its key column and the column
 * Update writes, and may replace colunas to alias the listed columns. Every method builds a SQL
 * string from these fields and hands it to clsAcessoDados.executar. Single values are escaped with
 * EscapaValor before being placed between quotes, while fragments such as cond, colunas_add and
 * limit go in exactly as given.
 */
using System;
using System.Linq;
using BLL;
using System.Data;
using MySql.Data.MySqlClient;

namespace AcessoBD
{
    public abstract class clsNegocios
    {
        //propriedades da tabela principal
        private string tabela;
        private string primary;
        /// <summary>
        /// Select list used only by Select; by default it takes every column.
        /// </summary>
        protected string colunas = "*";
        /// <summary>
        /// Column that Update assigns; it is not used to filter rows.
        /// </summary>
        private string filtro;

        public clsNegocios(string tabela, string primary, string filtro)
        {
            this.tabela = tabela;
            this.primary = primary;
            this.filtro = filtro;
        }

        //escapa um valor para ser usado entre ' em um comando sql
        internal static string EscapaValor(object valor)
        {
            // Convert.ToString turns null into an empty string before MySqlHelper escapes quotes
            // and backslashes.
            return MySqlHelper.EscapeString(Convert.ToString(valor));
        }

        //valida string para ser vazio colocando null na string, deve ser usado sem as '
        protected void ValidaString(ref string campo)
        {
            // The text is quoted but not escaped, so callers escape it first; an empty string
            // becomes the bare SQL null.
            if (campo == string.Empty)
                campo = "null";
            else
                campo = "'" + campo + "'";
        }

        //insere uma entidade. obs: as duas proximas propriedades soh serao usadas neste caso de Negocios de Duas Colunas
        public virtual void Insert(string desc)
        {
            // Assumes a two-column table with the key first: 0 is sent for the key and desc fills
            // the second column.
            clsAcessoDados.executar("insert into " + tabela + " values(0,'" + EscapaValor(desc) + "')");
        }

        //atualiza uma entidade com duas colunas
        public virtual void Update(int cod, string desc)
        {
            clsAcessoDados.executar("update " + tabela + " set " + filtro + " = '" + EscapaValor(desc) + "' where " + primary + " = " + cod);
        }

        //pesquisa especifica para Negocios que so tem duas colunas + chave primaria
        public virtual DataTable RetornaUm(string cod)
        {
            // Returns every column of the matching rows, or an empty table when none match.
            return clsAcessoDados.executar("select * from " + tabela + " where " + primary + " = '" + EscapaValor(cod) + "'");
        }

        //funciona como uma string de pesquisa basica, dependendo do tipo de Negocios pode ser replicada ou herdada.
        public virtual DataTable Select(string cond, string colunas_add, string limit)
        {
            // The pieces are joined with single spaces. cond must carry its own where and limit
            // its own limit keyword, and colunas_add is appended directly after colunas, so it
            // needs a leading comma.
            return clsAcessoDados.executar("select " + colunas + colunas_add + " from " + tabela + " " + cond + " " + limit);
        }

        //exclui um registro e retorna um booleando indicando se foi ou nao com sucesso
        public virtual bool Delete(string cod)
        {
            // Returns true however many rows the delete removed.
            clsAcessoDados.executar("delete from " + tabela + " where " + primary + " = '" + EscapaValor(cod) + "'");
            return true;
        }

        /// <summary>
        /// Verifica a existência ou nao de condicao.
        /// </summary>
        /// <param name="condicao">String de pesquisa</param>
        /// <returns>True ou False se encontrou ou nao.</returns>
        public bool Unique(string condicao, string coluna, string cod, string col_cod)
        {
            // Example: cod '5' and col_cod 'cod_cli' give cod_cli <> '5' and ..., which keeps the
            // record being edited out of the duplicate search.
            string and = col_cod + " <> '" + EscapaValor(cod) + "' and ";
            if (cod == string.Empty || col_cod == string.Empty)
                and = "";

            DataTable dt = clsAcessoDados.executar("select count(" + primary + ") from " + tabela + " where " + and + coluna + " = '" + EscapaValor(condicao) + "'");

            // The count is read by its generated column name, count(primary). True means no other
            // row holds the value.
            if (dt.Rows.Count == 0 || dt.Rows[0]["count(" + primary + ")"].ToString() == "0")
                return true;
            else
                return false;
        }

        public bool Unique(string textoUnique, string colunaUnique, string codigo, ref string msg)
        {
            // Unlike the other overload, the exclusion here always uses the key column itself.
            string cod = primary + " <> '" + EscapaValor(codigo) + "' and ";
            if (codigo == String.Empty || primary == String.Empty)
                cod = String.Empty;
            DataTable dt = clsAcessoDados.executar("select " + primary + " from " + tabela + " where " + cod + colunaUnique + " = '" + EscapaValor(textoUnique) + "'");

            if (dt.Rows.Count == 0)
                return true;
            else
            {
                // On a duplicate, msg receives the key of the first conflicting row so the caller
                // can report it.
                msg = dt.Rows[0][primary].ToString();
                return false;
            }
        }

        /// <summary>
        /// Metodo responsavel por verificar se um registro existe ou nao.
        /// </summary>
        /// <param name="cod">Primary Key</param>
        /// <returns>Se existe ou nao</returns>
        public bool Existe(string cod)
        {
            DataTable dt = clsAcessoDados.executar("select " + primary + " from " + tabela + " where " + primary + " = '" + EscapaValor(cod) + "'");
            if (dt.Rows.Count > 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// executa uma stored procedure para retornar o proximo codigo de uma tabela.
        /// </summary>
        /// <returns>proximo codigo</returns>
        public long SpProximoCodigo()
        {
            Procedure sp = new Procedure("sp_proximo_codigo");
            sp.AddIn("?tabela", tabela);
            sp.AddIn("?coluna", primary);
            sp.AddOut("?cod", MySqlDbType.Int64);
            // Parameters must be added before the call runs, and the output ?cod can only be read
            // after executaStoredProcedure has returned.
            clsAcessoDados.executaStoredProcedure(sp.cmd, null);
            return Convert.ToInt64(sp.Get("?cod"));
        }
    }
}
