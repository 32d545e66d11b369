/*
 * Implements integradorAPI for the iFood partner by passing each call to nuvemAPI's IFood_
 * methods, together with the token and store cached at Login. Login must finish before any other
 * call. Until then, token is unset and loja is a freshly constructed Loja. Parceiro is fixed to
 * IFOOD when the field is initialised and is never reassigned.
 */
using iFood;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using API;
using BLL;
using static BLL.pedidoIntegrador;

namespace Integrador
{
    public class iFoodAPI : integradorAPI
    {
        nuvemAPI nuvemAPI = new API.nuvemAPI();
        private Token token;
        protected Encoding encoding = Encoding.UTF8;
        private Loja loja = new Loja();
        private Parceiro parceiro = Parceiro.IFOOD;

        public Parceiro Parceiro 
        {
            get 
            { 
                return parceiro; 
            }
        }

        /// <summary>
        /// The token and store come from nuvemAPI's cached data, and every later call reuses these
        /// two values.
        /// </summary>
        public async Task Login()
        {
            var dados = await nuvemAPI.VerificaDadosCache();
            token = dados.Token;
            loja = dados.Loja;
        }

        public async Task<List<Merchant>> StatusLojas()
        {
            // Returns the store status list exactly as nuvemAPI supplies it for the cached store.
            return await nuvemAPI.IFood_StatusLoja(token, loja);
        }

        public async Task MudaStatus(LojaStatus status, string merchantId)
        {
        }

        public async Task<List<iFood.Event>> ListaEventos()
        {
            // Lists pending events for the cached store only.
            return await nuvemAPI.IFood_Eventos(token, loja);
        }

        public async Task<List<AppLojaEvento>> ListaLojaEventos(int appLojaEventoId)
        {
            return new List<AppLojaEvento>();
        }

        public async Task<Order> PedidoDetalhes(string id)
        {
            return await nuvemAPI.IFood_Pedido(token, loja, id);
        }

        /// <summary>
        /// Acknowledges the given events for the cached store, using the same token as the listing.
        /// </summary>
        public async Task StatusAck(List<Event> events)
        {
            await nuvemAPI.IFood_StatusAck(token, loja, events);
        }

        public async Task StatusIntegration(string reference)
        {
        }

        public async Task StatusCancellation(string reference)
        {
            await nuvemAPI.IFood_StatusCancellation(token, loja, reference);
        }

        /// <summary>
        /// The order status calls identify the order by its reference string and also send the
        /// cached store.
        /// </summary>
        public async Task StatusConfirmation(string reference)
        {
            await nuvemAPI.IFood_StatusConfirmation(token, loja, reference);
        }

        public async Task StatusDispatch(string reference)
        {
            await nuvemAPI.IFood_StatusDispatch(token, loja, reference);
        }

        public async Task StatusReady(string reference)
        {
            await nuvemAPI.IFood_StatusReady(token, loja, reference);
        }

        public async Task StatusStartPreparation(string reference)
        {
            await nuvemAPI.IFood_StatusStartPreparation(token, loja, reference);
        }

        public async Task SendMessageStatusPedido(string appPedidoId, string shortReference, string to, string status)
        {
        }
    }
}
