using System.Data;
using System.Linq;
using System.IO;
using BLL;
using AcessoBD;
using CustomControls;

namespace CTRL {
    public class SiteMercado : Aguarde {
        /// <summary>
        /// Writes one line per product from the catalogue into SiteMercado.csv under the data
        /// folder. Any existing file is overwritten, and no header line is written.
        /// </summary>
        public void Exportar() {
            base.notify("Buscando produtos");
            var lstProd = produtoDAO.retornaProdutos();

            base.notify("Montanto layout SiteMercado");
            var lstSManja = lstProd.Select(p => new siteMercado(p)).ToList();

            var path = Configuracao.pathData + @"\SiteMercado.csv";
            base.notify("Salvando arquivo em:\r\n" + path);
            using(StreamWriter sw = new StreamWriter(path)) {
                lstSManja.ForEach(p => {
                    sw.WriteLine(p.ToString());
                });
            }
        }
    }
}
