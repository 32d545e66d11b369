/*
 * Reads and writes purchase invoice records. Listing and lookups run plain SQL through
 * clsAcessoDados, while saving a note, saving an item and deleting go through stored procedures
 * built with Procedure. Each procedure reports through an output msg parameter, and any value
 * other than ok is turned into a thrown Exception, so callers only see failure as an exception.
 * sp_grava_NF hands back the database-generated cod_nf through its out parameter and can attach
 * already-registered purchase packagings to that new note.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BLL;

namespace AcessoBD
{
    public class NotaFiscal : clsNegocios
    {
        /// <summary>
        /// Binds the base class to the nota_fiscal table with empty key and description column
        /// names; the listing below supplies its own column list.
        /// </summary>
        public NotaFiscal() : base("nota_fiscal", "", "") { }

        public override DataTable Select(string cond, string colunas_add, string limit)
        {
            // The aliases nf and f are defined by the join text added to cond on the next line, so
            // these columns and that join must change together.
            colunas = "cod_nf as Codigo, f.nome_cli as Fornecedor, nf.numero_nf as Numero, nf.dt_emissao_nf as 'Data Emissao', nf.dt_entrada_nf as 'Data Entrada', nf.vlr_total_nf as Total";
            // The caller's cond lands between the join and the ordering; order by 1 desc puts the
            // highest note code first.
            cond = " nf inner join cliente f on nf.cod_forn = f.cod_cli " + cond + " order by 1 desc ";
            return base.Select(cond, colunas_add, limit);
        }

        /// <summary>
        /// Deletes through sp_deleta_entrada_nf, passing the logged user's code; the method either
        /// returns true or throws, and never returns false.
        /// </summary>
        override public bool Delete(string cod)
        {
            Procedure pro = new Procedure("sp_deleta_entrada_nf");
            pro.AddIn("?cod", cod);
            pro.AddIn("?func", FormataBD.CodigoSP(BLL.Login.UltimoLogin));
            pro.AddOut("?msg", MySql.Data.MySqlClient.MySqlDbType.String);

            clsAcessoDados.executaStoredProcedure(pro.cmd);
            // Any msg other than the literal ok is reported as failure.
            if (pro.Get("?msg").ToString() != "ok")
                throw new Exception("Erro ao deletar Nota Fiscal!");

            return true;
        }

        /// <summary>
        /// Finds a note by supplier, number and series, with a null number or series searched as an
        /// empty string. The result is an empty table when nothing matches, so callers check the
        /// row count.
        /// </summary>
        public DataTable RetornaCodgio(int cod_forn, string numero, string serie)
        {
            return clsAcessoDados.executar("select cod_nf from nota_fiscal where cod_forn = " + cod_forn + " and numero_nf = '" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(numero ?? "") + "' and serie_nf = '" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(serie ?? "") + "'");
        }

        /// <summary>
        /// Matches on the note code cod_nf, whatever the parameter name says, and returns note and
        /// supplier columns together.
        /// </summary>
        public DataTable RetornaNota(string numero)
        {
            return clsAcessoDados.executar("select nf.*, f.* from nota_fiscal nf inner join cliente f on nf.cod_forn = f.cod_cli where nf.cod_nf = '" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(numero ?? "") + "'");
        }

        /// <summary>
        /// The left join keeps item rows whose product has no match, with the product columns null.
        /// </summary>
        public DataTable RetornaItens(string numero)
        {
            return clsAcessoDados.executar("select nf.*, p.* from nota_fiscal_itens nf left join produto p on nf.cod_prod = p.cod_prod where nf.cod_nf = '" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(numero ?? "") + "'");
        }

        /// <summary>
        /// Looks up a purchase packaging by its EAN together with its product; the inner join drops
        /// packagings without a product.
        /// </summary>
        public DataTable RetornaEmbalgemCompra(string ean_embalagem)
        {
            return clsAcessoDados.executar("select e.*, p.* from embalagem_compra e inner join produto p on p.cod_prod = e.cod_prod where e.ean_emb_comp = '" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(ean_embalagem ?? "") + "'");
        }

        /// <summary>
        /// numero is sent in and out, but only cod_nf is read back, so any change the procedure
        /// makes to numero does not reach the caller.
        /// </summary>
        public void sp_grava_NF(
            int numero, int serie, int forn, decimal bc_icms_st, decimal vlr_icms_st, decimal bc_icms, decimal vlr_icms, decimal vlr_ipi, decimal vlr_frete, decimal vlr_seguro, decimal vlr_despesa,
            decimal total_prod, decimal total_imposto, decimal total_desconto, decimal total_nota, DateTime dt_emissao, out int cod_nf, List<int> codigosEmb)
        {
            Procedure pro = new Procedure("sp_grava_nf");
            pro.AddInOut("?numero", numero);
            pro.AddIn("?serie", serie);
            pro.AddIn("?forn", forn);
            pro.AddIn("?bc_icms_st", bc_icms_st);
            pro.AddIn("?vlr_icms_st", vlr_icms_st);
            pro.AddIn("?bc_icms", bc_icms);
            pro.AddIn("?vlr_icms", vlr_icms);
            pro.AddIn("?vlr_ipi", vlr_ipi);
            pro.AddIn("?vlr_frete", vlr_frete);
            pro.AddIn("?vlr_seguro", vlr_seguro);
            pro.AddIn("?vlr_despesa", vlr_despesa);
            pro.AddIn("?total_prod", total_prod);
            pro.AddIn("?total_imposto", total_imposto);
            pro.AddIn("?total_desconto", total_desconto);
            pro.AddIn("?total_nota", total_nota);
            pro.AddIn("?dt_emissao", dt_emissao);
            pro.AddOut("?cod_nf", MySql.Data.MySqlClient.MySqlDbType.Int32);
            pro.AddOut("?msg", MySql.Data.MySqlClient.MySqlDbType.String);

            clsAcessoDados.executaStoredProcedure(pro.cmd);

            if (pro.Get("?msg").ToString() != "ok")
                throw new Exception("Erro ao gravar Nota Fiscal!");

            // Reached only after msg is ok, so cod_nf is assigned only on success; on failure the
            // exception ends the call first.
            cod_nf = Convert.ToInt32(pro.Get("?cod_nf"));

            // Links the listed packaging rows to the new note in a separate statement that runs
            // after the procedure. It is skipped for a null or empty list.
            if (codigosEmb != null && codigosEmb.Count > 0)
                clsAcessoDados.executar("update embalagem_compra set cod_nf = " + cod_nf + " where cod_emb_comp in " + util.getIDs(codigosEmb));
                
        }

        /// <summary>
        /// Saves one note item through sp_grava_nf_item. cod is sent in and out, but its output is
        /// not read here. The old cost and sale prices are sent alongside the new ones.
        /// </summary>
        public void sp_grava_item(DateTime emissao, int cod, string produto, string cCest, string cNcm, int cForn, decimal qtd_emb, decimal qtd_por_emb, decimal qtd, decimal vlr_unit, decimal vlr_total,
            decimal bc_icms, decimal alq_imcs, decimal vlr_imcs, decimal alq_ipi, decimal vlr_ipi, decimal vlr_desconto, int altera_preco, decimal vlr_cst_prod, decimal vlr_vnd_prod, decimal bc_st,
            decimal vlr_st, decimal vlr_fcp_st, decimal custo_antigo, decimal venda_antigo, string motivo_estoque, cliente objFunc, decimal vlr_icms_deson)
        {
            Procedure pro = new Procedure("sp_grava_nf_item");
            pro.AddIn("?emissao", emissao);
            pro.AddInOut("?cod", cod);
            pro.AddIn("?produto", produto);
            pro.AddIn("?cCest", cCest);
            pro.AddIn("?cNcm", cNcm);
            pro.AddIn("?cForn", cForn);

            pro.AddIn("?qtd_emb", qtd_emb);
            pro.AddIn("?qtd_por_emb", qtd_por_emb);
            pro.AddIn("?qtd", qtd);
            pro.AddIn("?vlr_unit", vlr_unit);
            pro.AddIn("?vlr_total", vlr_total);
            
            pro.AddIn("?bc_icms", bc_icms);
            pro.AddIn("?alq_icms", alq_imcs);
            pro.AddIn("?vlr_icms", vlr_imcs);
            pro.AddIn("?alq_ipi", alq_ipi);
            pro.AddIn("?vlr_ipi", vlr_ipi);
            pro.AddIn("?vlr_desconto", vlr_desconto);
            pro.AddIn("?altera_preco", altera_preco);
            pro.AddIn("?vlr_cst_prod", vlr_cst_prod);
            pro.AddIn("?vlr_vnd_prod", vlr_vnd_prod);
            pro.AddIn("?bc_st", bc_st);
            pro.AddIn("?vlr_st", vlr_st);
            pro.AddIn("?vlr_fcp_st", vlr_fcp_st);
            pro.AddIn("?custo_antigo", custo_antigo);
            pro.AddIn("?venda_antigo", venda_antigo);
            // A null user becomes a null parameter; AddInCod decides which code types are sent.
            pro.AddInCod("?func", objFunc);
            pro.AddIn("?motivo_ae", motivo_estoque);
            // Lot and expiry date are always sent as null from this method.
            pro.AddIn("?lote", null);
            pro.AddIn("?data_vencimento", null);
            pro.AddIn("?vlr_icms_deson", vlr_icms_deson);

            pro.AddOut("?msg", MySql.Data.MySqlClient.MySqlDbType.String);


            clsAcessoDados.executaStoredProcedure(pro.cmd);

            if (pro.Get("?msg").ToString() != "ok")
                throw new Exception("Erro ao gravar Item da Nota Fiscal!");
        }
    }
}
