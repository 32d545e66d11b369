/*
 * Async contract for a payment provider: create a Pix charge from a movement and payment entry,
 * then cancel, refund or query that Pix.
 */
using BLL;
using MercadoPago;
using System;
using System.Threading.Tasks;

namespace PAG
{
    public interface pagamentoAPI
    {
        Task<Pix> Criar(Token token, Loja loja, movimento movimento, movimento_moeda mm, String deviceId);
        Task<String> Cancelar(Token token, Loja loja, Pix pix);
        Task<String> Extornar(Token token, Loja loja, Pix pix);
        Task<pagamentoStatus> Status(Token token, Loja loja, Pix pix);
    }
}
