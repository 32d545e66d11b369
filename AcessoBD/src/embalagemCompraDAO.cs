/*
 * Maps purchase packagings, each tying a description and an EAN to a product and an entry
 * quantity, to embalagem_compra rows. Lookups join produto. save and Insert write positional
 * INSERT values, and NotaFiscal.sp_grava_NF later fills cod_nf.
 */
using System;
using System.Data;
using System.Linq;
using BLL;
using MySql.Data.MySqlClient;

namespace AcessoBD
{
    public class embalagemCompraDAO : clsNegocios
    {
        public embalagemCompraDAO() : base("embalagem_compra", "cod_emb_comp", "desc_emb_comp") { }

        /// <summary>
        /// Builds the whole query here instead of calling base.Select. limit is appended directly
        /// after the ordering, so it must carry its own leading space and keyword.
        /// </summary>
        public override DataTable Select(string cond, string colunas_add, string limit)
        {
            cond = "select cod_emb_comp as Codigo, desc_emb_comp as 'Descricao Forn', ean_emb_comp as 'EAN Embalagem', e.cod_prod as 'Codigo Prod', desc_final_prod as 'Descricao Prod', qtd_entrada_emb_comp as 'Quantidade Entrada', modoVincula as 'Modo vinculacao', dt_cad as 'Data de Cadastro', IF(produto_automatico = 1, 'Sim', 'Não') as 'Produto Automatico', cod_nf as NFe from embalagem_compra e left join produto p on e.cod_prod = p.cod_prod " + cond + " order by cod_emb_comp desc" + limit;
            return clsAcessoDados.executar(cond);
        }

        /// <summary>
        /// The inner join means a packaging whose product is missing is not found.
        /// </summary>
        public override DataTable RetornaUm(string codigo)
        {
            return clsAcessoDados.executar("select e.*, p.desc_final_prod from embalagem_compra e inner join produto p on e.cod_prod = p.cod_prod where cod_emb_comp = '" + MySqlHelper.EscapeString(codigo ?? "") + "'");
        }

        /// <summary>
        /// Matches the text against either the packaging code or the EAN and maps only the first
        /// row; returns null when nothing matches.
        /// </summary>
        static public embalagem_compra retornaUm(string codigo)
        {
            DataTable tbl = clsAcessoDados.executar("select e.*, p.* from embalagem_compra e inner join produto p on e.cod_prod = p.cod_prod where cod_emb_comp = '" + MySqlHelper.EscapeString(codigo ?? "") + "' or ean_emb_comp = '" + MySqlHelper.EscapeString(codigo ?? "") + "'");

            if (tbl.Rows.Count > 0)
                return embalagem_compra.retornaUm(tbl.Rows[0]);

            return null;
        }

        static public void save(embalagem_compra objEmb)
        {
            // Code 0 marks a new packaging. Insert columns are positional, with cod_nf null and
            // the automatic flag 0. The update path leaves the EAN unchanged.
            if (objEmb.Cod_emb_comp == 0)
				clsAcessoDados.executar("insert into embalagem_compra values (null, '" + textoSQL(objEmb.Desc_emb_comp) + "', '" + textoSQL(objEmb.Ean_emb_comp) + "', " + objEmb.ObjProd.Cod_prod + ", " + FormataBD.Decimal(objEmb.Qtd_entrada_emb_comp) + ", null, 0, now(), " + ((int) objEmb.ModoVincula) + ")");
            else
            {

                clsAcessoDados.executar("update embalagem_compra set cod_prod = " + objEmb.ObjProd.Cod_prod + ", qtd_entrada_emb_comp = " + FormataBD.Decimal(objEmb.Qtd_entrada_emb_comp) + ", desc_emb_comp = '" + textoSQL(objEmb.Desc_emb_comp) + "', modoVincula = " + ((int) objEmb.ModoVincula) + " where cod_emb_comp = " + objEmb.Cod_emb_comp);
            }
        }

        static public int Insert(NFeEntradaItem nfeItem, cliente objForn)
        {                 
            // The insert and select last_insert_id() run as one batch, and the new id is taken
            // from the first cell; the link mode is stored as 0.
            return Convert.ToInt32(clsAcessoDados.executar("INSERT INTO embalagem_compra VALUES(null, '" + textoSQL(nfeItem.XProd) + "', '" + textoSQL(nfeItem.CEmbalagemSistema) + "', " + nfeItem.ObjProduto.Cod_prod.ToString() + ", " + FormataBD.Decimal(nfeItem.QPorEmbalagem) + ", null, " + Convert.ToInt32(nfeItem.CadastroAutomatico).ToString() + ", now(), 0);select last_insert_id();").Rows[0][0]);
        }

        static private string textoSQL(object valor)
        {
            // Convert.ToString turns a null object into an empty string before escaping.
            return MySqlHelper.EscapeString(Convert.ToString(valor) ?? "");
        }
    }
}
