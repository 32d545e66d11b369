/*
 * Tracks integrated payments for the current sale held in movimento and reports each change
 * through events. setMovimento loads the saved Pix entries and makes the sale current; PixCreate
 * and PixCancel mark an entry and return at once, while background tasks call the payment API,
 * save the result and raise OnPixUpdated, OnPixDeleted or OnPixError. A loop started by the
 * constructor gets credentials when they are missing and polls waiting entries about once a
 * second. API objects are cached per payment function, and a 401 response leads to a new Login.
 */
using API;
using BLL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MercadoPago;
using PAG;
using System.Net;
using AcessoBD;
using System.Threading.Tasks;

namespace CTRL
{
    public class ControlerPagamento
    {
        public delegate void PixPrinted(movimento m, movimento_moeda mm);
        public delegate void PixUpdated(movimento m, movimento_moeda mm);
        public delegate void PixDeleted(movimento movimento);
        public delegate void PixStatusChanged(movimento m, movimento_moeda mm);
        public delegate void PixError(Exception ex);

        /// <summary>
        /// Folder for the error logs written by Log.
        /// </summary>
        private const string LOGDIR = "LOG PAGAMENTO";

        private nuvemAPI nuvemAPI = new nuvemAPI();
        /// <summary>
        /// Token and store read by Login; null until a login succeeds, which the status loop checks
        /// before polling.
        /// </summary>
        private nuvemDados dados;
        /// <summary>
        /// Sale being tracked; each background task reads it once at its start, so a later
        /// setMovimento does not switch a task partway through.
        /// </summary>
        private movimento movimento;

        /// <summary>
        /// One API object per payment function, created on first use by getAPI.
        /// </summary>
        private Dictionary<string, pagamentoAPI> apis = new Dictionary<string, pagamentoAPI>();

        // Eventos
        public event PixPrinted OnPixPrinted;
        public event PixUpdated OnPixUpdated;
        public event PixDeleted OnPixDeleted;
        public event PixStatusChanged OnPixStatusChanged;
        public event PixError OnPixError;

        public ControlerPagamento()
        {
            // Starts the status loop on a pool thread; the loop catches its own errors and never
            // returns.
            Task.Run(new Action(StatusLoop));
        }

        private async Task Login()
        {
            try
            {
                dados = await nuvemAPI.VerificaDadosCache();
            }
            catch (WebException ex)
            {
                // A 401 is reported as a wrong cloud user or password; other web errors are passed
                // on as they are. On failure dados keeps its previous value.
                var code = util.HTTPStatusCode(ex);
                if (code == HttpStatusCode.Unauthorized)
                {
                    var error = new Exception("Usuário e senha da nuvem incorretos.");
                    OnPixError?.Invoke(error);
                    return;
                }
                OnPixError?.Invoke(ex);
            }
        }

        public void setMovimento(movimento m)
        {
            // Loads the order's saved Pix entries and sets the status before the sale becomes
            // current, then raises OnPixUpdated with the first entry that has a Pix, or null.
            var list = caixaDAO.PixList(m.ObjPedido.Num_seq_ped);
            m.setPixList(list);
            m.setPixStatus();
            movimento = m;
            var mm = m.ObjListMovimentoMoeda.Where(i => i.Pix != null).FirstOrDefault();
            OnPixUpdated?.Invoke(m, mm);
        }

        public void PixCreate(movimento_moeda mm)
        {
            var m = movimento;
            // Only entries belonging to the current sale may start or cancel a payment.
            if (!m.ObjListMovimentoMoeda.Contains(mm))
                throw new Exception("Pix não pertence a essa venda.");
            // The new Pix has no pedido_id yet; PixCreateAsync finds it by that zero value.
            mm.Pix = new Pix()
            {
                objMoeda = mm.ObjMoeda,
                valor = mm.Valor,
                num_seq_ped = m.ObjPedido.Num_seq_ped
            };
            m.setPixStatus();
            OnPixUpdated?.Invoke(m, mm);
            // The background task picks an entry by condition, not by reference, so it handles the
            // first integrated entry still lacking a remote order id.
            Task.Run(new Action(PixCreateAsync));
        }

        public void PixCancel(movimento_moeda mm)
        {
            var m = movimento;
            if (!m.ObjListMovimentoMoeda.Contains(mm))
                throw new Exception("Pix não pertence a essa venda.");
            // PixCancelAsync looks for this flag; the update event lets listeners show the pending
            // cancel.
            mm.Pix.isCanceling = true;
            OnPixUpdated?.Invoke(m, mm);
            Task.Run(new Action(PixCancelAsync));
        }

        public void PixPrint(movimento m, movimento_moeda mm)
        {
            OnPixPrinted?.Invoke(m, mm);
        }

        private pagamentoAPI getAPI(movimento_moeda mm)
        {
            // An unknown function throws before anything is cached, so every later call with it
            // throws again.
            string sitefFuncao = mm.ObjMoeda.SitefFuncao;
            if (apis.ContainsKey(sitefFuncao))
                return apis[sitefFuncao];
            pagamentoAPI api;
            switch (sitefFuncao)
            {
                case "PIX":
                    api = new MercadoPagoPixAPI();
                    break;
                case "SmartTEF":
                    api = new SmartTefAPI();
                    break;
                default:
                    throw new Exception($"Moeda {mm.ObjMoeda.Desc_moeda} funcao {sitefFuncao} desconhecida.");
            }
            apis.Add(sitefFuncao, api);
            return api;
        }

