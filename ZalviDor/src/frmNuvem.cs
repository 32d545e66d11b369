/*
 * Runs the background sync that sends sales, KDS and open-order data to the cloud API and applies
 * menu events from it, living in the tray and showing progress in a grid and a status box.
 * AsyncVerificaDados loads the token, store and equipment from cache and then calls TrocaStatus,
 * which builds the sender lists and starts a threading timer. Each tick starts Loop on the thread
 * pool unless the previous pass is still running. Loop runs SincMenu, EnviaCMDAbertas, EnviaKDS
 * and EnviaVendas in that order and then redraws the UI through Invoke. Each step keeps its last
 * exception in a field, and those fields with their counters decide whether later passes run the
 * step again.
 */
using AcessoBD;
using BLL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using API;
using CustomControls;
using static BLL.util;
using TelasComuns;

namespace ZalviDor
{
    public partial class frmNuvem : FormCustom
    {
        /// <summary>
        /// Set once the cached cloud data has loaded; it switches the start button between
        /// "Verificar dados" and Iniciar/Parar.
        /// </summary>
        private bool verificaDados = false;
        private Token token = null;
        private Loja loja = null;
        private Equipamento equipamento = null;
        private AdminUser adminUser = null;
        private SincProdutos sincProdutos = null;
        private List<sender> listVendas = null;
        private List<sender> listKDS = null;
        private List<sender> listCMDAbertas = null;
        /// <summary>
        /// The pass currently running, if any. TrimerTick replaces it only once it has completed,
        /// so passes never overlap.
        /// </summary>
        private Task taskLoop = null;
        /// <summary>
        /// Last failure per step; null means the step's last run succeeded. These feed txtStatus,
        /// the tray error message and the gates at the top of each step.
        /// </summary>
        private Exception exVendas = null, exMenu = null, exKDS = null, exCmdAberta = null;
        /// <summary>
        /// Consecutive sales failures: each one adds 5 s of delay before the next attempt, and at 3
        /// the sales step stops running.
        /// </summary>
        private int countExVendas = 0;
        /// <summary>
        /// Non-null exactly while sync is running; TrocaStatus uses it as its on/off switch.
        /// </summary>
        private System.Threading.Timer timer = null;
        private API.nuvemAPI api = null;
        private int TICK_SECONDS = 2;
        private bool hide = true;
        /// <summary>
        /// Pass number used for scheduling by modulo: menu at multiples of 150, KDS at multiples of
        /// 15. Pass 0 runs both. With a 2 s tick, that is at most every 300 s and 30 s
        /// respectively.
        /// </summary>
        private long taskCount = 0;
        /// <summary>
        /// Consecutive KDS and open-order failures; past 5, with an error stored, that step is
        /// skipped.
        /// </summary>
        private long kdsErroCount = 0;
        private long cmdErroCount = 0;

        /// <summary>
        /// With weltalorFacil the splash screen and the data check are skipped; WeltalorFacil must
        /// be called afterwards to start them.
        /// </summary>
        public frmNuvem(bool weltalorFacil = false)
        {
            if(!weltalorFacil)
                frmSplash.Splash(4);

            InitializeComponent();

            TimeZoneInfo localZone = TimeZoneInfo.Local;
            DateTime time = DateTime.UtcNow;
            // The offset prints as hours, e.g. -3 for a zone three hours behind UTC.
            lblDadosSinc.Text = $"Sincroniza vendas: {Configuracao.Nuvem}\r\nEnvio a partir de {Configuracao.nuvemInicio}\r\nFuso horário: {localZone.GetUtcOffset(time).TotalHours}";

            // Called here to draw the empty state; it enables the button, so the next lines
            // disable it again until verification ends.
            RefreshTela();

            api = new API.nuvemAPI();
            btnInicia.Enabled = false;

            // Not awaited: the constructor returns while verification runs.
            if(!weltalorFacil)
                AsyncVerificaDados();

            // Development mode ticks every second and keeps the window maximized and visible
            // instead of hiding it to the tray.
            if (Configuracao.DESENVOLVIMENTO)
            {
                TICK_SECONDS = 1;
                WindowState = FormWindowState.Maximized;
                hide = false;
            }
        }

