/*
 * Checks that a month is ready for the accountant and queues the work to send its files. It
 * refuses to continue if the month still has NFCe awaiting authorization or if no report is
 * chosen. Otherwise it builds the chosen report commands and a zip command, and optionally an S3
 * upload and a cloud email. The commands go to a background runner in the order they were added.
 */
using AcessoBD;
using BLL;
using CTRL;
using System;
using System.Collections.Generic;
using TelasComuns;

namespace Retaguarda
{
    public class EnviaArquivoContador
    {
        private const string nfcePen = "\r\nAntes de enviar os arquivos para a contabilidade reenvie as NFCe's pendentes através do menu do caixa.";

        public static void Envia(bool cfop, bool icms, bool moedas, bool sendEmail, string email, string pathCopy, DateTime referencia)
        {

            // Reduces the reference to its whole calendar month: a reference on day 15 of a 30-day
            // month gives day 1 through day 30.
            DateTime startDate = new DateTime(referencia.Year, referencia.Month, 1);
            DateTime endDate = startDate.AddMonths(1).AddDays(-1);
            int cont = nfceDAO.Pendentes(startDate, endDate);
            // The count gets a singular message for exactly one and a plural one for more; zero or
            // a negative count passes.
            if (cont == 1)
            {
                throw new Exception("Existe 1 NFCe pendente de autorização em " + startDate.ToString("MM/yyyy") + "!\r\nAntes de enviar os arquivos para a contabilidade reenvie as NFCe's pendentes através do menu do caixa.");
            }
            else if (cont > 0)
            {
                throw new Exception(string.Format("Existem {0} NFCe's pendentes de autorização em {1}!{2}", cont, startDate.ToString("MM/yyyy"), nfcePen));
            }
            // The pending-NFCe check runs first, so that error shows even when no report option is
            // selected.
            if (!cfop && !icms && !moedas)
            {
                throw new Exception("Selecione uma das opções de relatório(CFOP, ICMS ou Moedas)!");
            }
            // All three report commands are built every time; only the selected ones are queued.
            iCommand icsmReport = Telas.frmRelatorio.getCommand(relatorios.l_icms, startDate, endDate, "ICMS " + startDate.AnoMes());
            iCommand NatOpAnaliseReport = Telas.frmRelatorio.getCommand(relatorios.l_cfop, startDate, endDate, "CFOP " + startDate.AnoMes());
            iCommand MoedasReport = Telas.frmRelatorio.getCommand(relatorios.l_moedas, startDate, endDate, "Moeda " + startDate.AnoMes());
            iCommand zipCommand = new ControlerFechamentoFiscal(startDate, pathCopy);
            List<iCommand> commands = new List<iCommand>();
            if (icms)
            {
                commands.Add(icsmReport);
            }

            if (cfop)
            {
                commands.Add(NatOpAnaliseReport);
            }

            if (moedas)
            {
                commands.Add(MoedasReport);
            }

            // The zip command is always queued, after any selected reports.
            commands.Add(zipCommand);
            if (sendEmail)
            {
                // The upload takes its path from the zip command, and the email takes the upload
                // object and the month's last day.
                UploadS3 s3Upload = new UploadS3(zipCommand.get_iCommand_FilePath());
                commands.Add(s3Upload);
                EmailCloud email2 = new EmailCloud(email, s3Upload, endDate);
                commands.Add(email2);
            }
            ReportaUsuario.ShowRunBackGroundWork(commands);
        }
    }
}
