/*
 * Maps rows of a product price-change table into objects that carry the change code, date, cost
 * and sale values. Each row also builds its own produto from the same row through
 * produto.retornaProduto, so each row must hold the product's columns too.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace BLL
{
    public class alteracao_prod
    {
        //PROPRIEDADES
        private int cod_alt;
        public int Cod_alt { get { return cod_alt; } set { cod_alt = value; } }
        
        //PROPRIEDADES
        private produto objProd;
        public produto ObjProd { get { return objProd; } set { objProd = value; } }

        //PROPRIEDADES
        private DateTime data_alt;
        public DateTime Data_alt { get { return data_alt; } set { data_alt = value; } }

        //PROPRIEDADES
        private decimal vlr_cst_prod;
        public decimal Vlr_cst_prod { get { return vlr_cst_prod; } set { vlr_cst_prod = value; } }

        //PROPRIEDADES
        private decimal vlr_vnd_prod;
        public decimal Vlr_vnd_prod { get { return vlr_vnd_prod; } set { vlr_vnd_prod = value; } }

        //CONSTRUCTOR
        public alteracao_prod(string cod_alt, produto objProd, string data_alt, string vlr_cst_prod, string vlr_vnd_prod)
        {
            // TryParse leaves the out field at its default on bad or empty text: 0 here,
            // DateTime.MinValue for the date, 0 for the decimals.
            int.TryParse(cod_alt, out this.cod_alt);

            this.objProd = objProd;

            DateTime.TryParse(data_alt, out this.data_alt);

            decimal.TryParse(vlr_cst_prod, out this.vlr_cst_prod);
            decimal.TryParse(vlr_vnd_prod, out this.vlr_vnd_prod);
        }

        //RETORNA ALTERAÇÕES DE PRODUTO
        public List<alteracao_prod> retornaAlteracaoProdutos(System.Data.DataTable table)
        {
            // Needs an instance to be called even though it reads no fields. An empty table gives
            // an empty list.
            List<alteracao_prod> lista_alteracao_prod = new List<alteracao_prod>();

            foreach (DataRow row in table.Rows)
            {
                // Rows map one to one, in table order.
                lista_alteracao_prod.Add(this.retornaAlteracaoProduto(row));
            }

            return lista_alteracao_prod;
        }

        public alteracao_prod retornaAlteracaoProduto(DataRow row)
        {
            // A DBNull column turns into an empty string, which the constructor then parses to
            // zero or MinValue without throwing.
            return new alteracao_prod(row["cod_alt"].ToString(),
                                      produto.retornaProduto(row),
                                      row["data_alt"].ToString(),
                                      row["vlr_cst_prod"].ToString(),
                                      row["vlr_vnd_prod"].ToString());
        }
    }
}
