using BLL;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace CustomControls
{
    public static class Util
    {
        #region Diretorios

        /// <summary>
        /// Opens a folder or document with the system's program for it. Mono's shell execute finds
        /// none on Linux, so there the path goes to xdg-open (Debian's xdg-utils).
        /// </summary>
        public static void Abre(string caminho)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                System.Diagnostics.Process.Start("xdg-open", "\"" + caminho.Replace('\\', '/') + "\"");
            else
                System.Diagnostics.Process.Start(caminho);
        }

        public static void DiretorioCria(string path)
        {
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Creates the folder that will hold the file. Both separators count, so
        /// "NFCe\\Proc\\x.xml" works on Windows and Linux; a bare file name needs nothing.
        /// </summary>
        public static void DiretorioCriaPeloArquivo(string arquivo)
        {
            int idx = arquivo.LastIndexOfAny(new char[] { '\\', '/' });
            if (idx > 0)
                DiretorioCria(arquivo.Substring(0, idx));
        }

        /// <summary>
        /// Copies, folder by folder, the files of origem that destino lacks. Files already in
        /// destino are kept as they are (an update's new files win over the running version's).
        /// </summary>
        public static void DiretorioCopiaDiff(string origem, string destino)
        {
            DiretorioCria(destino);
            foreach (string arquivo in Directory.GetFiles(origem))
            {
                string novo = Path.Combine(destino, Path.GetFileName(arquivo));
                if (!File.Exists(novo))
                    File.Copy(arquivo, novo);
            }
            foreach (string pasta in Directory.GetDirectories(origem))
            {
                DiretorioCopiaDiff(pasta, Path.Combine(destino, Path.GetFileName(pasta)));
            }
        }

        #endregion

        #region Codigos de barras

        /// <summary>
        /// Barcode of the product for shelf labels: its auxiliary code (Cod_aux) as EAN-13/EAN-8
        /// when it is one, else the product code as Code 128, with the digits under the bars.
        /// Width is a minimum: a code never gets narrower than one pixel per bar.
        /// </summary>
        public static Image getBarCode(produto p, int altura, int largura)
        {
            string codigo = p.Cod_aux == null ? string.Empty : p.Cod_aux.Trim();
            if (!isEAN(codigo))
                codigo = p.Cod_prod.ToString();
            return escreve(codigo, formatoBarras(codigo), altura, largura, false);
        }

        /// <summary>
        /// Bars only (no text): EAN-13/EAN-8 when the text is a valid EAN, Code 128 otherwise.
        /// </summary>
        public static Image getBarCode(string texto, int altura)
        {
            return escreve(texto, formatoBarras(texto), altura, 0, true);
        }

        /// <summary>
        /// Code 128 bars only, one pixel per bar, e.g. a 44-digit access key is about 300 px
        /// wide, so it fits a 58 mm receipt.
        /// </summary>
        public static Image getCode128(string texto, int altura)
        {
            return escreve(texto, BarcodeFormat.CODE_128, altura, 0, true);
        }

        /// <summary>
        /// Square QR code of altura x altura pixels.
        /// </summary>
        public static Image getQRCode(string texto, int altura)
        {
            BarcodeWriter writer = new BarcodeWriter
            {
                Format = BarcodeFormat.QR_CODE,
                Options = new QrCodeEncodingOptions { Width = altura, Height = altura, Margin = 1 }
            };
            return writer.Write(texto);
        }

        private static Bitmap escreve(string texto, BarcodeFormat formato, int altura, int largura, bool apenasBarras)
        {
            BarcodeWriter writer = new BarcodeWriter
            {
                Format = formato,
                Options = new EncodingOptions { Height = altura, Width = largura, PureBarcode = apenasBarras }
            };
            // Bars only keep a narrow quiet zone; with the digits the default margins hold the
            // EAN's first digit, which is drawn left of the bars.
            if (apenasBarras)
                writer.Options.Margin = 2;
            else
                writer.Renderer = new ZXing.Rendering.BitmapRenderer { TextFont = new Font(FontFamily.GenericSansSerif, 7F) };
            return writer.Write(texto);
        }

        private static BarcodeFormat formatoBarras(string texto)
        {
            if (isEAN(texto))
                return texto.Length == 13 ? BarcodeFormat.EAN_13 : BarcodeFormat.EAN_8;
            return BarcodeFormat.CODE_128;
        }

        /// <summary>
        /// 8 or 13 digits whose last one is the GS1 check digit (weights 3,1,3... from the right).
        /// </summary>
        private static bool isEAN(string texto)
        {
            if (texto == null || (texto.Length != 8 && texto.Length != 13) || !texto.All(char.IsDigit))
                return false;
            int soma = 0;
            for (int i = 0; i < texto.Length - 1; i++)
            {
                int digito = texto[texto.Length - 2 - i] - '0';
                soma += i % 2 == 0 ? digito * 3 : digito;
            }
            return (10 - soma % 10) % 10 == texto[texto.Length - 1] - '0';
        }

        #endregion

        #region Cores

        /// <summary>
        /// True when black text reads better than white on the colour (perceived brightness
        /// above the middle, e.g. yellow or light grey).
        /// </summary>
        public static bool getPretoOuBranco(Color cor)
        {
            return (cor.R * 299 + cor.G * 587 + cor.B * 114) / 1000 > 128;
        }

        /// <summary>
        /// Bitmap of the rectangle's size filled with a vertical gradient from cor1 (top) to cor2
        /// (bottom), e.g. the form background a control cuts its own piece from.
        /// </summary>
        public static Bitmap getBitmap(Color cor1, Color cor2, Rectangle r)
        {
            Bitmap bmp = new Bitmap(Math.Max(1, r.Width), Math.Max(1, r.Height));
            Rectangle area = new Rectangle(0, 0, bmp.Width, bmp.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            using (LinearGradientBrush brush = new LinearGradientBrush(area, cor1, cor2, LinearGradientMode.Vertical))
            {
                g.FillRectangle(brush, area);
            }
            return bmp;
        }

        #endregion
    }
}
