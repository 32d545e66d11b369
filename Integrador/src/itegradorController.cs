/*
 * Keeps the point-of-sale in step with an online ordering partner reached through integradorAPI. A
 * one-second timer pulls new events into a pending queue guarded by a lock. ProcessaEventsLoop
 * drains that queue: each event loads or creates its order in the orders dictionary, records a
 * pedidoIntegrador row, builds a local comanda with customer, payments and print jobs once the
 * order is confirmed or further along, and acknowledges the handled events back to the API. Status
 * actions such as PedidoConfirma or PedidoPronto run as background tasks and set statusUpdated so
 * the next timer tick polls at once instead of waiting. Repeated web failures raise a counter that
 * stops all polling past 20, and the HTML helpers render order and store cards from the same
 * state.
 */
using AcessoBD;
using BLL;
using CTRL;
using CustomControls;
using Perifericos;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Timers;

namespace Integrador
{
    /// <summary>
    /// Derived classes must supply MudaStatus and may override ComandaCria and PagoParaIntegrador;
    /// polling, event handling, comanda creation and printing are all implemented here.
    /// </summary>
    public abstract class itegradorController
    {
        /// <summary>
        /// Set to OK by the constructor and not read or changed anywhere else in this class.
        /// </summary>
        protected iFood.LojaStatus lojaStatus;

        public delegate void AtualizaOrders(List<IntegradorPedido> orders);
        public delegate void AtualizaPendentes(int quantidade);
        public delegate void AtualizaMerchants(List<iFood.Merchant> merchants);
        public delegate void AtualizaErro();
        /// <summary>
        /// OnAtualizaMerchants fires after each store-status fetch and when new table requests
        /// arrive; OnAtualizaPedidos always receives only the orders whose UIExibir is true;
        /// OnAtualizaErro fires at the end of every ProcessaEventsLoop run and when a first
        /// table-print error is stored.
        /// </summary>
        public event AtualizaMerchants OnAtualizaMerchants;
        public event AtualizaOrders OnAtualizaPedidos;
        public event AtualizaErro OnAtualizaErro;

        /// <summary>
        /// Kept in step with image by the Image setter and embedded directly into the img tags of
        /// both HTML cards.
        /// </summary>
        private string imageBase64;
        private Bitmap image;
        protected integradorAPI api;
        /// <summary>
        /// Keyed by order reference, while PedidoRequisita looks orders up by event correlationId,
        /// so the two must be equal for an order to be found again after it is added.
        /// </summary>
        protected Dictionary<string, IntegradorPedido> orders;
        /// <summary>
        /// Added to taxaPgtoOnline only for orders paid online when GetPedidoIntegrador fills
        /// pedidoIntegrador.Taxa.
        /// </summary>
        private decimal taxa;
        private decimal taxaPgtoOnline;
        private string nomeIntegrador;
        private string urlPortal;

        /// <summary>
        /// Loaded once in the constructor; EncontraMoeda searches this list to map each payment
        /// name to a currency.
        /// </summary>
        private List<moeda> moedas;
        /// <summary>
        /// Fallback currency for unmatched, prepaid or partner-paid payments; the constructor
        /// throws if codMoeda matches no loaded currency.
        /// </summary>
        private moeda moedaPadrao;

        private ControlerProducao controlerImp;
        /// <summary>
        /// Counts web failures since the last success; successful calls reset it to 0, and once it
        /// exceeds 20 both timer handlers return immediately until the program restarts.
        /// </summary>
        private int erroWeb;
        /// <summary>
        /// Tick counter for the polling throttle. It is incremented in the finally block even on
        /// early returns, so without statusUpdated a poll happens when loop reaches 30: after a
        /// poll it is reset to 0, becomes 1, ticks 1 to 29 are skipped, and tick 30 polls again,
        /// roughly every 30 seconds.
        /// </summary>
        private int loop = 0;
        /// <summary>
        /// Set after any successful status action, login or automatic confirm or dispatch so the
        /// next one-second tick polls right away instead of waiting for the 30-tick cycle.
        /// </summary>
        private bool statusUpdated = false;
        /// <summary>
        /// Applies to every order; totem and indoor orders are confirmed automatically whatever
        /// this value is.
        /// </summary>
        private bool confirmaAutomatico = false;
        /// <summary>
        /// Product codes read once at construction and passed to AjustaDadosWeltalor for every
        /// order added or tested.
        /// </summary>
        private List<long> codigosProdutos;
        /// <summary>
        /// Latest error shown to the user; success paths set it back to null, and
        /// ProcessaEventosLoja only fills it when no other error is pending.
        /// </summary>
        private Exception exception;
        /// <summary>
        /// 0 when no poll is running, 1 while one is; swapped with Interlocked so overlapping timer
        /// ticks cannot fetch events at the same time.
        /// </summary>
        private int buscandoEventos = 0;

        /// <summary>
        /// Must have an open cash session (Num_abt_cx above 0) for ComandaCria to succeed outside
        /// DESENVOLVIMENTO mode; also needed to emit fiscal coupons.
        /// </summary>
        private ControlerCaixa caixa;

        public abstract void MudaStatus();

        public ControlerCaixa Caixa { set => caixa = value; }

        public pedidoIntegrador.Parceiro Parceiro => api.Parceiro;
        public string PortalURL => urlPortal;
        /// <summary>
        /// True for the WELTALOR partner, which alone fetches table requests, matches customers by
        /// phone and shows the customer WhatsApp link.
        /// </summary>
        public bool isWeltalor => api.Parceiro == pedidoIntegrador.Parceiro.WELTALOR;
        public bool ConfirmaAutomatico
        {
            get => confirmaAutomatico;
            set => confirmaAutomatico = value;
        }

        /// <summary>
        /// Starts as an empty list and is replaced on each MerchantTimer_Elapsed run.
        /// </summary>
        private List<iFood.Merchant> merchants = new List<iFood.Merchant>();
        public Bitmap Image
        {
            get => image;
            set
            {
                image = value;
                // Converts the new bitmap to base64 at once so the HTML builders never convert it
                // per render.
                imageBase64 = BLL.util.ImageToBase64(value);
            }
        }
        public string NomeIntegrador
        {
            get => nomeIntegrador;
            set => nomeIntegrador = value;
        }
        public List<iFood.Merchant> Merchants
        {
            get => merchants;
            set => merchants = value;
        }
        public Exception Exception
        {
            get => exception;
            set => exception = value;
        }

        /// <summary>
        /// Every event id queued since startup. Entries are only added, never removed in this
        /// class, so an id returned again by the API, even after acknowledgement, is never queued
        /// twice in one session.
        /// </summary>
        private Dictionary<string, bool> allEventsIds = new Dictionary<string, bool>();
        /// <summary>
        /// Events received but not yet acknowledged. The polling thread appends and ProcessaEvents
        /// removes, both under lockerEvents; an event stays here until StatusAck succeeds for it,
        /// so failed events are retried on the next loop.
        /// </summary>
        private List<iFood.Event> eventsToProcess = new List<iFood.Event>();
        /// <summary>
        /// Table requests accumulated from the API; the highest id present is the cursor for the
        /// next fetch, and ProcessaEventosLoja prints those above ultimoAppLojaEventoId.
        /// </summary>
        private List<iFood.AppLojaEvento> lojaEventos = new List<iFood.AppLojaEvento>();

        private Object lockerEvents = new object();
        /// <summary>
        /// Starts true and is never changed in this class, so the detailed event logs are always
        /// written.
        /// </summary>
        private bool log = true;

        /// <summary>
        /// Loads product codes and currencies from the database and resolves the default currency,
        /// throwing when codMoeda is not among the loaded currencies, before reading the last
        /// printed table-request id from local configuration.
        /// </summary>
        public itegradorController(string nomeIntegrador, integradorAPI api, decimal taxa, decimal taxaPgtoOnline, string codMoeda, string urlPortal)
        {
            this.nomeIntegrador = nomeIntegrador;
            this.api = api;

            this.taxa = taxa;
            this.taxaPgtoOnline = taxaPgtoOnline;
            this.urlPortal = urlPortal;

            orders = new Dictionary<string, IntegradorPedido>();
            controlerImp = ControlerProducao.getInstance();
            codigosProdutos = pedidoIntegradorDAO.CodigosProdutos();
            this.lojaStatus = iFood.LojaStatus.OK;

            moedas = moedaDAO.retornaMoedas();
            moedaPadrao = moedas.Find(m => m.Cod_moeda.ToString() == codMoeda);
            if (moedaPadrao == null)
            {
                throw new Exception(nomeIntegrador + ": moeda padrão não está configurada!");
            }
            // When the stored value is missing or not a number TryParse leaves 0, so every table
            // request loaded afterwards counts as not yet printed.
            int.TryParse(CustomControls.Configuracao.getConfigLocal(Configuracao.Local.appLojaUltimoEventoImpresso), out ultimoAppLojaEventoId);
        }

