/*
 * Loads, saves and costs recipes. A recipe belongs to a product and lists other products as items,
 * and those items may have recipes of their own. Loading recurses through carregaItens so costs
 * are built bottom-up. Salvar writes the header and then replaces all items. analiseReceitas
 * recomputes costs in a scratch table. The baixa methods fill receita_temp before sp_receita_baixa
 * and a stock update run over it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BLL;
using MySql.Data.MySqlClient;

namespace AcessoBD
{
    public class receitaDAO : clsNegocios
    {
        public receitaDAO() : base("receita", "cod_receita", "") { }

        /// <summary>
        /// Expects product, stock and recipe columns in one row, as the query in
        /// retornaReceita(string) returns them.
        /// </summary>
        static public receita retornaReceita(DataRow row)
        {
            return new receita(row["cod_receita"].ToString(), produto.retornaProduto(row), row["modo_fazer_receita"].ToString(),
                row["qtd_receita"].ToString(), row["dt_inclusao_receita"].ToString(), row["dt_alteracao_receita"].ToString(), FormataBD.Boolean(row["baixa_venda"].ToString()), row["estoque_prod"].ToString());
        }

        /// <summary>
        /// Item form of the mapping: the row also carries the receita_itens code and quantity, as
        /// retornaReceitas returns them.
        /// </summary>
        static public receita retornaReceitaItens(DataRow row)
        {
            return new receita(row["cod_receita"].ToString(), produto.retornaProduto(row), row["qtd_receita"].ToString(), row["cod_receita_itens"].ToString(), row["qtd_prod_receita_itens"].ToString(), row["estoque_prod"].ToString());
        }

        static public List<receita> retornaReceitaItens(DataTable table)
        {
            List<receita> lista = new List<receita>();
            foreach (DataRow row in table.Rows)
            {
                lista.Add(retornaReceitaItens(row));
            }

            return lista;
        }

        override public DataTable Select(string cond, string colunas_add, string limit)
        {
            if (colunas_add == string.Empty)
            {
                // Margin is (sale / cost - 1) * 100, so cost 4 and sale 6 give 50.
                colunas = "p.cod_prod as Codigo, p.desc_final_prod as Descricao, p.preco_cst_prod as 'Preco Custo', FORMAT((p.preco_vnd_prod / p.preco_cst_prod - 1) * 100, 0) as 'Margem %', p.preco_vnd_prod as 'Preco de Venda', e.estoque_prod as Estoque, r.cod_receita as 'Codigo Receita' ";
            }
            else
            {
                colunas = "";
            }

            // The right join lists every product that has a stock row, with or without a recipe.
            // Products with a recipe sort first, then by product code.
            cond = " r right join produto p on p.cod_prod = r.cod_prod inner join estoque e on p.cod_prod = e.cod_prod " + cond + " order by IF(r.cod_receita is null, 1, 0), p.cod_prod";
            return base.Select(cond, colunas_add, limit);
        }

        /// <summary>
        /// cod is a product code: its recipe code is looked up, and the recipe is deleted with its
        /// items. A product with no recipe gives no row, and reading Rows[0] throws.
        /// </summary>
        override public bool Delete(string cod)
        {
            deletar(clsAcessoDados.executar("select cod_receita from receita where cod_prod = '" + MySqlHelper.EscapeString(cod ?? "") + "'").Rows[0][0].ToString());
            return true;
        }

        /// <summary>
        /// Returns null only when the product does not exist; carregaItens loads items only when
        /// the recipe code is positive.
        /// </summary>
        static public receita retornaReceita(string cod_prod)
        {
            DataTable table = clsAcessoDados.executar("select p.*, e.*, r.* from produto p left join estoque e on p.cod_prod = e.cod_prod left join receita r on p.cod_prod = r.cod_prod where p.cod_prod = '" + MySqlHelper.EscapeString(cod_prod ?? "") + "'");

            if (table.Rows.Count > 0)
            {
                receita objReceita = retornaReceita(table.Rows[0]);
                carregaItens(objReceita);
                return objReceita;
            }

            return null;
        }

        /// <summary>
        /// Works depth-first, so each item's own recipe is loaded before calculaCustoUnitario runs
        /// on its parent. An item whose recipe code is not positive ends the recursion there.
        /// </summary>
        static private void carregaItens(receita objReceita)
        {
            if (objReceita.Cod_receita > 0)
            {
                objReceita.ObjItens = retornaReceitas(objReceita.Cod_receita);
                foreach (receita item in objReceita.ObjItens)
                {
                    carregaItens(item);
                }

                objReceita.calculaCustoUnitario();
            }
        }

        static public List<receita> retornaReceitas(int cod_receita)
        {
            // Items are the receita_itens rows of this recipe, each joined to its product, its
            // stock and that product's own recipe.
            return retornaReceitaItens(clsAcessoDados.executar("select p.*, e.*, r.*, ri.* from produto p left join estoque e on p.cod_prod = e.cod_prod left join receita_itens ri on p.cod_prod = ri.cod_prod left join receita r on p.cod_prod = r.cod_prod where ri.cod_receita = '" + cod_receita.ToString() + "'"));
        }

        static public void Salvar(receita objReceita)
        {
            // The header is written first so a new recipe has its code before its items are
            // written.
            if (objReceita.Cod_receita == 0)
            {
                Insert(objReceita);
            }
            else
            {
                Update(objReceita);
            }

            InsertItens(objReceita);
        }

        static private void Insert(receita objReceita)
        {
            // The recipe insert and the product cost update run in one transaction. The new code
            // is read right after it so InsertItens can use it.
            clsAcessoDados.TransactionExecute(
                  "INSERT INTO receita VALUES(null, " + objReceita.ObjProd.Cod_prod.ToString() + ", '" + MySqlHelper.EscapeString(objReceita.Modo_fazer ?? "") + "', " + FormataBD.Decimal(objReceita.Qtd_receita) + ", DATE(NOW()), null, " + FormataBD.Boolean(objReceita.Baixa_venda) + ")",
                  "UPDATE produto SET preco_cst_prod = " + FormataBD.Decimal(objReceita.ObjProd.Preco_cst_prod) + " WHERE cod_prod = " + objReceita.ObjProd.Cod_prod.ToString());
            
            objReceita.Cod_receita = clsAcessoDados.TransactionExecuteLastId();
        }

        static private void Update(receita objReceita)
        {
            // One multi-table statement updates the recipe and its product's cost together.
            clsAcessoDados.executar("update receita r, produto p set r.modo_fazer_receita = '" + MySqlHelper.EscapeString(objReceita.Modo_fazer ?? "") + "', r.qtd_receita = " + FormataBD.Decimal(objReceita.Qtd_receita) + ", r.dt_alteracao_receita = DATE(NOW()) , p.preco_cst_prod = " + FormataBD.Decimal(objReceita.ObjProd.Preco_cst_prod) + ", baixa_venda = " + FormataBD.Boolean(objReceita.Baixa_venda) + " where r.cod_prod = p.cod_prod and r.cod_receita = " + objReceita.Cod_receita.ToString());
        }

        static private void InsertItens(receita objReceita)
        {
            List<String> listaSQL = new List<String>();

            // Every existing item is deleted and the current list is reinserted in one
            // transaction, so an empty ObjItens leaves the recipe with no items.
            listaSQL.Add("delete from receita_itens where cod_receita = " + objReceita.Cod_receita.ToString());

            foreach (receita item in objReceita.ObjItens)
            {
                listaSQL.Add("insert into receita_itens values(null, " + objReceita.Cod_receita.ToString() + ", " + item.ObjProd.Cod_prod.ToString() + ", " + FormataBD.Decimal(item.Qtd_prod_receita) + ")");
            }

            clsAcessoDados.TransactionExecute(listaSQL);
        }

        static public DataTable analiseReceitas()
        {
            // The scratch table holds one row per recipe with a null new cost. Rows are walked in
            // cod_receita order, and each new cost is written back before the next recipe is
            // computed.
            foreach(DataRow item in clsAcessoDados.executar(@"DROP TABLE IF EXISTS analisaReceitaTemp; CREATE TABLE analisaReceitaTemp SELECT p.cod_prod, r.cod_receita, cast(null as double) as novo, true as pendente FROM produto p INNER JOIN receita r ON p.cod_prod = r.cod_prod ORDER BY r.cod_receita;SELECT * FROM analisaReceitaTemp;").Rows)
            {
                int receita = (int) item["cod_receita"];
                // Sums, per item, the new cost if one is already computed (otherwise the current
                // cost), divided by the package size (at least 1) and multiplied by the item
                // quantity, then divides by the recipe quantity. Cost 10, package 5 and quantity 2
                // give 4; with recipe quantity 2 the result is 2.
                object valor = clsAcessoDados.executar("SELECT SUM(IFNULL(t.novo, p.preco_cst_prod) / GREATEST(1, p.tam_emb_prod) * ri.qtd_prod_receita_itens) / r.qtd_receita as novo FROM produto p INNER JOIN receita_itens ri ON ri.cod_prod = p.cod_prod INNER JOIN receita r ON r.cod_receita = ri.cod_receita LEFT JOIN analisaReceitaTemp t ON t.cod_prod = p.cod_prod WHERE ri.cod_receita = " + receita).Rows[0][0];
                // A recipe without items sums to null, so its new cost stays null and the final
                // filter drops it.
                if (valor == DBNull.Value)
                    continue;
                decimal novo = Convert.ToDecimal(valor);
                clsAcessoDados.executar("UPDATE analisaReceitaTemp SET pendente = false, novo = ROUND(" + FormataBD.Decimal(novo) + ", 4) WHERE cod_receita = " + receita);
            }

            // Lists only products whose cost changes by at least 0.01, ordered by the sixth
            // column, the difference. The new sale price keeps the old sale/cost ratio: cost 4,
            // sale 6 and new cost 5 give 7.5.
            return clsAcessoDados.executar("select p.cod_prod as 'Codigo Produto', p.desc_final_prod as Descricao, FORMAT(p.preco_cst_prod, 4) as 'Custo Antigo R$', ROUND((p.preco_vnd_prod / p.preco_cst_prod * 100) - 100, 0) as 'Margem Antigo', FORMAT(p.preco_vnd_prod, 2) as 'Venda Antigo R$', FORMAT(ROUND(t.novo - p.preco_cst_prod, 4), 4) as 'Diferenca R$', ROUND(t.novo, 4) as 'Custo Novo R$', ROUND((p.preco_vnd_prod / p.preco_cst_prod * 100) - 100, 2) as 'Margem', ROUND((p.preco_vnd_prod / p.preco_cst_prod) * t.novo, 2) as 'Venda Nova R$' from analisaReceitaTemp t inner join produto p on t.cod_prod = p.cod_prod where ABS(t.novo - p.preco_cst_prod) >= 0.01 order by 6 desc");
        }

        static public void deletar(string cod)
        {
            // Items are deleted before the header, inside one transaction.
            clsAcessoDados.TransactionExecute(
                "delete from receita_itens where cod_receita = '" + MySqlHelper.EscapeString(cod ?? "") + "'",
                "delete from receita where cod_receita = '" + MySqlHelper.EscapeString(cod ?? "") + "'"
                );
        }

        static public void atualizarPrecos(string codigo, decimal custo)
        {
            clsAcessoDados.executar("update produto set preco_cst_prod = " + FormataBD.Decimal(custo) + " where cod_prod = '" + MySqlHelper.EscapeString(codigo ?? "") + "'");
        }

        static public void atualizarPrecos(string codigo, decimal custo, decimal venda)
        {
            clsAcessoDados.executar("update produto set preco_cst_prod = " + FormataBD.Decimal(custo) + ", preco_vnd_prod = " + FormataBD.Decimal(venda) + " where cod_prod = '" + MySqlHelper.EscapeString(codigo ?? "") + "'");
        }

        public void AlterarItens(int cod_receita_itens, string qtd)
        {
            // cod_receita_itens is an item row code, not a recipe code.
            clsAcessoDados.executar("update receita_itens set qtd_prod_receita_itens = '" + MySqlHelper.EscapeString(qtd ?? "") + "' where cod_receita_itens = " + cod_receita_itens);
        }

        public void DeletarItens(int cod_receita_itens)
        {
            clsAcessoDados.executar("delete from receita_itens where cod_receita_itens = " + cod_receita_itens);
        }

        /// <summary>
        /// objFunc must not be null, because baixaReceita writes its code to the adjustment log for
        /// back-office runs.
        /// </summary>
        static public void baixaReceitaRetaguarda(produto objProd, bool desmontar, cliente objFunc)
        {

            // Se vai desmontar, multiplica a quantidade por -1
            if (desmontar)
            {
                // The sign change is made on the caller's product object and remains there after
                // the call.
                objProd.Qtd_min_prod *= -1;
            }

            string insert = "INSERT INTO receita_temp VALUES(" + objProd.Cod_prod + ", " + FormataBD.Decimal(objProd.Qtd_min_prod) + ");";

            clsAcessoDados.executar("DROP TABLE IF EXISTS receita_temp;CREATE TABLE receita_temp(cod_prod LONG, qtd_prod DECIMAL(30,10));" + insert);
            baixaReceita(true, objFunc);

        }

        static public void baixaReceitaVendaCancelamento()
        {
            // Each product with a sale-triggered recipe and nonzero stock gets its stock negated
            // as the quantity, so stock -3 gives 3.
            string insert = "INSERT INTO receita_temp SELECT e.cod_prod, -e.estoque_prod FROM produto p INNER JOIN receita r ON p.cod_prod = r.cod_prod INNER JOIN estoque e ON p.cod_prod = e.cod_prod WHERE r.baixa_venda = TRUE AND e.estoque_prod <> 0;";

            clsAcessoDados.executar("DROP TABLE IF EXISTS receita_temp;CREATE TABLE receita_temp(cod_prod LONG, qtd_prod DECIMAL(30,10));" + insert);
            baixaReceita(false, null);
        }

        static private void baixaReceita(Boolean retaguarda, cliente objFunc)
        {
            // sp_receita_baixa must leave stt at 1. After it, the adjustment log and the stock
            // update run in one transaction, each summing receita_temp per product and rounding to
            // 4 places.
            Procedure pro = new Procedure("sp_receita_baixa");
            pro.AddIn("?retaguarda", retaguarda);
            pro.AddInOut("?stt", 1);

            clsAcessoDados.executaStoredProcedure(pro.cmd);

            if (Convert.ToInt16(pro.Get("?stt")) != 1)
                throw new Exception("Erro ao baixar receita do produto!");

            // The log insert runs before the update so it records the stock before the change and
            // that stock plus the quantity.
            clsAcessoDados.TransactionExecute(
                "INSERT INTO estoque_ajustes SELECT null, e.cod_prod, NOW(), t.qtd, 'Receita " + (retaguarda ? " Retaguarda" : " Venda") + "', e.estoque_prod, e.estoque_prod + t.qtd, " + (retaguarda ? objFunc.Cod_cli.ToString() : "null") + ", null, null, null FROM estoque e INNER JOIN(SELECT cod_prod, ROUND(SUM(qtd_prod), 4) AS qtd FROM receita_temp GROUP BY cod_prod) AS t ON e.cod_prod = t.cod_prod",
                "UPDATE estoque e INNER JOIN (SELECT cod_prod, ROUND(SUM(qtd_prod), 4) as qtd FROM receita_temp GROUP BY cod_prod) as t ON e.cod_prod = t.cod_prod SET e.estoque_prod = e.estoque_prod + t.qtd");
        }

        public static List<long> receitasBaixaVenda()
        {
            // Returns the product codes of recipes flagged baixa_venda; Field<long> requires the
            // first column to arrive as a 64-bit integer.
            return clsAcessoDados.executar("select cod_prod from receita where baixa_venda = TRUE").AsEnumerable().Select(r => r.Field<long>(0)).ToList<long>();
        }
    }
}
