/*
 * Stores questions, their answers and their links to products in MySQL, and rebuilds them as
 * objects. Writes go through save, which inserts or updates a question and then rewrites all of
 * its answers. Reads run a joined query that yields one row per answer, and
 * retornaPerguntas(DataTable) folds those rows back into questions. The product-link readers then
 * copy each question's answers into every link and attach the links to the products that answers
 * point to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using BLL;
using MySql.Data.MySqlClient;

namespace AcessoBD
{
    /// <summary>
    /// Passes table "perguntas" and key column "id" to the base class, so its inherited operations
    /// work on this table.
    /// </summary>
    public class perguntasDAO : clsNegocios
    {



        public perguntasDAO()
            : base("perguntas", "id", "pergunta")
        {
        }

        public override DataTable Select(string cond, string colunas_add, string limit)
        {
            // Sets the inherited column list with display aliases before calling the base query,
            // so the returned table uses these headings instead of raw column names.
            colunas = "id as Codigo, descricao as Descricao, qtd_min as 'Quantidade min', qtd_max as 'Quantidade max'";
            return base.Select(cond, colunas_add, limit);
        }

        public override bool Delete(string cod)
        {

            // Parsing to long and back turns the code into a plain number, and a non-numeric code
            // throws FormatException before any SQL runs.
            string id = long.Parse(cod).ToString();

            // Answers are deleted before their question, in the same batch, so no
            // perguntas_respostas row is left pointing at a removed id.
            string sql = "delete from perguntas_respostas where id_pergunta = " + id + ";" +
                            "delete from perguntas where id = " + id + ";";

            clsAcessoDados.executar(sql);

            // Returns true once executar comes back; a failure shows up as an exception, not as
            // false.
            return true;
        }


        #region SAVE

        /// <summary>
        /// Id 0 means a new question. Any other id updates the row and deletes all of its answers,
        /// and then the current Respostas list is inserted again in full.
        /// </summary>
        public static void save(pergunta pergunta)
        {
            //inserindo ou atualizando a pergunta

            if (pergunta.Id == 0)
            {
                // The insert and "select last_insert_id()" run as one batch, and the new key is
                // read from the first cell of the returned table and written back to pergunta.Id.
                pergunta.Id = Convert.ToInt32(AcessoBD.clsAcessoDados.executar("insert into perguntas values(" +
                    "null, '" + escapar(pergunta.Descricao) + "', " + pergunta.Qtd_min.ToString() + ", " +
                    pergunta.Qtd_max.ToString() + ", " + FormataBD.Boolean(pergunta.Repetir_resposta) + ");" +
                    "select last_insert_id();").Rows[0][0]);
            }
            else
            {
                AcessoBD.clsAcessoDados.executar("update perguntas set descricao = '" + escapar(pergunta.Descricao) + "', " +
                "qtd_min = " + pergunta.Qtd_min.ToString() + ", qtd_max = " + pergunta.Qtd_max.ToString() + ", "
                + "repetir_resposta = " + FormataBD.Boolean(pergunta.Repetir_resposta)
                + " where id = " + pergunta.Id.ToString() + ";");

                // Clearing the old answers here is what lets the loop below insert the list as it
                // now stands without duplicating rows.
                AcessoBD.clsAcessoDados.executar("delete from perguntas_respostas where id_pergunta = " + pergunta.Id.ToString() + ";");
            }

            StringBuilder sql = new StringBuilder();
            
            // An answer with an empty name and no product is skipped, so blank entries are never
            // stored. Every insert is collected into one batch.
            foreach (pergunta_resposta resposta in pergunta.Respostas)
	        {
                //somente adiciona a resposta caso o nome ou produto sejam preenchidos
                if (!string.IsNullOrEmpty(resposta.Nome) || resposta.ObjProduto != null)
                {
                    sql.Append("insert into perguntas_respostas values (null, " + pergunta.Id.ToString() + ", " + FormataBD.Codigo(resposta.ObjProduto)
                    + ", '" + escapar(resposta.Nome) + "', '" + escapar(resposta.Descricao) + "', " + FormataBD.Decimal(resposta.Valor) + ", " + FormataBD.Decimal(resposta.Valor2)
                    + ", " + FormataBD.Decimal(resposta.Valor3) + ", " + FormataBD.Decimal(resposta.Valor4) + ");");
                }
	        }

                // If no answer qualified, the builder is empty and nothing is executed.
                if (sql.Length > 0)
                {
                    clsAcessoDados.executar(sql.ToString());
                }

        }

        private static string escapar(string valor)
        {
            // Null passes through unchanged; any other value goes through MySqlHelper.EscapeString
            // before it is put inside quotes.
            return valor == null ? null : MySqlHelper.EscapeString(valor);
        }

        public static void produtoAdd(produto_pergunta p)
        {
            // Adds one product–question link and stores the generated key in p.Id, which
            // produtoRemove later uses to delete that row.
            p.Id = Convert.ToInt32(AcessoBD.clsAcessoDados.executar("insert into produto_perguntas values(" +
                   "null, " + p.Cod_prod.ToString() + ", " + p.Pergunta.Id.ToString() + ");select last_insert_id();").Rows[0][0]);
        }

        public static void produtoRemove(produto_pergunta p)
        {
            AcessoBD.clsAcessoDados.executar(
               "delete from produto_perguntas where id = " + p.Id.ToString());
        }

        #endregion


        #region SELECT

        public static pergunta retornaPergunta(string id)
        {
            // The left joins keep questions that have no answers and answers that have no product.
            // The id is parsed as a number before it goes into the query.
            List<pergunta> perguntas = retornaPerguntas(clsAcessoDados.executar("select p.*, r.*, pr.* from perguntas p left join perguntas_respostas r " +
                    "on p.id = r.id_pergunta left join produto pr on r.cod_prod = pr.cod_prod where p.id = " + long.Parse(id).ToString()));

            // The where clause matches at most one question id, so the list holds zero or one
            // question, and zero gives null.
            if (perguntas.Count > 0)
            {
                return perguntas[0];
            }
            else
            {
                return null;
            }
        }

        public static List<pergunta> retornaPerguntas()
        {
            return retornaPerguntas(clsAcessoDados.executar("select p.*, r.*, pr.* from perguntas p left join perguntas_respostas r " +
                "on p.id = r.id_pergunta left join produto pr on r.cod_prod = pr.cod_prod"));
        }

        public static List<pergunta> retornaPerguntas(string codigos)
        {
            return retornaPerguntas(clsAcessoDados.executar("select p.*, r.*, pr.* from perguntas p left join perguntas_respostas r " +
                "on p.id = r.id_pergunta left join produto pr on r.cod_prod = pr.cod_prod where p.id IN " + listaIds(codigos)));
        }

        private static string listaIds(string codigos)
        {
            string[] partes = codigos.Trim().TrimStart('(').TrimEnd(')').Split(',');
            // Strips one pair of outer parentheses and any quotes. For example "('3', 7)" becomes
            // "(3, 7)". Each part must parse as a long, so an empty part throws FormatException.
            return "(" + string.Join(", ", partes.Select(c => long.Parse(c.Trim().Trim('\'')).ToString())) + ")";
        }

        public static List<produto_pergunta> retornaPerguntasProduto(long cod_prod)
        {

            // Reads the link rows for one product, ordered by link id, each paired with its
            // question's columns.
            List<produto_pergunta> produtos_perguntas = retornaProdutoPerguntas(clsAcessoDados.executar("select pp.*, p.* from produto_perguntas pp "  +
                                                                                                        "INNER JOIN perguntas p ON pp.id_pergunta = p.id " +
                                                                                                        "where pp.cod_prod = " + cod_prod.ToString() +
                                                                                                        " order by pp.id, p.id"));

            List<pergunta> perguntas = produtos_perguntas.Select(p=>p.Pergunta).ToList(); //retorna somente as perguntas

            if (perguntas.Count > 0)
            {
                // The linked questions are loaded again through the IN-list reader so that they
                // come back with their answers.
                perguntas = retornaPerguntas(util.getIDsICodigo(perguntas)); //retorna as perguntas dos produtos
            }

            return retornaProdutoPerguntas(perguntas, produtos_perguntas);
        }

        public static List<produto_pergunta> retornaProdutoPerguntas()
        {

            List<pergunta> perguntas = retornaPerguntas();
            List<produto_pergunta> produtos_perguntas = retornaRelacionamentos();

            return retornaProdutoPerguntas(perguntas, produtos_perguntas);
        }

        private static List<produto_pergunta> retornaProdutoPerguntas(List<pergunta> perguntas, List<produto_pergunta> produtos_perguntas)
        {

                foreach (produto_pergunta pp in produtos_perguntas)
                {
                    pp.Pergunta.Respostas = new List<pergunta_resposta>();

                    // First() throws InvalidOperationException when a link's question is missing
                    // from the list. Each answer is cloned, so every link gets its own copies
                    // instead of sharing objects with the question.
                    foreach(pergunta_resposta r in (perguntas.Where(p=>p.Id == pp.Pergunta.Id).First().Respostas) )
                    {
                        pp.Pergunta.Respostas.Add((pergunta_resposta)r.Clone());
                    }
                }

                //setando os produtos nas respostas produtos
                foreach (pergunta p in perguntas)
                {
                    foreach (pergunta_resposta r in p.Respostas)
                    {
                        if (r.ObjProduto != null )
                        {
                            // Each product referenced by an answer receives the links whose
                            // Cod_prod matches its own, taken from the links passed in.
                            r.ObjProduto.Produto_perguntas = produtos_perguntas.Where(pp => pp.Cod_prod == r.ObjProduto.Cod_prod).ToList();
                        }
                    }
                }

                // Returns the same link list that was passed in, now carrying its copied answers.
                return produtos_perguntas;
        }

        private static List<produto_pergunta> retornaRelacionamentos()
        {
            return retornaProdutoPerguntas(AcessoBD.clsAcessoDados.executar("select pp.*, p.* from produto_perguntas pp " +
                                                                            "INNER JOIN perguntas p ON pp.id_pergunta = p.id"));
        }

        #endregion


        /// <summary>
        /// Groups consecutive rows by their first column (the question id from p.*). For example,
        /// rows for ids 1, 1, 2 give question 1 with two answers and question 2 separately. A
        /// question whose rows are not next to each other would be split into two entries.
        /// </summary>
        private static List<pergunta> retornaPerguntas(DataTable table)
        {
            List<pergunta> perguntas = new List<pergunta>();

            pergunta pergunta = null;

            foreach (DataRow row in table.Rows)
            {
                // Ids are compared as strings, so the row value and pergunta.Id must format the
                // same way.
                if ((pergunta == null) || (pergunta.Id.ToString() != row[0].ToString())) //caso seja uma nova pergunta
                {
                    if (pergunta != null)
                    {
                        perguntas.Add(pergunta); //adiciona a pergunta anterior na lista
                    }

                    // The previous question is added to the list only when a new id appears, so
                    // the last one is added after the loop.
                    pergunta = retornaPergunta(row);
                }

                // A left join with no answer gives DBNull in nome and cod_prod, which ToString
                // turns into an empty string. Such a row only creates the question and adds no
                // answer.
                if (row["nome"].ToString() != string.Empty || row["cod_prod"].ToString() != string.Empty) //caso tenha resposta
                {
                    pergunta.Respostas.Add(retornaResposta(row));
                }
            
            }
            if (pergunta != null)
            {
                perguntas.Add(pergunta); //adiciona a pergunta anterior na lista
            }

            return perguntas;
        
        }


        private static pergunta retornaPergunta(DataRow row)
        {
            return new pergunta(row["id"].ToString(), row["descricao"].ToString(), row["qtd_min"].ToString() ,row["qtd_max"].ToString(), row["repetir_resposta"].ToString(),    new List<pergunta_resposta>()  );
        }

        private static pergunta_resposta retornaResposta(DataRow row)
        {
            // The answer's description is read from "descricao1", because the joined table already
            // has a "descricao" column for the question. The product comes from
            // produto.retornaProdutoExiste reading the same row.
            return new pergunta_resposta(produto.retornaProdutoExiste(row),  row["nome"].ToString(), row["descricao1"].ToString(), row["valor"].ToString(),
                                            row["valor2"].ToString(), row["valor3"].ToString(), row["valor4"].ToString());
        }


        public static List<produto_pergunta> retornaProdutoPerguntas(DataTable table)
        {
            List<produto_pergunta> produto_perguntas = new List<produto_pergunta>();

            foreach (DataRow row in table.Rows)
            {
                produto_perguntas.Add(retornaProdutoPergunta(row));
            }

            return produto_perguntas;
        }

        private static produto_pergunta retornaProdutoPergunta(DataRow row)
        {
            // Reads columns by name from a row where pp.* comes before p.*. Because both tables
            // have an "id" column, "id" here is taken as it appears in that join.
            return new produto_pergunta(row["id"].ToString(), row["cod_prod"].ToString(), row["id_pergunta"].ToString(), retornaPergunta(row));
        }

    }
}
