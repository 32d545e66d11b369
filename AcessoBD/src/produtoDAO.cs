/*
 * Reads and writes product records in a MySQL database by building SQL text and running it through
 * clsAcessoDados, which returns DataTables or executes commands and stored procedures. The BLL
 * classes turn the returned rows into produto, ncm and estoque_ajustes objects. Almost every query
 * starts from the shared static select string, and callers append a WHERE clause to it. Insert and
 * Update must call UniqCod before writing, and both bind their text columns through
 * AdicionaTextos. Every stock change, including the initial stock written by Insert, goes through
 * InsertHistoricoEstoque, which refuses to run while an open comanda still holds the product.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.OleDb;
using MySql.Data.MySqlClient;

namespace AcessoBD
{
    /// <summary>
    /// Instance members plug the product table into the generic clsNegocios listing and delete
    /// flow, and the static members serve the rest of the program directly.
    /// </summary>
    public class produtoDAO: clsNegocios
    {
        /// <summary>
        /// Hands the base class the table name, its key column and the column used as the product
        /// description.
        /// </summary>
        public produtoDAO()
            : base("produto", "cod_prod", "desc_final_prod")
        {
        }

        /// <summary>
        /// Sets the inherited colunas field before delegating. An empty colunas_add selects the
        /// default grid columns: code, description, cost, sale price, stock, and a Status column
        /// that shows 'D' when stt_prod is 0. When colunas_add is given, colunas is cleared so that
        /// only the caller's columns are used.
        /// </summary>
        public override System.Data.DataTable Select(String cond, String colunas_add, String limit)
        {
            if (String.IsNullOrEmpty(colunas_add))
                colunas = "p.cod_prod as Codigo, p.desc_final_prod as Descricao, p.preco_cst_prod as 'Preco de Custo', p.preco_vnd_prod as 'Preco de Venda', es.estoque_prod as Estoque, if(p.stt_prod = 0,'D','') as Status";
            else
                colunas = "";

            // cond is inserted between the joins and the ORDER BY, so it must be a complete clause
            // such as "where ..." that uses the aliases p, es, g and c. Because the joins are
            // inner joins, a product missing its estoque, grupo or supplier row never appears in
            // the list.
            return base.Select(" p inner join estoque es on p.cod_prod = es.cod_prod inner join grupo g on g.id = p.id_grupo inner join cliente c on p.cod_forn = c.cod_cli " + cond + " order by p.cod_prod ",
                colunas_add, 
                limit);
        }
        
        /// <summary>
        /// Always returns true. A refused or failed delete reaches the caller as an exception
        /// thrown by Deleta.
        /// </summary>
        public override bool Delete(String cod)
        {
            // Deleta refuses the reserved code "9999" and runs all its deletes in one transaction.
            Deleta(cod);
            return true;
        }
    /*------------------------------------------------------------------------------------------------------------------*/

        #region Retorna Produtos
        public static string proximoCodigo()
        {
            // Asks for one code without doubling, so it returns the first free code the procedure
            // reports.
            return proximoCodigo(1, false)[0].ToString();
        }

        /// <summary>
        /// The proximoCodigo procedure returns rows that hold either a single code or a range
        /// written "l-r". Ranges are expanded in the order the rows arrive until limit codes have
        /// been collected. When dobra is true, twice as many codes are collected and only the
        /// second half is returned.
        /// </summary>
        public static Int64[] proximoCodigo(int limit, bool dobra = true)
        {
            // Example: limit 3 with dobra becomes 6. Rows "10-12", "20" and "30-40" yield 10, 11,
            // 12, 20, 30, 31, and Skip(3) returns 20, 30, 31.
            if(dobra)
                limit = limit * 2;

            // The doubled limit is also the count passed to the procedure, so it is asked for
            // enough rows to fill the whole array.
            DataTable dt = clsAcessoDados.executar("call proximoCodigo(" + limit + ")");

            int i = 0;
            // The array has exactly limit slots, and every path returns as soon as i reaches
            // limit, so the index never runs past the end.
            Int64[] codigos = new Int64[limit];

            foreach(DataRow dr in dt.Rows)
            {
                // A value with no '-' gives a one-element array and is handled as a single code.
                // Otherwise, parts 0 and 1 are the inclusive ends of a range.
                String[] codigo = dr[0].ToString().Split('-');

                if (codigo.Length == 1)
                {
                    // Parsing through double and truncating accepts text such as "15.0" and keeps
                    // only the whole part, 15.
                    codigos[i] = ((System.Int64)(Math.Truncate(Convert.ToDouble(codigo[0]))));
                    ++i;

                    if (i == limit)
                    {
                        // Here limit is the doubled size, so Skip(limit / 2) drops the first half.
                        // Without dobra, the full array is returned unchanged.
                        return dobra ? codigos.Skip(limit / 2).ToArray() : codigos;
                    }
                }
                else
                {
                    Int64 l = ((System.Int64)(Math.Truncate(Convert.ToDouble(codigo[0]))));
                    Int64 r = ((System.Int64)(Math.Truncate(Convert.ToDouble(codigo[1]))));

                    // An inclusive loop: the range "30-32" adds 30, 31 and 32, unless the array
                    // fills first.
                    while(l <= r)
                    {
                        codigos[i] = Convert.ToInt64(l);
                        ++l;
                        ++i;

                        if (i == limit)
                        {
                            return dobra ? codigos.Skip(limit / 2).ToArray() : codigos;
                        }
                    }
                }
            }

            // Reached only when all rows together held fewer codes than requested. The message
            // shows the doubled count when dobra was set.
            throw new Exception("Erro ao retornar " + limit + " códigos para os produtos");
        }

        /// <summary>
        /// Builds the menu table for the touch and android screen. Each android-enabled group is
        /// listed with its active products that are not grade roots. A synthetic group named by
        /// GrupoTouch.getDoDia() is added, holding the products enabled for the current weekday.
        /// The grupos_add value of the rows in that synthetic group is then rewritten.
        /// </summary>
        public static DataTable windowsCardapio()
        {
            // The subgrupos column collects, separated by '|', the ids of groups whose path ends
            // in "/<this id>/", meaning the direct children of the group. The LEFT JOIN keeps
            // groups that have no qualifying product, with null product columns.
            var y = clsAcessoDados.executar("SELECT * FROM (SELECT g.*, p.cod_prod as prod, p.desc_final_prod as pdesc, p.cor as pcor, p.ordem as pordem, " +
                "(SELECT GROUP_CONCAT(id SEPARATOR '|') FROM grupo WHERE path LIKE CONCAT('%/', g.id, '/')) as subgrupos " +
                "FROM grupo g LEFT JOIN produto p ON g.id = p.id_grupo AND p.stt_prod = 1 AND (p.grade_raiz_prod = 0 OR p.grade_raiz_prod IS NULL) WHERE g.android = 1 UNION " +
                "(SELECT 0, '/', '" + BLL.GrupoTouch.getDoDia() + "', 1, 1, 0, '', '', p.id_grupo, 0, 0, null, p.cod_prod, p.desc_final_prod as 'desc', p.cor, p.ordem, '' " +
                "FROM produto p WHERE p.stt_prod = 1 AND p.dia_" + utilDAO.getDiaSemana() + " = 1 GROUP BY p.cod_prod)) AS temp ORDER BY categoria, nome, id, pdesc");

            // A deferred query over the rows of y. It is re-evaluated by Count, First, Select and
            // the foreach, which is consistent because only grupos_add is changed, never nome.
            var disponiveis = y.AsEnumerable().Where(r => r.Field<String>("nome") == BLL.GrupoTouch.getDoDia());

            if (disponiveis.Count() > 0)
            {
                var first = disponiveis.First();

                // The distinct grupos_add values of the rows in that group are joined with commas
                // and used as the id list of an IN clause.
                var distinctValues = disponiveis.Select(r => r.Field<String>("grupos_add")).ToList().Distinct();
                string t = String.Join(",", distinctValues);
                // If those rows carry no grupos_add values, the string is empty, no extra query
                // runs, and the rows are returned as loaded.
                if (!String.IsNullOrEmpty(t))
                {
                    var all = clsAcessoDados.executar("select * from grupo where id in (" + t + ")");

                    // Each referenced group's grupos_add is split on '|', empty values are
                    // skipped, and the ids are deduplicated. Example: "2|5" and "5|7" become 2, 5,
                    // 7.
                    var allAdds = all.AsEnumerable().Select(r => r.Field<String>("grupos_add")).ToList()
                        .SelectMany(s => string.IsNullOrEmpty(s) ? new string[] { } : s.Split('|')).ToList().Distinct();

                    string t2 = String.Join("|", allAdds);

                    foreach (var r in disponiveis)
                    {
                        // The merged list is written back into the DataRows, which belong to y, so
                        // the returned table carries the change.
                        r["grupos_add"] = t2;
                    }
                }
            }

            return y;
         }

        /// <summary>
        /// Builds a stock and price history for one product. Up to three subqueries (price changes,
        /// exits, manual adjustments) are shaped into the same eleven columns, joined with UNION
        /// ALL, and sorted newest first. At least one of entradas, saidas or alteracaoPreco must be
        /// true, otherwise there is no text to trim.
        /// </summary>
        public static DataTable HistoricoProdutos(BLL.produto objProd, string codigoGrade, DateTime ini, DateTime fim, Boolean entradas, Boolean saidas, Boolean alteracaoPreco)
        {
            // Each bound goes through FormataBD.Data and is compared with DATE(...) using BETWEEN,
            // so both days are fully included.
            string inicio = FormataBD.Data(ini);
            string fim2 = FormataBD.Data(fim);

            string inner = String.Empty;
            // The price-change part filters on the single objProd.Cod_prod, while the other parts
            // use the codigoGrade list.
            if (alteracaoPreco)
            {
                // Column ord sets the order among rows with the same timestamp: 0 for price
                // changes, 1 for exits, 2 for adjustments. Columns c to i carry motive, previous
                // position, quantity, current position, cost, sale price and employee, left empty
                // where a source has no value.
                inner +=
                "(select data_alt as 'dt', 0 as 'ord', 'Alteracao Preco' as 'b', cod_alt as 'id', '' as 'c', '' as 'd', " +
                "'' as 'e', '' as 'f', vlr_cst_prod as 'g', vlr_vnd_prod as 'h', '' as 'i' from alteracao_prod where cod_prod = " + objProd.Cod_prod + " and DATE(data_alt) BETWEEN '" + inicio + "' AND '" + fim2 + "') " +
                "union all (select '" + FormataBD.DataHora(objProd.Dt_alt_prod) + "', 0, 'Alteracao Preco', 4294967295, '', '', '', '', " + FormataBD.Decimal(objProd.Preco_cst_prod) + ", " + FormataBD.Decimal(objProd.Preco_vnd_prod) + ", '' as 'i') union all ";
            }
            
            // codigoGrade is placed after IN, so it must be a parenthesized code list. Exit
            // quantities are negated so they read as decreases, and rows with deleta_it set are
            // skipped.
            if(saidas)
                inner +=
                    "(select i.dt_hr_it as 'dt', 1 as 'ord', tm.desc_tipo_mov as 'b', i.id as 'id', '' as 'c', '' as 'd', formataDecimal(-qtd_it)" +
                    "  as 'e', '' as 'f', '' as 'g', '' as 'h', '' as 'i' from itens i inner join movimento m ON i.num_seq_ped = m.num_seq_ped" +
                    " inner join tipo_movimento tm ON m.cod_tipo_mov = tm.cod_tipo_mov where m.cod_tipo_mov in (1, 2, 4, 5, 9, 10, 13, 15) " +
                    "and i.cod_prod in " + codigoGrade + " and DATE(i.dt_hr_it) " + "BETWEEN '" + inicio + "' AND '" + fim2 + "' and i.deleta_it = 0) union all ";

            // Manual adjustments use a LEFT JOIN to cliente, so an adjustment whose cod_func
            // matches no cliente row is still listed, with an empty employee.
            if (entradas)
                inner += 
                    "(select data_ea as 'dt', 2 as 'ord', 'Ajusto Manual' as 'b', cod_ea as 'id', motivo_ea as 'c', formataDecimal(posicao_anterior) as 'd', formataDecimal(qtd_ea) as 'e'," +
                    "formataDecimal(posicao_atual) as 'f', '' as 'g', '' as 'h', c.nome_cli as 'i' from estoque_ajustes e left join cliente c on e.cod_func = c.cod_cli where cod_prod in " + codigoGrade + " " +
                    "and DATE(data_ea) BETWEEN '" + inicio + "' AND '" + fim2 + "') union all ";

            // Every part ends with "union all ", and removing the last 10 characters drops that
            // trailing "union all" before the text is wrapped as derived table t1. Position
            // columns are cast to CHAR(20) so the outer columns have one text type.
            inner = "select t1.dt as 'Data', t1.b as 'Operacao', t1.c as 'Motivo', CAST(t1.d AS CHAR(20)) as 'Posicao Anterior', CAST(t1.e AS CHAR(20)) as 'Quantidade', CAST(t1.f AS CHAR(20)) as 'Posicao Atual', t1.g as 'Custo', t1.h as 'Venda', t1.i as 'Funcionario' from (" +
                    inner.Remove(inner.Length - 10, 10) + ") as t1 order by t1.dt desc, t1.ord, t1.id desc";

            return clsAcessoDados.executar(inner);
        }
        #endregion
        /*------------------------------------------------------------------------------------------------------------------*/
        #region ncm
            public static DataTable retonaNCM(String descricao)
            {
                // A substring search on the description. The input is escaped, and null becomes
                // empty, which makes the pattern '%%' and returns every row.
                String ans = "SELECT " + 
                    "ncm as 'NCM', " +
                    "descricao as 'Descricao', " +
                    "nacional as 'Nacional', " +
                    "estadual as 'Estadual' " +
                    "FROM ncm WHERE descricao like '%" + MySqlHelper.EscapeString(descricao ?? String.Empty) + "%'";

                return clsAcessoDados.executar(ans);
            }

            /// <summary>
            /// Copies the state and federal rates from the ncm table into the listed products whose
            /// ncm_codigo matches an ncm row. Products without a match keep their current rates.
            /// </summary>
            public static void UpdateAlqNCM(List<BLL.produto> produtos)
            {
                // Returns early on an empty list so no query with an empty IN list is ever built.
                if (produtos.Count == 0)
                    return;

                clsAcessoDados.executar("UPDATE produto p INNER JOIN ncm n ON p.ncm_codigo = n.ncm SET p.ncm_alq_estadual = n.estadual,p.ncm_alq_federal = n.nacional where p.cod_prod in " + BLL.util.getIDsICodigo(produtos));
            }
        #endregion
        /*------------------------------------------------------------------------------------------------------------------*/
        #region retorna Produtos
            static String select = "SELECT " +
                                        "p.*, em.*, f.*, e.*, g.* " +
                                       "FROM produto p inner join grupo g on p.id_grupo = g.id " +
                                        "inner join embalagem em on p.cod_emb = em.cod_emb " +
                                        "inner join cliente f on p.cod_forn = f.cod_cli " +
                                        "inner join estoque e on p.cod_prod = e.cod_prod ";

            public static List<BLL.produto> retornaProdutos()
            {
                return BLL.produto.retornaProdutos(clsAcessoDados.executar(select));
            }

            public static List<BLL.produto> retornaProdutosCond(string condicao)
            {
                // condicao is appended as is, so it must start with WHERE, ORDER BY or another
                // clause valid after the joins.
                return BLL.produto.retornaProdutos(clsAcessoDados.executar(select + condicao));
            }

            public static List<BLL.produto> retornaProdutos(string codigos)
            {
                // codigos must be a parenthesized list. A product matches when either its main
                // code or its auxiliary code is in the list.
                return BLL.produto.retornaProdutos(clsAcessoDados.executar(select + "WHERE p.cod_prod IN " + codigos + " OR p.cod_aux IN " + codigos));
            }

            public static List<BLL.produto> retornaProdutosCodigo(string codigos)
            {
                return BLL.produto.retornaProdutos(clsAcessoDados.executar(select + "WHERE p.cod_prod IN " + codigos));
            }

            /// <summary>
            /// Loads the active products of android-enabled groups and prepares them for the
            /// ordering screens. Questions are attached to every product reachable from combos,
            /// from question answers and from the list itself. Each listed product also gets the
            /// combo items whose Cod_prod_combo is its code.
            /// </summary>
            public static List<BLL.produto> retorna_Produtos_Perguntas_Combos(List<BLL.combo_item> combo_itens = null)
            {
                var q_crud = perguntasDAO.retornaProdutoPerguntas();
                var prods = BLL.produto.retornaProdutos(clsAcessoDados.executar(select + "WHERE p.stt_prod = 1 and g.android = 1"));

                // Callers that already loaded the combos can pass them in to avoid a second query.
                if (combo_itens == null)
                    combo_itens = comboDAO.retornaCombos();

                // Combo item products are separate objects from the list below, so they need their
                // own setPerguntas call before the combos are attached.
                foreach (var prod in (from i in combo_itens select i.ObjProd).ToList())
                {
                    prod.setPerguntas(q_crud, false);
                }

                // Answers may point to no product, so null entries are skipped.
                foreach (var prod in (from i in q_crud from r in i.Pergunta.Respostas select r.ObjProduto).ToList())
                {
                    if (prod != null)
                        prod.setPerguntas(q_crud, false);
                }

                foreach (var prod in prods)
                {
                    prod.setPerguntas(q_crud, false);
                    // A product that is not a combo simply gets an empty list.
                    prod.Combo_itens = (from i in combo_itens where i.Cod_prod_combo == prod.Cod_prod select i).ToList();
                }

                return prods;
            }

            public static List<BLL.produto> retornaProdutosBalanca()
            {
                // Only active scale products that are not raw materials are returned.
                return BLL.produto.retornaProdutos(clsAcessoDados.executar(select + "WHERE p.balanca_prod = 1 and stt_prod = 1 and materia_prima_prod = 0"));
            } 

            public static List<BLL.produto> retornaProdutosEstoque()
            {
                // Only active, sellable, non-grade-root products with cod_uni 1 and positive stock
                // are returned.
                return BLL.produto.retornaProdutos(clsAcessoDados.executar(select + "WHERE p.stt_prod = 1 and p.materia_prima_prod = 0 and p.grade_raiz_prod = 0 and p.cod_uni = 1 and e.estoque_prod > 0"));
            }

            public static List<BLL.estoque_ajustes> retornaEstoqueAjustes()
            {
                // Lists adjustments with a positive quantity whose etiqueta flag is still 0,
                // together with their product data. EtiquetaEstoque sets the flag afterwards,
                // which removes an entry from this list.
                return BLL.estoque_ajustes.retornaEstoqueAjustes(clsAcessoDados.executar("SELECT p.*, em.*, f.*, ea.* FROM produto p inner join embalagem em on p.cod_emb = em.cod_emb inner join cliente f on p.cod_forn = f.cod_cli INNER JOIN estoque_ajustes ea on p.cod_prod = ea.cod_prod WHERE p.stt_prod = 1 and p.materia_prima_prod = 0 and p.grade_raiz_prod = 0 and ea.etiqueta = 0 and ea.qtd_ea > 0"));
            }

            public static void EtiquetaEstoque(BLL.estoque_ajustes objEstoqueAjuste)
            {
                // Marks a single adjustment by its cod_ea. Nothing else about the adjustment
                // changes.
                clsAcessoDados.executar("UPDATE estoque_ajustes SET etiqueta = 1 WHERE cod_ea = " + objEstoqueAjuste.Cod_ea);
            }

            public static List<BLL.produto> retornaGrade(string codigo)
            {
                // Returns the grade children of the given root code, that is the rows flagged
                // grade_filho_prod that point back to it.
                return BLL.produto.retornaProdutos(clsAcessoDados.executar(select + "WHERE p.grade_cod_prod = " + codigo + " and p.grade_filho_prod = 1"));
            }

            public static BLL.produto retornaPrimeiroProduto()
            {
                // Rows[0] throws when no active, non-raw-material product exists. LIMIT without
                // ORDER BY lets the database choose which row comes first.
                return BLL.produto.retornaProduto(clsAcessoDados.executar(select + "WHERE p.stt_prod = 1 AND p.materia_prima_prod = 0 LIMIT 1").Rows[0]);
            }

            /// <summary>
            /// Looks up a product by auxiliary code, and also by main code when the text parses as
            /// a long. "123" matches cod_aux '123' or cod_prod 123, while "ABC" matches only
            /// cod_aux. Returns null when nothing matches.
            /// </summary>
            public static BLL.produto retornaProduto(string codigo)
            {
                bool success = long.TryParse(codigo, out long l);
                // If several rows match, for example one by aux code and another by main code, the
                // first row the database returns is used.
                DataTable dt = clsAcessoDados.executar(select + "WHERE p.cod_aux = '" + MySqlHelper.EscapeString(codigo ?? String.Empty) + "'" + (success ? " OR p.cod_prod = " + l : ""));
                if (dt.Rows.Count > 0)
                    return BLL.produto.retornaProduto(dt.Rows[0]);

                return null;
            }

            /// <summary>
            /// Retorna o objeto produto
            /// </summary>
            /// <param name="cod_prod">Código do produto</param>
            /// <returns></returns>
            public static BLL.produto retornaProduto(long cod_prod)
            {
                // Returns null rather than throwing when the code does not exist.
                DataTable dt = clsAcessoDados.executar(select + "WHERE p.cod_prod = " + cod_prod);
                if (dt.Rows.Count > 0)
                    return BLL.produto.retornaProduto(dt.Rows[0]);

                return null;
            }

            public static BLL.ncm retornaNCM(String codigo)
            {
                // Only rows with ex = 0 are considered, so a code that exists only with another ex
                // value returns null.
                DataTable dt = clsAcessoDados.executar("SELECT * FROM ncm WHERE ncm = '" + MySqlHelper.EscapeString(codigo ?? String.Empty) + "' and ex = 0");
                if (dt.Rows.Count > 0)
                    return BLL.ncm.retornaNCM(dt.Rows[0]);             

                return null;
            }

            public static void NCMInsert(BLL.ncm objNCM)
            {
                // INSERT ... SELECT with WHERE NOT EXISTS inserts the row only when no ncm row has
                // this code yet, so repeated calls with the same code leave the first row
                // unchanged. The code, ex and type values are inlined unquoted, and only the
                // description is escaped and quoted.
                clsAcessoDados.executar(
                    "INSERT INTO ncm (ncm, ex, tipo, descricao, nacional, importado, estadual, municipal) SELECT * FROM " +
                    "(SELECT " +
                        objNCM.Codigo + " as cod, " +
                        objNCM.EX + " as ex, " +
                        objNCM.Tipo + " as tipo, " +
                        "'" + MySqlHelper.EscapeString(objNCM.Descricao ?? String.Empty) + "' as d, " +
                        FormataBD.Decimal(objNCM.Nacional) + " as nac, " +
                        FormataBD.Decimal(objNCM.Importado) + " as imp, " +
                        FormataBD.Decimal(objNCM.Estadual) + " as est, " +
                        FormataBD.Decimal(objNCM.Municipal) + " as mun" +
                    ") AS tmp " +
                    "WHERE NOT EXISTS (" +
                        "SELECT ncm FROM ncm WHERE ncm = " + objNCM.Codigo + 
                    ") LIMIT 1;"
                );
            }
            #endregion
        /*------------------------------------------------------------------------------------------------------------------*/
            #region Insert
            public static void UniqCod(BLL.produto p, bool insert)
            {
                // Throws when the product's main or auxiliary code is already used as a main or
                // auxiliary code by another product. With insert false, the product's own row is
                // excluded so it does not collide with itself.
                long c;
                // A numeric aux code is also checked against cod_prod. Example: Cod_prod 50 and
                // Cod_aux "789" build cod_prod in (50, 789) or cod_aux in ('789', '50').
                String comCodigo = (long.TryParse(p.Cod_aux, out c) ? ", " + c : String.Empty);

                DataTable dt = clsAcessoDados.executar("select cod_prod, cod_aux, desc_final_prod from produto " +
                    String.Format("where (cod_prod in ({0}{1})  or cod_aux in ('{2}', '{3}'))", p.Cod_prod, comCodigo, MySqlHelper.EscapeString(p.Cod_aux ?? String.Empty), p.Cod_prod) +
                    (insert ? "" : " and cod_prod != " + p.Cod_prod));

                // Only the first conflicting row is reported, giving its description, main code
                // and aux code.
                if (dt.Rows.Count > 0)
                    throw new Exception("Um dos códigos já está em uso pelo produto " + dt.Rows[0][2] + ". Código: " + dt.Rows[0][0] + " Auxiliar: " + dt.Rows[0][1]);
            }

            /// <summary>
            /// Writes a new product, its zero stock row and an initial-stock adjustment, in that
            /// order. Must be given ObjEmbalagem, ObjFornecedor, ObjGrupo and ObjFisco, because
            /// their members are read while building the text.
            /// </summary>
            public static void Insert(BLL.produto objProduto, BLL.cliente objFunc)
            {
                // Runs before anything is written, so a code clash leaves the database untouched.
                UniqCod(objProduto, true);

                MySqlCommand cmd = new MySqlCommand();
                // The INSERT has no column list, so the values must follow the table's column
                // order exactly, including the fiscal values appended by ObjFisco.Insert() and the
                // two trailing nulls. Free-text columns are bound as ?parameters and the rest is
                // inlined.
                cmd.CommandText = "insert into produto values ("
                                +  objProduto.Cod_prod + ", "
                                +  FormataBD.String(objProduto.Cod_aux) + ", "
                                +  objProduto.Grade_cod_prod + ", "
                                +  FormataBD.Boolean(objProduto.Grade_raiz_prod) + ", "
                                +  FormataBD.Boolean(objProduto.Grade_filho_prod) + ", "
                                +  objProduto.Cod_uni + ", "
                                +  objProduto.ObjEmbalagem.Cod_emb + ", "
                                +  objProduto.ObjFornecedor.Cod_cli + ", "
                                +  objProduto.ObjGrupo.Id + ", "
                                +  objProduto.Dias_vld_prod + ", "
                                +  FormataBD.Decimal(objProduto.Preco_cst_prod) + ", "
                                +  FormataBD.Decimal(objProduto.Preco_vnd_prod) + ", "
                                +  FormataBD.Decimal(objProduto.Preco_vnd2_prod) + ", "
                                +  FormataBD.Decimal(objProduto.Preco_vnd3_prod) + ", "
                                +  FormataBD.Decimal(objProduto.Preco_vnd4_prod) + ", "
                                +  FormataBD.Decimal(objProduto.Dsct_max_prod) + ", "
                                +  FormataBD.Decimal(objProduto.Qtd_min_prod) + ", "
                                +  "?desc_prod, "
                                +  "?desc_final_prod, "
                                +  "?desc_grade_prod, NOW(), '" //Quando o produto foi criado
                                +  FormataBD.DataHora(objProduto.Dt_alt_prod) + "', "
                                +  "?tam_emb_prod, "
                                +  FormataBD.Boolean(objProduto.Slct_emb_prod) + ", "
                                +  objProduto.Imp_prod + ", "
                                +  "?st_prod, "
                                +  "?uni_prod, "
                                +  FormataBD.Boolean(objProduto.Stt_prod) + ", "
                                + FormataBD.Boolean(objProduto.Balanca_prod) + ", "
                                + FormataBD.Boolean(objProduto.Paga_servico_prod) + ", "
                                + FormataBD.Boolean(objProduto.Adicional) + ", "
                                + FormataBD.Boolean(objProduto.Materia_prima_prod) + ", "
                                + "?ingredientes_prod, "

                                + FormataBD.Decimal(objProduto.Comissao_prod) + ", "

                                + FormataBD.Decimal(objProduto.Qtd_min_tab2) + ", "
                                + FormataBD.Decimal(objProduto.Qtd_min_tab3) + ", "
                                + FormataBD.Decimal(objProduto.Qtd_min_tab4) + ", '" //Quantidade minima para venda acima de x no preco 2 , 3 , 4
                                + FormataBD.DataHora(objProduto.Promocao_de) + "', '"
                                + FormataBD.DataHora(objProduto.Promocao_ate) + "', "
                                + FormataBD.Decimal(objProduto.Promocao_desconto) + ", "

                                + FormataBD.Boolean(objProduto.Dia_segunda) + ", "
                                + FormataBD.Boolean(objProduto.Dia_terca) + ", "
                                + FormataBD.Boolean(objProduto.Dia_quarta) + ", "

                                + FormataBD.Boolean(objProduto.Dia_quinta) + ", "
                                + FormataBD.Boolean(objProduto.Dia_sexta) + ", "
                                + FormataBD.Boolean(objProduto.Dia_sabado) + ", "
                                + FormataBD.Boolean(objProduto.Dia_domingo) + ", "
                                + FormataBD.Boolean(objProduto.Promocao_todas_condicoes) + ", "
                                + "?cor, "
                                + objProduto.Ordem + ", "
                                + FormataBD.Boolean(objProduto.Combo) + ", "
                                +"?Image, ?class_sped" + objProduto.ObjFisco.Insert() + ", null, null); "

                                + "insert into estoque values('" + objProduto.Cod_prod + "', 0, null);";

                // The photo is bound as a parameter so the binary value is sent as is rather than
                // placed in the text.
                cmd.Parameters.AddWithValue("?Image", objProduto.Foto);
                AdicionaTextos(cmd, objProduto);
                // Only Insert sets desc_grade_prod, so it is bound here and not in AdicionaTextos.
                cmd.Parameters.AddWithValue("?desc_grade_prod", Texto(objProduto.Desc_grade_prod));

                // Runs both statements, the product insert and the zero stock row, as one command.
                clsAcessoDados.executaStoredProcedure(cmd);

                // The stock row now holds 0, and the starting quantity is recorded through the
                // history procedure as "Estoque Inicial" with the user who performed it. This call
                // can still throw after the product row exists, for example when an open comanda
                // check fails.
                InsertHistoricoEstoque(new BLL.estoque_ajustes(objProduto, objProduto.Estoque_prod.ToString(), "Estoque Inicial", string.Empty, string.Empty), objFunc);
            }

            /// <summary>
            /// Rewrites every editable column of the product by its main code. Grade children,
            /// code, creation date and grade code are left unchanged here. When the product is a
            /// grade root, its shared fields are then copied to its children.
            /// </summary>
            public static void Update(BLL.produto objProduto)
            {
                // Checks the codes excluding the product's own row, so keeping the same codes is
                // allowed.
                UniqCod(objProduto, false);

                MySqlCommand cmd = new MySqlCommand();
                cmd.CommandText = "update produto set cod_aux = " + FormataBD.String(objProduto.Cod_aux)
                                + ", grade_raiz_prod = " + FormataBD.Boolean(objProduto.Grade_raiz_prod)
                                + ", cod_uni = " + objProduto.Cod_uni
                                + ", cod_emb = " + objProduto.ObjEmbalagem.Cod_emb
                                + ", cod_forn = " + objProduto.ObjFornecedor.Cod_cli
                                + ", id_grupo = " + objProduto.ObjGrupo.Id
                                + ", dias_vld_prod = " + objProduto.Dias_vld_prod
                                + ", preco_cst_prod = " + FormataBD.Decimal(objProduto.Preco_cst_prod)
                                + ", preco_vnd_prod = "+ FormataBD.Decimal(objProduto.Preco_vnd_prod)
                                + ", preco_vnd2_prod = " + FormataBD.Decimal(objProduto.Preco_vnd2_prod)
                                + ", preco_vnd3_prod = " + FormataBD.Decimal(objProduto.Preco_vnd3_prod)
                                + ", preco_vnd4_prod = " + FormataBD.Decimal(objProduto.Preco_vnd4_prod)
                                + ", dsct_max_prod = " + FormataBD.Decimal(objProduto.Dsct_max_prod)
                                + ", qtd_min_prod = " + FormataBD.Decimal(objProduto.Qtd_min_prod)
                                + ", desc_prod = ?desc_prod"
                                + ", tam_emb_prod = ?tam_emb_prod"
                                + ", desc_final_prod = ?desc_final_prod"
                                + ", slct_emb_prod = " + FormataBD.Boolean(objProduto.Slct_emb_prod)
                                + ", imp_prod = " + objProduto.Imp_prod
                                + ", st_prod = ?st_prod"
                                + ", uni_prod = ?uni_prod"
                                + ", stt_prod = " + FormataBD.Boolean(objProduto.Stt_prod)
                                + ", balanca_prod = " + FormataBD.Boolean(objProduto.Balanca_prod)
                                + ", paga_servico_prod = " + FormataBD.Boolean(objProduto.Paga_servico_prod)
                                + ", materia_prima_prod = " + FormataBD.Boolean(objProduto.Materia_prima_prod)
                                + ", adicional = " + FormataBD.Boolean(objProduto.Adicional)
                                + ", ingredientes_prod = ?ingredientes_prod"

                                + ", comissao_prod = " + FormataBD.Decimal(objProduto.Comissao_prod)

                                + ", qtd_min_tab2 = " + FormataBD.Decimal(objProduto.Qtd_min_tab2)
                                + ", qtd_min_tab3 = " + FormataBD.Decimal(objProduto.Qtd_min_tab3)
                                + ", qtd_min_tab4 = " + FormataBD.Decimal(objProduto.Qtd_min_tab4)
                                + ", promocao_de = '" + FormataBD.DataHora(objProduto.Promocao_de) + "'"
                                + ", promocao_ate = '" + FormataBD.DataHora(objProduto.Promocao_ate) + "'"
                                + ", promocao_desconto  = " + FormataBD.Decimal(objProduto.Promocao_desconto)

                                + ", dia_segunda = " + FormataBD.Boolean(objProduto.Dia_segunda)
                                + ", dia_terca = " + FormataBD.Boolean(objProduto.Dia_terca)
                                + ", dia_quarta = " + FormataBD.Boolean(objProduto.Dia_quarta)
                                + ", dia_quinta = " + FormataBD.Boolean(objProduto.Dia_quinta)
                                + ", dia_sexta = " + FormataBD.Boolean(objProduto.Dia_sexta)
                                + ", dia_sabado = " + FormataBD.Boolean(objProduto.Dia_sabado)
                                + ", dia_domingo = " + FormataBD.Boolean(objProduto.Dia_domingo)
                                + ", promocao_todas_condicoes = " + FormataBD.Boolean(objProduto.Promocao_todas_condicoes)
                                + ", cor = ?cor"
                                + ", ordem = " + objProduto.Ordem
                                + ", combo = " + FormataBD.Boolean(objProduto.Combo)
                                + ", foto = ?Image, class_sped = ?class_sped"
                                + objProduto.ObjFisco.getUpdate()
                                + " where cod_prod = " + objProduto.Cod_prod;

                // The binding order does not matter here because parameters are matched by name.
                cmd.Parameters.AddWithValue("?Image", objProduto.Foto);
                AdicionaTextos(cmd, objProduto);

                clsAcessoDados.executaStoredProcedure(cmd);

                //Produtos na grade tem o código do pai
                if(objProduto.Grade_raiz_prod)
                    clsAcessoDados.executar("update produto g, (select * from produto where cod_prod = " + objProduto.Cod_prod + ") r" +
                    " set g.desc_prod = CONCAT(r.desc_prod, ' ', g.desc_grade_prod), " +
                    " g.desc_final_prod = CONCAT(r.desc_final_prod, ' ', g.desc_grade_prod), " +
                    " g.cod_uni = r.cod_uni, " +
                    " g.cod_emb = r.cod_emb, " +
                    " g.cod_forn = r.cod_forn, " +
                    " g.id_grupo = r.id_grupo, " +
                    " g.dias_vld_prod = r.dias_vld_prod, " +
                    " g.preco_cst_prod = r.preco_cst_prod, " +
                    " g.preco_vnd_prod = r.preco_vnd_prod, " +
                    " g.preco_vnd2_prod = r.preco_vnd2_prod, " +
                    " g.preco_vnd3_prod = r.preco_vnd3_prod, " +
                    " g.preco_vnd4_prod = r.preco_vnd4_prod, " +
                    " g.dsct_max_prod = r.dsct_max_prod, " +
                    " g.qtd_min_prod = r.qtd_min_prod, " +
                    " g.tam_emb_prod = r.tam_emb_prod, " +
                    " g.slct_emb_prod = r.slct_emb_prod, " +
                    " g.imp_prod = r.imp_prod, " +
                    " g.st_prod = r.st_prod, " +
                    " g.uni_prod = r.uni_prod, " +
                    " g.stt_prod = r.stt_prod, " +
                    " g.balanca_prod = r.balanca_prod, " +
                    " g.paga_servico_prod = r.paga_servico_prod, " +
                    " g.materia_prima_prod = r.materia_prima_prod, " +
                    " g.ingredientes_prod = r.ingredientes_prod, " + 
                    " g.ncm_codigo = r.ncm_codigo, " + 
                    " g.ncm_alq_federal = r.ncm_alq_federal, " + 
                    " g.ncm_alq_estadual = r.ncm_alq_estadual, " +
                    " g.class_sped = r.class_sped," +
                    " g.icms_origem = r.icms_origem," +
                    " g.icms_cst = r.icms_cst," +
                    " g.icms_alq = r.icms_alq, " +
                    " g.ipi_cst = r.ipi_cst," +
                    " g.ipi_alq = r.ipi_alq," +
                    " g.pis_cst = r.pis_cst," +
                    " g.pis_alq = r.pis_alq," +
                    " g.cofins_cst = r.cofins_cst," +
                    " g.cofins_alq = r.cofins_alq," +
                    " g.cfop_estadual = r.cfop_estadual," +
                    " g.cfop_federal = r.cfop_federal," +
                    " g.codigo_anp = r.codigo_anp," +
                    " g.cest = r.cest " +
                    " where g.grade_cod_prod = r.cod_prod and g.grade_filho_prod = 1");
            }

        /// <summary>
        /// Turns any value into its text form, with null giving an empty string, so the bound
        /// parameters are never null.
        /// </summary>
        private static string Texto(object valor)
        {
            return Convert.ToString(valor) ?? String.Empty;
        }

        /// <summary>
        /// Binds the text parameters shared by the Insert and Update statements. Each ?name used in
        /// those statements must be bound here or at the call site.
        /// </summary>
        private static void AdicionaTextos(MySqlCommand cmd, BLL.produto objProduto)
        {
            cmd.Parameters.AddWithValue("?desc_prod", Texto(objProduto.Desc_prod));
            cmd.Parameters.AddWithValue("?desc_final_prod", Texto(objProduto.Desc_final_prod));
            cmd.Parameters.AddWithValue("?tam_emb_prod", Texto(objProduto.Tam_emb_prod));
            cmd.Parameters.AddWithValue("?st_prod", Texto(objProduto.St_prod));
            cmd.Parameters.AddWithValue("?uni_prod", Texto(objProduto.Uni_prod));
            cmd.Parameters.AddWithValue("?ingredientes_prod", Texto(objProduto.Ingredientes_prod));
            cmd.Parameters.AddWithValue("?cor", Texto(objProduto.Cor));
            cmd.Parameters.AddWithValue("?class_sped", Texto(objProduto.Class_sped));
        }

        /// <summary>
        /// Copies validity, print, flags and the whole fiscal set from this product to every
        /// product in the same group, including itself. The values are read from the stored row, so
        /// the product must be saved first, and only its Cod_prod is used.
        /// </summary>
        public static void UpdateProdutosGrupo(BLL.produto objProduto)
        {
            clsAcessoDados.executar(
                "update produto g, (select * from produto where cod_prod = " + objProduto.Cod_prod + ") r" +
                " set " +
                " g.dias_vld_prod = r.dias_vld_prod, " +
                " g.imp_prod = r.imp_prod, " +
                " g.st_prod = r.st_prod, " +
                " g.uni_prod = r.uni_prod, " +                                     
                " g.balanca_prod = r.balanca_prod, " +
                " g.paga_servico_prod = r.paga_servico_prod, " +
                " g.materia_prima_prod = r.materia_prima_prod, " +
                " g.adicional = r.adicional, " +
                " g.ncm_codigo = r.ncm_codigo, " +
                " g.ncm_alq_federal = r.ncm_alq_federal, " +
                " g.ncm_alq_estadual = r.ncm_alq_estadual, " +
                " g.class_sped = r.class_sped," +
                " g.icms_origem = r.icms_origem," +
                " g.icms_cst = r.icms_cst," +
                " g.icms_alq = r.icms_alq, " +
                " g.ipi_cst = r.ipi_cst," +
                " g.ipi_alq = r.ipi_alq," +
                " g.pis_cst = r.pis_cst," +
                " g.pis_alq = r.pis_alq," +
                " g.cofins_cst = r.cofins_cst," +
                " g.cofins_alq = r.cofins_alq," +
                " g.cfop_estadual = r.cfop_estadual," +
                " g.cfop_federal = r.cfop_federal," +
                " g.codigo_anp = r.codigo_anp, " +
                " g.cest = r.cest " +
                " where g.id_grupo = r.id_grupo"
                );
        }
        #endregion
        /*------------------------------------------------------------------------------------------------------------------*/
        #region Deleta 
        public static void Deleta(String codigo)
        {
            // The code "9999" is refused and nothing is deleted for it.
            if (codigo == "9999")
                throw new System.Exception("Produto de uso do sistema!");

            // The six deletes run in one transaction, so a failure in any of them leaves the
            // product and its dependent rows as they were. codigo is inlined unquoted.
            clsAcessoDados.TransactionExecute(
                    "delete from produto_perguntas where cod_prod = " + codigo,
                    "delete from produto_combo where cod_prod_combo = " + codigo,
                    "delete from produto where cod_prod = " + codigo,
                    "delete from estoque where cod_prod = " + codigo,
                    "delete from alteracao_prod where cod_prod = " + codigo,
                    "delete from embalagem_compra where cod_prod = " + codigo);
            }
        #endregion
        /*------------------------------------------------------------------------------------------------------------------*/
        #region Update Ancora
            public static void UpdateAncora(BLL.produto objProduto)
            {
                // Sets the product's group to point at this product through grupo.cod_prod. It
                // overwrites any product the group pointed to before.
                clsAcessoDados.executar("update grupo set cod_prod = " + objProduto.Cod_prod + " where id = " + objProduto.ObjGrupo.Id);
            }
        #endregion
        /*------------------------------------------------------------------------------------------------------------------*/
        #region Ajuste de Estoque
        public static void InsertHistoricoEstoque(BLL.estoque_ajustes objEstoqueAjuste, BLL.cliente objFunc)
        {
            // Finds comandas that still have a live item of this product but no movimento row,
            // that is, orders not yet closed. The LEFT JOIN with IS NULL keeps only those.
            DataTable dt = clsAcessoDados.executar("SELECT DISTINCT(c.cod_cmd) FROM itens i" +
                " INNER JOIN comanda c ON c.num_seq_ped = i.num_seq_ped " +
                " LEFT JOIN  movimento m ON i.num_seq_ped = m.num_seq_ped" +
                " WHERE i.deleta_it = 0 AND i.cod_prod = " + objEstoqueAjuste.ObjProd.Cod_prod + " AND m.num_seq_ped IS NULL");

            // One open comanda gives a message naming it, and several give a message naming all of
            // them. In both cases nothing is written.
            if(dt.Rows.Count == 1)
                throw new Exception("A comanda " + dt.Rows[0][0] + " possui este produto vendido, finalize essa comanda antes de ajustar o estoque!");
            if(dt.Rows.Count > 1)
            {
                // Builds the list of comanda codes from the result column for the plural message.
                var union = BLL.util.getAggregate(dt.Columns[0]);

                throw new Exception("As comandas " + union + " possuem este produto vendido, finalize essas comandas antes de ajustar o estoque!");
            }

            // The stored procedure records the adjustment. ?qtd is passed in and read back, and
            // ?msg returns a status text.
            Procedure proc = new Procedure("sp_grava_historico_estoque");
            proc.AddIn("?data_entrada", DateTime.Now);
            proc.AddInCod("?prod", objEstoqueAjuste.ObjProd);
            proc.AddInOut("?qtd", objEstoqueAjuste.Qtd_ea);
            proc.AddIn("?motivo", objEstoqueAjuste.Motivo_ea);
            proc.AddInCod("?func", objFunc);
            proc.AddIn("?lote", objEstoqueAjuste.Numero_lote);
            proc.AddIn("?data_vencimento", objEstoqueAjuste.Data_vencimento);
            proc.AddOut("?msg", MySqlDbType.VarChar);
            // The output parameters can be read only after the command has run.
            clsAcessoDados.executaStoredProcedure(proc.cmd);

            string ans = proc.Get("?msg").ToString();
            // Any status other than "ok" is raised as an exception with the procedure's own text.
            if (ans != "ok")
                throw new System.Exception(ans); 

            // The value read back through ?qtd becomes the product's stock position after the
            // adjustment.
            objEstoqueAjuste.Posicao_atual = Convert.ToDecimal(proc.Get("?qtd")); 
        }
        #endregion
        /*------------------------------------------------------------------------------------------------------------------*/
        #region pega Codigo Sequenciado
        public static BLL.embalagem embalagemPadrao()
        {
            // The default packaging is the one with the lowest cod_emb, and its code is passed as
            // text to embalagemDAO.
            return embalagemDAO.retornaEmbalagem(Convert.ToString(clsAcessoDados.executar("select min(cod_emb) from embalagem").Rows[0][0]));
        }

        public static BLL.grupo grupoPadrao()
        {
            // The default group is the one with the lowest id.
            return grupoDAO.retornaGrupo(Convert.ToString(clsAcessoDados.executar("select min(id) from grupo").Rows[0][0]));
        }
        #endregion
        /*------------------------------------------------------------------------------------------------------------------*/
        #region pega Tabelas do sistema

        public static DataTable situacaoTributariaECF()
        {
            return clsAcessoDados.executar("select * from situacao_tributaria");
        }

        public static DataTable unidadeVenda()
        {
            return clsAcessoDados.executar("select * from unidade_venda");
        }

        public static DataTable unidadeEmbalagem()
        {
            return clsAcessoDados.executar("select * from unidade_embalagem");
        }


        public static DataTable impressorasProducao()
        {
            // Appends a row with values 0, 3 and an empty string after the parametros rows with
            // cod_param 3, so the list always has that extra entry. The union requires parametros
            // to have exactly three columns.
            return clsAcessoDados.executar("(select * from parametros where cod_param = 3 order by numero) union all (select 0, 3, '')");
        }

        #endregion
        #region Relatorios
        /// <summary>
        /// Sales report grouped by movement type and item description. Quantity and total are
        /// summed, and the unit price is averaged and rounded to 2 places. The filters for sale and
        /// return items, the date range and the selected movements come from BLL helpers.
        /// </summary>
        public static List<BLL.dadosRelat1> VendasPorMovimento(DateTime inicio, DateTime fim, String selecionados)
        {
            DataTable dt = clsAcessoDados.executar("SELECT " +
                " tm.desc_tipo_mov, " +
                " i.cod_prod, " +
                " i.desc_prod, " +
                " SUM(i.qtd_it), " +
                " ROUND(AVG(i.valor_venda_it), 2), " +
                " SUM(i.total_final_it) " +
                "FROM itens i " +
                    "INNER JOIN movimento m ON i.num_seq_ped = m.num_seq_ped " +
                    "INNER JOIN tipo_movimento tm ON m.cod_tipo_mov = tm.cod_tipo_mov " +
                "WHERE " + BLL.movimento.VendaDevolucaoItens +
                    " AND " + BLL.item.DateHoraBetween(inicio, fim) + BLL.movimento.ItemIN(selecionados) +
                " GROUP BY tm.cod_tipo_mov, i.desc_prod");

            return BLL.dadosRelat1.Produtos(dt);
        }

        /// <summary>
        /// Same totals grouped by group name and item description (positional GROUP BY 1, 3). The
        /// LEFT JOINs keep items whose product or group no longer exists, and these are grouped
        /// under a null name.
        /// </summary>
        public static List<BLL.dadosRelat1> VendasPorGrupo(DateTime inicio, DateTime fim, String selecionados)
        {
            DataTable dt = clsAcessoDados.executar("SELECT " +
                " g.nome, " +
                " i.cod_prod, " +
                " i.desc_prod, " +
                " SUM(i.qtd_it), " +
                " ROUND(AVG(i.valor_venda_it), 2), " +
                " SUM(i.total_final_it) " +
                "FROM itens i " +
                    "INNER JOIN movimento m ON i.num_seq_ped = m.num_seq_ped " +
                    "LEFT JOIN produto p ON p.cod_prod = i.cod_prod " +
                    "LEFT JOIN grupo g ON p.id_grupo = g.id " +
                "WHERE " + BLL.movimento.VendaDevolucaoItens +
                    " AND " + BLL.item.DateHoraBetween(inicio, fim) + BLL.movimento.ItemIN(selecionados) +
                " GROUP BY 1, 3");

            return BLL.dadosRelat1.Produtos(dt);
        }

        /// <summary>
        /// Counts only items flagged paga_servico_it on orders with servico_ped 0. The total column
        /// adds total_alt_it and valor_alt_total_it instead of using total_final_it.
        /// </summary>
        public static List<BLL.dadosRelat1> VendasPorGrupoSemServico(DateTime inicio, DateTime fim, String selecionados)
        {
            DataTable dt = clsAcessoDados.executar("SELECT " +
                " g.nome, " +
                " i.cod_prod, " +
                " i.desc_prod, " +
                " SUM(i.qtd_it), " +
                " ROUND(AVG(i.valor_venda_it), 2), " +
                " SUM(i.total_alt_it + valor_alt_total_it) " +
                "FROM itens i " +
                    "INNER JOIN pedido pe ON i.num_seq_ped = pe.num_seq_ped " +
                    "INNER JOIN movimento m ON i.num_seq_ped = m.num_seq_ped " +
                    "LEFT JOIN produto p ON p.cod_prod = i.cod_prod " +
                    "LEFT JOIN grupo g ON p.id_grupo = g.id " +
                "WHERE i.paga_servico_it = 1 AND pe.servico_ped = 0 " +
                    "AND " + BLL.movimento.VendaDevolucaoItens + 
                    " AND " + BLL.item.DateHoraBetween(inicio, fim) + BLL.movimento.ItemIN(selecionados) +
                " GROUP BY 1, 3");

            return BLL.dadosRelat1.Produtos(dt);
        }

        /// <summary>
        /// Sales per employee and product, with columns aliased str1 to str3 and flt1 to flt4 so
        /// DataTableToList can map them. The rate is the product's commission when present and not
        /// negative, otherwise the employee's. Example: a total of 200, a null product rate and an
        /// employee rate of 5 give a commission of 10.000, rounded to 3 places.
        /// </summary>
        public static List<BLL.dadosRelat1> VendasPorFuncionario(DateTime inicio, DateTime fim, String selecionados)
        {
            return BLL.Extension.DataTableToList<BLL.dadosRelat1>(
                clsAcessoDados.executar("SELECT " +
                    "f.nome_cli as str1, " +
                    "i.cod_prod as str2, " +
                    "i.desc_prod as str3, " +
                    "SUM(i.qtd_it) as flt1, " +
                    "SUM(i.total_final_it) as flt2, " +
                    "IF(IFNULL(p.comissao_prod, -1) < 0, f.comissao_func, p.comissao_prod) as flt3, " +
                    "SUM(ROUND(i.total_final_it * IF(IFNULL(p.comissao_prod, -1) < 0, f.comissao_func, p.comissao_prod) / 100, 3)) as flt4 " +
                "FROM itens i " +
                    "INNER JOIN movimento m ON i.num_seq_ped = m.num_seq_ped " +
                    "LEFT JOIN produto p ON i.cod_prod = p.cod_prod " +
                    "LEFT JOIN cliente f on i.cod_func = f.cod_cli " +
                " WHERE " + BLL.movimento.VendaDevolucaoItens + " AND " + BLL.item.DateHoraBetween(inicio, fim) + BLL.movimento.FuncionarioIN(selecionados) +
                    " AND (p.comissao_prod IS NULL OR p.comissao_prod != 0) " +
                " GROUP BY 1, 2, 3 ORDER BY 1, 3"));
        }

        /// <summary>
        /// Service fee per employee on orders with servico_ped 1. A stored valor_servico_it is used
        /// as is, otherwise porcentagem is applied to total_alt_it: 150 at 10 gives 15.00.
        /// </summary>
        public static List<BLL.dadosRelat1> VendasServicoGarcom(DateTime inicio, DateTime fim, Int32 porcentagem, String selecionados)
        {
            return BLL.dadosRelat1.ListaProdutos(clsAcessoDados.executar("SELECT " +
                    "f.nome_cli, " +
                    "i.cod_prod, " +
                    "i.desc_prod, " +
                    "SUM(i.qtd_it), " +
                    "SUM(i.total_alt_it), " +
                    porcentagem + ", " +
                    "SUM(IFNULL(i.valor_servico_it, ROUND(i.total_alt_it * " + porcentagem + " / 100, 2))) " +
                "FROM itens i " +
                    "INNER JOIN pedido pe ON i.num_seq_ped = pe.num_seq_ped " +
                    "INNER JOIN movimento m ON i.num_seq_ped = m.num_seq_ped " +
                    "LEFT JOIN produto p ON i.cod_prod = p.cod_prod " +
                    "LEFT JOIN cliente f on i.cod_func = f.cod_cli " +
                " WHERE i.paga_servico_it = 1 AND pe.servico_ped = 1 AND " +
                    BLL.movimento.VendaDevolucaoItens + " AND " + BLL.item.DateHoraBetween(inicio, fim) + BLL.movimento.FuncionarioIN(selecionados) + " GROUP BY 1, 3"));
        }
        #endregion
        /*------------------------------------------------------------------------------------------------------------------*/
        #region Menu Alterar Produtos

        public static void ZerarEstoque(String secoes)
        {
            // Sets stock to zero for every product whose cod_sec is in the parenthesized secoes
            // list. No estoque_ajustes row is written for this change.
            clsAcessoDados.executar("update estoque e, produto p set e.estoque_prod = 0 where e.cod_prod = p.cod_prod and p.cod_sec in " + secoes);
        }

        /// <summary>
        /// Sets the NCM code and its two rates on the listed products. The derived table n holds
        /// the matching ncm rows, so if the code does not exist, no product is updated at all.
        /// </summary>
        public static void AlteraNCM(String ncm, String cond)
        {
            ncm = MySqlHelper.EscapeString(ncm ?? String.Empty);
            clsAcessoDados.executar("update produto p, (select * from ncm where ncm = '" + ncm + "') n set p.ncm_codigo = '" + ncm + 
                "', p.ncm_alq_federal = n.nacional, p.ncm_alq_estadual = n.estadual where p.cod_prod in " + cond);
        }

        public static void AlteraST(String st, String cond)
        {
            // The ST value is escaped and quoted, and cond must be a parenthesized list of codes.
            clsAcessoDados.executar("UPDATE PRODUTO SET st_prod = '" + MySqlHelper.EscapeString(st ?? String.Empty) + "' WHERE cod_prod IN " + cond);
        }
        
        public static void AlteraGrupos(String grupo, String cond)
        {
            // The group id is written as quoted text, which MySQL converts for the numeric column.
            clsAcessoDados.executar("UPDATE PRODUTO SET id_grupo = '" + MySqlHelper.EscapeString(grupo ?? String.Empty) + "' WHERE cod_prod IN " + cond);
        }

        /// <summary>
        /// Atualiza os itens vendidos dos produtos passados como parametro
        /// </summary>
        /// <param name="objProds"></param>
        public static void AlteraImpostosItens(List<BLL.produto> objProds)
        {
            // Builds the IN list from the products' codes and delegates to the string overload.
            AlteraImpostosItens(BLL.util.getIDsICodigo(objProds));
        }

        public static void AlteraImpostosItens(String cond)
        {
            // Re-copies the description and fiscal fields from the product into items already
            // sold, matching item codes against either the main or the aux product code. Only
            // items after the fixed date cutoff are touched, and only those with no sat_cfe record
            // and either no nfce record or an nfce whose status is Offline or Digitacao.
            clsAcessoDados.executar("UPDATE itens i " +
                " INNER JOIN produto p ON (i.cod_prod = p.cod_prod OR i.cod_prod = p.cod_aux)" +
                " LEFT JOIN sat_cfe s ON i.num_seq_ped = s.num_seq_ped " +
                " LEFT JOIN nfce n ON i.num_seq_ped = n.num_seq_ped SET" +
                " i.desc_prod = p.desc_final_prod," +
                " i.ncm_codigo = p.ncm_codigo, " +
                " i.ncm_alq_federal = p.ncm_alq_federal, " +
                " i.ncm_alq_estadual = p.ncm_alq_estadual, " +
                " i.icms_origem = p.icms_origem," +
                " i.icms_cst = p.icms_cst, " +
                " i.icms_alq = p.icms_alq, " +
                " i.icms_st_mva = p.icms_st_mva," +
                " i.cest = p.cest," +
                " i.ipi_cst = p.ipi_cst," +
                " i.ipi_alq = p.ipi_alq," +
                " i.pis_cst = p.pis_cst," +
                " i.pis_alq = p.pis_alq," +
                " i.cofins_cst = p.cofins_cst," +
                " i.cofins_alq = p.cofins_alq," +
                " i.cfop_estadual = p.cfop_estadual," +
                " i.cfop_federal = p.cfop_federal," +
                " i.codigo_beneficio = p.codigo_beneficio," +
                " i.ind_escala = p.ind_escala," +
                " i.cnpj_fab = p.cnpj_fab " +
                " WHERE i.dt_hr_it > '2024-01-01' AND i.cod_prod IN " + cond +
                " AND s.id IS NULL AND (n.id IS NULL OR n.status = 'Offline' OR n.status = 'Digitacao')");
        }
        #endregion
    }
}
