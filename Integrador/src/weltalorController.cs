/*
 * Plugs the digital-menu channel into the shared integrator controller with zero fees. It lets the
 * user toggle the store open or closed through weltalorAPI and lists the order numbers ready for
 * logistics dispatch. MudaStatus reads and writes the inherited lojaStatus field, and
 * LogisticaDespachaNSPs reads the inherited orders map.
 */
using iFood;
using BLL;
using TelasComuns;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Integrador.Properties;
using System.Timers;
using CustomControls;

namespace Integrador
{
  public class weltalorController : itegradorController
  {

      public weltalorController()
          : base("Cardápio Digital", new weltalorAPI(), 0, 0, Configuracao.cdpMoeda.ToString(), "https://app.menu-publisher.example/#/publicarMenu")
      {
            
            Image = Image = util.ImageFromResource(System.Reflection.Assembly.GetExecutingAssembly(), "Integrador.img.weltalor.png"); ;
        }




    public override void MudaStatus()
        {
            // OK becomes ERROR; any other value becomes OK.
            LojaStatus novoStatus = lojaStatus == LojaStatus.OK ? LojaStatus.ERROR : LojaStatus.OK;
            try
            {
                // No merchant id is passed for this channel. OK asks the cloud to open the store,
                // ERROR to close it; the call runs off the window's thread and is waited for.
                System.Threading.Tasks.Task.Run(() => api.MudaStatus(novoStatus == LojaStatus.OK ? LojaStatus.aberta : LojaStatus.fechada, null)).GetAwaiter().GetResult();
                // Updated only after the remote call returns; if it throws, lojaStatus keeps its
                // old value and the error is rethrown with the channel name.
                lojaStatus = novoStatus;
            }
            catch (Exception ex)
            {
                throw new Exception(NomeIntegrador + ": não foi possível mudar o status da loja.", ex);
            }
        }

        public List<int> LogisticaDespachaNSPs()
        {
            // Keeps orders with events, a positive sequence number, UIDespachar set and a
            // GOING_TO_DESTINATION event; an order with Num_seq_ped 0 is dropped.
            return orders.Values.Where(p => p.order.events.Count() > 0 && p.order.pedidoIntegrador.Num_seq_ped > 0 && p.order.UIDespachar).ToList()
                            .Where(p => p.order.events.Count(e => e.code == "GOING_TO_DESTINATION") > 0).ToList()
                            .Select(p => p.order.pedidoIntegrador.Num_seq_ped).ToList();

        }
    }
}
