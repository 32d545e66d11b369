/*
 * Sends the accountant email as an iCommand and keeps retry counters in machine config entry 27.
 * Enviar chooses the path. If the upload gave no URL, a local ControlerEmail sends the file for
 * the month up to refenciaFim. Otherwise the remote API sends an email with the download link.
 * set_iCommand_Execute blocks on Enviar and updates the send and attempt counters.
 */
using System;
using System.Threading.Tasks;
using API;
using CustomControls;
using BLL;

namespace CTRL
{
    public class EmailCloud : iCommand
    {
        private string resultado;
        public string Resultado { get { return resultado; } }

        private string para;
        private UploadS3 objUpload;
        private DateTime refenciaFim;

        public EmailCloud(string para, UploadS3 objUpload, DateTime refenciaFim)
        {
            this.para = para;
            this.objUpload = objUpload;
            this.refenciaFim = refenciaFim;
        }

        public async Task Enviar()
        {
            // An empty URL from the upload means there is no link to send, so the file goes
            // through local email instead.
            string url = objUpload.get_iCommand_FilePath();
            if (string.IsNullOrEmpty(url))
            {
                // The start is the first day of refenciaFim's month at midnight. For example, the
                // 15th at 14:00 gives the 1st at 00:00 of the same month and year.
                DateTime ini = new DateTime(refenciaFim.Year, refenciaFim.Month, 1);
                ControlerEmail objEmail = new ControlerEmail(para, ini, refenciaFim, objUpload.FilePath);
                objEmail.Enviar();
                resultado = objEmail.Resultado;
            }
            else
            {
                nuvemAPI objAPIWeltalor = new nuvemAPI();
                cliente objCliente = Configuracao.objUser;
                // The text passed here is the formatted CPF/CNPJ, then " CAIXA: " and the cash box
                // number.
                await objAPIWeltalor.sendEmailWeltalorLocal(para, refenciaFim, util.formataCNPJ_CPF(objCliente.Cpf_cli) + " CAIXA: " + Configuracao.num_cx, objCliente.Nome_cli, objCliente.Razao_social_cli, url);
                resultado = "Email enviado com sucesso!\nO email foi enviado pela nuvem com o link para download.";
            }
        }

        #region iCommand Members

        public bool get_iCommand_Wait()
        {
            return true;
        }

        public string get_iCommand_Mensagem()
        {
            return "Enviando arquivos para contabilidade\n\nEnviando email...";
        }

        public string get_iCommand_Resultado()
        {
            return Resultado;
        }

        public string get_iCommand_FilePath()
        {
            return string.Empty;
        }

        public void set_iCommand_Execute()
        {
            try
            {
                // Wait wraps any failure from either branch in AggregateException, so the catch
                // below sees all of them and rethrows the inner exception.
                this.Enviar().Wait();
                Configuracao.contadorUltimoEnvio = DateTime.Now;
                Configuracao.contadorUltimaTentativa = DateTime.MinValue;
                Configuracao.contadorTentativas = 0;
                // This value is replaced by the finally block, which always writes the three
                // counters. After a success the entry holds "<now ticks> 0 0", because
                // DateTime.MinValue.Ticks is 0.
                Configuracao.setConfigMaquina(27, DateTime.Now.Ticks.ToString());
            }
            catch (AggregateException ane)
            {
                Log.Append("LOG", "email.txt", ane, null);
                Configuracao.contadorUltimaTentativa = DateTime.Now;
                // The attempt count grows by one on each failure and is reset to 0 only by a
                // successful send.
                Configuracao.contadorTentativas++;
                throw new Exception("Erro ao enviar email com as notas fiscais para a contabilidade.", ane.InnerException);
            }
            finally
            {
                // The entry is stored as three space-separated fields: the last-send ticks, the
                // last-attempt ticks and the attempt count.
                string e = 
                    Configuracao.contadorUltimoEnvio.Ticks + " " +
                    Configuracao.contadorUltimaTentativa.Ticks + " " +
                    Configuracao.contadorTentativas;
                Configuracao.setConfigMaquina(27, e);
            }
        }

        #endregion
    }
}