        /// <summary>
        /// Shows the form and starts the verification that the constructor skipped in this mode.
        /// </summary>
        public void WeltalorFacil()
        {
            this.Show();
            AsyncVerificaDados();
        }

        protected override void WndProc(ref Message m)
        {
            // sinaliza que já existe uma instancia aberta, assim mostra aquela existente
            if (m.Msg == SingleInstance.WM_SHOWFIRSTINSTANCE)
            {
                // Only the first matching error is shown, checked in this order: sales (only after
                // more than 2 consecutive failures), menu, KDS, open orders.
                string msg = exVendas != null && countExVendas > 2 ? "Erro na sincronização das Vendas!" : exMenu != null ? "Erro na sincronização do Menu!" : exKDS != null ? "Erro na sincronização do KDS!" : exCmdAberta != null ? "Erro na sincronização das Comandas Abertas!" : null;
                if (msg != null)
                    ReportaUsuario.Show(new Exception(msg));
            }

            base.WndProc(ref m);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing the window only hides it to the tray; exiting is done through btnSair. The
            // application's own exit (Application.Restart) is let through.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                base.OnFormClosing(e);
                this.Hide();
                return;
            }
            // The tray icon goes with the application, as in exit(); left to its finalizer it
            // keeps Mono from ending the process.
            notifyIcon.Visible = false;
            notifyIcon.Dispose();
            base.OnFormClosing(e);
        }

        /// <summary>
        /// time is a delay in milliseconds before the check. The references are cleared first so
        /// the screen shows null while the data reloads.
        /// </summary>
        private async Task AsyncVerificaDados(int time = 0)
        {
            bool reinicia = false;
            sincProdutos = null;

            token = null;
            loja = null;
            equipamento = null;
            adminUser = null;

            await Task.Run(async () =>
            {
                try
                {
                    // Blocks the pool thread for the delay; the retry below passes 600000 ms, i.e.
                    // 10 minutes.
                    if (time > 0)
                        Thread.Sleep(time);

                    // A non-server goes to the general catch, which does not schedule a retry.
                    if (!Configuracao.servidor) throw new Exception("Este computador não é servidor!");

                    nuvemDados nuvemDados = await api.VerificaDadosCache();
                    token = nuvemDados.Token;
                    loja = nuvemDados.Loja;
                    equipamento = nuvemDados.Equipamento;
                    adminUser = Configuracao.adminUser;

                    verificaDados = true;

                    Configuracao.getCaixasComandas();
                    // Async void and not awaited; its own failures are only logged.
                    AtualizaNuvemIdLoja();

                    // With no timer running, this call builds the senders and starts the timer.
                    TrocaStatus();
                }
                catch (WebException w)
                {
                    sender.LogError("VERIFICA DADOS WEB", w, string.Empty);
                    exMenu = exVendas = w;
                    reinicia = true;
                }
                catch (Exception ex)
                {
                    sender.LogError(0, "VERIFICA DADOS", ex, string.Empty);
                    exMenu = exVendas = ex;
                }
            });
            // Runs after the await, back on the calling thread, so the controls can be touched.
            RefreshTela();

            if (reinicia)
            {
                btnInicia.Enabled = false;
                // Not awaited; it starts a new verification after a 10-minute sleep while the
                // button stays disabled.
                AsyncVerificaDados(600000);
            }
        }

