/*
 * Declares the asynchronous operations the controllers call on a delivery-channel client: login,
 * reading and changing store status, polling and acknowledging events, fetching order details,
 * moving orders through status steps and sending status messages.
 */
namespace Integrador
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using iFood;

    public interface integradorAPI
    {
        BLL.pedidoIntegrador.Parceiro Parceiro { get; }

        //IFOOD
        Task Login();
        Task<List<Merchant>> StatusLojas();
        Task MudaStatus(LojaStatus status, string merchantId);
        Task<List<Event>> ListaEventos();
        Task<List<AppLojaEvento>> ListaLojaEventos(int appLojaEventoId);
        Task<Order> PedidoDetalhes(string id);
        /// <summary>
        /// Acknowledges a whole list of polled events in one call.
        /// </summary>
        Task StatusAck(List<Event> eventos);
        Task StatusIntegration(string reference);
        Task StatusConfirmation(string reference);
        Task StatusCancellation(string reference);
        Task StatusDispatch(string reference);
        Task StatusReady(string reference);
        Task StatusStartPreparation(string reference);

        Task SendMessageStatusPedido(string appPedidoId, string shortReference, string to, string status);
    }

}
