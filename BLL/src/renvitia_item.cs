/*
 * An order line read from a database row and turned into a sale item by getItem. The product comes
 * from the same row through produto.retornaProduto. getItem changes that product's description and
 * prices before building the item.
 */
using System;
using System.Data;

namespace BLL
{
    public class renvitia_item
    {
        private long codigo;
        private int tabela;
        private decimal quantidade;
        private decimal preco;
        private decimal desconto;
        private int lugar;
        private string descAdd;
        private bool vinculado;
        private bool adicional;
        private produto objProduto;

        /// <summary>
        /// Each numeric column must hold a convertible value: Convert throws on DBNull or text that
        /// is not a number, and a missing column throws on access.
        /// </summary>
        public static renvitia_item retornaItem(DataRow row)
        {
            return
                new renvitia_item(
                    Convert.ToInt64(row["codigo"])
                    , Convert.ToInt32(row["tabela"])
                    , Convert.ToDecimal(row["quantidade"])
                    , Convert.ToDecimal(row["preco"])
                    , Convert.ToDecimal(row["desconto"])
                    , Convert.ToInt32(row["lugar"])
                    , row["descAdd"].ToString()
                    , FormataBD.Boolean(row["vinculado"])
                    , FormataBD.Boolean(row["adicional"])
                    , produto.retornaProduto(row)
                );
        }

        public renvitia_item(long codigo, int tabela, decimal quantidade, decimal preco, decimal desconto, int lugar, string descAdd, bool vinculado, bool adicional, produto objProduto)
        {
            this.codigo = codigo;
            this.tabela = tabela;
            this.quantidade = quantidade;
            this.preco = preco;
            this.desconto = desconto;
            this.lugar = lugar;
            this.descAdd = descAdd;
            this.vinculado = vinculado;
            this.adicional = adicional;
            this.objProduto = objProduto;
        }

        public long Codigo { get => codigo; set => codigo = value; }
        public int Tabela { get => tabela; set => tabela = value; }
        public decimal Quantidade { get => quantidade; set => quantidade = value; }
        public decimal Preco { get => preco; set => preco = value; }
        public decimal Desconto { get => desconto; set => desconto = value; }
        public int Lugar { get => lugar; set => lugar = value; }
        public string DescAdd { get => descAdd; set => descAdd = value; }
        public bool Vinculado { get => vinculado; set => vinculado = value; }
        public bool Adicional { get => adicional; set => adicional = value; }
        public produto ObjProduto { get => objProduto; set => objProduto = value; }

        /// <summary>
        /// Changes the attached product in place before wrapping it, and throws if ObjProduto is
        /// null.
        /// </summary>
        public item getItem(cliente objVendedor)
        {
            // Code 0 uses DescAdd alone as the description; otherwise a non-empty DescAdd is
            // prefixed, so "EXTRA" with "X-BURGER" gives "EXTRA X-BURGER".
            if (Codigo == 0)
                ObjProduto.Desc_final_prod = DescAdd;
            else if (!string.IsNullOrEmpty(DescAdd))
                ObjProduto.Desc_final_prod = DescAdd + " " + ObjProduto.Desc_final_prod;
            // All four price levels are set to Preco, so the item is priced at Preco whichever
            // tabela it uses.
            ObjProduto.Preco_vnd_prod =
                ObjProduto.Preco_vnd2_prod =
                ObjProduto.Preco_vnd3_prod =
                ObjProduto.Preco_vnd4_prod =
                Preco;
            // The bool flags become the integers 1 or 0 that item's Vinculado_it and
            // Vinculado_add_it expect.
            return new item(ObjProduto, objVendedor, Quantidade, tabela, string.Empty, false, lugar, null)
            { 
                Vinculado_it = Convert.ToInt32(vinculado)
                , Vinculado_add_it = Convert.ToInt32(adicional)
            };

        }
    }
}
