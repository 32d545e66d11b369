namespace Perifericos {
    /// <summary>
    ///     Classe para implementar uma impressora Control iD. Pode utilizar qualquer meio de dispositivo
    ///     disponíveis. LPT, USB e Serial (COM)
    /// </summary>
    public class ImpressoraControlId : ImpressoraEpson {
        /// <summary>
        ///     Construtor simplificado
        /// </summary>
        public ImpressoraControlId( string nome, string endereco, int colunas, int linhasPular, string replica,
            bool cortarPapel, bool abrirGaveta, int colunasCondensado, bool beep, bool RAW ) :
                base( true, nome, endereco, string.Empty, colunas, linhasPular, replica, 4096, cortarPapel,
                abrirGaveta, ( RAW ? "RAW" : "InterfaceEpsonNF" ), colunasCondensado, false,
                beep, RAW ) { }

        /// <summary>
        /// This is the same as Epson except for GS w 2, which prints bars twice as wide as Epson's
        /// module width of 1. The count still includes the two-character "{A" prefix.
        /// </summary>
        protected override void addCode128( Linha objLinha ) {
            objLinha.addESC(
                intToString( 29, 104, 50, 29, 119, 2, 29, 102, 0,
                    29, 72, 0, 29, 107, 73, ( objLinha.Texto.Length + 2 ) ) +
                "{A", this.cmdLineFeed );
        }
    }
}
