/*
 * Holds the command strings of ESC/POS printers and applies them while lines are formatted.
 * Subclass constructors fill the cmd fields, and fields they leave unset stay null. formataTamanho
 * adds the size, barcode, logo or cut command for a line and then the bold pair.
 * getAntesDeImprimir puts cmdCharset at the start of each job.
 */
using CustomControls;

namespace Perifericos
{
    public abstract class ImpressoraESCPOS : ImpressoraDLL
    {
        // Fórmula ESC POS: 1B + Comando (<ESC>Comando)
        protected string cmdCharset; // Charset ISO-8859-1
        protected string cmdBeep;
        protected string cmdLogo;
        protected string cmdLineFeed;
        protected string cmdAcionaGaveta;
        protected string cmdAcionaGuilhotina;

        protected string cmdNegritoAtiva;
        protected string cmdNegritoDesativa;

        protected string cmdExpandidoDesativa;
        protected string cmdExpandidoAtiva;

        protected string cmdCondensadoAtiva;
        protected string cmdCondensadoDesativa;

        protected string cmdAlinhamentoEsquerda;
        protected string cmdAlinhamentoCentralizado;
        protected string cmdAlinhamentoDireita;
        private bool negritoInicio;

        public ImpressoraESCPOS(bool existe, string nome, string endereco, string velocidade,
            int colunas, int linhasPular, string replica, int tamanhoTexto, bool cortarPapel,
            bool abrirGaveta, string nomeDLL, int colunasCondensado, bool negritoInicio, bool beep, bool RAW)
            : base(existe, nome, endereco, velocidade, colunas, linhasPular, replica, tamanhoTexto, cortarPapel, abrirGaveta, nomeDLL, colunasCondensado, beep, RAW)
        {
            this.negritoInicio = negritoInicio;
        }

        protected override void formataTamanho(Linha objLinha)
        {
            // NORMAL and ABRE_GAVETA add no size command here.
            switch (objLinha.FormatoTexto)
            {
                //Padrão é Normal
                case Formato.EXPANDIDO:
                    // The start and end commands of a style are passed to addESC together as one
                    // pair.
                    objLinha.addESC(cmdExpandidoAtiva, cmdExpandidoDesativa);
                    break;
                case Formato.CONDENSADO:
                    objLinha.addESC(cmdCondensadoAtiva, cmdCondensadoDesativa);
                    break;
                case Formato.CODE128:
                    addCode128(objLinha);
                    break;
                case Formato.QRCODE:
                    addQRCode(objLinha);
                    break;
                case Formato.LOGO:
                    addLogo(objLinha);
                    break;
                case Formato.CORTA_PAPEL:
                    addCortaPapel(objLinha);
                    break;
            }

            // Bold is added after the size or barcode command, for any format.
            if (objLinha.Negrito)
                objLinha.addESC(cmdNegritoAtiva, cmdNegritoDesativa);
        }

        protected override string getAntesDeImprimir()
        {
            // A subclass that never sets cmdCharset sends nothing before the job.
            return cmdCharset ?? string.Empty;
        }

        protected override void addLogo(Linha objLinha)
        {
            objLinha.addESC(cmdLogo);
        }

        protected override void addBeep(Linha objLinha)
        {
            objLinha.addESC(cmdBeep);
        }

        protected override void addAbreGaveta(Linha objLinha)
        {
            objLinha.addESC(cmdAcionaGaveta);
        }

        protected override void addCortaPapel(Linha objLinha)
        {
            objLinha.addESC(cmdAcionaGuilhotina);
        }

        /// <summary>
        /// imprimir appends this string at job start when acionaGaveta is set; a null from an unset
        /// field appends nothing to the StringBuilder.
        /// </summary>
        protected override string getAbreGavetaString()
        {
            return cmdAcionaGaveta;
        }

        protected override string getBeepString()
        {
            return cmdBeep;
        }
    }
}