        /// <summary>
        /// async void handler for the one-second timer: it only fetches and queues events, leaving
        /// their processing to ProcessaEventsLoop. Exceptions are caught here because an escaping
        /// one from an async void method would not reach the timer.
        /// </summary>
        public async void PollingTimer_Elapsed(object sender, ElapsedEventArgs eea)
        {
            bool buscaAdquirida = false;
            try
            {
                // After more than 20 failures polling stays off; AtualizaErroWeb has already told
                // the user to restart.
                if (erroWeb > 20)
                {
                    return;
                }
                // Unless an action asked for a fresh poll, only one tick in 30 gets past this
                // point.
                if(!statusUpdated && loop % 30 != 0) 
                {
                    return;
                }
                // Returns when another tick is still awaiting the API; only the tick that changed
                // the flag from 0 to 1 continues.
                if (System.Threading.Interlocked.CompareExchange(ref buscandoEventos, 1, 0) != 0)
                {
                    return;
                }
                // Records ownership so the finally block releases the flag only when this tick
                // took it, never one held by a concurrent tick.
                buscaAdquirida = true;
                loop = 0;
                statusUpdated = false;
                List<iFood.Event> events = await api.ListaEventos();

                // Drops events already seen and orders the rest by createdAt, so an order's events
                // are handled in the order they happened.
                List<iFood.Event> newEvents = events.Where(e => !allEventsIds.ContainsKey(e.id)).OrderBy(e => e.createdAt).ToList();
                // The lock keeps this append from interleaving with the snapshot and removal done
                // in ProcessaEvents.
                lock (lockerEvents)
                {
                    eventsToProcess.AddRange(newEvents);
                }
                // Ids are marked as seen only after the events are queued.
                newEvents.ForEach(e => allEventsIds.Add(e.id, true));
               
                // Table requests are fetched only for WELTALOR with appMesa enabled; the cursor is
                // the highest id already held, or 0 when none, so the first call asks from 0.
                if(isWeltalor && CustomControls.Configuracao.nuvemDados.Loja.appMesa) 
                {
                    int maxEvId = lojaEventos.Select(e => e.id).DefaultIfEmpty(0).Max();
                    List<iFood.AppLojaEvento> le = await api.ListaLojaEventos(maxEvId);
                    lojaEventos.AddRange(le);
                }

                // A successful fetch clears the displayed error and the failure counter.
                exception = null;
                erroWeb = 0;
                if (log)
                    Log.Append($"LOG {Parceiro}", $"eventos.txt", "Eventos recebidos: " + newEvents.Count + (newEvents.Count > 0 ? "\r\n" + util.JSONserialize(newEvents) : ""));
            }
            catch(WebException ex)
            {
                // An expired session triggers Login instead of counting a failure; Login sets
                // statusUpdated on success, so the next tick polls again immediately.
                if(util.HTTPStatusCode(ex) == System.Net.HttpStatusCode.Unauthorized) 
                {
                    await Login();
                    return;
                }
                AtualizaErroWeb(ex);
            }
            catch (Exception ex)
            {
                Log.Append($"LOG {Parceiro}", $"eventos erro.txt", ex);
                exception = ex;
            }
            finally
            {
                // Runs for every tick, including the early returns above, which is what lets loop
                // reach 30 and release the throttle.
                loop++;
                if (buscaAdquirida)
                {
                    System.Threading.Interlocked.Exchange(ref buscandoEventos, 0);
                }
            }
        }

