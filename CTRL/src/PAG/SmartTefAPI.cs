/*
 * Implements pagamentoAPI for card-terminal payments through the cloud API. The returned payment
 * id is carried in a Pix object's pedido_id so that the shared interface can pass it along. Cancel
 * only checks with the cloud that the payment has not already gone through. Refund always fails,
 * and status is passed straight to the cloud.
 */
using System;
using System.Threading.Tasks;
using BLL;
using MercadoPago;

namespace PAG
{
    public class SmartTefAPI : pagamentoAPI
    {
        protected API.nuvemAPI api = new API.nuvemAPI();

        public async Task<Pix> Criar(BLL.Token token, BLL.Loja loja, BLL.movimento movimento, movimento_moeda mm, string deviceId)
        {
            var ret = await api.PdvSmartTefPayment(token, loja, movimento, mm, deviceId);
            // Only the payment id is kept, and later calls use it to identify the payment.
            return new Pix { pedido_id = ret.id };
        }

        public async Task<string> Cancelar(BLL.Token token, BLL.Loja loja, Pix pix)
        {
            var obj = await api.getPdvSmartTefPayment(token, loja, pix);
            // A non-zero transactionPosId means the terminal has processed the payment. A null
            // result or a zero id lets cancel complete with null.
            if (obj != null && obj.transactionPosId != 0)
            {
                throw new Exception("Não é possível cancelar um pagamento que já foi efetuado.");
            }
            return null;
        }

        public async Task<string> Extornar(BLL.Token token, BLL.Loja loja, Pix pix)
        {
            // Because the method is async, this exception appears as a faulted task when the call
            // is awaited, not at the moment of the call.
            throw new Exception("O extorno é feito na maquininha.");
        }

        public async Task<pagamentoStatus> Status(BLL.Token token, BLL.Loja loja, Pix pix)
        {
            var pag = await api.PdvSmartTefPaymentStatus(token, loja, pix);
            return pag;
        }
    }
}
