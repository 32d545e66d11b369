using BLL;
using MercadoPago;
using System.Threading.Tasks;

namespace API
{
    /// <summary>
    /// Integrated payments of the PDV through the cloud: PIX charges (Mercado Pago QR) and
    /// charges sent to a SmartTEF card terminal. Both are identified by the cloud id kept in
    /// Pix.pedido_id.
    /// </summary>
    public partial class nuvemAPI
    {
        /// <summary>
        /// A PIX charge for the payment; the answer carries pedido_id and the QR data.
        /// </summary>
        public Task<Pix> PdvPixCreate(Token token, Loja loja, movimento movimento, movimento_moeda mm)
        {
            return envia<Pix>("POST", "pix", new
            {
                lojaId = loja.id,
                num_seq_ped = movimento.ObjPedido.Num_seq_ped,
                valor = mm.Valor,
                moedaId = mm.ObjMoeda.NuvemId
            }, token);
        }

        /// <summary>
        /// Gives a paid PIX back; returns the cloud's confirmation text.
        /// </summary>
        public Task<string> PdvPixRefound(Token token, Loja loja, Pix pix)
        {
            return envia<string>("POST", $"pix/{pix.pedido_id}/estorno", new { lojaId = loja.id }, token);
        }

        /// <summary>
        /// The PIX charge's state, as a Mercado Pago preference.
        /// </summary>
        public Task<Mercado_pago_preference> MercadoPagoPreference(Token token, Loja loja, int pedido_id)
        {
            return get<Mercado_pago_preference>($"pix/{pedido_id}/preferencia", token);
        }

        /// <summary>
        /// Sends the payment to the card terminal deviceId; the answer's id identifies it.
        /// </summary>
        public Task<Equipamento_transacao> PdvSmartTefPayment(Token token, Loja loja, movimento movimento, movimento_moeda mm, string deviceId)
        {
            return envia<Equipamento_transacao>("POST", "smarttef", new
            {
                lojaId = loja.id,
                num_seq_ped = movimento.ObjPedido.Num_seq_ped,
                valor = mm.Valor,
                moedaId = mm.ObjMoeda.NuvemId,
                deviceId = deviceId
            }, token);
        }

        /// <summary>
        /// The terminal charge; transactionPosId stays 0 until the terminal has processed it.
        /// </summary>
        public Task<Equipamento_transacao> getPdvSmartTefPayment(Token token, Loja loja, Pix pix)
        {
            return get<Equipamento_transacao>($"smarttef/{pix.pedido_id}", token);
        }

        /// <summary>
        /// The terminal's transaction for the charge (id 0 while there is none).
        /// </summary>
        public Task<Transaction_pos> PdvSmartTefPaymentStatus(Token token, Loja loja, Pix pix)
        {
            return get<Transaction_pos>($"smarttef/{pix.pedido_id}/status", token);
        }
    }
}
