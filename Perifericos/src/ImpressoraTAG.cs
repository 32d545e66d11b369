/*
 * Formats lines for printers that take markup tags instead of control bytes. The constructor sets
 * the tag names. formataTamanho wraps each line with Linha.addTag according to its bold flag and
 * format. getTag builds the empty tag pairs that imprimir puts at the start of a job for the
 * drawer and beep.
 */
using CustomControls;

namespace Perifericos
{
    public abstract class ImpressoraTAG : ImpressoraDLL
    {
        // TAGs padrões que todo mundo tem que ter
        protected string tagBeep;
        protected string tagLogo;
        protected string tagAcionaGaveta;
        protected string tagAcionaGuilhotina;
        protected string tagNegrito;
        protected string tagAlinhamentoDireita;
        protected string tagAlinhamentoCentro;
        protected string tagTamanhoNormal;
        protected string tagTamanhoCondensado;
        protected string tagTamanhoExpandido;
        protected string tagCode128;
        protected string tagQRCode;

        public ImpressoraTAG(bool existe, string nome, string endereco, string velocidade,
            int colunas, int linhasPular, string replica, int tamanhoTexto, bool cortarPapel, bool abrirGaveta, string nomeDLL, int colunasCondensado, bool beep, bool RAW)
            : base(existe, nome, endereco.ToUpper(), velocidade, colunas, linhasPular, replica, tamanhoTexto, cortarPapel, abrirGaveta, nomeDLL, colunasCondensado, beep, RAW)
        {
            tagBeep = "sn";
            tagLogo = "bmp";
            tagAcionaGaveta = "g";
            tagAcionaGuilhotina = "gui";
            tagNegrito = "b";
            tagAlinhamentoDireita = "ad";
            tagAlinhamentoCentro = "ce";
            tagTamanhoNormal = "n";
            tagTamanhoCondensado = "c";
            tagTamanhoExpandido = "e";
            tagCode128 = "code128";
            tagQRCode = "qrcode";
        }

        protected override void formataTamanho(Linha objLinha)
        {
            // Bold is applied before the size tag, the reverse of ImpressoraESCPOS, which adds it
            // after.
            if (objLinha.Negrito)
                objLinha.addTag(tagNegrito);

            switch (objLinha.FormatoTexto)
            {
                // Unlike ImpressoraESCPOS, NORMAL gets its own tag here.
                case Formato.NORMAL:
                    objLinha.addTag(tagTamanhoNormal);
                    break;
                case Formato.EXPANDIDO:
                    objLinha.addTag(tagTamanhoExpandido);
                    break;
                case Formato.CONDENSADO:
                    objLinha.addTag(tagTamanhoCondensado);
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
                // The drawer format adds nothing to the line; imprimir sends the drawer string at
                // job start when acionaGaveta is set.
                case Formato.ABRE_GAVETA:
                    break;
            }
        }

        protected override void addCode128(Linha objLinha)
        {
            objLinha.addTag(tagCode128);
        }

        protected override void addQRCode(Linha objLinha)
        {
            objLinha.addTag(tagQRCode);
        }

        protected override void addLogo(Linha objLinha)
        {
            objLinha.addTag(tagLogo);
        }

        protected override void addBeep(Linha objLinha)
        {
            // The line's text is replaced by "3" before tagging, whatever it held.
            objLinha.Texto = "3";
            objLinha.addTag(tagBeep);
        }

        protected override void addAbreGaveta(Linha objLinha)
        {
            objLinha.addTag(tagAcionaGaveta);
        }

        protected override void addCortaPapel(Linha objLinha)
        {
            objLinha.addTag(tagAcionaGuilhotina);
        }

        protected override string getAbreGavetaString()
        {
            // Builds an empty pair: for tag "g" this gives "<g></g>".
            return getTag(tagAcionaGaveta);
        }

        protected override string getBeepString()
        {
            return getTag(tagBeep);
        }

        protected string getTag(string tagConteudo, string texto)
        {
            // getTag("b", "x") gives "<b>x</b>".
            return "<" + tagConteudo + ">" + texto + "</" + tagConteudo + ">";
        }

        protected string getTag(string tagConteudo)
        {
            return "<" + tagConteudo + ">" + "</" + tagConteudo + ">";
        }
    }
}