        private async void PixCreateAsync()
        {
            var m = movimento;
            // An entry qualifies when its currency is integrated and its Pix has no remote order
            // id yet (pedido_id 0).
            bool C(movimento_moeda i) => i.ObjMoeda.PagamentoIntegrado && i.Pix != null && i.Pix.pedido_id == 0;
            var mm = m.ObjListMovimentoMoeda.Where(C).FirstOrDefault();
            if (mm == null)
                return;
            var api = getAPI(mm);
            try
            {
                // On success the QR data and remote id are saved; a nonzero pedido_id makes the
                // status loop start polling this entry.
                var pix = await api.Criar(dados.Token, dados.Loja, m, mm, CustomControls.Configuracao.caixaPOSID);
                mm.Pix.qr_data = pix.qr_data;
                mm.Pix.pedido_id = pix.pedido_id;
                mm.Pix.criado_em = DateTime.Now;
                caixaDAO.PixSalva(mm.Pix);
                OnPixUpdated?.Invoke(m, mm);
            }
            catch (Exception ex)
            {
                // On 401 the credentials are refreshed, but creation is not retried and the entry
                // keeps pedido_id 0.
                if (util.HTTPStatusCode(ex) == HttpStatusCode.Unauthorized)
                    await Login();
                OnPixError?.Invoke(ex);
                Log(ex, api);
            }
        }

        private async void PixCancelAsync()
        {
            var m = movimento;
            var mm = m.ObjListMovimentoMoeda.Find(i => i.Pix != null && i.Pix.isCanceling);
            if (mm == null)
                return;
            var api = getAPI(mm);
            try
            {
                // The remote status is checked first so a Pix already paid or rejected is not
                // cancelled remotely; the local record is closed either way.
                await GetStatus(m, mm, false);
                if (!mm.Pix.isRejected() && !mm.Pix.isPaid())
                    await api.Cancelar(dados.Token, dados.Loja, mm.Pix);
                // A saved sale (Cod_mov above 0) keeps the Pix row with its new status; an unsaved
                // sale has it deleted.
                if (m.Cod_mov > 0)
                    caixaDAO.PixStatus(mm.Pix);
                else
                    caixaDAO.PixDeleta(mm);
                mm.Pix.isCanceling = false;
                mm.Pix.isCanceled = true;
                OnPixUpdated?.Invoke(m, mm);
                OnPixDeleted?.Invoke(m);
            }
            catch (Exception ex)
            {
                if (util.HTTPStatusCode(ex) == HttpStatusCode.Unauthorized)
                    await Login();
                // On failure the pending flag is cleared so the cancel can be tried again;
                // isCanceled is left as it was.
                mm.Pix.isCanceling = false;
                OnPixUpdated?.Invoke(m, mm);
                OnPixError?.Invoke(ex);
                Log(ex, api);
            }
        }

        private async void StatusLoop()
        {
            while (true)
            {
                try
                {
                    // Login is tried again on each pass while no credentials are held.
                    if (dados == null)
                        await Login();
                    // Polls about once a second. Awaited, so no pool thread is held (Mono cannot
                    // end the process while one is).
                    await Task.Delay(1000);
                    var m = movimento;
                    // Polling is skipped with no credentials, no status listener, no sale, or a
                    // sale already saved (Cod_mov above 0).
                    if (dados == null || OnPixStatusChanged == null || m == null || m.Cod_mov > 0)
                        continue;
                    // Only entries with a remote order id that are still waiting are polled; the
                    // list is copied first so handlers that change the sale's list during
                    // GetStatus do not disturb the loop.
                    bool C(movimento_moeda mm) => mm.Pix != null && mm.Pix.pedido_id > 0 && mm.Pix.isWaiting();
                    var pixs = m.ObjListMovimentoMoeda.Where(C).ToList();
                    foreach (var mm in pixs)
                        await GetStatus(m, mm, true);
                }
                catch (Exception ex)
                {
                    if (util.HTTPStatusCode(ex) == HttpStatusCode.Unauthorized)
                        await Login();
                    Log(ex, null);
                }
            }
        }

        private async Task GetStatus(movimento m, movimento_moeda mm, bool loop)
        {
            var api = getAPI(mm);
            var pix = mm.Pix;
            // In the loop, waitToCheckStatus may skip this pass; a call from PixCancelAsync always
            // queries. countStatus counts every attempt.
            if (loop && pix.waitToCheckStatus()) return;
            pix.countStatus++;
            try
            {
                var status = await api.Status(dados.Token, dados.Loja, pix);
                pix.exception = null;
                // The status is saved only when statusChanged reports a change.
                if (pix.statusChanged(status))
                    caixaDAO.PixStatus(pix);
                // A rejected Transaction_pos result is marked cancelled and reported through
                // OnPixDeleted.
                if (status is Transaction_pos && pix.isRejected())
                {
                    pix.isCanceled = true;
                    OnPixUpdated?.Invoke(m, mm);
                    OnPixDeleted?.Invoke(m);
                }
            }
            catch (Exception ex)
            {
                if (util.HTTPStatusCode(ex) == HttpStatusCode.Unauthorized)
                    await Login();
                // The error is stored on the Pix instead of being raised through OnPixError.
                pix.exception = ex;
                Log(ex, api);
            }
            finally
            {
                // Runs after success and failure alike, so listeners always get the latest status
                // or the stored exception.
                m.setPixStatus();
                OnPixStatusChanged?.Invoke(m, mm);
            }
        }

        private void Log(Exception ex, pagamentoAPI api)
        {
            // Errors go to one file per API type name, or to log-comum.txt when no API is
            // involved, as in the status loop.
            var type = api == null ? "log-comum" : api.GetType().FullName;
            BLL.Log.Append(LOGDIR, type + ".txt", ex, null);
        }
    }
}
