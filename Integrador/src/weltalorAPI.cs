/*
 * Implements integradorAPI by passing calls to nuvemAPI's generic methods. It uses the token and
 * main store cached at Login, plus the list of dark kitchens fetched at the same time. Store
 * status and event listing cover the main store first and then each dark kitchen. Order, status
 * and message calls use the token alone or the main store. Login must finish before any other
 * call, because it fills token, loja and listDarkKitchens.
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
    public class weltalorAPI : integradorAPI
    {
        nuvemAPI nuvemAPI = new API.nuvemAPI();
        private Token token;
        protected Encoding encoding = Encoding.UTF8;
        private Loja loja = new Loja();
        private List<Loja_dark_kitchen> listDarkKitchens;
        /// <summary>
        /// Not assigned in this class, so Parceiro returns the default value of the Parceiro enum.
        /// </summary>
        private Parceiro parceiro;

        public Parceiro Parceiro 
        {
            get 
            { 
                return parceiro;
            }
        }

        public async Task Login()
        {
            var dados = await nuvemAPI.VerificaDadosCache();
            token = dados.Token;
            loja = dados.Loja;
            // The dark kitchens are fetched with the new token, right after the cache is read.
            listDarkKitchens = await nuvemAPI.ListaDarkKitchens(token, loja);
        }

        /// <summary>
        /// The result lists the main store first and then each dark kitchen in list order, with
        /// each status awaited one after another. If the list is null, only the main store's entry
        /// is returned.
        /// </summary>
        public async Task<List<Merchant>> StatusLojas()
        {
            var statusLojas = new List<Merchant>();
            statusLojas.Add(await StatusLoja(loja));
            if (listDarkKitchens == null)
            {
                return statusLojas;
            }
            for (int i = 0; i < listDarkKitchens.Count; i++)
            {
                statusLojas.Add(await StatusLoja(listDarkKitchens[i].darkKitchen));
            }
            return statusLojas;
        }

        /// <summary>
        /// Turns an open/closed status into the Merchant shape: one "delivery" status whose title
        /// is "Loja aberta" or "Loja fechada" and whose subtitle is the reason. For example, aberto
        /// false becomes title "Loja fechada" with motivo as the subtitle.
        /// </summary>
        private async Task<Merchant> StatusLoja(Loja l)
        {
            var status = await nuvemAPI.Status(token, l.id.ToString());
            return new Merchant
            {
                name = l.nome_fantasia,
                status = new List<MerchantStatus> { new MerchantStatus () { 
                    operation = "delivery", 
                    message = new Message() 
                            { 
                            title = status.aberto ? "Loja aberta" : "Loja fechada",
                            subtitle = status.motivo
                            }
                        } 
                }
            };
        }

        public async Task MudaStatus(LojaStatus status, string merchantId)
        {
            // Changes only the main store's status. Every value other than LojaStatus.aberta is
            // sent as closed.
            await nuvemAPI.MudaStatus(token, loja, status == LojaStatus.aberta);
        }

        public async Task<List<iFood.Event>> ListaEventos()
        {
            // Each dark kitchen's events are appended to the list returned for the main store,
            // which is extended in place.
            var events = await nuvemAPI.AppEventos(token, loja);
            if (listDarkKitchens == null)
            {
                return events;
            }
            for (int i = 0; i < listDarkKitchens.Count; i++)
            {
                events.AddRange(await nuvemAPI.AppEventos(token, listDarkKitchens[i].darkKitchen));
            }
            return events;
        }

        public async Task<List<AppLojaEvento>> ListaLojaEventos(int appLojaEventoId)
        {
            // Only the main store's events are queried, starting from the given event id.
            return await nuvemAPI.ListaLojaEventos(token, loja, appLojaEventoId);
        }

        public async Task<Order> PedidoDetalhes(string id)
        {
            // Looking up an order needs only the token and the order id, not a store.
            return await nuvemAPI.Pedido(token, id);
        }

        public async Task StatusAck(List<Event> eventos)
        {
            // Acknowledges the events using the token alone, whichever store or dark kitchen each
            // event came from.
            await nuvemAPI.StatusAck(token, eventos);
        }

        public async Task StatusIntegration(string reference)
        {
            await nuvemAPI.StatusIntegration(token, reference);
        }

        public async Task StatusConfirmation(string reference)
        {
            await nuvemAPI.StatusConfirmation(token, reference);
        }

        public async Task StatusCancellation(string reference)
        {
            await nuvemAPI.StatusCancellation(token, reference);
        }

        public async Task StatusDispatch(string reference)
        {
            await nuvemAPI.StatusDispatch(token, reference);
        }

        public async Task StatusReady(string reference)
        {
            await nuvemAPI.StatusReady(token, reference);
        }

        public async Task StatusStartPreparation(string reference)
        {
        }

        public async Task SendMessageStatusPedido(string appPedidoId, string shortReference, string to, string status)
        {
            // The message is sent on behalf of the main store.
            await nuvemAPI.SendMessageStatusPedido(token, loja, appPedidoId, shortReference, to, status);
        }

        public async Task SendMessageTest()
        {
            await nuvemAPI.SendMessageTest(token, loja);
        }
    }
}
