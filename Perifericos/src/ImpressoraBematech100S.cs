namespace Perifericos {
    /// <summary>
    ///     Classe para implementar uma impressora Bematech. Pode utilizar qualquer meio de dispositivo
    ///     disponíveis. LPT, USB e Serial (COM)
    /// </summary>
    public class ImpressoraBematech100S : ImpressoraEpson {
        /// <summary>
        ///     Construtor simplificado
        /// </summary>
        public ImpressoraBematech100S( string nome, string endereco, int colunas, int linhasPular, string replica,
            bool abrirGaveta, int colunasCondensado, bool beep, bool RAW ) :
                base( nome, endereco, colunas, linhasPular, replica, false, abrirGaveta, colunasCondensado,
                beep, RAW ) { }

        /// <summary>
        /// The count is the bare text length because no "{A" prefix is sent. No line feed follows
        /// the barcode.
        /// </summary>
        protected override void addCode128( Linha objLinha ) {
            objLinha.addESC(
                intToString( 29, 104, 50, 29, 119, 1, 29, 102, 0,
                    29, 72, 0, 29, 107, 73, ( objLinha.Texto.Length ) ),
                    string.Empty );
        }

        protected override void addQRCode( Linha objLinha ) {
            // BEMATECH550------------------------------------------------------------------
            int tamanho = objLinha.Texto.Length;
            // Despite the names, php is the low byte and plp the high byte, sent in that order.
            // For example, 300 chars gives php 44 and plp 1. The count is the text length alone,
            // with nothing added.
            int php = tamanho % 256;  // Cálculo do pL e pH (quantidade de bytes)
            int plp = ( tamanho / 256 );
            // This centers with ESC a 1, then uses the GS k Q form, where size and error level
            // travel in this single command.
            objLinha.addESC( this.charToString( 27 ) + this.charToString( 97 ) + // alinhamento
                    this.charToString( 49 ) + this.charToString( 29 ) + // centralizado
                    this.charToString( 107 ) +  // comando armazenamento
                    this.charToString( 81 ) + // comando impressão qrcode
                    this.charToString( 0 ) +  // parâmetro inexistente
                    this.charToString( 0 ) + // parâmetro inexistente
                    this.charToString( 2 ) + // 1 a 5 = tamanho (1,25 a 4 de LxA)
                    this.charToString( 1 ) + // 1 a 4  = nivel de correção de erros (x,7% a 30%)
                    this.charToString( php ) + // quantidade de bytes
                    this.charToString( plp ) ); // quantidade de bytes
        }
    }
}
