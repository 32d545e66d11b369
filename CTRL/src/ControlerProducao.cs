/*
 * Queues print documents and prints them one at a time on a background task, keeping every
 * submitted document in a history list for display and reprinting. ControlerProducao is a lazily
 * created single instance whose getInstance also starts the worker loop. Add and AddRange stamp
 * the creation time, append to the history and the blocking queue, then raise onNovosDocumentos.
 * The worker takes each document, sets status images and raises onAtualizaDocumento before and
 * after printing. ImpressaoDoc pairs a printer with a prepared Comprovante built by static
 * factories for waiter calls, fiscal receipts, cashier checks and production tickets.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using BLL;
using CustomControls;
using Perifericos;

namespace CTRL {
    public class ControlerProducao {
        private static ControlerProducao controler;

        private List<ImpressaoDoc> historicoDocumentos = new List<ImpressaoDoc>();
        /// <summary>
        /// Filled by AddRange and Reimprimir and drained by ImprimeProducao.
        /// </summary>
        private BlockingCollection<ImpressaoDoc> filaDocumentos = new BlockingCollection<ImpressaoDoc>();
        /// <summary>
        /// Index 0 marks printing, 1 success and 2 error; ImprimeProducao depends on this order.
        /// </summary>
        private List<System.Drawing.Image> images = new List<System.Drawing.Image>();

        private ControlerProducao() {
            this.images.Add((System.Drawing.Image) util.ImageFromResource(Assembly.GetExecutingAssembly(), "CTRL.img.cupom.png"));
            this.images.Add((System.Drawing.Image) util.ImageFromResource(Assembly.GetExecutingAssembly(), "CTRL.img.sucesso.png"));
            this.images.Add((System.Drawing.Image) util.ImageFromResource(Assembly.GetExecutingAssembly(), "CTRL.img.erro.png"));
        }

        /// <summary>
        /// The queue is only consumed once this has been called, because the first call also runs
        /// Start.
        /// </summary>
        public static ControlerProducao getInstance() {
            if (ControlerProducao.controler == null) {
                ControlerProducao.controler = new ControlerProducao();
                ControlerProducao.controler.Start();
            }
            return ControlerProducao.controler;
        }

        public delegate void NovosDocumentos(List<ImpressaoDoc> docs);
        public event ControlerProducao.NovosDocumentos onNovosDocumentos;

        public delegate void AtualizaDocumento(ImpressaoDoc doc);
        public event ControlerProducao.AtualizaDocumento onAtualizaDocumento;

        public List<ImpressaoDoc> HistoricoDocumentos { get => this.historicoDocumentos; set => this.historicoDocumentos = value; }

        public void Start() {
            Task.Factory.StartNew(() => {
                while (true) ImprimeProducao();
            });
        }

        /// <summary>
        /// Take blocks until a document is queued. Printing errors are stored on the document
        /// rather than rethrown, so the loop keeps running after a failed print.
        /// </summary>
        private void ImprimeProducao() {
            ImpressaoDoc doc = filaDocumentos.Take();

            try {

                doc.Image = images[0];
                onAtualizaDocumento?.Invoke(doc);

                doc.Imprimir();

                doc.Image = images[1];
                // Clears an error left by an earlier attempt when a document is reprinted.
                doc.Exception = null;
            } catch (Exception e) {
                doc.Image = images[2];
                doc.Exception = e;
            } finally {
                // Runs on success and failure, so listeners always get a final update with the end
                // time.
                doc.FinalizadoEm = DateTime.Now;
                onAtualizaDocumento?.Invoke(doc);
            }
        }

        public void Add(ImpressaoDoc impressao) {
            AddRange(new List<ImpressaoDoc>() { impressao });
        }

        /// <summary>
        /// The event fires once with the whole list, after every document is queued.
        /// </summary>
        public void AddRange(List<ImpressaoDoc> list) {
            foreach (var i in list) {
                i.CriadoEm = DateTime.Now;
                this.historicoDocumentos.Add(i);
                filaDocumentos.Add(i);
            }

            onNovosDocumentos?.Invoke(list);
        }

        /// <summary>
        /// Requeues the same object, so CriadoEm is kept while the worker overwrites Image,
        /// Exception and FinalizadoEm. Contains compares references, since ImpressaoDoc does not
        /// override Equals.
        /// </summary>
        public void Reimprimir(ImpressaoDoc doc) {
            if (this.historicoDocumentos.Contains(doc)) {
                filaDocumentos.Add(doc);
                return;
            }

            throw new Exception("Não é possível reimprimir um documento que não está no histórico.");
        }
    }

    /// <summary>
    /// One printable job: the target printer, its prepared receipt, and status fields (image,
    /// times, exception) shown to listeners.
    /// </summary>
    public class ImpressaoDoc : EventArgs {
        private int comanda = 0;
        private string identificacao = null;
        private int atendimento = 0;
        private System.Drawing.Image image = null;
        private DateTime criadoEm;
        private DateTime finalizadoEm;
        private bool imprimindo = false;
        private Perifericos.Impressora impressora;
        private Perifericos.Comprovante comprovante;
        private Exception exception = null;

        /*PUBLIC STATIC*/

        public static ImpressaoDoc getGarcomReq(Perifericos.Impressora impressora, iFood.AppLojaEvento evento) {
            ImpressaoDoc impressao = new ImpressaoDoc {
                Impressora = impressora,
                comprovante = new Perifericos.Comprovante(impressora, 1)
            };


            // The border width equals the expanded column count; 24 columns gives 24 asterisks
            // framing the table, user time and user code.
            int col = impressora.getColunasExpandido();
            string linha = new string('*', col);

            var List = new List<string>() { linha, "", "MESA " + evento.location, "", evento.getUserTime(), "", evento.getUserCode(), "", linha };

            impressao.comprovante.linhasExpandidoCentro(List);

            return impressao;
        }

        /// <summary>
        /// Prefers the SAT CF-e when present, otherwise prints the emitted NFC-e. It throws when
        /// getNotaFiscal is false or neither document exists.
        /// </summary>
        public static ImpressaoDoc getNotaFiscal(Perifericos.Impressora impressora, movimento movimento) {
            if (movimento.getNotaFiscal()) {
                if (movimento.ObjPedido.ObjCFe != null) {
                    ImpressaoDoc img = new ImpressaoDoc {
                        Impressora = impressora,
                        comprovante = new Perifericos.Comprovante(impressora, 1)
                    };

                    img.comprovante.SAT_imprimirVenda(movimento.ObjPedido.ObjCFe);

                    return img;
                } else if (movimento.ObjPedido.ListNFCe != null && movimento.ObjPedido.ListNFCe.Count > 0) {
                    ImpressaoDoc img = new ImpressaoDoc {
                        Impressora = impressora,
                        comprovante = new Perifericos.Comprovante(impressora, 1)
                    };

                    img.comprovante.NFCe_imprimirVenda(movimento.ObjPedido.NFCeEmitida().ObjXml);

                    return img;
                }
            }
            throw new Exception("Nota fiscal não emitida!");
        }

        public static ImpressaoDoc getCaixaConferencia(Perifericos.Impressora impressora, pedido pedido, movimento movimento, bool cancelamento = false, string nomeFunc = null) {
            ImpressaoDoc impressao = new ImpressaoDoc {
                Impressora = impressora,
                comprovante = new Perifericos.Comprovante(impressora, 1)
            };

            impressao.comprovante.caixaImprimeComprovante(pedido, movimento, false, false, cancelamento, nomeFunc);

            return impressao;
        }

        /// <summary>
        /// Copies comanda, identifier and atendimento from the order so the history can show them
        /// without reading the receipt.
        /// </summary>
        public static ImpressaoDoc getProducao(Perifericos.Impressora impressora, cliente cliente, pedido pedido, List<iItemControler> items, bool cancelamento = false, string nomeFunc = null) {
            return new ImpressaoDoc {
                Impressora = impressora,
                Comanda = pedido.Cmd_ped,
                identificacao = pedido.Identificador_ped,
                Atendimento = pedido.Atendimento,
                comprovante = Perifericos.Comprovante.getProducao(impressora, cliente, pedido, items, cancelamento, nomeFunc)
            };
        }


        public Impressora Impressora { get => this.impressora; set => this.impressora = value; }
        /// <summary>
        /// Lines of the prepared receipt, read from the comprovante set by the factories.
        /// </summary>
        public List<Linha> Linhas => this.comprovante.ObjLinhas;
        public Exception Exception { get => this.exception; set => this.exception = value; }
        public DateTime CriadoEm { get => this.criadoEm; set => this.criadoEm = value; }

        public bool Imprimindo { get => this.imprimindo; set => this.imprimindo = value; }
        public DateTime FinalizadoEm { get => this.finalizadoEm; set => this.finalizadoEm = value; }
        public int Comanda { get => this.comanda; set => this.comanda = value; }
        public int Atendimento { get => this.atendimento; set => this.atendimento = value; }
        public string ImpressoraNome => this.impressora.Nome;
        public string Identificacao { get => this.identificacao; set => this.identificacao = value; }
        public System.Drawing.Image Image { get => this.image; set => this.image = value; }


        /// <summary>
        /// Runs on the worker task; any exception reaches ImprimeProducao, which records it on this
        /// document.
        /// </summary>
        public void Imprimir() {
            this.impressora.imprimirCupom(this.comprovante);
        }
    }
}