        private async void AtualizaNuvemIdLoja()
        {
            try
            {
                // Does nothing when the user already has a cloud id; otherwise it writes the first
                // partner row's id into the cliente table.
                if (Configuracao.objUser.NuvemId > 0)
                    return;

                var r = await api.GetParceiroForn1(token, loja);
                if (r.Rows.Count > 0)
                    clsAcessoDados.executar($"update cliente set nuvemIdCliente = {Convert.ToInt64(r.Rows[0]["id"])} where cod_cli = {Configuracao.objUser.Cod_cli}");
            }
            catch (Exception ex)
            {
                sender.LogError(0, "ATUALIZA NUVEM ID", new Exception("Erro ao autualizar o nuvem id do fornecedor 1", ex), string.Empty);
            }
        }

        private void SincProdutos_OnUpdateStatus(string status)
        {
            // Shows a 3000 ms balloon with an error icon when the status text contains "Erro".
            notifyIcon.ShowBalloonTip(3000, "Sincronização", status, status.Contains("Erro") ? ToolTipIcon.Error : ToolTipIcon.Info);
        }

        /// <summary>
        /// Toggles sync: with no timer it builds the senders and starts the timer; otherwise it
        /// stops it and waits for the running pass.
        /// </summary>
        private void TrocaStatus(bool reiniciaBancoAtrasado = false)
        {
            if (timer == null)
            {
                // Clearing these lets the first pass run sales and menu, whose gates test them.
                exVendas = exMenu = null;


                Evento evento = new Evento();
                // The last sent event, if saved, seeds SincProdutos so menu sync continues from
                // it.
                string config = configDAO.getConfigSistema(configDAO.ChaveConfig.UltimoEventoEnviadoNuvem);
                if (!string.IsNullOrEmpty(config))
                    JSONpopulate(config, evento);

                sincProdutos = new SincProdutos(loja, evento);
                sincProdutos.OnUpdateStatus += SincProdutos_OnUpdateStatus;

                listVendas = new List<sender>();

                if (!Configuracao.DESENVOLVIMENTO)
                {
                    // Sales senders are built only when cloud sync is on and the start date is
                    // after 1 Jan 2022; otherwise the list stays empty.
                    if (Configuracao.Nuvem && Configuracao.nuvemInicio > new DateTime(2022, 1, 1))
                    {
                        // The same sender objects are passed as dependencies and added to the
                        // list: cliente gets clienteEndereco, and caixa gets cliente and moedas.
                        senderClienteEndereco clienteEndereco = new senderClienteEndereco(token, loja, Configuracao.nuvemInicio);
                        senderCliente cliente = new senderCliente(token, loja, Configuracao.nuvemInicio, clienteEndereco);
                        senderMoeda moedas = new senderMoeda(token, loja, Configuracao.nuvemInicio);
                        senderCaixa caixa = new senderCaixa(token, loja, equipamento, Configuracao.nuvemInicio, cliente, moedas);

                        // Only the movement sender receives the late-database flag. List order is
                        // send order within a pass.
                        listVendas.Add(new senderMovimento(token, loja, equipamento, Configuracao.nuvemInicio, cliente, moedas, caixa, reiniciaBancoAtrasado));
                        listVendas.Add(new senderCaixaFechado(token, loja, equipamento, Configuracao.nuvemInicio, moedas));
                        listVendas.Add(new senderItemDeletado(token, loja, Configuracao.nuvemInicio, cliente));
                        listVendas.Add(cliente);
                        listVendas.Add(clienteEndereco);
                        listVendas.Add(moedas);
                        listVendas.Add(caixa);
                    }
                }

                listKDS = new List<sender>();
                if (!Configuracao.DESENVOLVIMENTO)
                {
                    if (Configuracao.KDS)
                    {
                        listKDS.Add(new senderKDS(token, loja, equipamento, Configuracao.nuvemInicio));
                        listKDS.Add(new senderKDSDeletado(token, loja, equipamento, Configuracao.nuvemInicio));
                    }
                }

                listCMDAbertas = new List<sender>();
                if (!Configuracao.DESENVOLVIMENTO)
                {
                    if (Configuracao.NuvemComandaAberta)
                        listCMDAbertas.Add(new senderComandasAbertas(token, loja, equipamento, Configuracao.nuvemInicio));
                }

                // Restarting the count means pass 0 runs the menu and KDS steps at once.
                taskCount = 0;
                // First tick fires immediately, then every TICK_SECONDS on a thread-pool thread.
                timer = new System.Threading.Timer(new TimerCallback(TimerTick), null, TimeSpan.Zero, TimeSpan.FromSeconds(TICK_SECONDS));
            }
            else
            {
                // Stops further ticks before disposal so no new pass starts.
                timer.Change(-1, -1);
                timer.Dispose();
                timer = null;

                if (taskLoop != null)
                {
                    // Blocks until the current pass ends. Loop finishes with Invoke onto the UI
                    // thread, so this branch must not run on the UI thread; callers use Task.Run
                    // for that.
                    taskLoop.Wait();
                    taskLoop = null;
                }
            }
        }

