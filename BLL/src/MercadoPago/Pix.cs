/*
 * Builds a Pix from a database row and tracks its payment status. The row constructor picks the
 * status type from the stored data. When jsonStatus is set and qr_data is empty, it fills a
 * BLL.Transaction_pos. When both are set, it fills a Mercado_pago_preference. When jsonStatus is
 * empty, objStatus stays null and the Pix counts as waiting. statusChanged replaces status,
 * objStatus and jsonStatus with a newer result. isPaid, isRejected, isWaiting and DescricaoMoeda
 * all read objStatus.
 */
using System;
using System.Data;

namespace MercadoPago
{
    public class Pix
    {
        public int id { get; set; }
        public int num_seq_ped { get; set; }
        public int pedido_id { get; set; }
        public string qr_data { get; set; }
        public string status { get; set; }
        public string jsonStatus { get; set; }
        public decimal valor { get; set; }
        public BLL.moeda objMoeda { get; set; }
        public BLL.pagamentoStatus objStatus { get; set; }
        public Exception exception { get; set; }
        public bool isCanceling { get; set; }
        public bool isCanceled { get; set; }
        public int countStatus { get; set; }
        public DateTime criado_em { get; set; }
        public Pix() { }
        /// <summary>
        /// Columns are read by name with Field&lt;T&gt;, so a missing column throws. A DB null in
        /// id, num_seq_ped, pedido_id or valor also throws, because those columns are cast to value
        /// types.
        /// </summary>
        public Pix(System.Data.DataRow r)
        {
            this.id = r.Field<int>("id");
            this.objMoeda = BLL.moeda.retornaUm(r);
            this.num_seq_ped = r.Field<int>("num_seq_ped");
            this.pedido_id = r.Field<int>("pedido_id");
            this.qr_data = r.Field<string>("qr_data");
            this.status = r.Field<string>("status");
            this.jsonStatus = r.Field<string>("jsonStatus");
            this.valor = r.Field<decimal>("valor");
            if (!string.IsNullOrEmpty(this.jsonStatus))
            {
                if (string.IsNullOrEmpty(this.qr_data))
                {
                    BLL.Transaction_pos transaction = new BLL.Transaction_pos();
                    BLL.util.JSONpopulate(this.jsonStatus, transaction);
                    this.objStatus = transaction;
                }
                else
                {
                    Mercado_pago_preference preference = new Mercado_pago_preference();
                    BLL.util.JSONpopulate(this.jsonStatus, preference);
                    this.objStatus = preference;
                }
            }
        }
        /// <summary>
        /// True only for the first 7 seconds after criado_em: created 5 s ago gives true, 8 s ago
        /// gives false. The row constructor does not set criado_em, so unless it is assigned it
        /// stays DateTime.MinValue and this returns false.
        /// </summary>
        public bool waitToCheckStatus()
        {
            var seconds = 7;
            var timePassed = (DateTime.Now - criado_em).TotalSeconds;
            return timePassed < seconds;
        }
        /// <summary>
        /// Reports a change when no status object was held yet or the status text differs. The new
        /// status is stored and reserialized either way, so a second call with the same status
        /// returns false.
        /// </summary>
        public bool statusChanged(BLL.pagamentoStatus novoStatus)
        {
            bool result = objStatus == null || status != novoStatus.Status();
            this.status = novoStatus.Status();
            this.objStatus = novoStatus;
            this.jsonStatus = BLL.util.JSONserialize(novoStatus, false);
            return result;
        }
        public bool isPaid()
        {
            return objStatus != null && objStatus.isPaid();
        }
        public bool isRejected()
        {
            return objStatus != null && objStatus.isRejected();
        }
        public bool isWaiting()
        {
            return !this.isPaid() && !this.isRejected();
        }
        /// <summary>
        /// Text shown after the currency name. While waiting it includes countStatus, e.g. "
        /// Aguardando (3)...", or " Erro (3)..." once exception is set.
        /// </summary>
        public string DescricaoMoeda()
        {
            if (this.isPaid())
                return " Pago!";
            else if (this.isRejected())
                return " Rejeitado";
            else
            {
                var status = exception == null ? "Aguardando" : "Erro";
                return $" {status} ({countStatus})...";
            }
        }
    }
}
