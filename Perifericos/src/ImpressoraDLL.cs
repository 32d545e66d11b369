/*
 * Shared base for printers driven either through a vendor library or, when RAW is set, by sending
 * strings straight to the printer with RawPrinterHelper. imprimir starts the job with the charset,
 * drawer and beep strings, formats each line through formataLinha, and cuts the text into batches
 * under tamanhoTexto. It sends all batches between a single port open and a single close. Every
 * library call stores its result in iRetorno and is followed by analisaErro, which asks the
 * subclass's analisaRetornoDLL for a message and throws through throwException when that message
 * is not empty. Outside RAW mode, each port open happens at least one second after the last close,
 * measured with dataUltimaImpressao.
 */
using BLL;
using CustomControls;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace Perifericos
{
    public abstract class ImpressoraDLL : Impressora
    {
        /// <summary>
        /// Time of the last port close, or of construction; iPortaAbre waits until one second has
        /// passed since this time.
        /// </summary>
        private DateTime dataUltimaImpressao;
        /// <summary>
        /// When true, port open and close do nothing, and text goes through imprimirRAW instead of
        /// the library.
        /// </summary>
        protected bool RAW;

        protected string velocidade;
        /// <summary>
        /// Batch size limit that imprimir uses to split a job into several library calls.
        /// </summary>
        private int tamanhoTexto;
        /// <summary>
        /// Result of the last library call, read by each subclass's analisaRetornoDLL; the success
        /// value differs from one library to another.
        /// </summary>
        protected int iRetorno;
        protected string nomeComando;
        protected string nomeDLL;

        protected abstract int portaAbreDLL();
        protected abstract int portaFechaDLL();
        protected abstract int imprimirDLL(string texto);
        protected abstract int acionaGavetaDLL();
        /// <summary>
        /// Returns an empty string on success, or an error text judged from iRetorno.
        /// </summary>
        protected abstract string analisaRetornoDLL();

        protected abstract void addCode128(Linha objLinha);
        protected abstract void addQRCode(Linha objLinha);

        // Chamadas padrões
        protected abstract void addLogo(Linha objLinha);
        protected abstract void addBeep(Linha objLinha);
        protected abstract void addAbreGaveta(Linha objLinha);
        protected abstract void addCortaPapel(Linha objLinha);

        // Chamadas exclusivas RAW
        protected abstract string getAbreGavetaString();
        protected abstract string getBeepString();

        /// <summary>
        /// Função especializada para imprimir comandos ESCPOS.
        /// Separa cada palavra por espaço, onde pode ter 1 caractere ou um byte decimal representando o equivalente em ASCII.
        /// Ex: [27 97 1] to [<ESC>a<SOH>]
        /// <see cref="https://reference.epson-biz.com/modules/ref_escpos/index.php?content_id=1"/>
        /// </summary>
        public void ESCPOS(string encoding, string command, string texto)
        {
            // Encoding.GetEncoding throws for an unknown name. With ISO-8859-1, each byte from 0
            // to 255 becomes the character with the same code.
            Encoding e = Encoding.GetEncoding(string.IsNullOrEmpty(encoding) ? "ISO-8859-1" : encoding);
            string[] bytes = command.Split(' ');
            command = string.Empty;
            // Example: "27 a 1 xy" yields characters 27, 'a' and 1. "xy" is dropped because it is
            // neither a number nor a single character, and empty tokens from double spaces are
            // skipped too.
            for (int c = 0; c < bytes.Length; c++)
                if (int.TryParse(bytes[c], out int n))
                    command += e.GetString(new byte[] { (byte)n });
                else if (bytes[c].Length == 1)
                    command += bytes[c];

            // The whole command and text go out in one open, print and close cycle.
            iPortaAbre();
            iImprimir(command + texto);
            iPortaFecha();
        }


        public ImpressoraDLL(bool existe, string nome, string endereco, string velocidade,
            int colunas, int linhasPular, string replica, int tamanhoTexto, bool cortarPapel, bool abrirGaveta, string nomeDLL, int colunasCondensado, bool beep, bool RAW)
            : base(existe, nome, endereco, colunas, linhasPular, replica, colunasCondensado, cortarPapel, abrirGaveta, beep)
        {
            // Because the clock starts at construction, a print within the first second after
            // construction also waits.
            this.dataUltimaImpressao = DateTime.Now;
            this.velocidade = velocidade;
            this.colunasCondensado = colunasCondensado;
            this.acionaGuilhotina = cortarPapel;
            this.acionaGaveta = abrirGaveta;
            this.tamanhoTexto = tamanhoTexto;
            this.nomeDLL = nomeDLL;
            this.RAW = RAW;
        }

        public override int getColunasExpandido()
        {
            // Integer division: 48 columns give 24, and 41 give 20.
            return colunas / 2;
        }

        /// <summary>
        /// Order: alignment, then size and style, then line feed, all applied to the same Linha.
        /// </summary>
        protected override void formataLinha(Linha objLinha)
        {
            formataAlinhamento(objLinha);
            formataTamanho(objLinha);
            formataLineFeed(objLinha);
        }

        protected override void imprimir(List<Linha> linhas)
        {
            List<StringBuilder> stringBuilders = new List<StringBuilder>();
            StringBuilder textoBuilder = new StringBuilder();

            // The charset, drawer and beep strings all land at the start of the first batch.
            textoBuilder.Append(getAntesDeImprimir());

            if (acionaGaveta)
                textoBuilder.Append(getAbreGavetaString());
            if (beep)
                textoBuilder.Append(getBeepString());

            for (int i = 0; i < linhas.Count; i++)
            {
                Linha l = linhas[i];
                l.removeFormatacao();
                formataLinha(l);

                // A batch is closed when adding the line would reach tamanhoTexto. With a limit of
                // 2048, a batch of 2000 and a 60-character line give 2060, so a new batch starts.
                // A line longer than the limit still goes whole into its own batch.
                if ((textoBuilder.Length + l.Texto.Length) >= tamanhoTexto)
                {
                    stringBuilders.Add(textoBuilder);
                    textoBuilder = new StringBuilder();
                }

                textoBuilder.Append(l.Texto);
            }

            // The last batch is kept only if it has text.
            if (textoBuilder.Length > 0)
                stringBuilders.Add(textoBuilder);

            // The port is opened once for all batches, so the batches are sent back to back.
            iPortaAbre();
            for (int i = 0; i < stringBuilders.Count; i++)
                iImprimir(stringBuilders[i].ToString());
            iPortaFecha();
        }

        public override void abreGaveta()
        {
            // Does nothing when the printer is not configured to open the drawer.
            if (acionaGaveta)
            {
                iPortaAbre();
                iAcionaGaveta();
                iPortaFecha();
            }
        }

        protected void analisaErro()
        {
            string erro = analisaRetornoDLL();
            // An empty message means success.
            if (erro.Length > 0)
                throwException(erro);
        }

        protected void throwException(Exception ex)
        {
            throwException(util.ExceptionString(ex));
        }

        protected void throwException(string erro)
        {
            // The library's port (none in RAW mode) is closed before throwing so the next job can
            // reopen it. Any error from the close itself is ignored.
            if (!RAW)
                portaFechaDLL();
            throw new Exception("Erro com a impressora " + nome + ".\r\nVeririque se ela está ligada, com papel ou com algum LED vermelho.\r\n" + erro);
        }

        protected void iPortaAbre()
        {
            if (RAW)
                return;

            // Example: a close 0.3 s ago gives a 700 ms sleep before opening.
            double segundos = DateTime.Now.Subtract(dataUltimaImpressao).TotalSeconds;
            if (segundos < 1)
                Thread.Sleep(1000 - (int)(segundos * 1000));

            iRetorno = portaAbreDLL();
            analisaErro();
        }

        protected void iPortaFecha()
        {
            if (RAW)
                return;

            // The time is taken before closing, so the next open measures from here even if this
            // close fails.
            dataUltimaImpressao = DateTime.Now;
            this.iRetorno = portaFechaDLL();
            this.analisaErro();
        }

        protected void iAcionaGaveta()
        {
            if (RAW)
            {
                // In RAW mode the drawer string is sent as raw text instead of through
                // acionaGavetaDLL.
                imprimirRAW(getAbreGavetaString());
                return;
            }
            iRetorno = acionaGavetaDLL();
            analisaErro();
        }

        protected void iImprimir(string texto)
        {
            if (RAW)
            {
                imprimirRAW(texto);
                return;
            }
            iRetorno = imprimirDLL(texto);
            analisaErro();
        }

        protected virtual void imprimirRAW(string texto)
        {
            try
            {
                nomeComando = "SendString";
                RawPrinterHelper.SendStringToPrinter(endereco, texto);
            }
            catch (Exception ex)
            {
                // In RAW mode throwException does not call portaFechaDLL, so here it only wraps
                // the message.
                throwException(ex);
            }
        }

        public sealed override bool verificaStatus_Papel()
        {
            try
            {
                // The method is sealed, so subclasses change only statusPoucoPapelDLL. In RAW mode
                // the result is true whenever StatusPaper does not throw.
                if (RAW)
                {
                    RawPrinterHelper.StatusPaper(endereco);
                    return true;
                }

                // The base statusPoucoPapelDLL throws, and the catch below turns that into a
                // printer error through throwException.
                return this.statusPoucoPapelDLL();
            }
            catch (Exception ex)
            {
                this.throwException(ex);
                return false;
            }
        }

        protected virtual bool statusPoucoPapelDLL()
        {
            throw new Exception("Metodo não implementado.");
        }

        /// <summary>
        /// ImpressoraESCPOS overrides this to send its charset command.
        /// </summary>
        protected virtual string getAntesDeImprimir()
        {
            return string.Empty;
        }

        protected string addTag(string texto, string tag)
        {
            return "<" + tag + ">" + texto + "</" + tag + ">";
        }

        protected string addTag(string texto, string tag1, string tag2)
        {
            // tag2 wraps tag1: addTag("x", "b", "ce") gives "<ce><b>x</b></ce>".
            return "<" + tag2 + ">" + "<" + tag1 + ">" + texto + "</" + tag1 + ">" + "</" + tag2 + ">";
        }
    }
}
