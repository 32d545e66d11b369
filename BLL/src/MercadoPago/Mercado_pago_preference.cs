/*
 * Holds a payment status filled from JSON and answers the BLL.pagamentoStatus queries: it is paid
 * only when tipo is "QR_ORDER" and status is "approved" or "paid", and it is never rejected.
 */
namespace MercadoPago
{
    public class Mercado_pago_preference : BLL.pagamentoStatus
    {
        public string status { get; set; }
        public string tipo { get; set; }
        public int id { get; set; }
        public const string TIPO_QR_ORDER = "QR_ORDER";
        public const string APPROVED = "approved";
        public const string PAID = "paid";

        public bool isPaid()
        {
            return tipo == TIPO_QR_ORDER && (status == APPROVED || status == PAID);
        }

        public bool isRejected()
        {
            return false;
        }
        public string Status() { return this.status; }
    }
}
