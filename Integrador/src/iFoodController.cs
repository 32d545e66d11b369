/*
 * Plugs the iFood channel into the shared integrator controller, giving the base an iFoodAPI
 * client with iFood fee and currency settings.
 */
using iFood;
using BLL;
using TelasComuns;
using System.Windows.Forms;
using System.Drawing;
using Integrador.Properties;
using System.Timers;
using CustomControls;

namespace Integrador
{
  public class iFoodController : itegradorController
  {

      public iFoodController()
          : base("iFood", new iFoodAPI(), Configuracao.iFoodTaxa, Configuracao.iFoodTaxaPgtoOnline, Configuracao.iFoodMoeda.ToString(), "https://portal.ifood.com.br/")
      {
            
            Image = Image = util.ImageFromResource(System.Reflection.Assembly.GetExecutingAssembly(), "Integrador.img.ifood.png"); ;
        }




    public override void MudaStatus()
        {
        }

        protected override bool PagoParaIntegrador(Order o)
        {
            // True only for delivery orders that the merchant does not deliver; pickup orders and
            // merchant-delivered orders return false.
            return o.isDelivery && !o.deliveryMethod.DeliveredByMerchant;
        }

    }
}
