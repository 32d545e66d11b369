/*
 * Sends receipts to a named system printer through System.Drawing.Printing, reusing the image
 * layout of ImpressoraImage. imprimir splits the lines into one print job per paper cut and stores
 * the current job in a field. PrintDocument.Print then raises BeginPrint, which measures the lines
 * and sets the paper size, and PrintPage, which draws from the shared index i and asks for more
 * pages until all lines are drawn.
 */
using CustomControls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;

namespace Perifericos
{
    public class ImpressoraDrive : ImpressoraImage
    {
        /// <summary>
        /// The chunk being printed, set before each objPd.Print so the event handlers can read it.
        /// </summary>
        private List<Linha> comprovante;
        protected PrintDocument objPd;        
        
        public ImpressoraDrive(string nome, string endereco, int colunas, int linhasPular, string replica, 
                               string fonteNome, float tamanhoFonte, int colunasCondensado, bool acionaGuilhotina, bool acionaGaveta, bool beep)
            : base(nome, endereco, colunas, linhasPular, replica, fonteNome, tamanhoFonte, colunasCondensado, acionaGuilhotina, acionaGaveta, beep)
        {
            objPd = new PrintDocument();
            objPd.PrintPage += new PrintPageEventHandler(this.PrintPage);
            objPd.BeginPrint += new PrintEventHandler(BeginPrint);
            objPd.PrintController = new StandardPrintController();
            objPd.PrinterSettings.PrinterName = endereco;            
        }

        protected override void imprimir(List<Linha> linhas)
        {
            List<List<Linha>> comprovantes = new List<List<Linha>> { new List<Linha>() };

            for (int i = 0; i < linhas.Count; i++)
            {
                comprovantes[comprovantes.Count - 1].Add(linhas[i]);
                // Example: [A, cut, B, cut] gives [[A, cut], [B, cut]]. The Count - 1 test avoids
                // an empty last job when the lines end with a cut, while [A, cut, B] gives [[A,
                // cut], [B]].
                if (linhas[i].FormatoTexto == Formato.CORTA_PAPEL && i < linhas.Count - 1)
                {
                    comprovantes.Add(new List<Linha>());
                }
            }

            foreach (List<Linha> _comprovante in comprovantes)
            {
                comprovante = _comprovante;
                objPd.Print();
            }
        }

        protected virtual void MudaPapel()
        {
            // Above 50 columns the printer's own paper size is kept. Otherwise a "bobina" size of
            // the measured width and height, read by PaperSize in hundredths of an inch, is set on
            // both the document and the printer defaults.
            if (colunas > 50) return;
            objPd.DefaultPageSettings.PaperSize = objPd.PrinterSettings.DefaultPageSettings.PaperSize = new PaperSize("bobina", width, height);
        }

        protected void BeginPrint(object sender, PrintEventArgs e)
        {
            // Measures first, because MudaPapel uses the width and height that
            // BeginPrint(comprovante) computes.
            BeginPrint(comprovante);
            MudaPapel();
        }

        protected void PrintPage(Object sender, Object printPageEventArgs)
        {
            PrintPageEventArgs ev = (PrintPageEventArgs)printPageEventArgs;
            // Mono's print surface draws text as if a page unit were a point (1/72 inch), while
            // shapes and images use 1/100 inch; in points scaled by 0.72 both come out in 1/100
            // inch, the unit of the paper size. It keeps the same Graphics between pages.
            if (Type.GetType("Mono.Runtime") != null)
            {
                ev.Graphics.PageUnit = GraphicsUnit.Point;
                ev.Graphics.ResetTransform();
                ev.Graphics.ScaleTransform(0.72F, 0.72F);
            }
            float y = ev.PageSettings.PrintableArea.Y;
            Print(comprovante, ev.Graphics, ref y, ev.PageSettings.PaperSize.Height);
            // Print leaves i on the first line that did not fit, so HasMorePages makes the next
            // PrintPage resume there.
            if (i < comprovante.Count)
            {
                ev.HasMorePages = true;
            }
            else
            {
                ev.HasMorePages = false;
            }
        }

        public override bool verificaStatus_Papel()
        {
            return RawPrinterHelper.StatusPaper(endereco);
        }
    }
}