        /// <summary>
        /// Must run on the UI thread. It rebuilds the grid from scratch, listing open orders, KDS
        /// and sales senders.
        /// </summary>
        private void RefreshTela()
        {
            btnInicia.Enabled = true;
            // Not verified gives "Verificar dados"; verified and stopped gives Iniciar; running
            // gives Parar.
            btnInicia.Text = verificaDados ? timer == null ? "Iniciar" : "Parar" : "Verificar dados";

            dtgUltimos.Rows.Clear();

            List<sender> list = new List<sender>();
            if (listCMDAbertas != null) list.AddRange(listCMDAbertas);
            if (listKDS != null) list.AddRange(listKDS);
            if (listVendas != null) list.AddRange(listVendas);

            foreach (sender s in list)
                dtgUltimos.Rows.Add(s.Recurso, s.Ultimo, s.Pendentes, s.SegQuery, s.SegSend, s.EnviouTudo, s.DataEnviouTudo, s.DataUltimoEnivo);

            txtStatus.Text = $"CNPJ: {(adminUser == null ? "null" : adminUser.cnpj)}\r\n" +
                $"Nome: {(adminUser == null ? "null" : adminUser.name)}\r\n" +
                $"Código weltalor: {(adminUser == null ? "null" : adminUser.pallas_code.ToString())}\r\n" +
                $"Código loja:{(loja == null ? "null" : loja.id.ToString())}\r\n" +
                $"Equipamento: {(equipamento == null ? "null" : equipamento.id + " " + equipamento.nome)}\r\n" +
                $"Status Thread: {(taskLoop == null ? "null" : taskLoop.Status.ToString())}\r\n" +
                $"Tick: {taskCount}\r\n\r\n" +

                $"Comandas: {(exCmdAberta == null ? "Ok" : "Erro")}\r\n" + (exCmdAberta == null ? "" : exCmdAberta.ToString()) + "\r\n\r\n" +
                $"KDS: {(exKDS == null ? "Ok" : "Erro")}\r\n" + (exKDS == null ? "" : exKDS.ToString()) + "\r\n\r\n" +
                $"Vendas: {(exVendas == null ? "Ok" : "Erro")}\r\n" + (exVendas == null ? "" : exVendas.ToString()) + "\r\n\r\n" +

                $"Menu: {(exMenu == null ? "Ok" : "Erro")}\r\n" + (sincProdutos == null ? "null" : sincProdutos.status()) + "\r\n" + (exMenu == null ? "" : exMenu.ToString());

            // Offered only while stopped and when the sales error text contains the late-database
            // marker.
            btnEnviarVendasBancoAtrasado.Visible = timer == null && exVendas != null && exVendas.Message.Contains(senderMovimento.ERRO_BD_ATRASADO);
            btnReiniciarMenu.Visible = timer == null && exMenu != null;
        }

