/*
 * Pairs a produto with its price inside a combo. JSON is opt-in, so only the product and price are
 * serialized, under "produto" and "preco_item"; the id and combo code are not.
 */
using Newtonsoft.Json;
using System;

namespace BLL
{
    [JsonObject(MemberSerialization.OptIn)]
    public class combo_item : ICloneable
    {
        private int id;
        private Int64 cod_prod_combo;

        [JsonProperty(PropertyName = "produto")]
        private produto objProd;

        [JsonProperty(PropertyName = "preco_item")]
        private decimal preco_item;

        public combo_item()
        {
        }

        /// <summary>
        /// Convert throws on text that is not a number. The passed produto is changed in place: its
        /// discount is zeroed and all four sale prices are set to the item price, so any other
        /// holder of that produto sees these values. The three-argument constructor leaves the
        /// product untouched.
        /// </summary>
        public combo_item(string id, string cod_prod_combo, produto objProd, string preco_item)
        {
            this.id = Convert.ToInt32(id);
            this.cod_prod_combo = Convert.ToInt64(cod_prod_combo);
            this.objProd = objProd;
            this.preco_item = Convert.ToDecimal(preco_item);


            objProd.Promocao_desconto = 0;
            objProd.Preco_vnd_prod = objProd.Preco_vnd2_prod = objProd.Preco_vnd3_prod = objProd.Preco_vnd4_prod = this.preco_item;
        }

        public combo_item(Int64 cod_prod_combo, produto objProd, decimal preco_item)
        {
            this.cod_prod_combo = cod_prod_combo;
            this.objProd = objProd;
            this.preco_item = preco_item;
        }



        public int Id { get => id; set => id = value; }
        public Int64 Cod_prod_combo { get => cod_prod_combo; set => cod_prod_combo = value; }
        public produto ObjProd { get => objProd; set => objProd = value; }

        /// <summary>
        /// Returns 0 when no product is attached. Descricao likewise falls back to an empty string.
        /// </summary>
        public Int64 Codigo
        {
            get
            {
                if (ObjProd != null)
                    return ObjProd.Cod_prod;
                else
                    return 0;
            }
        }

        public String Descricao
        {
            get
            {
                if (ObjProd != null)
                    return ObjProd.Desc_final_prod;
                else
                    return string.Empty;
            }
        }

        public decimal Preco_item { get => preco_item; set => preco_item = value; }


        /// <summary>
        /// MemberwiseClone alone would share the produto reference, so the copy takes the object
        /// returned by produto.Clone instead.
        /// </summary>
        public object Clone()
        {
            combo_item result = (combo_item)this.MemberwiseClone();
            if (ObjProd != null)
                result.ObjProd = (produto)ObjProd.Clone();
            return result;
        }
    }
}
