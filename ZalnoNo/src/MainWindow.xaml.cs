/*
 * Runs a self-service kiosk page in a full-screen WebView2, blocks browser gestures such as zoom,
 * back navigation and multi-touch, and exposes a COM-visible bridge object to the page script.
 * When the window has rendered, the configured URL is checked and showWebview starts WebView2,
 * creates a PosNativeInterface, runs the printer and TEF test, injects the object as
 * window.posNativeInterface and then navigates. The page starts a card payment through
 * startTEFPayment. The SiTef controller's result arrives in sitef_callback, which saves the
 * transaction to the cloud with retries, prints the order with the TEF receipt and calls back into
 * page script. Order lookups share pedidosCache, which is reset at each payment.
 */
using BLL;
using CTRL;
using Microsoft.Web.WebView2.Core;
using Perifericos;
using ZalnoNo.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using TelasComuns;
using static System.Net.Mime.MediaTypeNames;

namespace ZalnoNo
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow ()
        {
            CustomControls.frmSplash.Splash(5);
            InitializeComponent();
            // Turning off WPF manipulation and the stylus press-and-hold, flick, tap and touch
            // feedback removes the right-click emulation and touch visuals that would otherwise
            // show over the page.
            this.WebView.IsManipulationEnabled=false;
            System.Windows.Input.Stylus.SetIsPressAndHoldEnabled(this.WebView,false);
            System.Windows.Input.Stylus.SetIsFlicksEnabled(this.WebView,false);
            System.Windows.Input.Stylus.SetIsTapFeedbackEnabled(this.WebView,false);
            System.Windows.Input.Stylus.SetIsTouchFeedbackEnabled(this.WebView,false);
            this.WindowState=WindowState.Maximized;
            // These are Preview (tunneling) handlers, so they run and can mark input handled
            // before the WebView receives it.
            this.PreviewKeyDown+=Window_PreviewKeyDown;
            this.WebView.PreviewMouseWheel+=WebView_PreviewMouseWheel;
            this.WebView.PreviewTouchDown+=WebView_PreviewTouchDown;
            this.WebView.PreviewTouchMove+=WebView_PreviewTouchMove;
        }

        private void WebView_PreviewMouseWheel(object sender,MouseWheelEventArgs e)
        {
            // Ctrl plus the wheel is browser zoom. Plain wheel scrolling is not marked handled and
            // still reaches the page.
            if((Keyboard.Modifiers&ModifierKeys.Control)==ModifierKeys.Control)
            {
                e.Handled=true;
            }
        }

        private void Window_PreviewKeyDown(object sender,KeyEventArgs e)
        {
            bool ctrl=(Keyboard.Modifiers&ModifierKeys.Control)==ModifierKeys.Control;
            bool alt=(Keyboard.Modifiers&ModifierKeys.Alt)==ModifierKeys.Alt;
            // Backspace is swallowed for the whole window, whatever has focus, and so is Alt+Left,
            // so neither reaches the page.
            if(e.Key==Key.Back||(e.Key==Key.Left&&alt))
            {
                e.Handled=true;
            }
            if(ctrl)
            {
                // Ctrl with plus, minus or 0, on the main row or the numpad, zooms in, zooms out
                // or resets zoom. Other Ctrl shortcuts pass through.
                switch(e.Key)
                {
                    case Key.OemPlus:
                    case Key.Add:
                    case Key.OemMinus:
                    case Key.Subtract:
                    case Key.D0:
                    case Key.NumPad0:
                    e.Handled=true;
                    break;
                }
            }
        }

        private void WebView_PreviewTouchDown(object sender,TouchEventArgs e)
        {
            // More than one touch point over the WebView means a pinch or a multi-finger gesture.
            // Dropping both down and move events for those leaves only single-finger taps and
            // drags.
            if(this.WebView.TouchesOver.Count()>1)
            {
                e.Handled=true;
            }
        }

        void WebView_PreviewTouchMove(object sender,TouchEventArgs e)
        {
            if(this.WebView.TouchesOver.Count()>1)
            {
                e.Handled=true;
            }
        }

        protected override void OnContentRendered(EventArgs e)
        {
            // The URL check runs only after the content is rendered, so the message box has a
            // visible owner window and Close acts on a shown window.
            base.OnContentRendered(e);
            validateUrl();
        }

        private void validateUrl()
        {
            // In development mode the configured URL is ignored and a fixed demo address is opened
            // without validation.
            if(CustomControls.Configuracao.DESENVOLVIMENTO)
            {
                showWebview("https://totem.vendor.example/demonstracao/autoatendimento/totem-0001-placeholder");
                return;
            }
            string url = Properties.Settings.Default.url;
            // Accepts only https addresses whose host ends in vendor.example, with any number of
            // subdomains. The host must end right after this text (a port may follow), so a longer
            // host that starts with it does not match.
            Regex regex = new Regex(@"^https:\/\/([a-zA-Z\d-]+\.){0,}vendor\.example(:\d+)?(?=[\/?#]|$)");
            if(string.IsNullOrEmpty(url)||regex.Matches(url).Count==0)
            {
                MessageBox.Show("URL inválida:\n\n"+url,"URL inválida",MessageBoxButton.OK,MessageBoxImage.Stop);
                this.Close();
                return;
            }
            showWebview(url);
        }

        /// <summary>
        /// The order of the steps matters. CoreWebView2 exists only after EnsureCoreWebView2Async
        /// completes, and the host object and document script are registered before Source is set,
        /// so the first page already sees window.posNativeInterface.
        /// </summary>
        private async void showWebview(string url)
        {
            try
            {
                await this.WebView.EnsureCoreWebView2Async();
                PosNativeInterface posNativeInterface = new PosNativeInterface();
                // testImpTEF runs before WebView is assigned. It does not touch WebView, so this
                // order is allowed.
                posNativeInterface.testImpTEF();
                posNativeInterface.WebView=WebView;
                this.WebView.CoreWebView2.AddHostObjectToScript("posNativeInterface",posNativeInterface);
                // This script runs on every new document and aliases the host object proxy under
                // window, so page code can call it without the chrome.webview prefix.
                await this.WebView.CoreWebView2.AddScriptToExecuteOnDocumentCreatedAsync("window.posNativeInterface = chrome.webview.hostObjects.posNativeInterface");
                this.WebView.Source=new Uri(url);
                this.WebView.CoreWebView2.Settings.IsPinchZoomEnabled=false;
                this.WebView.CoreWebView2.Settings.IsZoomControlEnabled=false;
                this.WebView.ZoomFactor=1;
                // Back and forward navigations are cancelled. New URLs and reloads still go
                // through.
                this.WebView.NavigationStarting+=(sender,args) =>
                {
                    if(args.NavigationKind==CoreWebView2NavigationKind.BackOrForward)
                    {
                        args.Cancel=true;
                    }
                };
            }
            catch(Exception ex)
            {
                // Any failure while setting up WebView2 is shown to the user and the window
                // closes, since the kiosk has nothing else to show.
                TelasComuns.ReportaUsuario.Show(ex);
                this.Close();
            }
        }

        /// <summary>
        /// WebView2 host objects must be COM-visible with an IDispatch interface. AutoDual provides
        /// that, so every public method here can be called from page script.
        /// </summary>
        [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
        [System.Runtime.InteropServices.ComVisible(true)]
        public class PosNativeInterface
        {
            /// <summary>
            /// Created only when TEF is enabled in the configuration. Otherwise it stays null.
            /// </summary>
            private ControllerSiTefCDP sitef;
            /// <summary>
            /// Orders keyed by app order id. The dictionary is replaced with an empty one at each
            /// startTEFPayment, so each payment reads fresh order data.
            /// </summary>
            private Dictionary<long,iFood.Order> pedidosCache = new Dictionary<long, iFood.Order>();

            public PosNativeInterface()
            {
                if(CustomControls.Configuracao.TEF)
                {
                    sitef=new ControllerSiTefCDP(sitef_callback);
                    sitef.addEventHandlerInterativo(TelasComuns.frmTEFIterativo.getEventHandler());
                }
            }

            public void testImpTEF()
            {
                // Printer and TEF share one try block, so a printer failure skips the TEF
                // communication test. Errors are shown and logged, not rethrown, so startup
                // continues.
                try
                {
                    // A printer number of zero or less means no printer, so no test page is
                    // printed.
                    if(CustomControls.Configuracao.caixa_num_impressora>0)
                    {
                        Impressora impressora = Impressora.getImpressora(CustomControls.Configuracao.caixa_num_impressora);
                        Comprovante comprovante = new Comprovante(impressora,1);
                        comprovante.paginaTestePequeno();
                        impressora.imprimirCupom(comprovante);
                    }
                    if(CustomControls.Configuracao.TEF)
                    {
                        sitef.setTesteComunicacao();
                    }
                }
                catch(Exception ex)
                {
                    TelasComuns.ReportaUsuario.Show(ex);
                    BLL.Log.Append("LOG","kiosk.txt",ex,"Erro ao testar impressora e tef");
                }
            }

            public Microsoft.Web.WebView2.Wpf.WebView2 WebView { get; set; }

            public async void sitef_callback(sitef transacao,Exception ex)
            {
                // A null exception means the SiTef transaction was approved. Any exception is
                // handled as a failed payment.
                if(ex==null)
                {
                    // The payment is saved before printing and before notifying the page, so a
                    // print failure cannot prevent the save. If saving fails for good, the error
                    // is logged and the receipt and success call still go ahead, since the card
                    // was already charged.
                    try
                    {
                        await saveTransacao(transacao);
                    }
                    catch(Exception saveEx)
                    {
                        BLL.Log.Append("LOG","kiosk.txt",saveEx,"Erro ao salvar transacao sitef na nuvem");
                    }
                    await imprimirTEFPedido(transacao);
                    await WebView.ExecuteScriptAsync("window.tef_onPaymentSuccess()");
                }
                else
                {
                    BLL.Log.Append("LOG","kiosk.txt",ex,"Erro sitef");
                    if(WebView==null)
                    {
                        TelasComuns.ReportaUsuario.Show(ex);
                        return;
                    }
                    // The message is placed inside a single-quoted JavaScript string, so
                    // backslashes are doubled, single quotes dropped and line breaks turned into
                    // spaces. For example, "Cartão 'X'\r\nrecusado" becomes "Cartão X  recusado".
                    string descricao = ex.Message.Replace("\\","\\\\").Replace("'","").Replace("\r"," ").Replace("\n"," ").Trim();
                    if(string.IsNullOrEmpty(descricao))
                    {
                        descricao="Erro desconhecido no pagamento TEF.";
                    }
                    await WebView.ExecuteScriptAsync("window.tef_onPaymentFaild('"+descricao+"')");
                }
            }

            /// <summary>
            /// Makes up to 15 save attempts. After each failed save, checkTransacaoExist asks the
            /// cloud whether the record is stored anyway, and if it is found that record is
            /// returned instead of saving again. When every attempt fails, the last save error is
            /// rethrown.
            /// </summary>
            public async Task<Transaction_pos> saveTransacao(sitef transacao)
            {
                Exception lastEx = null;
                for(int t = 0; t<15; t++)
                {
                    try
                    {
                        Transaction_pos trans_pos = await API.APIWeltalor.TransactionSave(transacao);
                        return trans_pos;
                    }
                    catch(Exception ex)
                    {
                        lastEx=ex;
                        Log.Append("LOG","kiosk.txt",ex,"Erro ao salvar transacao sitef na nuvem");
                        Transaction_pos trans_pos = await checkTransacaoExist(transacao);
                        if(trans_pos!=null)
                        {
                            return trans_pos;
                        }
                    }
                }
                throw lastEx;
            }

            public async Task<Transaction_pos> checkTransacaoExist(sitef transacao)
            {
                for(int t = 0; t<5; t++)
                {
                    try
                    {
                        // The waits grow by 500 ms per attempt (500, 1000, ..., 2500), so five
                        // failed checks take 7.5 s. Thread.Sleep blocks the thread the method is
                        // running on. A call that returns without throwing ends the loop, even
                        // when it returns null.
                        Thread.Sleep((t+1)*500); //500ms a cada falha
                        var trans_pos = await API.APIWeltalor.TransactionExist(transacao);
                        return trans_pos;
                    }
                    catch(Exception ex)
                    {
                        Log.Append("LOG","kiosk.txt",ex,"Erro ao verificar se transacao sitef existe na nuvem");
                    }
                }
                return null;
            }

            /// <summary>
            /// Up to three fetches are made, and each fetched order is adjusted with the configured
            /// delivery code and table setting before it is cached. The method returns null after
            /// three failures.
            /// </summary>
            public async Task<iFood.Order> getPedido(long appPedidoId)
            {
                if(pedidosCache.ContainsKey(appPedidoId))
                {
                    return pedidosCache[appPedidoId];
                }
                for(int i = 0; i<3; i++)
                {
                    try
                    {
                        var order = await API.APIWeltalor.Pedido(appPedidoId.ToString());
                        order.AjustaDadosWeltalor(CustomControls.Configuracao.pdvCodigoEntrega,CustomControls.Configuracao.mesa_igual_comanda,new List<long>());
                        // The key is checked again because another call for the same id, such as
                        // the background fetch started by startTEFPayment, may have filled the
                        // cache during the await.
                        if(!pedidosCache.ContainsKey(appPedidoId))
                        {
                            pedidosCache.Add(appPedidoId,order);
                        }
                        return order;
                    }
                    catch(Exception ex)
                    {
                        Log.Append("LOG","kiosk.txt",ex,"Erro ao buscar pedido");
                    }
                }
                return null;
            }

            public async Task imprimirTEFPedido(sitef transacao)
            {
                // The whole lookup-and-print is retried up to three times and stops at the first
                // success. Failures are only logged, so sitef_callback still goes on to notify the
                // page.
                for(int tent = 0; tent<3; tent++)
                {
                    try
                    {
                        iFood.Order order = await getPedido(transacao.AppPedidoId);
                        Impressora impressora = Impressora.getImpressora(CustomControls.Configuracao.caixa_num_impressora);
                        Comprovante comprovante = new Comprovante(impressora,1);
                        comprovante.appPedido(order);
                        // The receipt carries the order first and then the customer copy of the
                        // TEF receipt.
                        comprovante.caixaImprimeViaTEF(transacao.Via_cliente,true);
                        impressora.imprimirCupom(comprovante);
                        break;
                    }
                    catch(Exception ex)
                    {
                        Log.Append("LOG","kiosk.txt",ex,"Erro ao imprimir tef e pedido");
                    }
                }
            }

            public void loadCompleted()
            {
                // These three page entry points only write a line to the console.
                Console.WriteLine("loadCompleted");
            }

            public void startScanComanda()
            {
                Console.WriteLine("startScanComanda");
            }

            public void startPosPayment(long appPedidoId,string value)
            {
                Console.WriteLine("teste");
            }
            public void startTEFPayment(long appPedidoId,string selectedPayment,string totalCents)
            {
                // The order fetch started here is not awaited. It only fills the cache, so the
                // receipt printed after payment can usually skip a second request. The total
                // arrives as a cents string exactly as sent by the page.
                pedidosCache=new Dictionary<long,iFood.Order>();
                Task.Run(() => {
                    return getPedido(appPedidoId);
                });
                sitef.setTransacao(appPedidoId,selectedPayment,totalCents);
            }
            public async Task printAppPedido(long orderId)
            {
                // Uses the default printer rather than the configured caixa number. With no
                // printer nothing happens, and errors are shown in a dialog without notifying the
                // page.
                Impressora impressora = Impressora.getImpressora();
                if(impressora==null)
                {
                    return;
                }
                try
                {
                    var order = await getPedido(orderId);
                    Comprovante comprovante = new Comprovante(impressora,1);
                    comprovante.appPedido(order);
                    impressora.imprimirCupom(comprovante);
                }
                catch(Exception ex)
                {
                    TelasComuns.ReportaUsuario.Show(ex);
                }
            }

            public async Task printText(string textos,string formatos,string alinhamentos)
            {
                try
                {
                    Impressora impressora = Impressora.getImpressora();
                    if(impressora==null)
                    {
                        return;
                    }
                    Comprovante comprovante = new Comprovante(impressora,1);
                    comprovante.appPrintText(textos,formatos,alinhamentos);
                    impressora.imprimirCupom(comprovante);
                    // setTimeout calls javaNative_printResult with the third argument after 500
                    // ms. An empty string means success, and the failure path sends the message
                    // prefixed with "$".
                    await WebView.ExecuteScriptAsync("setTimeout(window.javaNative_printResult, 500, '');");
                }
                catch(Exception ex)
                {
                    BLL.Log.Append("LOG","kiosk.txt",ex,"Erro ao imprimir texto");
                    // This is the same escaping as in sitef_callback, without trimming and without
                    // a default text for an empty message.
                    string error = ex.Message.Replace("\\","\\\\").Replace("'","").Replace("\r"," ").Replace("\n"," ");
                    await WebView.ExecuteScriptAsync("setTimeout(window.javaNative_printResult, 500, '$"+error+"');");
                }
            }
        }
    }
}
