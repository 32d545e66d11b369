/*
 * One answer option of a question, optionally backed by a produto whose name and prices it then
 * controls. Four price levels, valor to valor4, are chosen by table index in getPreco. Only the
 * product, name, description and four prices go to JSON. id and the selection count
 * Qtd_selecionada stay local.
 */
using Newtonsoft.Json;
using System;


namespace BLL
{
    [JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class pergunta_resposta : ICloneable
    {
        int id;
        [JsonProperty(PropertyName = "produto")]
        produto objProduto;
        [JsonProperty(PropertyName = "nome")]
        string nome;
        [JsonProperty(PropertyName = "descricao")]
        string descricao;
        [JsonProperty(PropertyName = "valor")]
        decimal valor;
        [JsonProperty(PropertyName = "valor2")]
        decimal valor2;
        [JsonProperty(PropertyName = "valor3")]
        decimal valor3;
        [JsonProperty(PropertyName = "valor4")]
        decimal valor4;
        int qtd_selecionada;


        public pergunta_resposta()
        {

        }
        /// <summary>
        /// The order matters: the ObjProduto setter first copies the product's name and price. Nome
        /// is then ignored because a product is set. The parsed valor replaces the copied price.
        /// Finally the answer's four prices overwrite the product's, with its promotional discount
        /// zeroed, changing the product object passed in. Convert.ToDecimal throws on bad valor,
        /// while bad valor2 to valor4 become 0.
        /// </summary>
        public pergunta_resposta(produto objProduto, string nome, string descricao, string valor, string valor2, string valor3, string valor4)
        {
            ObjProduto = objProduto;
            Nome = nome;
            this.descricao = descricao;
            this.valor = Convert.ToDecimal(valor);
            decimal.TryParse(valor2, out this.valor2);
            decimal.TryParse(valor3, out this.valor3);
            decimal.TryParse(valor4, out this.valor4);
            if (objProduto != null)
            {
                ObjProduto.Promocao_desconto = 0;
                objProduto.Preco_vnd_prod = this.valor;
                objProduto.Preco_vnd2_prod = this.valor2;
                objProduto.Preco_vnd3_prod = this.valor3;
                objProduto.Preco_vnd4_prod = this.valor4;
            }
        }

        public string Cod_Prod
        {
            get { return objProduto != null ? objProduto.Cod_prod.ToString() : string.Empty; }
        }
        public string Nome
        {
            get { return nome; }
            // While a product is attached, the name stays the product's Desc_final_prod and
            // assignments are dropped.
            set { nome = objProduto == null ? value : nome; }
        }
        public decimal Valor { get => valor; set => valor = value; }
        public decimal Valor2 { get => valor2; set => valor2 = value; }
        public decimal Valor3 { get => valor3; set => valor3 = value; }
        public decimal Valor4 { get => valor4; set => valor4 = value; }
        public int Id { get => id; set => id = value; }
        public produto ObjProduto
        {
            get { return objProduto; }
            // Assigning null is ignored, so an attached product cannot be removed through this
            // setter.
            set
            {
                if (value != null)
                {
                    objProduto = value;
                    nome = objProduto.Desc_final_prod;
                    valor = ObjProduto.Preco_vnd_prod;
                }
            }
        }
        public int Qtd_selecionada { get => qtd_selecionada; set => qtd_selecionada = value; }
        public string Descricao { get => descricao; set => descricao = value; }

        /// <summary>
        /// Maps 1, 2 and 3 to valor2, valor3 and valor4; 0 and any other number, for example 5,
        /// fall back to valor.
        /// </summary>
        public decimal getPreco(int tabela)
        {
            switch (tabela)
            {
                case 1:
                    return valor2;
                case 2:
                    return valor3;
                case 3:
                    return valor4;
                default:
                    return valor;
            }
        }
        public object Clone()
        {
            // The product is cloned too, so price changes made on the copy's product do not reach
            // the original.
            pergunta_resposta r = (pergunta_resposta)MemberwiseClone();
            if (objProduto != null)
                r.objProduto = (produto)objProduto.Clone();
            return r;
        }
    }
}
