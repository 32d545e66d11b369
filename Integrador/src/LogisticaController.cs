using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Integrador
{
    /// <summary>
    /// Background loop that dispatches orders whose sequence number is among those returned by
    /// LogisticaDespachaNSPs.
    /// </summary>
    class LogisticaController
    {
        private int intervaloLoopSegundos = 5;
        List<IntegradorPedido> ips;
        private weltalorController weltalorController;

        public LogisticaController(List<IntegradorPedido> ips, weltalorController weltalorController)
        {
            // Zero means the automatic delivery code is not configured, so construction fails
            // before the loop starts.
            if (CustomControls.Configuracao.pdvCodigoEntrega == 0)
            {
                throw new Exception("Erro na configuração da logística. Preencha o parâmetro 'código entrega automático'.");
            }
            this.ips = ips;
            this.weltalorController = weltalorController;
            // The loop runs on a thread-pool thread and is never stopped or awaited.
            _ = Task.Run(() => Loop());
        }

        private async void Loop()
        {
            while (true)
            {
                try
                {
                    Despacha();
                }
                catch (Exception)
                {
                    // A failed pass is retried on the next iteration.
                }
                await Task.Delay(intervaloLoopSegundos * 1000);
            }
        }

        private void Despacha()
        {
            // Only orders that have events, a positive sequence number and UIDespachar set are
            // candidates.
            // The list is refilled by the orders window: it is read under the same lock.
            List<IntegradorPedido> ipsDespacha;
            lock (ips)
            {
                ipsDespacha = ips.Where(i=> i.order.events.Count > 0 && i.order.pedidoIntegrador.Num_seq_ped > 0 && i.order.UIDespachar).ToList();
            }
            var nspCollected = weltalorController.LogisticaDespachaNSPs();
            // A candidate is dispatched only when the controller also reports its sequence number.
            var ipsNspDespacha = ipsDespacha.Where(i => nspCollected.Contains(i.order.pedidoIntegrador.Num_seq_ped)).ToList();
            ipsNspDespacha.ForEach(i => i.Despacha());
        }
    }
}
