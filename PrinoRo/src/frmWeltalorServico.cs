/*
 * Loads the settings, then starts each server this PC is configured for, and reports the results
 * in a status label and a list of events. Each start goes through inicia, so one failure is logged
 * and listed while the rest still start. The server, SAT and print callbacks all end in
 * adicionaEvento or atualizaStatus, which repost themselves to the window's thread. The SAT queue
 * count is a shared field: the queue event sets it, and each success or error lowers it by one.
 */
using AcessoBD;
using BLL;
using CustomControls;
using Newtonsoft.Json.Linq;
using RenviTia;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace PrinoRo
{
    /// <summary>
    /// Service PC: loads the settings, then hosts the servers of this PC (the id answered on TCP
    /// 32771, the Weltalor de bolso on TCP 11000, the SAT queue, the keypad terminals) and lists
    /// what they report. There is no login; closing the window ends the service.
    /// </summary>
    public partial class frmWeltalorServico : Form
    {
        /// <summary>
        /// The newest event is on top; older rows beyond this many are dropped.
        /// </summary>
        private const int MAX_EVENTOS = 1000;

        /// <summary>
        /// Null when the id server failed to start; atualizaStatus then shows "erro ao iniciar".
        /// </summary>
        private Servidor servidor;
        /// <summary>
        /// Set only after Start returns, so it stays null when the server is off or failed;
        /// ckbLog_CheckedChanged relies on that.
        /// </summary>
        private ServidorWeltalorDeBolso servidorWeltalorDeBolso;
        private ServidorSAT servidorSAT;
        /// <summary>
        /// Holds only terminals whose constructor did not throw, so Count can be lower than the
        /// configured rows.
        /// </summary>
        private List<TerminalPDV> terminais = new List<TerminalPDV>();

        private string idPCHash = string.Empty;
        /// <summary>
        /// These defaults are shown when the parameter switch is off; otherwise the result of
        /// inicia replaces them.
        /// </summary>
        private string statusWeltalorDeBolso = "desativado nos parâmetros";
        private string statusSAT = "desativado nos parâmetros";
        private string statusTerminais = "desativados nos parâmetros";
        /// <summary>
        /// The last count from the queue event, lowered by one per success or error and never below
        /// zero.
        /// </summary>
        private int filaSAT;

        public frmWeltalorServico()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            try
            {
                // Must finish before iniciaServicos, which reads macAdress, caixaSATFila and
                // tabela_terminal.
                Configuracao.Carregar();
            }
            catch (Exception ex)
            {
                Log.Append("LOG", "servico.txt", ex);
                MessageBox.Show("Não foi possível carregar as configurações:\r\n" + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The close is posted to run after OnLoad returns, and the return skips starting
                // any server.
                this.BeginInvoke(new Action(this.Close));
                return;
            }

            this.iniciaServicos();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            // ControlerProducao is a shared instance that outlives this window, so its handlers
            // are detached; removing a handler that was never added does nothing.
            CTRL.ControlerProducao.getInstance().onNovosDocumentos -= this.producao_onNovosDocumentos;
            CTRL.ControlerProducao.getInstance().onAtualizaDocumento -= this.producao_onAtualizaDocumento;
            if (this.servidor != null)
                this.servidor.Close();
            if (this.servidorSAT != null)
                this.servidorSAT.Stop();

            // The reader threads of the terminals never return (TerminalPDV.Ler); like the
            // terminal's own Sair, only leaving the process ends them.
            if (this.terminais.Count > 0)
                Environment.Exit(0);
        }

        private void iniciaServicos()
        {
            bool tecladinho, weltalorDeBolso;
            // Read before anything starts, because these two switches decide which servers start.
            lerParametroTerminais(out tecladinho, out weltalorDeBolso);

            // The id server starts whatever the parameters say.
            this.inicia("Servidor", () =>
            {
                // The hash is computed first because the server is built with it.
                this.idPCHash = getIdPCHash();
                this.servidor = new Servidor(this.idPCHash);
                this.servidor.Start();
            });

            // The status text reads ObjCaixa only when inicia returns true, which is after the
            // field has been assigned.
            if (weltalorDeBolso)
                this.statusWeltalorDeBolso = this.inicia("Weltalor de bolso", () =>
                {
                    ServidorWeltalorDeBolso s = new ServidorWeltalorDeBolso();
                    // The initial log setting comes from the checkbox, and later changes reach it
                    // through ckbLog_CheckedChanged.
                    s.Log = this.ckbLog.Checked;
                    s.ProgressUpdate += this.weltalorDeBolso_ProgressUpdate;
                    s.ObjCaixa.onNovaVenda += this.weltalorDeBolso_onNovaVenda;
                    s.ObjCaixa.onAtualizaVenda += this.weltalorDeBolso_onAtualizaVenda;
                    s.Start();
                    this.servidorWeltalorDeBolso = s;
                }) ? "porta 11000, licença para " + this.servidorWeltalorDeBolso.ObjCaixa.MaxConexoes.ToString() + " aparelho(s)" : "erro ao iniciar";

            // Print events are listed whether or not any optional server is on.
            CTRL.ControlerProducao.getInstance().onNovosDocumentos += this.producao_onNovosDocumentos;
            CTRL.ControlerProducao.getInstance().onAtualizaDocumento += this.producao_onAtualizaDocumento;

            if (Configuracao.caixaSATFila)
                this.statusSAT = this.inicia("SAT em fila", () =>
                {
                    ServidorSAT s = new ServidorSAT();
                    s.eventUpdateQueue += this.servidorSAT_eventUpdateQueue;
                    s.eventUpdateSuccess += this.servidorSAT_eventUpdateSuccess;
                    s.eventUpdateError += this.servidorSAT_eventUpdateError;
                    s.Start();
                    this.servidorSAT = s;
                }) ? "lendo a fila" : "erro ao iniciar";

            if (tecladinho)
            {
                // Each row of the terminal table is one terminal, numbered from 1 in the list.
                int linhas = Configuracao.tabela_terminal.GetLength(0);
                for (int i = 0; i < linhas; i++)
                {
                    // The for variable is shared by all iterations, so each iteration's index is
                    // copied for its lambda.
                    int n = i;
                    this.inicia("Terminal " + (n + 1).ToString(), () =>
                    {
                        this.terminais.Add(new TerminalPDV(n, this.Handle));
                    });
                }
                // For example, with 3 rows where one constructor throws, this reads "2 de 3
                // iniciado(s)".
                this.statusTerminais = this.terminais.Count.ToString() + " de " + linhas.ToString() + " iniciado(s)";
            }

            this.atualizaStatus();
        }

        /// <summary>
        /// Starts one service; a failure is logged and listed, and the others still start.
        /// </summary>
        private bool inicia(string origem, Action iniciar)
        {
            try
            {
                // "Iniciado" is listed only when iniciar returns without throwing.
                iniciar();
                this.adicionaEvento(origem, "Iniciado");
                return true;
            }
            catch (Exception ex)
            {
                Log.Append("LOG", "servico.txt", ex, origem);
                this.adicionaEvento(origem, "Erro ao iniciar: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Parameter 2 of this PC as frmParametros saves it (tabs Tecladinho and Pallas de Bolso):
        /// token 0 switches the keypad terminals on, and the first of the 7 Android values that
        /// close it switches the handheld server on. Configuracao keeps the rest of it but not
        /// these two switches. This PC's row comes before the global one.
        /// </summary>
        private static void lerParametroTerminais(out bool tecladinho, out bool weltalorDeBolso)
        {
            tecladinho = weltalorDeBolso = false;
            // With no row for parameter 2, both switches stay false.
            DataRow r = configDAO.getConfigSistemaAll(Configuracao.macAdress).Rows.Cast<DataRow>().FirstOrDefault(p => Convert.ToInt32(p["cod_param"]) == 2);
            if (r == null)
                return;

            string parametro = r["desc_param"].ToString();
            // Tokens are counted before parsing so the handheld switch can be found from the end:
            // with 11 tokens it is token 11 - 7 = 4, and with fewer than 11 it stays off.
            int tokens = parametro.Split(' ').Length;
            config.setParam(parametro);
            tecladinho = config.getBool(0);
            weltalorDeBolso = tokens >= 11 && config.getBool(tokens - 7);
        }

        /// <summary>
        /// Id answered to the other PCs: SHA-256 (hex) of the network address by which the
        /// licence and the table maquinas know this PC.
        /// </summary>
        private static string getIdPCHash()
        {
            // Each of the 32 hash bytes becomes two upper-case hex digits, giving a 64-character
            // id.
            using (SHA256 sha = SHA256.Create())
                return string.Concat(sha.ComputeHash(Encoding.ASCII.GetBytes(Configuracao.macAdress)).Select(b => b.ToString("X2")));
        }

        private void atualizaStatus()
        {
            // Also called from the SAT event threads, so it reposts itself to the window's thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(this.atualizaStatus));
                return;
            }

            this.lblServicos.Text = "Servidor (porta 32771): " + (this.servidor != null ? "id " + this.idPCHash : "erro ao iniciar") + "\r\n" +
                "Weltalor de bolso: " + this.statusWeltalorDeBolso + "\r\n" +
                "SAT em fila: " + this.statusSAT + (this.servidorSAT != null ? ", " + this.filaSAT.ToString() + " na fila" : string.Empty) + "\r\n" +
                "Terminais: " + this.statusTerminais;
        }

        /// <summary>
        /// Called from the servers' threads; the row is added on the window's thread.
        /// </summary>
        private void adicionaEvento(string origem, string evento)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<string, string>(this.adicionaEvento), origem, evento);
                return;
            }

            ListViewItem item = new ListViewItem(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
            item.SubItems.Add(origem);
            // Line breaks are flattened so each event fits on one row.
            item.SubItems.Add(evento.Replace("\r\n", " ").Replace("\n", " "));
            this.lvEventos.Items.Insert(0, item);
            // Rows are inserted at the top, so trimming from the end drops the oldest; the 1001st
            // insert removes the last row.
            while (this.lvEventos.Items.Count > MAX_EVENTOS)
                this.lvEventos.Items.RemoveAt(this.lvEventos.Items.Count - 1);
        }

        private void ckbLog_CheckedChanged(object sender, EventArgs e)
        {
            // Null when the handheld server is off or failed to start.
            if (this.servidorWeltalorDeBolso != null)
                this.servidorWeltalorDeBolso.Log = this.ckbLog.Checked;
        }

        #region Weltalor de bolso

        /// <summary>
        /// One answered request: the command, the device and what "retorno" said.
        /// </summary>
        private void weltalorDeBolso_ProgressUpdate(object sender, EventArgs e)
        {
            APIConexao conexao = (APIConexao)e;
            string retorno;
            try
            {
                // A "retorno" key that is missing gives null, which prints as empty text.
                retorno = (string)JObject.Parse(conexao.Resposta)["retorno"];
            }
            catch (Exception)
            {
                // A reply that is not a JSON object is listed as it stands.
                retorno = conexao.Resposta;
            }
            // Dados[0] is printed as the command name.
            this.adicionaEvento("Weltalor de bolso", string.Format("{0} de {1} {2}: {3}", conexao.Dados[0], conexao.Ip, conexao.Id, retorno));
        }

        private void weltalorDeBolso_onNovaVenda(ComandoVendeItens comando)
        {
            // A null item list is counted as zero items.
            this.adicionaEvento("Weltalor de bolso", string.Format("Pedido recebido: comanda {0} {1}, {2} item(ns)", comando.Comanda, comando.Identificacao,
                comando.Pedido.items == null ? 0 : comando.Pedido.items.Count));
        }

        private void weltalorDeBolso_onAtualizaVenda(ComandoVendeItens comando)
        {
            // AppErro chooses between the error text and the saved summary, which notes the
            // turnstile and the print queue when they apply.
            if (comando.AppErro())
                this.adicionaEvento("Weltalor de bolso", string.Format("Pedido da comanda {0}: {1}", comando.Comanda, comando.AppErroString()));
            else
                this.adicionaEvento("Weltalor de bolso", string.Format("Pedido da comanda {0}: gravado{1}{2}", comando.Comanda,
                    comando.Catraca ? ", catraca" : string.Empty, comando.Producao ? ", produção na fila de impressão" : string.Empty));
        }

        #endregion

        #region Impressão

        private void producao_onNovosDocumentos(List<CTRL.ImpressaoDoc> docs)
        {
            this.adicionaEvento("Impressão", docs.Count.ToString() + " documento(s) na fila");
        }

        /// <summary>
        /// ControlerProducao reports each document before printing and again with its outcome;
        /// the outcome is listed.
        /// </summary>
        private void producao_onAtualizaDocumento(CTRL.ImpressaoDoc doc)
        {
            // A document whose FinalizadoEm is earlier than its CriadoEm is skipped; only reports
            // with a finish time at or after creation produce a row.
            if (doc.FinalizadoEm < doc.CriadoEm)
                return;
            this.adicionaEvento("Impressão", string.Format("Comanda {0} em {1}: {2}", doc.Comanda, doc.ImpressoraNome,
                doc.Exception == null ? "impresso" : "erro: " + doc.Exception.Message));
        }

        #endregion

        #region SAT

        private void servidorSAT_eventUpdateQueue(object sender, EventArgs e)
        {
            // The count from the event replaces the local count.
            this.filaSAT = ((SATQueueEventArgs)e).Count;
            this.atualizaStatus();
        }

        private void servidorSAT_eventUpdateSuccess(object sender, EventArgs e)
        {
            SATSuccessEventArgs s = (SATSuccessEventArgs)e;
            // The floor at zero keeps the label from going negative when a result arrives after a
            // queue event that reported 0.
            this.filaSAT = Math.Max(0, this.filaSAT - 1);
            this.atualizaStatus();
            // When ObjCFe is null, the CF-e number and key are left blank.
            this.adicionaEvento("SAT em fila", string.Format("Pedido {0}: CF-e {1} emitido{2}", s.Num_seq_ped,
                s.ObjCFe == null ? string.Empty : s.ObjCFe.Cfe_numero.ToString(), s.ObjCFe == null ? string.Empty : " " + s.ObjCFe.ChaveConsulta));
        }

        private void servidorSAT_eventUpdateError(object sender, EventArgs e)
        {
            SATErrorEventArgs s = (SATErrorEventArgs)e;
            // Errors lower the queue count the same way successes do.
            this.filaSAT = Math.Max(0, this.filaSAT - 1);
            this.atualizaStatus();
            this.adicionaEvento("SAT em fila", string.Format("Pedido {0}: {1}", s.Num_seq_ped, s.MsgErro));
        }

        #endregion
    }
}
