/*
 * A button-group node that wraps a grupo and holds optional subgroup lists plus ProdutoTouch items
 * built from DataRows. Descriptions and colours come from the wrapped grupo. getList merges
 * subgroups and products into one list of ButtonGrupoProduto.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BLL
{
    public class GrupoTouch : ButtonGrupoProduto
    {
        private grupo objGrupo;
        private List<GrupoTouch> objGrupos;
        private List<GrupoTouch> objSubgrupos;
        private List<ProdutoTouch> objProdutos = new List<ProdutoTouch>();

        public static string getDoDia()
        {
            return "DO DIA";
        }

        /// <summary>
        /// The product list is set to null here, so addProduto and getList cannot be used on the
        /// group this returns.
        /// </summary>
        public static GrupoTouch getAdd()
        {
            GrupoTouch gt = new GrupoTouch();
            gt.objGrupo = new grupo();
            gt.objGrupo.Categoria = true;
            gt.objProdutos = null;

            return gt;
        }

        public grupo ObjGrupo { get => objGrupo; set => objGrupo = value; }
        public List<ProdutoTouch> ObjProdutos { get => objProdutos; set => objProdutos = value; }
        public List<GrupoTouch> ObjGrupos { get => objGrupos; set => objGrupos = value; }
        public List<GrupoTouch> ObjSubgrupos { get => objSubgrupos; set => objSubgrupos = value; }

        public void addProduto(DataRow row)
        {
            // Rows with an empty "prod" cell are skipped. ObjGrupo must be set with a non-null
            // Remove_prod, and any text equal to Remove_prod is removed from the description.
            if (row["prod"].ToString() != string.Empty)
                objProdutos.Add(new ProdutoTouch(this, Convert.ToInt64(row["prod"].ToString()), this.objGrupo.Remove_prod.Length > 0 ? row["pdesc"].ToString().Replace(this.objGrupo.Remove_prod, string.Empty) : row["pdesc"].ToString(), row["pcor"].ToString(), row["pordem"].ToString()));
        }

        public List<ButtonGrupoProduto> getList()
        {
            if (objSubgrupos == null)
                return objProdutos.Cast<ButtonGrupoProduto>().ToList();
            else
                return objSubgrupos.Cast<ButtonGrupoProduto>().Union(objProdutos.Cast<ButtonGrupoProduto>()).ToList();
        }

        public string getDescricao()
        {
            return ObjGrupo.Nome;
        }

        public string getCor()
        {
            return ObjGrupo.Cor;
        }
    }
}
