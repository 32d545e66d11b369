/*
 * Lays out receipt lines as an image with System.Drawing. BeginPrint resets and formats each
 * Linha, measures its height and totals the page height; the width is measured once from a row of
 * dashes. Print then draws lines from the shared index i until the next one would not fit.
 * PrintImage runs both steps on a bitmap sized to the total, and imprimir keeps that bitmap for
 * Bitmap and BitmapBase64, while ImpressoraDrive runs the same steps inside print events.
 */
using CustomControls;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Perifericos
{
    public class ImpressoraImage : Impressora
    {
        public static readonly string FONT_LUCIDA_CONSOLE = "Lucida Console";

        public static ImpressoraImage GPOS700()
        {
            // widthFator is changed while width is still 0, so the first measurement in BeginPrint
            // uses 1.01.
            ImpressoraImage i = new ImpressoraImage(string.Empty, string.Empty, 32, 0, "", FONT_LUCIDA_CONSOLE, 14.1F, 48, false, false, false);
            i.fonts[2] = new Font(FONT_LUCIDA_CONSOLE, 9.4F, GraphicsUnit.Point);
            i.widthFator = 1.01F;
            return i;
        }

        /// <summary>
        /// Index of the next line to draw. BeginPrint resets it to 0 and Print advances it, so a
        /// page-by-page caller resumes where the last page stopped.
        /// </summary>
        protected int i;
        /// <summary>
        /// Added per line to the total height in BeginPrint but not to y in Print, so a PrintImage
        /// bitmap keeps 3 extra units per line below the last line.
        /// </summary>
        protected int lineSpace = 3;
        /// <summary>
        /// Scales the measured dash width, e.g. 300 measured units times 1.04 gives a width of 312.
        /// </summary>
        private float widthFator = 1.04F;
        protected int width;
        protected int height;

        /// <summary>
        /// Indexed by (int)Formato with three slots, so NORMAL, EXPANDIDO and CONDENSADO must map
        /// to 0 through 2.
        /// </summary>
        protected Font[] fonts;
        protected Font[] fontsBold;

        public ImpressoraImage(string nome, string endereco, int colunas, int linhasPular, string replica,
                               string fonteNome, float tamanhoFonte, int colunasCondensado, bool acionaGuilhotina, bool acionaGaveta, bool beep)
            : base (true, nome, endereco, colunas, linhasPular, replica, colunasCondensado, acionaGuilhotina, acionaGaveta, beep)
        {            
            fonts = new Font[3];
            fonts[(int)Formato.NORMAL] = new Font(fonteNome, tamanhoFonte, GraphicsUnit.Point);
            fonts[(int)Formato.EXPANDIDO] = new Font(fonteNome, tamanhoFonte + tamanhoFonte, GraphicsUnit.Point);
            // The condensed size drops the fraction and a quarter of the whole points, e.g. 8.25
            // gives 8 - 2 = 6 pt and 14.1 gives 14 - 3 = 11 pt. This font is bold.
            fonts[(int)Formato.CONDENSADO] = new Font(fonteNome, (int)tamanhoFonte - ((int)tamanhoFonte / 4), FontStyle.Bold, GraphicsUnit.Point);
        }

        public ImpressoraImage() : this(string.Empty, string.Empty, 48, 0, "", FONT_LUCIDA_CONSOLE, 8.25f, 64, false, false, false)
        {
        }

        private bool save;

        public bool Save
        {
            get { return save;  } 
            set { save = value; } 
        }


        private Bitmap bitmap;

        public Bitmap Bitmap
        {
            get { return bitmap; } 
            set { bitmap = value; } 
        }

        public string BitmapBase64
        {
            get {
                if (bitmap == null) return string.Empty;
                using (MemoryStream ms = new MemoryStream())
                {
                    bitmap.Save(ms, ImageFormat.Png);
                    // Clears bitmap after encoding, so a second read returns an empty string until
                    // the next imprimir.
                    bitmap = null;
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }

        public override void abreGaveta()
        {
        }

        public override int getColunasExpandido()
        {
            // E.g. 48 columns give 24, and 33 give 16.
            return colunas >> 1;
        }

        protected override void formataLinha(Linha objLinha)
        {
            // Padding comes before the line feed, so the break is neither counted in the width nor
            // cut off by truncation.
            formataAlinhamento(objLinha);
            formataLineFeed(objLinha);
        }

        protected override void formataTamanho(Linha objLinha)
        {
        }

        /// <summary>
        /// Must run before Print: it resets height and i, and on first use sets width and
        /// fontsBold, which getFont needs for bold lines.
        /// </summary>
        protected void BeginPrint(List<Linha> objLinhas)
        {
            height = 0;
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                // Measured only once, so later changes to colunas or fonts do not change width.
                if (width == 0)
                {
                    width = (int)Math.Ceiling(g.MeasureString(new string('-', colunas), fonts[(int)Formato.NORMAL], int.MaxValue).Width * widthFator);
                    fontsBold = fonts.Select((f) => new Font(f, FontStyle.Bold)).ToArray();
                }

                for (i = 0; i < objLinhas.Count; i++)
                {
                    // Restores the raw text first, so a Linha printed again, as with several
                    // copies of the same list, is not formatted twice.
                    objLinhas[i].removeFormatacao();
                    formataLinha(objLinhas[i]);
                   
                    // Calculando altura caso QRCODE, CODE128
                    if (objLinhas[i].FormatoTexto == Formato.CODE128)
                    {
                        // If the font at index 0 is below 11 pt, barcodes get a fixed 25 and QR
                        // codes 155. Otherwise they scale with width, e.g. width 312 gives 124 and
                        // 312.
                        objLinhas[i].Height = (fonts[0].Size < 11F) ? 25 : (int)(width * 0.4);
                    }
                    else if (objLinhas[i].FormatoTexto == Formato.QRCODE)
                    {
                        objLinhas[i].Height = (fonts[0].Size < 11F) ? 155 : width;
                    }
                    else if (objLinhas[i].FormatoTexto == Formato.NORMAL ||
                            objLinhas[i].FormatoTexto == Formato.EXPANDIDO ||
                            objLinhas[i].FormatoTexto == Formato.CONDENSADO)
                    {
                        // Measured with wrapping at width, so text wider than width gets the
                        // height of several rows.
                        objLinhas[i].Height = (int)Math.Ceiling(g.MeasureString(objLinhas[i].Texto, getFont(objLinhas[i]), width).Height);
                    }
                    else
                    {
                        // Lines such as CORTA_PAPEL take no height but still add lineSpace to the
                        // total.
                        objLinhas[i].Height = 0;
                    }
                    height += objLinhas[i].Height + lineSpace;
                }
            }
            i = 0;
        }

        protected void Print(List<Linha> objLinhas, Graphics g, ref float y, int paperHeight)
        {
            g.Clear(Color.White);
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            while (i < objLinhas.Count)
            {
                // Stops before the first line that would pass paperHeight and leaves i on it; y is
                // the top of the next line.
                if (objLinhas[i].Height + y > paperHeight) break;

                switch (objLinhas[i].FormatoTexto)
                {
                    case Formato.CODE128:
                        Image imgBarras = Util.getCode128(objLinhas[i].Texto, objLinhas[i].Height);
                        // Centers the image, e.g. width 312 and an image 250 wide give a margin of
                        // 31.
                        int margemCode128 = (width - imgBarras.Width) >> 1;
                        g.DrawImage(imgBarras, margemCode128, y);
                        break;

                    case Formato.QRCODE:
                        Image imgQrcode = Util.getQRCode(objLinhas[i].Texto, objLinhas[i].Height);
                        int margemQrCode = (width - imgQrcode.Width) >> 1;
                        g.DrawImage(imgQrcode, margemQrCode, y);
                        break;
                    case Formato.NORMAL:
                    case Formato.CONDENSADO:
                    case Formato.EXPANDIDO:
                        Font font = getFont(objLinhas[i]);
                        // Drawn at x 0; left, center or right placement comes from the spaces
                        // added by formataAlinhamento.
                        g.DrawString(objLinhas[i].Texto, font, Brushes.Black, 0, y);
                        break;
                    default:
                        break;
                }

                y += objLinhas[i].Height;
                i++;
            }
        }

        protected virtual Font getFont(Linha objLinha)
        {
            switch (objLinha.FormatoTexto)
            {
                case Formato.NORMAL:
                    return objLinha.Negrito? fontsBold[(int)Formato.NORMAL] : fonts[(int)Formato.NORMAL];

                case Formato.EXPANDIDO:
                    return objLinha.Negrito? fontsBold[(int)Formato.EXPANDIDO] : fonts[(int)Formato.EXPANDIDO];                    

                case Formato.CONDENSADO:
                    return objLinha.Negrito? fontsBold[(int)Formato.CONDENSADO] : fonts[(int)Formato.CONDENSADO];

                default:
                    return fonts[(int)Formato.NORMAL];
            }            
        }

        public Bitmap PrintImage(List<Linha> linhas)
        {
            float y = 0;
            BeginPrint(linhas);
            Bitmap bitmap = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(bitmap);
            // paperHeight is the bitmap height, the sum of all line heights plus spacing, so every
            // line fits and i ends at Count.
            Print(linhas, g, ref y, bitmap.Height);
            return bitmap;
        }

        protected override void imprimir(List<Linha> linhas)
        {
            bitmap = PrintImage(linhas);
            // Also writes the bitmap to a fixed file name in the working directory and opens it
            // with the shell.
            if (save)
            {
                bitmap.Save("pagina de teste.png");
                Process.Start("pagina de teste.png");
            }            
        }

    }
}
