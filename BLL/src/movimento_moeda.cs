/*
 * A payment amount tied to a payment method (moeda) that can be shown as a PDV line item through
 * iItemPdv. It can be built directly from an amount, from a sitef transaction, or from DataRow
 * data. Calling setTroco turns it into change: the stored amount becomes positive, and ValorSinal,
 * serialized as "valor", reports it negated. With OptIn serialization only the JsonProperty
 * members are written. The cloud getters among them read through objMoeda and objMov, so both must
 * be set before serializing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Data;

namespace BLL
{
    [JsonObject(MemberSerialization.OptIn)]
    public class movimento_moeda : iItemPdv
    {
        /// <summary>
        /// False by default; setTroco is the only code that sets it, and nothing in this class
        /// clears it.
        /// </summary>
        protected bool troco = false;

        private int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private moeda objMoeda;

        public moeda ObjMoeda
        {
            get { return objMoeda; }
            set { objMoeda = value; }
        }

        private decimal valor;

        public decimal Valor
        {
            get { return valor; }
            set { valor = value; }
        }

        /// <summary>
        /// Example: an amount of 5 serializes as 5, but after setTroco it serializes as -5.
        /// </summary>
        [JsonProperty(PropertyName = "valor")]
        public decimal ValorSinal
        {
            get {

                if (!troco)
                    return valor;

                return -valor;                    
            }
        }

        private sitef transacao;

        public sitef Transacao
        {
            get { return transacao; }
            set { transacao = value; }
        }

        private movimento objMov;

        public movimento ObjMov
        {
            get { return objMov; }
            set { objMov = value; }
        }

        private MercadoPago.Pix pix;

        public MercadoPago.Pix Pix
        {
            get { return pix; }
            set { pix = value; }
        }

        /// <summary>
        /// Not assigned directly; is_iItemPdv_Consulta flips it on each call.
        /// </summary>
        private bool consulta;

        /// <summary>
        /// Prefix and suffix placed around the moeda description in get_iItemPdv_Descricao.
        /// </summary>
        protected string descricaoIni = string.Empty;
        protected string descricaoFim = string.Empty;

        public movimento_moeda(moeda objMoeda, decimal valor)
        {
            this.objMoeda = objMoeda;
            this.valor = valor;
        }

        /// <summary>
        /// Copies the method and amount from the transaction and keeps a reference to it.
        /// </summary>
        public movimento_moeda(sitef transacao)
        {
            this.objMoeda = transacao.ObjMoeda;
            this.valor = transacao.Valor;
            this.transacao = transacao;
        }

        /// <summary>
        /// A non-numeric id makes Convert.ToInt32 throw, while a value that fails to parse leaves
        /// the amount at 0, since TryParse writes 0 on failure.
        /// </summary>
        public movimento_moeda(string id, moeda objMoeda, string valor)
        {
            this.id = Convert.ToInt32(id);
            this.objMoeda = objMoeda;
            Decimal.TryParse(valor, out this.valor);
        }

        /// <summary>
        /// Builds a moeda holding only the given description, for items that have no stored method.
        /// </summary>
        public movimento_moeda(string descricao, decimal valor)
        {
            this.objMoeda = new moeda("", descricao, "");
            this.valor = valor;
        }

        public static movimento_moeda retornaMoeda(DataRow row)
        {
            return new movimento_moeda(row["cod_mov"].ToString(), moeda.retornaUm(row), row["valor"].ToString());
        }

        public static movimento_moeda retornaMoedaPedido(DataRow row)
        {
            return new movimento_moeda(row["id"].ToString(), moeda.retornaUm(row), row["valor"].ToString());
        }

        /// <summary>
        /// The presence of an "id" column picks the mapping: rows then take their id from "id",
        /// otherwise from "cod_mov". An empty table gives an empty list.
        /// </summary>
        public static List<movimento_moeda> retornaMoedas(DataTable table)
        {
            List<movimento_moeda> objs = new List<movimento_moeda>();

            if (table.Columns.Contains("id"))
            {
                foreach (DataRow row in table.Rows)
                    objs.Add(retornaMoedaPedido(row));
            }
            else 
            {
                foreach (DataRow row in table.Rows)
                    objs.Add(retornaMoeda(row));
            }

            return objs;
        }

        /// <summary>
        /// Math.Abs makes -3 become 3, which ValorSinal then reports as -3. Desc_moeda is
        /// overwritten on the referenced moeda object, so objMoeda must not be null.
        /// </summary>
        public void setTroco()
        {
            troco = true;
            valor = Math.Abs(valor);
            objMoeda.Desc_moeda = "Troco";
        }

        public bool isTroco()
        {
            return troco;
        }

        public void setDescricaoIni(string descricao)
        {
            this.descricaoIni = descricao;
        }

        public void setDescricaoFim(string descricao)
        {
            this.descricaoFim = descricao;
        }

        /// <summary>
        /// Maps Cod_sat codes to type strings; a null moeda or any code not listed returns null.
        /// </summary>
        public string MercadoPagoType()
        {
            if (objMoeda != null)
            {
                switch (objMoeda.Cod_sat)
                {
                    case "03":
                        return "credit_card";

                    case "04":
                        return "debit_card";

                    case "10": //Vale Alimentação
                    case "11": //Vale Refeição
                    case "12": //Vale Presente
                    case "13": //Vale Combustível
                        return "voucher_card";
                }
            }

            return null;
        }

        public virtual int get_iItemPdv_Index()
        {
            return 0;
        }

        public string get_iItemPdv_Num()
        {
            return String.Empty;
        }

        public string get_iItemPdv_Quantidade()
        {
            return String.Empty;
        }

        /// <summary>
        /// Throws if objMoeda is null, because Desc_moeda is read unconditionally.
        /// </summary>
        public string get_iItemPdv_Descricao()
        {
            return descricaoIni + objMoeda.Desc_moeda + descricaoFim;
        }

        public string get_iItemPdv_ValorUnitario()
        {
            return String.Empty;
        }

        /// <summary>
        /// Formats valor rather than ValorSinal, so change is displayed as a positive amount.
        /// </summary>
        public string get_iItemPdv_ValorTotal()
        {
            return util.FormataDecimal(valor);
        }

        public int get_iItemPdv_ComandaOriginal()
        {
            return 0;
        }

        public void is_iItemPdv_Consulta()
        {
            // Two calls restore the original state.
            consulta = !consulta;
        }

        public bool get_iItemPdv_Consulta()
        {
            return consulta;
        }

        /// <summary>
        /// If objMoeda or objMov is null, these getters throw during serialization.
        /// </summary>
        [JsonProperty(PropertyName = "moedaId")]
        public int nuvem_moedaId { get { return objMoeda.NuvemId; } }

        [JsonProperty(PropertyName = "tipoMovimentoId")]
        public int nuvem_tipoMovimentoId { get { return objMov.Cod_tipo_mov; } }

        [JsonProperty(PropertyName = "recebido_em")]
        public DateTime nuvem_recebidoEm { get { return ObjMov.nuvem_recebidoEm; } }

        /// <summary>
        /// Pending only for integrated methods with an attached Pix that is not yet paid; a missing
        /// Pix counts as not pending.
        /// </summary>
        public bool PagamentoPendente()
        {
            return ObjMoeda.PagamentoIntegrado && pix != null && pix.isPaid() == false;
        }
    }
}