        /// <summary>
        /// Every five minutes fetches store status and passes it to the UI; skipped once polling
        /// has stopped after too many web errors.
        /// </summary>
        public async void MerchantTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (erroWeb > 20)
                {
                    return;
                }
                Merchants = await api.StatusLojas();
                OnAtualizaMerchants?.Invoke(Merchants);
                // With more than one store, order printouts start including the store name;
                // nothing here sets the flag back when the count drops.
                if(Merchants.Count > 1) pedidoIntegrador.ImprimeMerchantName = true;
            }
            catch (Exception ex)
            {
                Log.Append($"LOG {Parceiro}", $"merchants.txt", ex);
                exception = ex;
            }
        }

        /// <summary>
        /// Writes one log file per order and event name, named from the short reference and the
        /// event name.
        /// </summary>
        private void LogEvent(iFood.Order order, string eventName, string details = "")
        {
            if (log)
                Log.Append($"LOG {Parceiro}", $"{order.shortReference} " + eventName + ".txt", order.reference + " " + eventName + "\r\n" + details);
        }

        /// <summary>
        /// Asks the API to start preparation on a background task and returns at once. Iniciando is
        /// set only after the call succeeds, so a failed attempt can be repeated; failures go to
        /// order.erroIntegra for the UI.
        /// </summary>
        public void IniciaPreparo(iFood.Order order) //marcar confirmado
        {
            Task.Run(async () =>
            {
                try
                {
                    if (order.Iniciando)
                    {
                        return;
                    }
                    // Runs when ProcessaEvento handles a CONFIRMED event and when this method is
                    // called directly.
                    await api.StatusStartPreparation(order.reference);
                    LogEvent(order, "iniciando");
                    order.Iniciando = true;
                }
                catch (Exception ex)
                {
                    order.erroIntegra = new Exception("Erro ao iniciar o pedido", ex);
                    LogEvent(order, "iniciando erro", ex.ToString());
                }
            });
        }

        /// <summary>
        /// Sends the dispatch status on a background task; on success Despachando is set so
        /// DespachaPedidosComEntregador will not dispatch the same order again, then the chatbot
        /// message is sent.
        /// </summary>
        public void PedidoDespacha(iFood.Order order)
        {
            Task.Run(async () =>
            {
                try
                {
                    await api.StatusDispatch(order.reference);
                    // Clears errors and sets statusUpdated, so the resulting DISPATCHED event is
                    // polled on the next tick.
                    PedidoAcaoSucesso(order);
                    LogEvent(order, "despachado");
                    order.Despachando = true;
                    await SendMessageStatus(order, "DISPATCHED");
                }
                catch (Exception ex)
                {
                    order.erroIntegra = new Exception("Erro ao despachar pedido", ex);
                    LogEvent(order, "despachado erro", ex.ToString());
                }
            });
        }

        /// <summary>
        /// Confirms the order on a background task; setting Confirming after success keeps
        /// ConfirmaAutomaticoPedidos from confirming it again.
        /// </summary>
        public void PedidoConfirma(iFood.Order order) //marcar preparando
        {
            Task.Run(async () =>
            {
                try
                {
                    await api.StatusConfirmation(order.reference);
                    PedidoAcaoSucesso(order);
                    LogEvent(order, "confirmacao");
                    order.Confirmando = true;
                    await SendMessageStatus(order, "CONFIRMED");
                }
                catch (Exception ex)
                {
                    order.erroIntegra = new Exception("Erro ao confirmar pedido", ex);
                    LogEvent(order, "confirmacao erro", ex.ToString());
                }
            });
        }

        //prepare-finish()
        public void PedidoPronto(iFood.Order order) //marcar pronto
        {
            // Marks the order ready; when pedidosOnlineNFPronto is set the fiscal coupon is
            // emitted here, and PedidoImprimir skips it in that mode so it is emitted only once.
            Task.Run(async () =>
            {
                try
                {
                    await api.StatusReady(order.reference);
                    PedidoAcaoSucesso(order);
                    LogEvent(order, "pronto");
                    await SendMessageStatus(order, "READY_TO_DELIVER");
                    if (CustomControls.Configuracao.pedidosOnlineNFPronto)
                    {
                        ImprimirCupomFiscal(order);
                    }
                }
                catch (Exception ex)
                {
                    order.erroIntegra = new Exception("Erro ao marcar como pronto o pedido", ex);
                    LogEvent(order, "pronto erro", ex.ToString());
                }
            });
        }

        /// <summary>
        /// Returns without any API call when order.NaoCancela() is true; otherwise cancels on a
        /// background task and leaves the local cancellation to the CANCELLED event that follows.
        /// </summary>
        public void PedidoCancela(iFood.Order order)
        {
            if (order.NaoCancela())
            {
                return;
            }
            Task.Run(async () =>
            {
                try
                {
                    await api.StatusCancellation(order.reference);
                    PedidoAcaoSucesso(order);
                    LogEvent(order, "cancelamento");
                }
                catch (Exception ex)
                {
                    order.erroIntegra = new Exception("Erro ao cancelar pedido", ex);
                    LogEvent(order, "cancelamento erro", ex.ToString());
                }
            });
        }

        /// <summary>
        /// Shared success bookkeeping: clears the order's and the controller's errors, resets the
        /// failure counter and requests an immediate poll.
        /// </summary>
        private void PedidoAcaoSucesso(iFood.Order order)
        {
            order.erroIntegra = null;
            statusUpdated = true;
            exception = null;
            erroWeb = 0;
        }

        /// <summary>
        /// Does nothing unless the Chatbot setting is on; eventCode is the status code forwarded
        /// with the customer's phone.
        /// </summary>
        private async Task SendMessageStatus(iFood.Order order, string eventCode)
        {
            if (!CustomControls.Configuracao.Chatbot)
            {
                return;
            }
            await api.SendMessageStatusPedido(order.reference, order.shortReference, order.customer.phone, eventCode);
        }

        //LOGIN

        public async Task Login()
        {
            // Authenticates through the API; statusUpdated makes the next tick poll immediately
            // instead of waiting for the throttle.
            try
            {
                await api.Login();
                statusUpdated = true; 
            }
            catch (WebException e)
            {
                // A 401 on login means the credentials were rejected; it sets a readable error
                // without increasing the web failure counter.
                if(util.HTTPStatusCode(e) == HttpStatusCode.Unauthorized)
                {
                    exception = new Exception(nomeIntegrador + ": usuário e senha incorretos.");
                    return;
                }
                AtualizaErroWeb(e);
            }
            catch (Exception e)
            {
                exception = e;
                Log.Append($"LOG {Parceiro}", $"login.txt", e);
            }
        }

        /// <summary>
        /// Tells the partner that orders were dispatched when the local sale was marked as
        /// dispatched. Candidates need at least one event, an existing local sale number and
        /// UIDespachar; those whose sale number is in the DAO list and that are not yet dispatching
        /// are sent.
        /// </summary>
        private async Task DespachaPedidosComEntregador()
        {
            try
            {
                List<int> nsps = pedidoIntegradorDAO.PedidosDespachados();
                List<iFood.Order> toDespacha = orders.Values.Where(o => o.order.events.Count > 0 && o.order.pedidoIntegrador.Num_seq_ped > 0 && o.order.UIDespachar).Select(o => o.order).ToList();
                List<iFood.Order> dispathced = toDespacha.Where(o => !o.Despachando).Where(o => nsps.Contains(o.pedidoIntegrador.Num_seq_ped)).ToList();
                foreach(iFood.Order o in dispathced) 
                {
                    // An exception stops the loop; orders not reached keep Despachando false and
                    // are retried on the next ProcessaEventsLoop run.
                    await api.StatusDispatch(o.reference);
                    o.Despachando = true;
                }
                // Any dispatch requests an immediate poll so the resulting events arrive quickly.
                if(dispathced.Count > 0) statusUpdated = true;
            }
            catch (Exception ex)
            {
                Log.Append($"LOG {Parceiro}", $"{Parceiro}.txt", ex, "Erro ao despachar pedidos com entregador");
            }
        }

        /// <summary>
        /// Confirms orders with UITrim set and not yet confirming, either all of them when
        /// confirmaAutomatico is on or only totem and indoor orders when it is off.
        /// </summary>
        private async Task ConfirmaAutomaticoPedidos()
        {
            try
            {
                List<iFood.Order> toConfirm = orders.Values.Where(o => o.order.UITrim).Select(o => o.order).Where(o => confirmaAutomatico || o.isTotem || o.isIndoor).Where(o => !o.Confirmando).ToList();
                foreach(iFood.Order o in toConfirm) 
                {
                    // Sequential calls; an exception stops the loop and the remaining orders are
                    // retried on the next run because Confirmando is still false.
                    await api.StatusConfirmation(o.reference);
                    LogEvent(o, "confirmacao automatica");
                    o.Confirmando = true;
                    await SendMessageStatus(o, "CONFIRMED");
                }
                if(toConfirm.Count > 0) statusUpdated = true;
            }
            catch (Exception ex)
            {
                Log.Append($"LOG {Parceiro}", $"{Parceiro}.txt", ex, "Erro ao confirmar pedidos automatico");
            }
        }

        //GRUBHUB AGENDADOS
        private bool IniciaPreparoAgendados()
        {
            try
            {
                // Scheduled orders with UITrim that have not started yet are only flagged locally,
                // with no API call; returning true when any were flagged makes the screen refresh.
                List<iFood.Order> agendados = orders.Values.Select(o => o.order).Where(o => o.schedule != null).Where(o => !o.AgendadoIniciouPreparo && o.UITrim).ToList();
                agendados.ForEach(a => 
                { 
                    a.AgendadoIniciouPreparo = true;
                });
                return agendados.Count() > 0;
            }
            catch (Exception ex)
            {
                Log.Append($"LOG {Parceiro}", $"{Parceiro}.txt", ex, "Erro ao iniciar preparo dos pedidos agendados");
                return false;
            }
        }


        //EVENTOS


        public void IniciaTimers()
        {
            try
            {
                // Polling ticks every second, but the throttle in PollingTimer_Elapsed means a
                // real fetch happens about every 30 seconds unless statusUpdated is set.
                pollingTimer = new Timer();
                pollingTimer.Elapsed += PollingTimer_Elapsed;
                pollingTimer.Interval = 1_000;
                pollingTimer.Start();

                // The first store-status fetch happens only when this five-minute interval first
                // elapses.
                merchantTimer = new Timer();
                merchantTimer.Elapsed += MerchantTimer_Elapsed;
                merchantTimer.Interval = 300_000; //5min
                merchantTimer.Start();
            }
            catch (Exception ex)
            {
                Log.Append($"LOG {Parceiro}", $"{Parceiro}.txt", ex);
            }
        }

        /// <summary>
        /// Rebuilds the orders dictionary from orders stored for this partner. A failing order is
        /// logged and skipped, including a duplicate reference that addOrder rejects, so one bad
        /// order does not stop the rest; the UI then receives the visible orders.
        /// </summary>
        public void CarregaUltimosPedidos()
        {
            try
            {
                var ultimosEventos = pedidoIntegradorDAO.UltimosEventos(api.Parceiro);
                foreach (iFood.Order o in ultimosEventos)
                {
                    try
                    {
                        addOrder(o);
                    }
                    catch (Exception ex)
                    {
                        Log.Append($"LOG {Parceiro}", $"{Parceiro}.txt", ex);
                    }
                }
                OnAtualizaPedidos?.Invoke(orders.Values.Where(o => o.order.UIExibir).ToList());

            }
            catch (Exception ex)
            {
                Log.Append($"LOG {Parceiro}", $"{Parceiro}.txt", ex);

            }
        }

        /// <summary>
        /// Created by IniciaTimers and kept only as fields; nothing in this class stops them.
        /// </summary>
        private Timer pollingTimer;
        private Timer merchantTimer;

        //eventos da loja(mesas app requisições)
        private int ultimoAppLojaEventoId;

        /// <summary>
        /// Prints waiter requests from tables whose id is above the last one printed, then stores
        /// the new highest id in local configuration so a restart does not print them again.
        /// </summary>
        public async Task ProcessaEventosLoja()
        {
            try
            {
                var leNaoImp = lojaEventos.Where(e => e.id > ultimoAppLojaEventoId);
                int count = leNaoImp.Count();
                if (count > 0)
                {
                    // Refreshes the store card, which lists the table requests, before printing.
                    OnAtualizaMerchants?.Invoke(Merchants);
                    Impressora impressora = Impressora.getImpressora();
                    List<ImpressaoDoc> controls = new List<ImpressaoDoc>();
                    foreach (iFood.AppLojaEvento le in leNaoImp)
                    {
                        // One request document per table request, all on the default printer.
                        controls.Add(ImpressaoDoc.getGarcomReq(impressora, le));
                        if (le.id > ultimoAppLojaEventoId)
                        {
                            ultimoAppLojaEventoId = le.id;
                        }
                    }
                    controlerImp.AddRange(controls);
                    // Saved only after the print jobs are queued, so a failure before this point
                    // prints the same requests again on the next call.
                    Configuracao.setConfigLocal(Configuracao.Local.appLojaUltimoEventoImpresso, ultimoAppLojaEventoId.ToString());
                }
            }
            catch (Exception ex)
            {
                var ex2 = new Exception("Ocorreu um erro na impressão das requisição do Garçom.\nVerifique as últimas na aba Lojas.", ex);
                Log.Append($"LOG {Parceiro}", $"{Parceiro}.txt", ex2);
                // An existing error is not overwritten; only when none is pending does the print
                // failure become the visible error and notify the UI.
                if (exception == null)
                {
                    exception = ex2;
                    OnAtualizaErro?.Invoke();
                }
            }
        }

        /// <summary>
        /// One processing round: handles queued events, flags scheduled orders, then confirms and
        /// dispatches automatically, refreshing the order list when anything changed. The finally
        /// always fires OnAtualizaErro, even after the early return for a re-login.
        /// </summary>
        public async Task ProcessaEventsLoop()
        {
            try
            {
                try
                {
                    bool updateScreen = await ProcessaEvents();

                    // Because of the short-circuit, the scheduled-order pass is skipped on rounds
                    // where events already asked for a refresh; those orders are flagged on a
                    // later round.
                    updateScreen = updateScreen || IniciaPreparoAgendados();
                    // Runs after event handling because ProcessaEvento creates the orders and
                    // pedidoIntegrador rows this step relies on.
                    await ConfirmaAutomaticoPedidos(); //após os eventos
                    await DespachaPedidosComEntregador();

                    if (updateScreen)
                    {
                        exception = null;
                        erroWeb = 0;
                        OnAtualizaPedidos?.Invoke(orders.Values.Where(o => o.order.UIExibir).ToList());
                    }
                }
                catch (WebException ex)
                {
                    // An expired session leads to Login and skips the UI refresh; queued events
                    // remain and are handled on the next round.
                    if (util.HTTPStatusCode(ex) == System.Net.HttpStatusCode.Unauthorized)
                    {
                        await Login();
                        return;
                    }
                    AtualizaErroWeb(ex);
                    
                }
                catch (Exception ex)
                {
                    Log.Append($"LOG {Parceiro}", $"{Parceiro}.txt", ex);
                    exception = ex;

                }
            }
            finally
            {
                OnAtualizaErro?.Invoke();
            }
        }

        /// <summary>
        /// Processes a snapshot of the queue so the poller can keep appending, waiting 100 ms
        /// between events. Only events that ProcessaEvento reports as handled are acknowledged and
        /// removed, so failures stay queued. If StatusAck throws, nothing is removed and the
        /// exception reaches ProcessaEventsLoop; on the next round those events return true early
        /// because they are already in o.events and are acknowledged again without repeating their
        /// work.
        /// </summary>
        private async Task<bool> ProcessaEvents()
        {
            List<iFood.Event> aks = new List<iFood.Event>();
            int erros = 0;
            bool updateScreen = false;

            List<iFood.Event> eventosParaProcessar = new List<iFood.Event>();
            lock (lockerEvents)
            {
                eventosParaProcessar.AddRange(eventsToProcess);
            }

            foreach (iFood.Event e in eventosParaProcessar) //a lista pode ser update durante o loop
            {
                try
                {
                    // An exception from PedidoRequisita is not caught inside ProcessaEvento, so it
                    // lands in this catch: the event is logged under its id, left unacknowledged
                    // and retried.
                    if (await ProcessaEvento(e))
                    {
                        aks.Add(e);
                    }
                    // These codes change what the order list shows, so they request a refresh even
                    // when the event failed.
                    switch (e.code)
                    {
                        case "INTEGRATED":
                        case "DISPATCHED":
                        case "READY_TO_DELIVER":
                        case "DELIVERED":
                        case "CONCLUDED":
                        case "CONFIRMED":
                        case "CANCELLED":
                            updateScreen = true;
                            break;
                        default:
                            break;
                    }
                    if (log)
                        Log.Append($"LOG {Parceiro}", $"eventos processados.txt", e.correlationId + " " + e.code);
                }
                catch (Exception ex)
                {
                    erros++;
                    Log.Append($"LOG {Parceiro}", $"{e.id}.txt", ex, util.JSONserialize(e));
                }
                await Task.Delay(100);
            }
            if (aks.Count > 0)
            {
                int _pendentes = 0;
                await api.StatusAck(aks);
                lock(lockerEvents) 
                {
                    // Removal happens under the same lock as the poller's append, and _pendentes
                    // is read there too so the logged count is consistent.
                    aks.ForEach(i => eventsToProcess.Remove(i));
                    _pendentes = eventsToProcess.Count;
                }
                if (log)
                    Log.Append($"LOG {Parceiro}", $"eventos processados.txt", $"fim processados: {eventosParaProcessar.Count} akc: {aks.Count} pendentes: {_pendentes}");
            }
            return updateScreen;
        }

        /// <summary>
        /// Handles one event at most once per order: events already in o.events return true so they
        /// are acknowledged again without side effects. The pedidoIntegrador row is created on the
        /// first event seen. Returns false on failure so the event stays queued and the order keeps
        /// the error in erroIntegra.
        /// </summary>
        private async Task<bool> ProcessaEvento(iFood.Event e)
        {
            iFood.Order o = await PedidoRequisita(e);
            // The null check also allows orders whose event list was never filled; their events
            // are then handled normally.
            if (o.events != null && o.events.Any(i => i.id == e.id))
            {
                return true;
            }
            try
            {
                if (o.pedidoIntegrador == null)
                {
                    pedidoIntegrador pi = GetPedidoIntegrador(o);
                    pedidoIntegradorDAO.Cria(pi);
                    o.pedidoIntegrador = pi;
                }
                switch (e.code)
                {
                    case "PLACED":
                        // A new order is only reported as integrated; the local comanda waits for
                        // a later status.
                        await api.StatusIntegration(e.correlationId);
                        break;
                    case "READY_TO_DELIVER":
                    case "DISPATCHED":
                    case "DELIVERED":
                    case "CONCLUDED":
                        // ComandaCria returns early once a sale number exists, so calling it on
                        // each of these events builds the comanda only once, even when CONFIRMED
                        // was skipped.
                        ComandaCria(o); //pode ter mudado o status.numero sem ter confirmado
                        break;
                    case "CONFIRMED":
                        ComandaCria(o);
                        // Starts preparation on a background task; its result does not affect this
                        // event's success.
                        IniciaPreparo(o); //no grubhub já chama o inicia preparo
                        break;
                    case "CANCELLED":
                        ComandaCancela(o);
                        break;
                    default:
                        break;
                }
                // The event is recorded and persisted only after its action succeeded, so an
                // exception above leaves it out of o.events and it is retried.
                o.erroIntegra = null;
                o.events.Add(e);
                pedidoIntegradorDAO.Evento(o);
                return true;
            }
            catch (Exception ex)
            {
                o.erroIntegra = ex;
                Log.Append($"LOG {Parceiro}", $"{o.shortReference}.txt", ex, o.json + "\r\n\r\n" + util.JSONserialize(e) + "\r\n\r\n" + util.JSONserialize(o.events) + "\r\n\r\n");
                return false;
            }
        }
        /// <summary>
        /// Finds the order by the event's correlationId, loading it from the database first and
        /// from the API only when it is not stored. The final indexer lookup assumes the order's
        /// reference equals the correlationId; any failure is wrapped in a message saying the order
        /// could not be retrieved.
        /// </summary>
        private async Task<iFood.Order> PedidoRequisita(iFood.Event e)
        {
            try
            {
                iFood.Order o;
                if (!orders.ContainsKey(e.correlationId))
                {
                    o = pedidoIntegradorDAO.GetOrder(api.Parceiro, e);
                    if (o == null)
                    {
                        o = await api.PedidoDetalhes(e.correlationId);
                    }
                    // Avoids adding an order already indexed under its reference, which would make
                    // Dictionary.Add throw.
                    if (!orders.ContainsKey(o.reference))
                    {
                        addOrder(o);
                    }
                }
                o = orders[e.correlationId].order;
                return o;
            }
            catch (Exception ex)
            {
                throw new Exception(nomeIntegrador + ": não foi possível recuperar o pedido.", ex);
            }
        }
        protected void addOrder(iFood.Order o)
        {
            // Adjusts partner data using the delivery product code, the table-equals-comanda
            // setting and the cached product codes before the order is indexed.
            o.AjustaDadosWeltalor(CustomControls.Configuracao.pdvCodigoEntrega, Configuracao.mesa_igual_comanda, codigosProdutos);
            IntegradorPedido ip = new IntegradorPedido()
            {
                order = o,
                controller = this,
            };
            // Throws on a reference that is already present; callers such as CarregaUltimosPedidos
            // catch that per order.
            orders.Add(o.reference, ip);
        }
        /// <summary>
        /// Maps an order to its pedidoIntegrador row. Taxa adds taxaPgtoOnline only for online
        /// payment: taxa 12 and taxaPgtoOnline 3.5 give 15.5 when paid online and 12 otherwise.
        /// Valor is subTotal plus descontoLOJA plus the delivery fee only when the store delivers:
        /// subTotal 50, descontoLOJA 5 and fee 8 give 63 for store delivery and 55 otherwise.
        /// Pagamento is the first payment's name or empty, and Agendamento is DateTime.MinValue
        /// when there is no schedule.
        /// </summary>
        protected pedidoIntegrador GetPedidoIntegrador(iFood.Order o)
        {
            pedidoIntegrador pi = new pedidoIntegrador()
            {
                Num_seq_ped = o.referencePDV,
                Integrador = Parceiro,
                Referencia = o.reference, //id
                ReferenciaCliente = o.shortReference, //displayid
                Data = o.createdAt.ToLocalTime(),
                Taxa = taxa + (o.pagoOnline ? taxaPgtoOnline : decimal.Zero),
                TaxaEntrega = o.deliveryFee,
                Valor = o.subTotal + o.descontoLOJA + (o.isDelivery && o.deliveryMethod.DeliveredByMerchant ? o.deliveryFee : decimal.Zero),
                EntregaLoja = o.isDelivery && o.deliveryMethod.DeliveredByMerchant,
                PagamentoOnline = o.pagoOnline,
                Pagamento = o.payments.Count > 0 ? o.payments[0].name : "",
                DescontoIntegrador = o.descontoIFOOD,
                DescontoLoja = o.descontoLOJA,
                SubTotal = o.subTotal,
                Json = o.json,
                Origem = Parceiro,
                Agendamento = o.schedule != null ? o.schedule.deliveryDateTimeEnd : DateTime.MinValue
            };
            return pi;
        }

        /// <summary>
        /// Logs every web failure and raises the counter. The first two failures stay silent,
        /// failures 3 to 20 show the count, for example "Erro (3) ...", adding the no-connection
        /// hint when the exception has no response, and above 20 the message says reception stopped
        /// and a restart is needed.
        /// </summary>
        private void AtualizaErroWeb(WebException ex)
        {
            Log.Append($"LOG {Parceiro}", $"{Parceiro}.txt", ex);
            erroWeb++;
            if (erroWeb > 20)
            {
                string msg = "A recepção de pedidos do " + nomeIntegrador + " foi interrompida, para voltar ao normal reinicie o PDV.";
                exception = new WebException(msg, ex);
                return;
            }
            if (erroWeb > 2)
            {
                string msg = $"Erro ({erroWeb}) ao receber pedidos do {nomeIntegrador}" + (ex.Response == null ? ", sem conexão com a internet" : "");
                exception = new WebException(msg, ex);
            }
        }

        /// <summary>
        /// Test path that fetches one order by id after logging in and runs it through the same
        /// steps as a first event, without going through the event queue; addOrder throws if the
        /// order is already loaded.
        /// </summary>
        public async Task TesteOrderById(string pedidoId)
        {
            await Login();
            iFood.Order o  = await api.PedidoDetalhes(pedidoId);
            addOrder(o);
            pedidoIntegrador pi = GetPedidoIntegrador(o);
            pedidoIntegradorDAO.Cria(pi);
            o.pedidoIntegrador = pi;
            ComandaCria(o);
        }

        /// <summary>
        /// Test path for an order built from JSON: it replaces the controller's caixa, gives the
        /// order a random reference between 999 and 999999998, and creates the row and comanda
        /// without adding the order to the orders dictionary. An integration error stored on the
        /// order is rethrown to the caller.
        /// </summary>
        public void TestOrderByJSON(iFood.Order o)
        {
            caixa = new ControlerCaixa(false, false, 0);
            Random rnd = new Random();
            
            o.reference = rnd.Next(999, 999999999).ToString();
            o.events = new List<iFood.Event>();
            o.AjustaDadosWeltalor(CustomControls.Configuracao.pdvCodigoEntrega, Configuracao.mesa_igual_comanda, codigosProdutos);
            pedidoIntegrador pi = GetPedidoIntegrador(o);
            pedidoIntegradorDAO.Cria(pi);
            o.pedidoIntegrador = pi;
            ComandaCria(o);
            if(o.erroIntegra != null) 
            {
                throw o.erroIntegra;
            }
        }

        /// <summary>
        /// Builds the local comanda once per order: it returns when there is no persisted
        /// pedidoIntegrador (Id 0) or when a sale number already exists. It then requires an open
        /// cash session, finds or creates the customer and delivery address, chooses the comanda
        /// number and whether it closes, creates the sale with its payments, and prints. Any
        /// failure resets Confirmando and is rethrown wrapped.
        /// </summary>
        protected virtual void ComandaCria(iFood.Order o)
        {
            try
            {
                if (o.pedidoIntegrador == null || o.pedidoIntegrador.Id == 0 || o.pedidoIntegrador.Num_seq_ped > 0)
                    return;

                // Null when no cash session is open; outside DESENVOLVIMENTO that aborts the
                // comanda before anything is written.
                string caixaCod = caixa != null && caixa.Num_abt_cx > 0 ? caixa.Num_abt_cx.ToString() : null;
                if(!CustomControls.Configuracao.DESENVOLVIMENTO && caixaCod == null) 
                {
                    throw new Exception("Abra o caixa antes de confirmar os pedidos!");
                }

                iFood.Customer c = o.customer;
                iFood.DeliveryAddress e = o.deliveryAddress;
                // Partner name followed by the partner's customer id; stored as Numero_carteira to
                // recognise non-WELTALOR customers on later orders.
                string portalId = api.Parceiro.ToString() + c.id;

                // Complement and reference joined, with emojis removed, trimmed and passed through
                // SubstringWeltalor(0, 100); used both for new records and when comparing stored
                // addresses.
                string complemento = (e.complement + " " + e.reference).getStringNoEmoj().Trim().SubstringWeltalor(0, 100);

                // Cleans the order's own customer and address objects in place, so everything
                // after this, including the address comparison, sees the emoji-free values and the
                // postal code without hyphens.
                c.name = c.name.getStringNoEmoj();
                e.state = e.state.getStringNoEmoj();
                e.city = e.city.getStringNoEmoj();
                e.neighborhood = e.neighborhood.getStringNoEmoj();
                e.streetName = e.streetName.getStringNoEmoj();
                e.streetNumber = e.streetNumber.getStringNoEmoj();
                e.postalCode = e.postalCode.getStringNoEmoj().Replace("-", "");

                // With neither phone nor customer id no customer record is looked up or created;
                // cli and end stay null.
                bool semIdentificacao = string.IsNullOrEmpty(c.phone) && string.IsNullOrEmpty(c.id);
                endereco end = null;
                cliente cli = null;
                if (!semIdentificacao) //se tiver telefone
                {
                    if (api.Parceiro == pedidoIntegrador.Parceiro.WELTALOR) //se for weltalor 
                    {
                        // Weltalor customers are matched by phone stored with a space after the
                        // area code, e.g. "11987654321" becomes "11 987654321". A phone shorter
                        // than two characters is not looked up.
                        cli = c.phone != null && c.phone.Length >= 2 ? pedidoIntegradorDAO.retornaClienteTelefone(c.phone.Insert(2, " ")) : null; //pesquisa pelo telefone cadastrado 
                    } else
                    {
                        // Partners other than WELTALOR are matched on the wallet number built from
                        // portalId, not on the phone.
                        cli = pedidoIntegradorDAO.retornaClienteNCarteira(portalId);
                    }
                    // A new customer gets the next code from clienteDAO and the order's data, each
                    // field passed through SubstringWeltalor with its size.
                    if (cli == null) //se não existir cliente com esse telefone, cliar cliente
                    {
                        cli = new cliente
                        {
                            Cod_cli = Convert.ToInt32(clienteDAO.proximoCodigo()),
                            Ativo_cli = true,
                            Cliente_cli = true,
                            Cpf_cli = c.taxPayerIdentificationNumber,
                            Obs_cli = c.phone.SubstringWeltalor(0, 500),
                            Nome_cli = c.name.SubstringWeltalor(0, 100),
                            Email_cli = c.email.SubstringWeltalor(0, 50),
                            Estado_cli = e.state.SubstringWeltalor(0, 2),
                            Cidade_cli = e.city.SubstringWeltalor(0, 100),
                            Bairro_cli = e.neighborhood.SubstringWeltalor(0, 100),
                            Endereco_cli = e.streetName.SubstringWeltalor(0, 100),
                            Num_end_cli = e.streetNumber.SubstringWeltalor(0, 20),
                            Cep_cli = e.postalCode.SubstringWeltalor(0, 8),
                            Comp_cli = complemento,
                            Cod_municipio_cli = CustomControls.Configuracao.objUser.Cod_municipio_cli
                        };
                        if (api.Parceiro == pedidoIntegrador.Parceiro.WELTALOR)
                        {
                            // Same phone formatting used for the lookup above, so the next order
                            // from this customer is found by it.
                            cli.Tel_cli = c.phone != null && c.phone.Length >= 2 ? c.phone.Insert(2, " ") : c.phone;
                        }
                        else
                        {
                            cli.Numero_carteira = portalId;
                        }
                        clienteDAO.Insert(cli);
                    }
                    else //se já tem atualiza o cliente
                    {
                        // The name is always refreshed, the CPF only when the order supplies one,
                        // and the main address only when the record has none, so a saved main
                        // address is kept.
                        cli.Nome_cli = c.name.SubstringWeltalor(0, 100);
                        if(!string.IsNullOrEmpty(c.taxPayerIdentificationNumber)) cli.Cpf_cli = c.taxPayerIdentificationNumber;
                        if (string.IsNullOrEmpty(cli.Endereco_cli))
                        {
                            cli.Estado_cli = e.state.SubstringWeltalor(0, 2);
                            cli.Cidade_cli = e.city.SubstringWeltalor(0, 100);
                            cli.Bairro_cli = e.neighborhood.SubstringWeltalor(0, 100);
                            cli.Endereco_cli = e.streetName.SubstringWeltalor(0, 100);
                            cli.Num_end_cli = e.streetNumber.SubstringWeltalor(0, 20);
                            cli.Cep_cli = e.postalCode.SubstringWeltalor(0, 8);
                            cli.Comp_cli = complemento;
                        }
                        clienteDAO.Update(cli);
                        //se cliente existir, verificar se o endereço já existe
                        //se endereço for igual não precisa cadastrar
                        //se for diferente cadastrar, se o endereço tiver vazio, não cadastrar
                        if (!string.IsNullOrEmpty(e.streetName) && !string.IsNullOrEmpty(e.streetNumber))
                        {
                            // Loads the customer's addresses and reuses the first one whose fields
                            // all equal the cleaned order values.
                            clienteDAO.CarregaEnderecos(cli, 1, true);
                            foreach (endereco ed in cli.Enderecos)
                            {
                                if (
                                    ed.Estado_cli == e.state &&
                                    ed.Cidade_cli == e.city &&
                                    ed.Bairro_cli == e.neighborhood &&
                                    ed.Endereco_cli == e.streetName &&
                                    ed.Num_end_cli == e.streetNumber &&
                                    ed.Cep_cli == e.postalCode &&
                                    ed.Comp_cli == complemento
                                )
                                {
                                    end = ed;
                                    break;
                                }
                            }
                            // An unmatched address is saved and appended to cli.Enderecos so its
                            // position can give idEnd below.
                            if (end == null)
                            {
                                end = new endereco
                                {
                                    Estado_cli = e.state.SubstringWeltalor(0, 2),
                                    Cidade_cli = e.city.SubstringWeltalor(0, 100),
                                    Bairro_cli = e.neighborhood.SubstringWeltalor(0, 100),
                                    Endereco_cli = e.streetName.SubstringWeltalor(0, 100),
                                    Num_end_cli = e.streetNumber.SubstringWeltalor(0, 20),
                                    Cep_cli = e.postalCode.SubstringWeltalor(0, 8),
                                    Comp_cli = complemento
                                };
                                clienteDAO.salvaEndereco(cli, end);
                                cli.Enderecos.Add(end);
                            }
                        }
                    }
                }



                string inLocoLocal = o.inLocoLocation.getStringNoEmoj();
                string obs = string.Empty;
                bool comandaFecha = false;
                int comanda = 0;
                int idEnd = 0;
                // Delivery and takeout close the comanda when paid online or when
                // PagoParaIntegrador says the partner collected. idEnd is 1 when no extra address
                // was matched or created, otherwise its position plus one: the third address in
                // the list gives 3.
                if (o.isDelivery || o.isTakeOut)
                {
                    comandaFecha = o.pagoOnline || PagoParaIntegrador(o);
                    idEnd = end == null ? 1 : cli.Enderecos.IndexOf(end) + 1;
                }
                else if (o.isIndoor)
                {
                    // Indoor orders use the order's own comanda number and close only when paid
                    // online.
                    comandaFecha = o.pagoOnline;
                    comanda = o.Comanda;
                }
                else if (o.isTotem) //pdv
                {
                    // Totem orders always close; the location text moves to obs and the customer's
                    // name takes its place as the location.
                    comandaFecha = true;
                    obs = inLocoLocal;
                    inLocoLocal = o.customer.name;
                }
                // With no comanda from the order, pdvDAO.comandaNegativa() supplies the number
                // before it is reserved.
                if(comanda == 0) 
                {
                    comanda = pdvDAO.comandaNegativa();
                }
                pdvDAO.retornaComanda(comanda, true); //reservar a comanda
                string tipoDoc = o.customer.taxPayerIdentificationNumber;
                string insert = o.getInsert();
                string pagamentoStr = PagamentosString(o, comandaFecha);

                // Creates the sale in one DAO call using the cash session, customer, comanda,
                // address index, the order's insert text, total, document and the payment tuples
                // built by PagamentosString.
                pedidoIntegradorDAO.CriaPedidoIntegrador(caixaCod, cli, comanda, comandaFecha, idEnd, inLocoLocal, ControlerCaixaApp.CREATE_TABLE, insert, o.totalPrice, tipoDoc, obs, pagamentoStr, o.pedidoIntegrador);
                pedidoIntegradorDAO.DescontoIntegrador(o); 
                try 
                {
                    // A print failure is swallowed so the integration still succeeds; the
                    // printouts can be produced again through PedidoImprimir.
                    PedidoImprimir(o); //este processo garante que vai ser reimpresso caso o processo será executado novamente caso tenho falhado.
                } catch {
                }
            }
            catch (Exception ex)
            {
                // Confirmando is reset so ConfirmaAutomaticoPedidos can try again; ProcessaEvento
                // catches the wrapped exception, stores it on the order and leaves the event
                // unacknowledged.
                o.Confirmando = false;
                throw new Exception(nomeIntegrador + ": não foi possível integrar pedido.", ex);
            }
        }
        /// <summary>
        /// Cancels locally and can run again without harm: the row is cancelled and the
        /// cancellation printed only when it is not cancelled yet, and the cash movement is
        /// cancelled only when it exists and its sale is not already cancelled. The log write is
        /// best effort and cannot stop the cancellation.
        /// </summary>
        private void ComandaCancela(iFood.Order o)
        {
            try
            {
                Log.Append($"LOG {Parceiro}", $"{o.shortReference} cancelado.txt", o.json + "\r\n\r\n" + util.JSONserialize(o.events) + "\r\n\r\n");
            }
            catch { }
            try
            {
                if (!o.pedidoIntegrador.Cancelado)
                {
                    pedidoIntegradorDAO.Cancela(o.pedidoIntegrador);
                    try
                    {
                        PedidoImprimir(o);
                    }
                    catch { }
                }
                if (o.pedidoIntegrador.Num_seq_ped > 0)
                {
                    movimento m = caixaDAO.getMovimentoPedidoIntegrador(o.pedidoIntegrador.Num_seq_ped);
                    if (m.Cod_mov > 0 && !m.ObjPedido.Cancelado)
                    {
                        caixaDAO.cancelaMovimentoIntegrador(m);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(nomeIntegrador + ": não foi possível cancelar o movimento.", ex);

            }
        }

        /// <summary>
        /// Builds the payment value tuples for the sale insert, each with the literal idMov
        /// placeholder and the matched currency code; returns null when there are no payments. With
        /// change, the amount handed over is recorded, and when the comanda closes a negative tuple
        /// for the change is added: value 40 with changeFor 50 gives 50 and then -10, both
        /// formatted by FormataBD.Decimal.
        /// </summary>
        private string PagamentosString(iFood.Order o, bool comandaFecha) 
        {
            List<iFood.Payment> pagamentos = new List<iFood.Payment>(o.payments);
            if (pagamentos.Count == 0) 
            {
                return null;
            }
            StringBuilder pagamentoSqlB = new StringBuilder();
            foreach (iFood.Payment p in pagamentos)
            {
                moeda m = EncontraMoeda(o, p);
                if (p.changeFor > decimal.Zero)
                {
                    pagamentoSqlB.Append($"(null,idMov,{m.Cod_moeda},{BLL.FormataBD.Decimal(p.changeFor)}),"); //dinheiro
                    if(comandaFecha && p.changeFor > p.value) 
                    {
                        pagamentoSqlB.Append($"(null,idMov,{m.Cod_moeda},{BLL.FormataBD.Decimal(p.value - p.changeFor)}),");//coloca troco negativo para finalizar a comanda.
                    }
                }
                else
                {
                    pagamentoSqlB.Append($"(null,idMov,{m.Cod_moeda},{BLL.FormataBD.Decimal(p.value)}),");
                }
            }
            // Removes the trailing comma left by the last appended tuple; the loop always appended
            // at least one because the list is not empty here.
            pagamentoSqlB.Length--;
            return pagamentoSqlB.ToString();
        }

        /// <summary>
        /// Derived classes return true when the partner collected payment; then every payment uses
        /// the default currency and delivery or takeout comandas close.
        /// </summary>
        protected virtual bool PagoParaIntegrador(iFood.Order o) 
        {
            return false;
        }

        /// <summary>
        /// Picks a payment's currency in a fixed order: partner-collected orders use the default,
        /// then a currency matched by CombinaInteiro on the payment name, then the default for
        /// prepaid payments, then a match by CombinaPalavra, and finally the default.
        /// </summary>
        private moeda EncontraMoeda(iFood.Order o, iFood.Payment p) 
        {
            if(PagoParaIntegrador(o)) 
            {
                return moedaPadrao;
            }
            foreach (moeda m in moedas)
            {
                if (m.CombinaInteiro(p.name))
                {
                    return m;
                }
            }
            if(p.prepaid) return moedaPadrao;

            foreach (moeda m in moedas)
            {
                if (m.CombinaPalavra(p.name))
                {
                    return m;
                }
            }
            return moedaPadrao;
        }

        public string whatsAppUrl(iFood.Order o) 
        {
            // Any delivery mode other than "DELIVERY" is described as pickup.
            string modo = o.deliveryMethod.mode == "DELIVERY" ? "entrega" : "retirar";
            string text = $"Pedido para *{modo}* nº *{o.shortReference}*";
            string textEnc = System.Web.HttpUtility.UrlEncode(text);
            return whatsAppUrl(o.customer.phone, text);
        }

        /// <summary>
        /// Returns an empty string when there is no phone; otherwise removes "+55", puts 55 in
        /// front, and adds the URL-encoded text as the message.
        /// </summary>
        public string whatsAppUrl(string phone, string text = "") 
        {
            if(string.IsNullOrEmpty(phone))
            {
                return string.Empty;
            }
            string textEnc = System.Web.HttpUtility.UrlEncode(text);
            return "https://wa.me/55" + phone.Replace("+55", "") + "?text=" + textEnc;

        }

        /// <summary>
        /// Every value that comes from the order or the API goes through this HTML encoding before
        /// being placed in the cards.
        /// </summary>
        private static string Html(string texto)
        {
            return System.Web.HttpUtility.HtmlEncode(texto);
        }

        /// <summary>
        /// Renders one order card: number and logo, customer data, an optional courier block, the
        /// status with time text, and the service type with its address. The background color and
        /// status wording follow the code of the last event.
        /// </summary>
        public string HTMLPedido(iFood.Order order)
        {
            string nome = Html(order.customer.name);
            string cpf = string.IsNullOrEmpty(order.customer.taxPayerIdentificationNumber) ? "" : "</br>CPF: " + Html(util.formataCNPJ_CPF(order.customer.taxPayerIdentificationNumber));
            // The customer WhatsApp link is added only for WELTALOR orders.
            string infoData = nome + $"</br>Feito às {order.createdAt.ToLocalTime().ToString("HH:mm dd/MM/yyyy")}</br>{Html(util.FormataTelefone(order.customer.phone))}" + (isWeltalor ? $" <a href='{Html(whatsAppUrl(order))}' target=\"_blank\" rel=\"noopener noreferrer\">WhatsApp</a>" : "") + $"</br>{order.customer.ordersCountOnRestaurant} Pedidos</br>Entrega prevista {order.deliveryDateTime.ToLocalTime().ToString("HH:mm")}" + cpf;
            string infoTipo;
            string infoEdereco;

            if (order.isTotem)
            {
                infoTipo = "Na loja";
                infoEdereco = order.isTakingHome ? "</br>Para viagem" : "";
            }
            else if (order.isIndoor)
            {
                infoTipo = "Na loja";
                infoEdereco = Html(order.UIName);
                infoEdereco += $"</br>{Html(order.inLocoLocation)}";
                infoEdereco += order.isTakingHome ? "</br>Para viagem" : "";
            }
            else if (order.isTakeOut)
            {
                infoTipo = "Retirar na loja";
                // The delivery method id "DEFAULT" means pickup at the counter; any other id is
                // shown as parking or drive-thru pickup.
                infoEdereco = order.deliveryMethod.id == "DEFAULT" ? "Retirar pedido no balcão" : "Retirar pedido no estacionamento / drive-thru";
            }
            else
            {
                string complemento = order.deliveryAddress.complement + " " + order.deliveryAddress.reference;
                // The complement is shown only when its trimmed text is longer than one character.
                complemento = complemento.Trim();
                string pickupCode = string.IsNullOrEmpty(order.deliveryMethod.pickupCode) ? "" : "- Cod.Retirada: " + Html(order.deliveryMethod.pickupCode);
                infoTipo = "Endereço";
                infoEdereco = $"{Html(order.deliveryAddress.streetName)}, nº {Html(order.deliveryAddress.streetNumber)}{(complemento.Length > 1 ? ", " + Html(complemento) : string.Empty)}</br>{Html(order.deliveryAddress.neighborhood)}</br></br>Entrega: {Html(order.deliveryMethod.deliveredByName)} {pickupCode}";
            }

            string color = "#ffffff";
            string infoStatus = "";
            string infoStatusEntrega = "";
            string timeInfo = "";
            string entregador = null;
            if (order.ultimoEvent != null)
            {
                switch (order.ultimoEvent.code)
                {
                    case "INTEGRATED":
                        // Scheduled orders show the preparation start as the confirmation
                        // deadline: a start tomorrow at 19:30 shows "Confirmar até Amanhã 19:30",
                        // one two days ahead shows the day and month.
                        if (order.Agendado)
                        {
                            color = "#ffffff";
                            infoStatus = "Agendado";

                            string hIni;
                            DateTime start = order.preparationStartDateTime.ToLocalTime();
                            if (start.Date == DateTime.Now.Date)
                            {
                                hIni = "Hoje";
                            }
                            else
                            {
                                if (start.Date == DateTime.Now.Date.AddDays(1))
                                {
                                    hIni = "Amanhã";
                                }
                                else
                                {
                                    hIni = start.ToString("dd/MM");
                                }
                            }
                            timeInfo = "Confirmar até " + hIni + " " + start.ToString("HH:mm");
                        }
                        else
                        {
                            color = "#d54c3c";
                            infoStatus = "Pendente";
                            int minutos = order.MinutosParaConfirmar();
                            // Counts down during the first five minutes and then switches to a
                            // warning: 3 minutes gives "2 minutos para confirmar", 6 minutes gives
                            // "Confirme agora! 6 minutos".
                            timeInfo = minutos > 4 ? $"Confirme agora! {minutos} minutos" : $"{5 - minutos} minutos para confirmar";
                        }
                        break;
                    case "CONFIRMED":
                        color = "#f1c40f";
                        infoStatus = order.Atraso() ? "Atrasado, em preparo" : "Em preparo";
                        timeInfo = $"há {order.Minutos()} minutos atrás";
                        break;
                    case "READY_TO_DELIVER":
                        color = "#f1c40f";
                        infoStatus = "Pronto";
                        timeInfo = $"há {order.Minutos()} minutos atrás";
                        break;
                    case "DISPATCHED":
                        color = "#6ec74e";
                        infoStatus = "Saiu para entrega";
                        timeInfo = $"há {order.Minutos()} minutos atrás";
                        break;
                    case "DELIVERED":
                        color = "#6ec74e";
                        infoStatus = "Entregue";
                        timeInfo = $"há {order.Minutos()} minutos atrás";
                        break;
                    case "CONCLUDED":
                        color = "#6ec74e";
                        infoStatus = "Concluído";
                        timeInfo = $"há {order.Minutos()} minutos atrás";
                        break;
                    case "CANCELLED":
                        color = "#ffffff";
                        infoStatus = "Pedido cancelado";
                        timeInfo = $"há {order.Minutos()} minutos atrás";
                        break;
                    case "DELIVERY_RETURNING_TO_ORIGIN":
                        color = "#ffffff";
                        infoStatus = "Rota de Devolução";
                        timeInfo = $"há {order.Minutos()} minutos atrás";
                        break;
                    default:
                        break;
                }
                var actual = order.lastEventWorker;
                var liveEvent = order.lastEventDelivery;
                // The courier block appears only when the order has both a worker event and a
                // delivery event; the delivery event's code picks the wording.
                if (actual != null && liveEvent != null)
                {
                    switch (liveEvent.code)
                    {
                        case "ASSIGN_DRIVER":
                            infoStatusEntrega = "encontrado";
                            break;
                        case "GOING_TO_ORIGIN":
                            infoStatusEntrega = "a caminho";
                            break;
                        case "ARRIVED_AT_ORIGIN":
                            infoStatusEntrega = "chegou";
                            break;
                        case "COLLECTED":
                            infoStatusEntrega = "coletou o pedido";
                            break;
                        case "GOING_TO_DESTINATION":
                            infoStatusEntrega = "a caminho do cliente";
                            break;
                        case "ARRIVED_AT_DESTINATION":
                            infoStatusEntrega = "chegou no cliente";
                            break;
                        case "DELIVERY_RETURNING_TO_ORIGIN":
                            infoStatusEntrega = $"retornando</br>Pedido em rota de devolução!</br></br>";
                            break;
                        case "DELIVERY_RETURN_CODE_REQUESTED":
                            string codigo = liveEvent.metadata == null || string.IsNullOrEmpty(liveEvent.metadata.HANDSHAKE_CODE) ? "vazio" : Html(liveEvent.metadata.HANDSHAKE_CODE);
                            infoStatusEntrega = $"retornou</br>Pedido em rota de devolução!</br>Código de devolução: {codigo}</br></br>";
                            break;
                        case "DELIVERY_RETURNED_TO_ORIGIN":
                            infoStatusEntrega = "devolveu o pedido";
                            break;
                        default:
                            break;
                    }
                    var m = actual.metadata;
                    // Shows only the courier's first name, with phone and a WhatsApp link to it.
                    entregador = $"<p>{liveEvent.createdAt.ToLocalTime().ToString("HH:mm")} Entregador {infoStatusEntrega}</br>{Html(m.workerName.Split(' ')[0])}</br>{Html(util.FormataTelefone(m.workerPhone))} <a href='{Html(whatsAppUrl(m.workerPhone, ""))}'>WhatsApp</a></p>";
                    // Without a worker photo a local image from the current directory is used.
                    string foto = string.IsNullOrEmpty(m.workerPhotoUrl) ? Directory.GetCurrentDirectory() + "\\motorbike-helmet.png" : m.workerPhotoUrl;
                    entregador = "<table><tr><td><img width='64' height='64' src='" + Html(foto) + "'/></td><td>" + entregador + "</td></tr></table></br>";
                }
            }
            // All pieces are joined into one div; entregador is added only when a courier block
            // was built.
            string html = "<div style=\"background: " + color + "; min-height: 100vh;\"><div style=\"padding: 16px;\"><div class=\"container\"><h1>#" + Html(order.shortReference) + $"</h1><img class=\"topright\" src=\"data: image/png; base64, {imageBase64} \" alt=\"Integrador\" height=\"50\"/></div><p>{infoData}</p></br>" + (string.IsNullOrEmpty(entregador) ? string.Empty : entregador) + "<h2>" + infoStatus + "</h2><p>" + timeInfo + "</p></br><h2>" + infoTipo + "</h2><p>" + infoEdereco + "</p></div></div>";


            return html;
        }



        /// <summary>
        /// Renders the store card: one heading per status operation, a link to the partner portal
        /// and, when any exist, the table requests newest first because the list is reversed.
        /// Returns empty when Merchants is null.
        /// </summary>
        public string HTMLStatusLoja(iFood.Merchant m)
        {
            if(Merchants == null)
            {
                return string.Empty;
            }
            string[] merchantStatus = m.status.Select(s => $"<h2>Operação {Html(s.operation)}: {Html(s.message.title)}<br>{Html(s.message.subtitle)}</h2>").ToArray();
            
            string[] eventos = lojaEventos.Select(e => "<li style=\"padding: 6px;\">" + Html(e.getUserTime()) + " - MESA " + Html(Convert.ToString(e.location)) + ": " + Html(e.getUserCode()) + "</li>").Reverse().ToArray();
            string eventosLista = eventos.Length > 0 ? "<br/><h2>Requisições das Mesas</h2><ul>" + string.Join("", eventos) + "</ul>" : string.Empty;
            return "<div style=\"padding: 16px;\"><div class=\"container\"><h1>#" + Html(m.name) + "</h1><img class=\"topright\" src=\"data: image/png; base64, " + imageBase64 + " \" alt=\"Integrador\" height=\"50\"/></div>" + string.Join("", merchantStatus) + "<h2><a href='" + PortalURL + "' target='_blank'>Acessar portal</a></h2>" + eventosLista + "</div>";
        }

        /// <summary>
        /// Reprints an order's production and conference slips, and its fiscal coupon unless that
        /// is emitted when the order is marked ready. The cash movement is loaded when missing;
        /// errors are logged per order and rethrown wrapped.
        /// </summary>
        public void PedidoImprimir(iFood.Order o)
        {
            try
            {
                if (o.pedidoIntegrador.ObjMovimento == null)
                {
                    o.pedidoIntegrador.ObjMovimento = caixaDAO.getMovimentoPedidoIntegrador(o.pedidoIntegrador.Num_seq_ped);
                }
                if (o.pedidoIntegrador == null || o.pedidoIntegrador.ObjMovimento == null)
                    return;

                // The movement's sale may hold other integrated orders; keeping only this one
                // makes the printouts show this order alone.
                o.pedidoIntegrador.ObjMovimento.ObjPedido.PedidosIntegrador = o.pedidoIntegrador.ObjMovimento.ObjPedido.PedidosIntegrador.Where(pi => pi.Id == o.pedidoIntegrador.Id).ToList(); //altera a lista para vir apenas o pedido do iFood
                ImprimirCupomProducao(o);

                if (!CustomControls.Configuracao.pedidosOnlineNFPronto)
                {
                    ImprimirCupomFiscal(o); //caso emita o cupom quando pronto não imprime
                }
            }
            catch (Exception ex)
            {
                Log.Append($"LOG {Parceiro}", $"{o.shortReference}.txt", ex, "Erro ao gerar comprovantes");
                throw new Exception(nomeIntegrador + ": não foi possível gerar os comprovantes.", ex);
            }
        }

        /// <summary>
        /// Prints the production slips for this order's items, excluding the delivery fee and extra
        /// fee lines, and adds a conference slip for takeout and delivery. With KDS enabled the
        /// item controllers are also added to or removed from the kitchen display depending on
        /// whether the order is cancelled.
        /// </summary>
        private void ImprimirCupomProducao(iFood.Order o)
        {
            Impressora imp = Impressora.getImpressora();
            movimento m = o.pedidoIntegrador.ObjMovimento;
            pedido p = m.ObjPedido;
            List<item> itensPedido = p.ObjItens.Where(i => i.PedIntId == o.pedidoIntegrador.Id).Where(i => i.Desc_prod != "TAXA DE ENTREGA").Where(i => i.Desc_prod != "TAXA ADICIONAL").ToList();
            List<ImpressaoDoc> controlsImp = new List<ImpressaoDoc>();

            if(Configuracao.KDS) 
            {
                // Keeps only the controllers holding at least one of this order's items.
                List<iItemControler> itens = p.ObjItensC.Where(ic => ic.getItensAll().Any(i => itensPedido.Contains(i))).ToList();
                if (o.pedidoIntegrador.Cancelado)
                {
                    ControlerKDS.deletaProducao(itens);
                }
                else
                {
                    ControlerKDS.adicionaProducao(itens);
                }
            }
            p.Impresso_cdp = true;

            // With the single-copy setting only the conference slip, if any, is printed here.
            if (!Configuracao.pedidosOnline1Via)
            {
                // Indoor and totem orders taken home print as take-away.
                p.Viagem = (o.isIndoor || o.isTotem) && o.isTakingHome; //impressão para viagem
                //atribuir impressora aos itens
                List<item> itensComprovante = new List<item>();
                foreach (item pai in itensPedido)
                {
                    if (pai.getNumeroAdicionais() > 0) 
                    {
                        List<item> adds = pai.ObjAdicionais.getClone().getItensAll(); //não pode retirar a quantidade dos adicinais no clone, pois pode dar desconto no valor

                        // Add-ons without a printer or without a product code are set to 0,
                        // meaning they follow the printer of their parent item.
                        adds.Where(a => a.Impressora_it == 0 || a.Cod_prod == 0).ToList().ForEach(a => a.Impressora_it = 0);

                        // Groups add-ons that must go to a printer other than the parent's.
                        IEnumerable<IGrouping<int, item>> lstImp = adds.Where(a => a.Impressora_it > 0 && a.Impressora_it != pai.Impressora_it).GroupBy(i => i.Impressora_it);

                        // A parent without a printer is printed whole when no add-on needs another
                        // printer. Otherwise one copy is made per add-on printer, each with the
                        // shared add-ons plus that printer's own: add-ons at printers 2 and 3 give
                        // two copies, one for 2 and one for 3.
                        if (pai.Impressora_it == 0)
                        {
                            if(lstImp.Count() == 0)
                            {
                                itensComprovante.Add(pai);
                            } else 
                            {
                                foreach (IGrouping<int, item> addsImp in lstImp)
                                {
                                    item cloneAdd = (item)pai.getClone();
                                    cloneAdd.ObjAdicionais = null;
                                    cloneAdd.addAdicionais(adds.Where(a => a.Impressora_it == 0 || a.Impressora_it == addsImp.Key).ToList());
                                    cloneAdd.Impressora_it = addsImp.Key;
                                    itensComprovante.Add(cloneAdd);
                                }
                            }
                        }
                        else
                        {
                            // A parent with its own printer gets one copy per different add-on
                            // printer and a copy for its own printer with the shared add-ons and
                            // those assigned to it: parent at 1 with one add-on at 2 gives a copy
                            // at 2 and one at 1.
                            foreach (IGrouping<int, item> addsImp in lstImp)
                            {
                                item cloneAdd = (item)pai.getClone();
                                cloneAdd.ObjAdicionais = null;
                                cloneAdd.addAdicionais(adds.Where(a => a.Impressora_it == 0 || a.Impressora_it == addsImp.Key).ToList());
                                cloneAdd.Impressora_it = addsImp.Key;
                                itensComprovante.Add(cloneAdd);
                            }
                            item itemSemAdds = (item)pai.getClone();
                            itemSemAdds.ObjAdicionais = null;
                            itemSemAdds.addAdicionais(adds.Where(a => a.Impressora_it == 0 || a.Impressora_it == itemSemAdds.Impressora_it).ToList());
                            itensComprovante.Add(itemSemAdds);
                        }
                    }
                    else 
                    {
                        itensComprovante.Add(pai);
                    }
                }
                // Items still without a printer go to the default printer before grouping.
                itensComprovante.Where(i => i.Impressora_it == 0).ToList().ForEach(i => i.Impressora_it = imp.IndexImpressora);

                // One production document per printer, each with its own items.
                var groups = itensComprovante.GroupBy(i => i.Impressora_it);
                foreach (IGrouping<int, item> itens in groups)
                {
                    List<iItemControler> iitens = itens.Cast<iItemControler>().ToList();
                    controlsImp.Add(ImpressaoDoc.getProducao(Impressora.getImpressora(itens.Key), m.ObjCliente, p, iitens, o.pedidoIntegrador.Cancelado, api.Parceiro.ToString()));
                }
            }
            if (o.isTakeOut || o.isDelivery) //cria o de conferencia para apenas retirar na loja ou delivery
            {
                controlsImp.Add(ImpressaoDoc.getCaixaConferencia(imp, p, m, o.pedidoIntegrador.Cancelado, api.Parceiro.ToString()));
            }
            controlerImp.AddRange(controlsImp);
        }
        /// <summary>
        /// Emits and prints the fiscal coupon only for a sale that exists, is not cancelled, and
        /// has a cash session with fiscal equipment; it also needs the cash session to be
        /// fiscal-only or the sale to carry a CPF or CNPJ. Errors are logged and not rethrown, so
        /// the status action that called this is still reported as successful.
        /// </summary>
        private void ImprimirCupomFiscal(iFood.Order o)
        {
            try
            {
                movimento m = caixaDAO.getMovimentoPedidoIntegrador(o.pedidoIntegrador.Num_seq_ped);
                if (m.Cod_mov > 0 && !o.pedidoIntegrador.Cancelado && caixa != null && caixa.getEquipamentoFiscal())
                {
                    if (caixa.getApenasFiscal() || !string.IsNullOrEmpty(m.ObjPedido.Cpf_cnpj))
                    {
                        Perifericos.Impressora imp = Perifericos.Impressora.getImpressora();
                        // The extra fee item is removed from the sale, and its value is taken from
                        // the first payment larger than it: a fee of 2 on a payment of 30 leaves
                        // 28. When no payment is larger, First throws and the error is logged.
                        item taxaAdd = m.ObjPedido.ObjItens.Where(i => i.Desc_prod == "TAXA ADICIONAL").FirstOrDefault(); //essa deixa de aparecer
                        if (taxaAdd != null) 
                        {
                            m.ObjPedido.setRemoveItem(taxaAdd);
                            m.ObjListMovimentoMoeda.Where(mm => mm.Valor > taxaAdd.getValorTotalFinal()).First().Valor -= taxaAdd.getValorTotalFinal();
                        }
                        caixa.notaFiscalEmitir(m);
                        ImpressaoDoc imc = ImpressaoDoc.getNotaFiscal(imp, m);
                        // The fiscal document is queued on the default printer after emission.
                        controlerImp.Add(imc);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Append($"LOG {Parceiro}", $"{o.shortReference}.txt", ex, "Erro ao emitir nota fiscal");
            }
        }
    }
}
