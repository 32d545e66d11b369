/*
 * Configures an Epson-derived printer that is always in RAW mode. The constructor replaces the
 * inherited command strings, and QR codes are emitted as a GS ( k sequence: model, module and
 * correction settings, then a store header, then a print command.
 */
namespace Perifericos {
    public class Impressoracustom : ImpressoraEpson {

        /// <summary>
        ///     Construtor simplificado
        /// </summary>
        public Impressoracustom(string nome, string endereco, int colunas, int linhasPular, string replica,
            bool cortarPapel, bool abrirGaveta, int colunasCondensado, bool beep) :
                base(true, nome, endereco, string.Empty, colunas, linhasPular, replica, 4096, cortarPapel,
                    abrirGaveta, "RAW", colunasCondensado, false,
                    beep, RAW: true) {
            // These assignments run after the base constructor, so they override the Epson values;
            // an empty string makes beep, drawer and logo send nothing.
            this.cmdBeep = string.Empty;
            this.cmdAcionaGaveta = string.Empty;
            // Alignment here passes ASCII digits 48–50 instead of the bytes 0–2.
            this.cmdAlinhamentoEsquerda = intToString(27, 97, 48);
            this.cmdAlinhamentoCentralizado = intToString(27, 97, 49);
            this.cmdAlinhamentoDireita = intToString(27, 97, 50);
            this.cmdLogo = string.Empty;
            this.cmdLineFeed = intToString(13);
            this.cmdCharset = intToString(27, 116, 2);
            this.cmdAcionaGuilhotina = intToString(29, 86, 0);
            this.cmdNegritoAtiva = intToString(27, 69, 1);
            this.cmdNegritoDesativa = intToString(27, 69, 0);
            this.cmdCondensadoAtiva = intToString(27, 33, 1);
            this.cmdCondensadoDesativa = intToString(27, 33, 0);
            this.cmdExpandidoAtiva = intToString(29, 33, 17);
            // Switching expanded off also switches condensed off.
            this.cmdExpandidoDesativa = intToString(29, 33, 0) + this.cmdCondensadoDesativa;
        }

        protected override void addQRCode(Linha objLinha) {
            // The 3 counts the bytes 49, 80, 49 after pL/pH; for 300 characters, 303 gives php 47
            // and plp 1.
            int tamanho = objLinha.Texto.Length + 3;
            int php = tamanho % 256;
            int plp = ( tamanho / 256 );
            objLinha.addESC(
                intToString(
                    29, 40, 107, 3, 0, 49, 65, 0,
                    29, 40, 107, 3, 0, 49, 66, 2,
                    29, 40, 107, 3, 0, 49, 67, 0,
                    29, 40, 107, 3, 0, 49, 69, 0,
                    29, 40, 107, php, plp, 49, 80, 49 ),
                    intToString( 29, 40, 107, 3, 0, 49, 81, 49 ) + // Imprime o QR Code
                    cmdLineFeed );

        }
    }
}
