// Stand-in for Microsoft.Reporting.WinForms (not served): the PDF that LocalReport.Render gives,
// the text of the report in Courier on A4 pages (long lines wrapped), with no layout of the
// .rdlc.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Microsoft.Reporting.WinForms
{
    internal static class PdfTexto
    {
        /// <summary>
        /// The page is always A4 with half-inch margins, whereas the library's PDF renderer takes
        /// page size and margins from the report definition or the device info passed to Render.
        /// </summary>
        private const int largura = 595, altura = 842, margem = 36;
        private const double fonte = 8, entrelinha = 10;
        // Courier's characters are 0.6 of the font size wide.
        private const int colunas = (int)((largura - 2 * margem) / (fonte * 0.6));
        private const int linhasPagina = (int)((altura - 2 * margem) / entrelinha);

        public static byte[] Gera(IEnumerable<string> linhas)
        {
            List<string> todas = new List<string>();
            foreach (string linha in linhas)
            {
                string resto = linha ?? string.Empty;
                do
                {
                    int n = resto.Length > colunas ? colunas : resto.Length;
                    todas.Add(resto.Substring(0, n));
                    resto = resto.Substring(n);
                }
                while (resto.Length > 0);
            }

            List<List<string>> paginas = new List<List<string>>();
            for (int i = 0; i < todas.Count || paginas.Count == 0; i += linhasPagina)
                paginas.Add(todas.GetRange(i, System.Math.Min(linhasPagina, System.Math.Max(0, todas.Count - i))));

            // Objects: 1 catalog, 2 page tree, 3 font, then per page its page object and content.
            List<byte[]> objetos = new List<byte[]>();
            StringBuilder kids = new StringBuilder();
            for (int p = 0; p < paginas.Count; p++)
                kids.Append((4 + 2 * p) + " 0 R ");
            objetos.Add(Latin1("<< /Type /Catalog /Pages 2 0 R >>"));
            objetos.Add(Latin1("<< /Type /Pages /Kids [" + kids + "] /Count " + paginas.Count + " >>"));
            objetos.Add(Latin1("<< /Type /Font /Subtype /Type1 /BaseFont /Courier /Encoding /WinAnsiEncoding >>"));
            for (int p = 0; p < paginas.Count; p++)
            {
                objetos.Add(Latin1("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + largura + " " + altura + "] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * p) + " 0 R >>"));
                byte[] conteudo = Conteudo(paginas[p]);
                MemoryStream obj = new MemoryStream();
                Escreve(obj, Latin1("<< /Length " + conteudo.Length + " >>\nstream\n"));
                Escreve(obj, conteudo);
                Escreve(obj, Latin1("\nendstream"));
                objetos.Add(obj.ToArray());
            }

            MemoryStream pdf = new MemoryStream();
            Escreve(pdf, Latin1("%PDF-1.4\n"));
            List<long> posicoes = new List<long>();
            for (int i = 0; i < objetos.Count; i++)
            {
                posicoes.Add(pdf.Position);
                Escreve(pdf, Latin1((i + 1) + " 0 obj\n"));
                Escreve(pdf, objetos[i]);
                Escreve(pdf, Latin1("\nendobj\n"));
            }
            long xref = pdf.Position;
            StringBuilder tabela = new StringBuilder();
            tabela.Append("xref\n0 " + (objetos.Count + 1) + "\n0000000000 65535 f \n");
            foreach (long pos in posicoes)
                tabela.Append(pos.ToString("0000000000") + " 00000 n \n");
            tabela.Append("trailer\n<< /Size " + (objetos.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            Escreve(pdf, Latin1(tabela.ToString()));
            return pdf.ToArray();
        }

        private static byte[] Conteudo(List<string> linhas)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("BT\n/F1 " + fonte.ToString(CultureInfo.InvariantCulture) + " Tf\n");
            sb.Append(entrelinha.ToString(CultureInfo.InvariantCulture) + " TL\n");
            sb.Append(margem + " " + (altura - margem - fonte).ToString(CultureInfo.InvariantCulture) + " Td\n");
            foreach (string linha in linhas)
                sb.Append("(" + Escapa(linha) + ") '\n");
            sb.Append("ET");
            return Latin1(sb.ToString());
        }

        private static string Escapa(string texto)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in texto)
            {
                if (c == '(' || c == ')' || c == '\\')
                    sb.Append('\\').Append(c);
                else if (c < ' ')
                    sb.Append(' ');
                else if (c > '\u00ff')
                    // WinAnsiEncoding matches Latin-1 for the accented letters of Portuguese;
                    // anything beyond it is shown as '?'.
                    sb.Append('?');
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        private static byte[] Latin1(string texto)
        {
            byte[] b = new byte[texto.Length];
            for (int i = 0; i < texto.Length; i++)
                b[i] = (byte)texto[i];
            return b;
        }

        private static void Escreve(Stream s, byte[] b)
        {
            s.Write(b, 0, b.Length);
        }
    }
}
