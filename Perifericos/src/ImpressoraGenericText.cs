/*
 * Driver printer variant that draws every line in the normal font and gives expanded and condensed
 * lines full width, since colunas is also passed as the condensed count. It keeps the printer's
 * paper size, and configPrimeiroComando gives it dot-ended filler lines.
 */
using System.Drawing;
using System.Drawing.Printing;

namespace Perifericos
{
    public class ImpressoraGenericText : ImpressoraDrive
    {
        public ImpressoraGenericText(string nome, string endereco, int colunas, int linhasPular, string replica, string fonteNome, 
                                     float tamanhoFonte, int colunasCondensado, bool acionaGuilhotina, bool acionaGaveta, bool beep)
            : base(nome, endereco, colunas, linhasPular, replica, fonteNome, tamanhoFonte, colunas, acionaGuilhotina, acionaGaveta, beep)
        {    
        }

        protected override void MudaPapel()
        {
            // do nothing. It's not necessary in this case and it would slow down the process
        }

        public override int getColunasExpandido()
        {
            return colunas;
        }

        protected override Font getFont(Linha objLinha)
        {
            // Bold and size are ignored here.
            return fonts[(int)Formato.NORMAL];
        }

    }
}