        /// <summary>
        /// Runs on a thread-pool thread each tick and skips the tick while a pass is unfinished.
        /// </summary>
        private void TimerTick(object obj)
        {
            if (taskLoop == null || taskLoop.IsCompleted)
                taskLoop = Task.Run(() => Loop());
        }

        private async Task Loop()
        {
            await SincMenu();
            await EnviaCMDAbertas();
            await EnviaKDS();
            await EnviaVendas();
            taskCount++;
            // Loop runs off the UI thread, so the redraw is marshalled with Invoke.
            Invoke(new Action(() => RefreshTela()));
        }

        /// <summary>
        /// Logs in again after an unauthorised answer, into the token the senders share. A failed
        /// login is returned, for the step to count as its error; null once the token is new.
        /// </summary>
        private async Task<Exception> renovaToken()
        {
            try
            {
                Token t1 = await api.Login(Configuracao.nuvemEmail, Configuracao.nuvemSenha);
                token.id = t1.id;
                return null;
            }
            catch (Exception ex)
            {
                return ex;
            }
        }

        /// <summary>
        /// Runs every pass until more than 5 consecutive failures have been recorded.
        /// </summary>
        private async Task EnviaCMDAbertas()
        {
            if (exCmdAberta != null && cmdErroCount > 5)
                return;

            try
            {
                // Executa uma vez por execução
                foreach (sender send in listCMDAbertas)
                    if (send.Send(taskCount))
                        await send.sendQuery();

                cmdErroCount = 0;
                exCmdAberta = null;
            }
            catch (WebException w)
            {
                // After a 401 and a successful re-login, the count and stored error stay as they
                // were and the work waits for a later pass.
                if ((w.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Unauthorized)
                {
                    Exception ex = await renovaToken();
                    if (ex != null)
                    {
                        cmdErroCount++;
                        exCmdAberta = ex;
                    }
                }
                else
                {
                    cmdErroCount++;
                    exCmdAberta = w;
                }
            }
            catch (Exception ex)
            {
                cmdErroCount++;
                exCmdAberta = ex;
            }
        }

        private async Task EnviaKDS()
        {
            // && binds tighter than ||: the step is skipped when stopped by errors or when the
            // pass is not a multiple of 15 (0, 15, 30...).
            if (exKDS != null && kdsErroCount > 5 || taskCount % 15 != 0)
                return;

            try
            {
                // Executa uma vez por execução
                foreach (sender send in listKDS)
                    if (send.Send(taskCount))
                        await send.sendQuery();

                kdsErroCount = 0;
                exKDS = null;
            }
            catch (WebException w)
            {
                if ((w.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Unauthorized)
                {
                    Exception ex = await renovaToken();
                    if (ex != null)
                    {
                        kdsErroCount++;
                        exKDS = ex;
                    }
                }
                else
                {
                    kdsErroCount++;
                    exKDS = w;
                }
            }
            catch (Exception ex)
            {
                kdsErroCount++;
                exKDS = ex;
            }
        }

        private async Task EnviaVendas()
        {
            // Stops after the third consecutive failure.
            if (exVendas != null && countExVendas > 2)
                return;

            // Backoff on the pool thread delays the whole pass: 1 failure waits 5 s, 2 wait 10 s.
            if (countExVendas > 0)
                Thread.Sleep(countExVendas * 5000);

            try
            {
                // Ultimo recurso
                foreach (senderSequential db in listVendas.Where(ss => ss is senderSequential))
                    await db.carregaUltimo();                

                // Executa uma vez por execução
                foreach (sender send in listVendas)
                    if (send.Send(taskCount))
                        await send.sendQuery();

                countExVendas = 0;
                exVendas = null;
            }
            catch (WebException w)
            {
                if ((w.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Unauthorized)
                {
                    Exception ex = await renovaToken();
                    if (ex != null)
                    {
                        countExVendas++;
                        exVendas = ex;
                    }
                }
                else
                {
                    countExVendas++;
                    exVendas = w;
                }
            }
            catch (Exception ex)
            {
                countExVendas++;
                exVendas = ex;
            }
        }

        private async Task SincMenu()
        {
            // Any stored menu error stops menu sync for good; btnReiniciarMenu is the way back.
            if (exMenu != null || taskCount % 150 != 0)
                return;

            try
            {
                Evento pendente = await api.getEvento(token, loja, equipamento);
                // No pending event means nothing to apply this pass.
                if (pendente == null)
                    return;

                // The event is applied, then marked complete on the server, then saved under
                // config key 26.
                await sincProdutos.start(api, token, pendente);
                await api.setEventoCompleto(token, loja, pendente);
                configDAO.gravaConfigSistema(26, JSONserialize(pendente, false));
            }
            catch (WebException w)
            {
                // On a 401 the token is refreshed in place and no error is recorded unless the
                // login fails. The senders share this same Token object, so they pick up the new
                // id, and the work is retried on a later pass.
                if ((w.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Unauthorized)
                {
                    Exception ex = await renovaToken();
                    if (ex != null)
                    {
                        exMenu = ex;
                    }
                }
                else
                    exMenu = w;
            }
            catch (Exception ex)
            {
                exMenu = ex;
            }
        }

        /// <summary>
        /// Stopping waits for the loop, so the toggle runs on the pool thread. RefreshTela
        /// re-enables the button afterwards.
        /// </summary>
        private async void btnInicia_ClickAsync(object sender, EventArgs e)
        {
            btnInicia.Enabled = false;

            if (verificaDados)
            {
                await Task.Run(() => TrocaStatus());
                RefreshTela();
            }
            else
                AsyncVerificaDados();
        }

        private void notifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                btnMostrar_Click(null, null);
        }

        private void btnMostrar_Click(object sender, EventArgs e)
        {
            this.Show();
            // The form starts minimized, so the window state is reset when it is shown.
            this.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// While running, sync is stopped on the pool thread and exit is then invoked back on the
        /// UI thread.
        /// </summary>
        private void btnSair_Click(object sender, EventArgs e)
        {
            if (timer != null)
            {
                Task.Run(() =>
                {
                    TrocaStatus();
                    Invoke(new Action(() => exit()));
                });

                return;
            }

            exit();
        }

        private void exit()
        {
            // The tray icon is removed here because Environment.Exit ends the process without the
            // normal form close.
            notifyIcon.Visible = false;
            notifyIcon.Dispose();
            Environment.Exit(0);
        }

        private void btnReiniciarExe_Click(object sender, EventArgs e)
        {
            // A restart is not a user close, so OnFormClosing lets it through.
            Application.Restart();
        }

        private void btnReiniciarMenu_Click(object sender, EventArgs e)
        {
            // Removes what SincMenu saved under key 26, so after the restart menu sync has no
            // saved event.
            clsAcessoDados.executar("delete from parametros where cod_param = 26");
            Application.Restart();
        }

        private async void btnEnviarVendasBancoAtrasado_Click(object sender, EventArgs e)
        {
            // The confirmation shows the last movement number already sent.
            int mov = caixaDAO.getUltimoMovEnviadoNuvem();
            if (MessageBoxHelper.ShowYesNo(senderMovimento.ERRO_BD_ATRASADO + $"\r\n\r\nConfirma o envio das vendas a partir do MOV {mov}?") == DialogResult.No)
                return;

            btnEnviarVendasBancoAtrasado.Visible = false;
            btnInicia.Enabled = false;
            // The button is visible only while stopped, so this call starts sync with the
            // late-database flag for the movement sender.
            await Task.Run(() => TrocaStatus(true));
            RefreshTela();
        }

        private void frmMenu_Shown(object sender, EventArgs e)
        {
            // Hides the form to the tray on its first showing only.
            if (hide)
            {
                hide = false;
                this.Hide();
            }
        }
    }
}
