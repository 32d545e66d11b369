/*
 * Carries a card transaction's data and classifies it. Paid requires a positive id, approval and
 * no cancellation.
 */
namespace BLL
{
    public class Transaction_pos:pagamentoStatus
    {
        public int id { get; set; }
        public int equipamentoTransacaoId { get; set; }
        public string acquirerName { get; set; }
        public string nsu { get; set; }
        public int amount { get; set; }
        public string type { get; set; }
        public string cardBrand { get; set; }
        public string status { get; set; }
        public bool approved { get; set; }
        public bool cancelled { get; set; }


        public string nfce_cnpj { get; set; }
        public string nfce_bandeira { get; set; }

        public bool isPaid()
        {
            return (this.id > 0 && this.approved && !this.cancelled);
        }
        public bool isRejected()
        {
            // Rejected means either a positive id without approval, or id 0, no approval and a
            // status of exactly "cancelado pelo usuario.". A transaction that is approved and then
            // cancelled is neither paid nor rejected.
            return (this.id > 0 && !this.approved) || (this.id==0 && !this.approved && this.status== "cancelado pelo usuario.");
        }
        public string Status()
        {
            return status;
        }

    }
}
