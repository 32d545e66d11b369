using BLL;
using iFood;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace API
{
    /// <summary>
    /// The delivery platforms relayed by the cloud (iFood, and the store's own ordering app with
    /// its dark kitchens), the store's open status and the messages the cloud sends for the store.
    /// </summary>
    public partial class nuvemAPI
    {
        #region iFood

        public Task<List<Merchant>> IFood_StatusLoja(Token token, Loja loja)
        {
            return get<List<Merchant>>($"ifood/merchants?loja={loja.id}", token);
        }

        /// <summary>
        /// The store's iFood events not yet acknowledged.
        /// </summary>
        public async Task<List<Event>> IFood_Eventos(Token token, Loja loja)
        {
            return await get<List<Event>>($"ifood/eventos?loja={loja.id}", token).ConfigureAwait(false) ?? new List<Event>();
        }

        /// <summary>
        /// The order's details; Order.json keeps the text as received.
        /// </summary>
        public Task<Order> IFood_Pedido(Token token, Loja loja, string id)
        {
            return pedido("ifood", id, token);
        }

        public async Task IFood_StatusAck(Token token, Loja loja, List<Event> events)
        {
            await envia<object>("POST", "ifood/eventos/ack", events, token).ConfigureAwait(false);
        }

        public Task IFood_StatusCancellation(Token token, Loja loja, string reference)
        {
            return acao("ifood", reference, "cancelar", token);
        }

        public Task IFood_StatusConfirmation(Token token, Loja loja, string reference)
        {
            return acao("ifood", reference, "confirmar", token);
        }

        public Task IFood_StatusDispatch(Token token, Loja loja, string reference)
        {
            return acao("ifood", reference, "despachar", token);
        }

        public Task IFood_StatusReady(Token token, Loja loja, string reference)
        {
            return acao("ifood", reference, "pronto", token);
        }

        public Task IFood_StatusStartPreparation(Token token, Loja loja, string reference)
        {
            return acao("ifood", reference, "iniciarPreparo", token);
        }

        #endregion

        #region App de pedidos

        /// <summary>
        /// The ordering app's events of the store (or of one of its dark kitchens) not yet
        /// acknowledged.
        /// </summary>
        public async Task<List<Event>> AppEventos(Token token, Loja loja)
        {
            return await get<List<Event>>($"app/eventos?loja={loja.id}", token).ConfigureAwait(false) ?? new List<Event>();
        }

        /// <summary>
        /// Requests made at the tables (waiter, bill) with an id above appLojaEventoId.
        /// </summary>
        public async Task<List<AppLojaEvento>> ListaLojaEventos(Token token, Loja loja, int appLojaEventoId)
        {
            return await get<List<AppLojaEvento>>($"app/lojaEventos?loja={loja.id}&desde={appLojaEventoId}", token).ConfigureAwait(false) ?? new List<AppLojaEvento>();
        }

        public Task<Order> Pedido(Token token, string id)
        {
            return pedido("app", id, token);
        }

        public async Task StatusAck(Token token, List<Event> eventos)
        {
            await envia<object>("POST", "app/eventos/ack", eventos, token).ConfigureAwait(false);
        }

        public Task StatusIntegration(Token token, string reference)
        {
            return acao("app", reference, "integrar", token);
        }

        public Task StatusConfirmation(Token token, string reference)
        {
            return acao("app", reference, "confirmar", token);
        }

        public Task StatusCancellation(Token token, string reference)
        {
            return acao("app", reference, "cancelar", token);
        }

        public Task StatusDispatch(Token token, string reference)
        {
            return acao("app", reference, "despachar", token);
        }

        public Task StatusReady(Token token, string reference)
        {
            return acao("app", reference, "pronto", token);
        }

        internal static async Task<Order> pedido(string plataforma, string id, Token token)
        {
            string texto = await requisicao("GET", url($"{plataforma}/pedidos/{q(id)}"), null, token).ConfigureAwait(false);
            Order order = JsonConvert.DeserializeObject<Order>(texto);
            order.json = texto;
            return order;
        }

        private static async Task acao(string plataforma, string reference, string acao, Token token)
        {
            await envia<object>("POST", $"{plataforma}/pedidos/{q(reference)}/{acao}", new { }, token).ConfigureAwait(false);
        }

        #endregion

        #region Loja

        public async Task<List<Loja_dark_kitchen>> ListaDarkKitchens(Token token, Loja loja)
        {
            return await get<List<Loja_dark_kitchen>>($"lojas/{loja.id}/darkKitchens", token).ConfigureAwait(false) ?? new List<Loja_dark_kitchen>();
        }

        /// <summary>
        /// Whether the store (by id) is open for the ordering app, since when and why.
        /// </summary>
        public Task<Status> Status(Token token, string lojaId)
        {
            return get<Status>($"lojas/{q(lojaId)}/status", token);
        }

        public async Task MudaStatus(Token token, Loja loja, bool aberto)
        {
            await envia<Status>("PUT", $"lojas/{loja.id}/status", new { aberto = aberto }, token).ConfigureAwait(false);
        }

        #endregion

        #region Mensagens

        /// <summary>
        /// WhatsApp message to the customer with the new status of an app order.
        /// </summary>
        public async Task SendMessageStatusPedido(Token token, Loja loja, string appPedidoId, string shortReference, string to, string status)
        {
            await envia<Id>("POST", "mensagens", new { lojaId = loja.id, tipo = "STATUS_PEDIDO", appPedidoId = appPedidoId, shortReference = shortReference, para = to, status = status }, token).ConfigureAwait(false);
        }

        /// <summary>
        /// WhatsApp test message to the store's own number.
        /// </summary>
        public async Task SendMessageTest(Token token, Loja loja)
        {
            await envia<Id>("POST", "mensagens", new { lojaId = loja.id, tipo = "TESTE" }, token).ConfigureAwait(false);
        }

        /// <summary>
        /// The cloud e-mails the accountant the link to the fiscal files up to referencia.
        /// </summary>
        public async Task sendEmailWeltalorLocal(string para, DateTime referencia, string identificacao, string nome, string razaoSocial, string url)
        {
            await comSessao(d => envia<Id>("POST", "emails", new { lojaId = d.Loja.id, para = para, referencia = referencia, identificacao = identificacao, nome = nome, razao_social = razaoSocial, url = url }, d.Token)).ConfigureAwait(false);
        }

        /// <summary>
        /// Distance from the store's address to the customer's (Kms and a text to show).
        /// </summary>
        public Task<distanciaMaps> Distancia(cliente loja, cliente cliente)
        {
            return comSessao(d => get<distanciaMaps>($"distancia?origem={q(loja.getEnderecoAPIDistancia())}&destino={q(cliente.getEnderecoAPIDistancia())}", d.Token));
        }

        #endregion
    }
}
