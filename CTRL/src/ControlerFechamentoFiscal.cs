/*
 * Builds a monthly zip of fiscal files for this cash box and can copy it to a second place,
 * exposed as an iCommand. The constructor fixes the month key and the zip path. Execute calls
 * geraZip, which gathers the month's folders from the NFe, NFCe and SAT controllers plus three PDF
 * reports from the data folder. It adds only those that exist, saves the zip, and sets the result
 * message that get_iCommand_Resultado returns.
 */
using System;
using System.IO;
using Ionic.Zip;
using CustomControls;
using BLL;
using AcessoBD;

namespace CTRL
{
    public class ControlerFechamentoFiscal : iCommand
    {
        private string mensagem;
        private string pathFiscal;
        private string data;
        private string copyTo;

        public ControlerFechamentoFiscal(DateTime dataMes, string copyTo)
        {
            // The month key from AnoMes picks the source folders, the PDF names and the zip name.
            // For example, if the key is "K" and num_cx is 1, the zip is "<pathData>\Fechamento
            // Fiscal\K-CAIXA1.zip".
            data = dataMes.AnoMes();
            pathFiscal = Configuracao.pathData + "\\Fechamento Fiscal";
            // The folder is created here so that zip.Save in geraZip has an existing parent
            // directory.
            Util.DiretorioCria(pathFiscal);
            pathFiscal = pathFiscal + "\\" + data + "-CAIXA" + Configuracao.num_cx + ".zip";
            this.copyTo = copyTo;
        }

        public void geraZip()
        {
            using (ZipFile zip = new ZipFile())
            {
                string xmlNFe = ControlerNF.getPathProcNFe(data);
                string xmlNFCe = ControlerNFCe.getPathProcNFCe(data);
                string xmlCompra = ControlerNF.getPathEntrada(data);
                string xmlSAT = ControlerSAT.getPathRetorno(data);
                string xmlPDF = Configuracao.pathData + "\\Relatorio PDF\\ICMS " + data + ".pdf";
                string xmlPDFCFOP = Configuracao.pathData + "\\Relatorio PDF\\CFOP " + data + ".pdf";
                string pdfMoeda = Configuracao.pathData + "\\Relatorio PDF\\Moeda " + data + ".pdf";

                // Each source is checked before it is added, so a missing folder or PDF is skipped
                // and the zip may hold only some sections.
                if (Directory.Exists(xmlNFe))
                {
                    zip.AddDirectory(xmlNFe, "NFe Venda");
                }

                if (Directory.Exists(xmlNFCe))
                {
                    zip.AddDirectory(xmlNFCe, "NFCe Venda");
                }

                if (Directory.Exists(xmlCompra))
                {
                    zip.AddDirectory(xmlCompra, "NFe Compra");
                }

                if (Directory.Exists(xmlSAT))
                {
                    zip.AddDirectory(xmlSAT, "SAT Venda");
                }

                if (File.Exists(xmlPDF))
                {
                    // An empty directory path in the archive puts the PDF at the zip root.
                    zip.AddFile(xmlPDF, string.Empty);
                }

                if (File.Exists(xmlPDFCFOP))
                {
                    zip.AddFile(xmlPDFCFOP, string.Empty);
                }

                if (File.Exists(pdfMoeda))
                {
                    zip.AddFile(pdfMoeda, string.Empty);
                }

                zip.Save(pathFiscal);
            }
            // The message is set only after Save returns. If Save throws, mensagem keeps its
            // previous value, which is null on a first run.
            this.mensagem = "Zip gerado com sucesso!";

            if (!string.IsNullOrEmpty(copyTo))
            {
                // The copy overwrites an existing file, and the message gains the destination only
                // after the copy succeeds.
                File.Copy(pathFiscal, copyTo, true);
                this.mensagem += "\r\nSalvo em " + copyTo;
            }
        }

        #region iCommand Members

        public bool get_iCommand_Wait()
        {
            return false;
        }

        public string get_iCommand_Mensagem()
        {
            return "Enviando arquivos para contabilidade\n\nCompactando XMLs...";
        }

        public string get_iCommand_Resultado()
        {
            return this.mensagem;
        }

        public string get_iCommand_FilePath()
        {
            return pathFiscal;
        }

        public void set_iCommand_Execute()
        {
            geraZip();
        }

        #endregion
    }
}
