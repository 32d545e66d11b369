/*
 * Holds a store's registration, address and app ordering settings, along with its equipment, price
 * tables and admin user. getDDD takes the first two characters of a phone field, CloneSuperficial
 * makes a shallow copy, and TesteRevenda is true for two fixed ids.
 */
using System;
using System.Collections.Generic;

namespace BLL
{
    public class Loja
    {
        public int id { get; set; }
        public bool ativo { get; set; }
        public string cnpj { get; set; }
        public string razao_social { get; set; }
        public string nome_fantasia { get; set; }
        public int regime_tributario { get; set; }
        public string whatsapp { get; set; }
        public string telefone { get; set; }
        public string cep { get; set; }
        public string logradouro { get; set; }
        public string numero { get; set; }
        public string complemento { get; set; }
        public string bairro { get; set; }
        public string cidade { get; set; }
        public string uf { get; set; }
        public string pizzaPreco { get; set; }
        public string fotoUrl { get; set; }
        public string appDeliveryUri { get; set; }
        public bool appEntrega { get; set; }
        public bool appEnderecoManual { get; set; }
        public decimal appPedidoMinimo { get; set; }
        public bool appRetirada { get; set; }
        public decimal appDescontoRetirada { get; set; }

        public bool appMesa { get; set; }
        public bool appMesaPedidos { get; set; }
        public string appInfoCabecalho { get; set; }
        public string appInfoRodape { get; set; }
        public string appMsgPedRealizado { get; set; }
        public bool appGrupoLayout { get; set; }

        public DateTime createdAt { get; set; }
        public DateTime updatedAt { get; set; }

        public List<Equipamento> equipamentos { get; set; }

        public List<TabelasPreco> tabelasPreco { get; set; }
        public AdminUser admin_user { get; set; }

        /// <summary>
        /// Uses telefone when it is non-empty and falls back to whatsapp; for a telefone of
        /// "1133334444" it returns "11", and when both are null or empty it returns an empty
        /// string.
        /// </summary>
        public string getDDD()
        {
            if (!string.IsNullOrEmpty(this.telefone))
                return this.telefone.Substring(0, 2);
            if (!string.IsNullOrEmpty(this.whatsapp))
                return this.whatsapp.Substring(0, 2);
            return string.Empty;
        }

        /// <summary>
        /// MemberwiseClone copies field values only, so the clone shares the same equipamentos and
        /// tabelasPreco lists and the same admin_user object with the original.
        /// </summary>
        public Loja CloneSuperficial()
        {
            return (Loja)this.MemberwiseClone();
        }

        public bool TesteRevenda
        {
            // True only for ids 218 and 1503.
            get { return this.id == 218 || this.id == 1503; }
        }

    }
}
