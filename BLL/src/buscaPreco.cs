/*
 * Copies a product's code, description, promotion flag, prices and Base64 photo into private
 * fields for a price lookup. With MemberSerialization.Fields, Json.NET writes these private fields
 * by name, since the class exposes no properties.
 */
using Newtonsoft.Json;

namespace BLL
{
    [JsonObject(MemberSerialization.Fields)]
    public class buscaPreco
    {
        private long codigo;
        private string descricao;
        private bool promocao;
        private decimal valor;
        private decimal valor_promocao;
        private string imagem;

        public buscaPreco(produto p)
        {
            this.codigo = p.Cod_prod;
            this.descricao = p.Desc_final_prod;
            this.promocao = p.getPromocaoVenda();
            this.valor = p.Preco_vnd_prod;
            // Always computed as sale price minus discount, for example 10.00 - 2.50 = 7.50,
            // whether or not promocao is true.
            this.valor_promocao = p.Preco_vnd_prod - p.Promocao_desconto;
            this.imagem = p.FotoBase64;
        }
    }
}
