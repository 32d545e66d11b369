/*
 * Drives every configured integration controller from one background task. First, each controller
 * is logged in, given one polling pass and one merchant pass, started on its timers and loaded
 * with its recent orders. After that, all controllers are polled for order and store events once a
 * second. IntegradorPedido pairs one order with the controller that owns it, so that UI actions
 * reach the right integration.
 */
using iFood;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using static BLL.pedidoIntegrador;

namespace Integrador
{
    public class Integradores
    {
        private List<itegradorController> controllers = new List<itegradorController>();

        public Integradores(List<itegradorController> controllers)
        {
            this.controllers = controllers;
            // The loop runs on a thread-pool thread, so the constructor returns before any login
            // has finished.
            _ = Task.Run(() => Loop());
        }

        /// <summary>
        /// Async void: an exception in Login or polling ends the loop; it is logged, as no caller
        /// observes it.
        /// </summary>
        private async void Loop()
        {
            try
            {
                foreach (var c in controllers)
                {
                    // Setup runs one controller at a time, and a failure in any step stops setup
                    // for the remaining controllers.
                    await c.Login();
                    c.PollingTimer_Elapsed(null, null);
                    c.MerchantTimer_Elapsed(null, null);
                    c.IniciaTimers();
                    c.CarregaUltimosPedidos();
                }
                // Each pass awaits both event handlers of every controller in list order and then
                // waits one second, so a slow controller delays all the others.
                while (true)
                {
                    foreach (var c in controllers)
                    {
                        await c.ProcessaEventsLoop();
                        await c.ProcessaEventosLoja();
                    }
                    await Task.Delay(1000);
                }
            }
            catch (Exception ex)
            {
                BLL.Log.Append("LOG Integrador", "integradores.txt", ex);
            }
        }
    }

    public class IntegradorPedido
    {
        public itegradorController controller { get; set; }
        public Order order { get; set; }

        /// <summary>
        /// Each action forwards this order to the matching method on its owning controller.
        /// </summary>
        public string HTML()
        {
            return controller.HTMLPedido(order);
        }

        public void Confirma()
        {
            controller.PedidoConfirma(order);
        }

        public void Cancela()
        {
            controller.PedidoCancela(order);
        }

        public void Despacha()
        {
            controller.PedidoDespacha(order);
        }

        public void Pronto()
        {
            controller.PedidoPronto(order);
        }

        public void Imprimir()
        {
            controller.PedidoImprimir(order);
        }
    }
}
