/*
 * Implements pagamentoAPI for Pix by passing each operation to the cloud API. Create returns the
 * Pix built by the cloud, refund sends the Pix back, and status looks up the payment preference by
 * the Pix's pedido_id. Cancel completes with null and makes no remote call.
 */
using System;
using System.Threading.Tasks;
using BLL;
using MercadoPago;

namespace PAG
{
    public class MercadoPagoPixAPI : pagamentoAPI
    {
        protected API.nuvemAPI api = new API.nuvemAPI();

        public Task<MercadoPago.Pix> Criar(BLL.Token token, BLL.Loja loja, BLL.movimento movimento, movimento_moeda mm, string deviceId)
        {
            return api.PdvPixCreate(token, loja, movimento, mm);
        }

        public async Task<string> Cancelar(BLL.Token token, BLL.Loja loja, Pix pix)
        {
            return null;
        }

        public Task<string> Extornar(BLL.Token token, BLL.Loja loja, Pix pix)
        {
            return api.PdvPixRefound(token, loja, pix);
        }

        public async Task<pagamentoStatus> Status(BLL.Token token, BLL.Loja loja, Pix pix)
        {
            // The status lookup relies only on pix.pedido_id.
            var pag = await api.MercadoPagoPreference(token, loja, pix.pedido_id);
            return pag;
        }
    }
}
