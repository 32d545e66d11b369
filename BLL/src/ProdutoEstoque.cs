/*
 * Holds one product's stock data: identifiers, description, minimum stock, cost and sale prices,
 * several saldo fields and the current balance. The JsonProperty attributes make Json.NET read and
 * write desc_prod, qtd_min_prod, both prices and saldo under other JSON names, so saldo travels as
 * estoqueAtual.
 */
using Newtonsoft.Json;
using System;

namespace BLL
{
    public class ProdutoEstoque
    {
        public long id { get; set; }
        public long grupoId { get; set; }
        public long cod_prod { get; set; }

        [JsonProperty("descricao")]
        public string desc_prod { get; set; }

        [JsonProperty("estoqueMinimo")]
        public decimal qtd_min_prod { get; set; }

        [JsonProperty("preco_custo")]
        public decimal preco_cst_prod { get; set; }

        [JsonProperty("preco_venda")]
        public decimal preco_vnd_prod { get; set; }

        public DateTime Inventario_data { get; set; }
        public decimal Inventario_saldo { get; set; }
        public decimal Pedido_item_saldo { get; set; }
        public decimal NFe_item_saldo { get; set; }

        public decimal Movimento_produto_saldo { get; set; }
        
        [JsonProperty("estoqueAtual")]
        public decimal saldo { get; set; }
    }
}
