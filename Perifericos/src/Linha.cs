/*
 * Holds one line of a receipt with its format, alignment, bold flag and laid-out height. The
 * constructor keeps the original text apart from the working text that formatters rewrite.
 * removeFormatacao puts the original back, so formatting can be applied again to the same object.
 */
namespace Perifericos
{
    public class Linha
    {
        private string textoSemFormatacao;        
        private string texto;        
        private Alinhamento alinha;        
        private Formato formatoTexto;        
        private bool negrito;        
        private int height;

        public Linha(string texto, Formato formatoTexto, Alinhamento alinha, bool negrito)
        {
            // The Texto setter changes only the working text, so anything assigned through it is
            // lost on removeFormatacao.
            this.texto = textoSemFormatacao = texto;
            this.formatoTexto = formatoTexto;
            this.alinha = alinha;
            this.negrito = negrito;
        }

        public string Texto
        {
            get { return texto; }
            set { texto = value; }
        }
        
        public Alinhamento Alinha
        {
            get { return alinha; }
            set { alinha = value; }
        }

        public Formato FormatoTexto
        {
            get { return formatoTexto; }
            set { formatoTexto = value; }
        }

        public bool Negrito
        {
            get { return negrito; }
            set { negrito = value; }
        }

        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        public bool getAlinhamento()
        {
            // True only for the three text formats; padding and line feeds apply only to these.
            return formatoTexto == Formato.NORMAL || 
                   formatoTexto == Formato.EXPANDIDO ||
                   formatoTexto == Formato.CONDENSADO; 
        }

        public void removeFormatacao()
        {
            texto = textoSemFormatacao;
        }

        public void addTag(string tagConteudo)
        {
            if (tagConteudo != null)
            {
                // E.g. tag "b" around "x" gives "<b>x</b>"; a null tag leaves the text unchanged.
                texto = "<" + tagConteudo + ">" + texto + "</" + tagConteudo + ">";
            }
        }

        public void addESC(string ativa, string desativa)
        {
            if (ativa != null && desativa != null)
            {
                texto = ativa + texto + desativa;
            }
        }

        /// <summary>
        /// Adds only a prefix; a null ativa leaves the text unchanged, as does a null argument to
        /// the two-argument form.
        /// </summary>
        public void addESC(string ativa)
        {
            if (ativa != null)
            {
                addESC(ativa ,string.Empty);
            }
        }
    }
}
