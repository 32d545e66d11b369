using AcessoBD;
using BLL;
using CTRL;
using CustomControls;
using System;
using System.Data;
using System.Windows.Forms;
using static BLL.privilegios;

namespace Caixa
{
    static class Program
    {
        /// <summary>
        /// The settings, the operator's login (at a cashier one who operates the register), the
        /// controller of the station (ControlerCaixa at a cashier, ControlerPDVTeclado elsewhere),
        /// the register opened with the counted float when none is open for its number, and the
        /// touch window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                Configuracao.Carregar();
                if (!frmLogin.logout(Configuracao.caixa ? privilegiosIndex.OperaCaixa : privilegiosIndex.Existe))
                    return;

                // The scale switch (parameter 1) and, in the PDV's parameter 6, "ask the seller" and
                // the typing pause before a search, as the station's parameters hold them.
                config.setParam(parametro(1));
                bool balanca = config.getBool(0);
                config.setParam(parametro(6));
                bool funcionario = config.getBool(1);
                int tempoPopupProduto = config.getInt(21);

                ControlerPDVTeclado objPDV = Configuracao.caixa
                    ? new ControlerCaixa(balanca, funcionario, tempoPopupProduto)
                    : new ControlerPDVTeclado(balanca, funcionario, tempoPopupProduto);
                objPDV.setLogin(frmLogin.ObjCliente);

                if (objPDV is ControlerCaixa objCaixa && !abreCaixa(objCaixa))
                    return;

                Application.Run(new frmPDVTouch2(objPDV));
                // The PIX status loop (ControlerPagamento) never ends; under Mono a cloud call it has under
                // way when the window closes keeps the process waiting for it.
                Environment.Exit(0);
            }
            catch (Exception ex)
            {
                Log.Append("LOG", "caixa.txt", ex);
                MessageBox.Show(ex.Message, "Weltalor PDV", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The open register of this cashier's number, or a new one opened by the operator with the
        /// float counted in notes. False when he gives up.
        /// </summary>
        private static bool abreCaixa(ControlerCaixa objCaixa)
        {
            caixa aberto = caixaDAO.getCaixaAbertoPorNumero(Configuracao.num_cx);
            if (aberto == null)
            {
                using (frmCedulas f = new frmCedulas("Abertura do caixa " + Configuracao.num_cx, null, null))
                {
                    f.ShowDialog();
                    if (!f.Confirma)
                        return false;
                    objCaixa.setCaixaAbrir(frmLogin.ObjCliente.Cod_cli, f.TotalCedulas);
                }
                aberto = caixaDAO.getCaixaAbertoPorNumero(Configuracao.num_cx);
            }
            objCaixa.setNumeroAberturaCaixa(Convert.ToInt32(aberto.Num_abt_cx));
            return true;
        }

        /// <summary>
        /// Parameter cod of this PC, else the global one.
        /// </summary>
        private static string parametro(int cod)
        {
            foreach (DataRow r in configDAO.getConfigSistemaAll(Configuracao.macAdress).Rows)
                if (Convert.ToInt32(r["cod_param"]) == cod)
                    return r["desc_param"].ToString();
            return string.Empty;
        }
    }
}
