/*
 * Builds and sends HTML email over SMTP, and also acts as an iCommand so a command runner can send
 * it and read back a summary. The constructors fill the recipient, subject, body and attachment
 * list, either from arguments or from fixed Portuguese templates filled in with the logged-in
 * client's data. On its first call, Enviar loads the SMTP settings and builds the sender address
 * and client, which later calls reuse. It then sends one message per recipient, carrying the files
 * named in a semicolon-separated attachment list. Resultado holds the summary text, and the
 * validation helpers check a client's addresses without sending anything.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Collections.Generic;
using System.Net.Mime;
using CustomControls;
using BLL;

namespace CTRL
{
    /// <summary>
    /// Sends email over SMTP; a single instance builds its client once and reuses it for every
    /// send.
    /// </summary>
    public class ControlerEmail : iCommand
    {
        #region Propertys

        /// <summary>
        /// Set only by the Enviar overloads other than the four-string one. It stays null until a
        /// send completes, and a send that throws leaves the earlier value in place.
        /// </summary>
        private string resultado;
        public string Resultado
        {
            get { return resultado; }
        }

        /// <summary>
        /// When true, an attachment path that does not exist aborts the send with an exception
        /// before any recipient is sent the message.
        /// </summary>
        private bool throwErroFileNotExist;
        public bool ThrowErroFileNotExist
        {
            get { return throwErroFileNotExist; }
            set { throwErroFileNotExist = value; }
        }
        #endregion

        #region Variables

        /// <summary>
        /// Suffix on an attachment path that marks it to be shown inline in the body.
        /// </summary>
        public static string INLINE = ":inline";
        /// <summary>
        /// Display name paired with the sender address in the From header.
        /// </summary>
        private string mascara;
        private string email;
        private string usuario;
        private string senha;
        private string smtp;
        private string porta;
        private bool ssl;
        private string para;
        private string assunto;
        private string msg;
        /// <summary>
        /// Semicolon-separated file paths, where any path may end with the INLINE suffix.
        /// </summary>
        private string anexos;
        /// <summary>
        /// HTML appended to the end of every body. It is copied from the reseller setting only
        /// while the client is being built.
        /// </summary>
        private string assinatura;

        /// <summary>
        /// objMailAddress also serves as the ready flag: while it is null, the next Enviar call
        /// loads the configuration and builds objSmtpClient.
        /// </summary>
        private MailAddress objMailAddress;
        private SmtpClient objSmtpClient;

        #endregion

        #region Constructors
        /// <summary>
        /// ThrowErroFileNotExist is only set by this constructor; the others leave it false, so
        /// missing attachments are skipped silently.
        /// </summary>
        public ControlerEmail(bool throwErroFileNotExist)
        {
            // The recipient, subject, body and attachments are not set here, so they must come
            // from the Enviar overloads that take them as arguments.
            this.mascara = Configuracao.objUser.Nome_cli;
            this.throwErroFileNotExist = throwErroFileNotExist;
        }

        public ControlerEmail(string mascara, string para, string assunto, string msg, string anexos)
        {
            this.mascara = mascara;
            this.para = para;
            this.assunto = assunto;
            this.msg = msg;
            this.anexos = anexos;
        }

        /// <summary>
        /// Accounting email: the period bounds appear in the body as two-digit day, two-digit month
        /// and four-digit year, separated by slashes.
        /// </summary>
        public ControlerEmail(string para, DateTime ini, DateTime fim, string anexos)
        {
            mascara = "Doc.Fiscal " + Configuracao.objUser.Nome_cli;
            this.para = para;
            assunto = "Doc.Fiscal " + Configuracao.objUser.Razao_social_cli;
            msg = "Prezado Contador,\r\n\r\nVocê está recebendo em anexo os arquivos XML correspondente as NFe's e SAT's referente a empresa conforme abaixo:\r\n\r\nNome: " + Configuracao.objUser.Razao_social_cli +
                  "\r\nCNPJ: " + util.formataCNPJ_CPF(Configuracao.objUser.Cpf_cli) + "\r\nData inicial: " + ini.ToString("dd/MM/yyyy") + "\r\nData final: " + fim.ToString("dd/MM/yyyy") +
                  "\r\n\r\nAs informações contidas neste e-mail, inclusive nos seus anexos, são confidenciais, protegidas legalmente e só podem ser utilizadas com exclusividade pelo seu destinatário." +
                  "São proibidas a divulgação, cópia e distribuição desta mensagem por quem a recebeu por erro e poderá ser considerado ato ilegal. O seu conteúdo é de responsabilidade do autor." +
                  "Se você não for o verdadeiro destinatário deste e-mail deverá avisar ao remetente e excluir de seu computador. Grato pela compreensão e cumprimento de nossa Política de Segurança.\r\n\r\nSistema Weltalor";
            this.anexos = anexos;
        }

        /// <summary>
        /// Invoice email: a recipient document of exactly 11 characters is labelled CPF, and any
        /// other length is labelled CNPJ; both are formatted by util.formataCNPJ_CPF.
        /// </summary>
        public ControlerEmail(string para, string destinatario_nome, string destinatario_cnpj, string numero, string protocolo, string chave_acesso, string anexos, string descAnexos)
        {
            mascara = "NFe " + numero + " " + Configuracao.objUser.Nome_cli;
            this.para = para;
            assunto = "NFe " + numero + " " + Configuracao.objUser.Razao_social_cli;
            msg = "Prezado Cliente,\r\n\r\nVocê está recebendo em anexo os arquivos " + descAnexos + " referente a sua Nota Fiscal Eletrônica conforme abaixo:\r\n\r\nRemetente: " + Configuracao.objUser.Razao_social_cli +
                  "\r\nCNPJ: " + util.formataCNPJ_CPF(Configuracao.objUser.Cpf_cli) + "\r\n\r\nDestinatário: " + destinatario_nome + "\r\n" + (destinatario_cnpj.Length == 11 ? "CPF: " : "CNPJ: ") + 
                  util.formataCNPJ_CPF(destinatario_cnpj) + "\r\n\r\nNúmero NFe: " + numero + "\r\nNúmero Protocolo: " + protocolo + "\r\nChave de Acesso: " + chave_acesso +
                  "\r\n\r\nPara verificar a validade, autenticidade e a existência de Autorização de uso da NF-e basta acessar através da internet o ambiente nacional da Receita " +
                  "Federal do Brasil pelo endereço: www.nfe.fazenda.gov.br/portal/\r\n\r\nAs informações contidas neste e-mail, inclusive nos seus anexos, são confidenciais, protegidas legalmente" +
                  " e só podem ser utilizadas com exclusividade pelo seu destinatário." +
                  "São proibidas a divulgação, cópia e distribuição desta mensagem por quem a recebeu por erro e poderá ser considerado ato ilegal. O seu conteúdo é de responsabilidade do autor." +
                  "Se você não for o verdadeiro destinatário deste e-mail deverá avisar ao remetente e excluir de seu computador. Grato pela compreensão e cumprimento de nossa Política de Segurança.\r\n\r\nSistema Weltalor";
            this.anexos = anexos;
        }

        /// <summary>
        /// Cash-closing email: the recipient comes from the configured report mailbox, not from an
        /// argument.
        /// </summary>
        public ControlerEmail(string aberturas, string anexos)
        {
            mascara = "Fech.Caixa " + Configuracao.objUser.Nome_cli;
            para = Configuracao.caixaEmailRelat;
            // A comma in the list of openings switches the subject and body to the plural form.
            assunto = (aberturas.Contains(",") ? "Aberturas " : "Abertura ") + aberturas;
            msg = "Prezado Cliente,\r\n\r\nVocê está recebendo em anexo o PDF correspondente ao fechamento do caixa referente a empresa conforme abaixo:\r\n\r\nNome: " + 
                Configuracao.objUser.Razao_social_cli + "\r\nCNPJ: " + util.formataCNPJ_CPF(Configuracao.objUser.Cpf_cli) + "\r\n" + 
                (aberturas.Contains(",") ? "Aberturas: " : "Abertura: ") + aberturas + 
                "\r\n\r\nAs informações contidas neste e-mail, inclusive nos seus anexos, são confidenciais, protegidas legalmente e só podem ser utilizadas com " +
                "exclusividade pelo seu destinatário.São proibidas a divulgação, cópia e distribuição desta mensagem por quem a recebeu por erro e poderá ser considerado " +
                "ato ilegal. O seu conteúdo é de responsabilidade do autor.Se você não for o verdadeiro destinatário deste e-mail deverá avisar ao remetente e excluir de " +
                "seu computador. Grato pela compreensão e cumprimento de nossa Política de Segurança.\r\n\r\nSistema Weltalor";
            this.anexos = anexos;
        }
        #endregion

        /// <summary>
        /// Called only from the first Enviar on an instance. The stored settings are read only when
        /// validaObjEmail accepts them, as an array holding display name, address, password, host,
        /// port and SSL flag at indices 0 to 5.
        /// </summary>
        private void carregaConfiguracao()
        {
            object[] dadosConfig = Configuracao.emailUsuario;
            if (Configuracao.validaObjEmail(dadosConfig))
            {
                // A mask passed to a constructor takes priority over the configured display name.
                if (String.IsNullOrEmpty(mascara))
                {
                    mascara = dadosConfig[0].ToString();
                }
                email = dadosConfig[1].ToString();
                senha = dadosConfig[2].ToString();
                smtp = dadosConfig[3].ToString();
                porta = dadosConfig[4].ToString();
                ssl = (bool)dadosConfig[5];
            }

            // These assignments always run, replacing any values read from the configuration
            // above; only the mask survives from it.
            email = "usuario@mail.example";
            // usuario is set only here; when it is empty, the credential falls back to the sender
            // address.
            usuario = "apikey";
            senha = "<SENDGRID_API_KEY>";
            smtp = "smtp.sendgrid.net";
            porta = "2525";
            ssl = true;

            // A relay set in Weltalor.ini (SERVIDOR_SMTP=host:porta) is reached plainly instead.
            if (!string.IsNullOrEmpty(Configuracao.servidorSMTP))
            {
                // Example: "relay:587" gives host relay and port 587, and a value with no colon
                // keeps the whole string as the host with port 25. Anything after a second colon
                // is ignored.
                string[] relay = Configuracao.servidorSMTP.Split(':');
                smtp = relay[0];
                porta = relay.Length > 1 ? relay[1] : "25";
                ssl = false;
            }
        }

        /// <summary>
        /// Sends the fields a constructor filled in. Resultado is updated only if no exception
        /// escapes the send.
        /// </summary>
        public void Enviar()
        {
            Enviar(para, assunto, msg, anexos);
            resultado = "Email enviado com sucesso!"; 
        }

        /// <summary>
        /// Whatever getEmails returns becomes the recipient string, which the four-argument Enviar
        /// splits on semicolons.
        /// </summary>
        public void Enviar(cliente cliente, string assunto, string msg)
        {
            Enviar(cliente.getEmails(), assunto, msg, cliente.Anexos);
            resultado = "Email enviado com sucesso!";
        }

        public void Enviar(List<cliente> listClientes, string assunto, string msg)
        {
            // Counts successes and failures per client; one client's failure does not stop the
            // rest.
            resultado = string.Empty;
            int sucesso = 0;
            int sucesso_nao = 0;
            foreach (cliente c in listClientes)
            {
                try
                {
                    Enviar(c.getEmails(), assunto, msg, c.Anexos);
                    sucesso++;
                }
                catch (Exception ex)
                {
                    resultado += ex.Message + "\r\n";
                    sucesso_nao++;
                }
            }

            // An empty list leaves both counters at zero and is reported as success.
            if (sucesso_nao == 0)
            {
                resultado = "Emails enviados com sucesso!";
            }
            else if (sucesso == 0)
            {
                // Resultado here still holds the accumulated error messages from the loop.
                resultado = "Nenhum email enviado!\r\n\r\n" + Resultado;
            }
            else
            {
                // Example: with three clients sent and one failing, the text reports 3 sent and 1
                // not sent, followed by that client's error message.
                resultado = sucesso + " emails enviados com sucesso!\r\n" + sucesso_nao + " emails não enviados!\r\n\r\n" + Resultado;
            }
        }

        /// <summary>
        /// Both para and anexos are split on ';', with each piece trimmed and empty pieces skipped.
        /// A para made only of separators therefore sends nothing and raises no error.
        /// </summary>
        public void Enviar(string para, string assunto, string msg, string anexos)
        {
            // The SMTP client is built only on the first send; later calls reuse it and its
            // configuration.
            if (objMailAddress == null)
            {
                carregaConfiguracao();
                // MailAddress throws on an address it cannot parse. objMailAddress then stays
                // null, so the next call reloads the configuration and tries again.
                this.objMailAddress = new MailAddress(email, mascara);
                // The timeout is in milliseconds: 1000 * 3600 is one hour.
                objSmtpClient = new SmtpClient
                {
                    Host = smtp,
                    Port = Convert.ToInt32(porta),
                    EnableSsl = this.ssl,
                    DeliveryMethod = SmtpDeliveryMethod.Network,
                    UseDefaultCredentials = false,
                    Credentials = new NetworkCredential(String.IsNullOrEmpty(usuario) ? this.objMailAddress.Address : usuario, senha),
                    Timeout = 1000 * 3600

                };

                // Read only on the first send, so a signature configured later is not picked up by
                // this instance.
                if (!string.IsNullOrEmpty(Configuracao.revendaAssinautra))
                {
                    this.assinatura = Configuracao.revendaAssinautra;
                }
            }

            // Mono's MailMessage leaves its attachments' files open: they are closed apart.
            using (MailMessage message = new MailMessage())
            using (message.Attachments)
            {
                message.From = this.objMailAddress;
                message.Subject = assunto;
                // The plain text is wrapped in a span with pre-line so its line breaks show in
                // HTML.
                message.IsBodyHtml = true;

                //Adiciona o conteúdo do email
                if (!string.IsNullOrEmpty(msg))
                {
                    // When msg is empty the body starts out null, and the += appends below build
                    // it from inline images and the signature alone.
                    message.Body = "<span style=\"white-space: pre-line\">" + msg + "</span><br>";
                }

                //Adiciona os arquivos de Anexos
                string[] arrFile = anexos.Split(';');
                string file;
                foreach (string nomearq in arrFile)
                {
                    // Example: " logo.png:inline " is trimmed, detected as inline, and becomes
                    // logo.png before the existence check; every occurrence of the suffix is
                    // removed.
                    file = nomearq.Trim();
                    if (!string.IsNullOrEmpty(file))
                    {
                        //verifica se existe a tag de inline
                        bool inline = file.Contains(INLINE);
                        if (inline)
                        {
                            file = file.Replace(INLINE, string.Empty);
                        }

                        //verifica se o arquivo existe
                        if (File.Exists(file))
                        {
                            Attachment what = new Attachment(file);
                            if (inline)
                            {
                                what.ContentDisposition.Inline = true;
                                // The image is referenced by its content id so it renders inside
                                // the body.
                                message.Body += "<img src=\"cid:" + what.ContentId + "\"/><br>";
                            }

                            // Inline images are still added to Attachments, because a cid
                            // reference resolves only to a part carried in the same message.
                            message.Attachments.Add(what);
                        }
                        else if (ThrowErroFileNotExist)
                        {
                            // Files already attached are released by the using blocks as this
                            // exception leaves them.
                            throw new Exception("Anexo: " + file + " não existe!");
                        }
                    }
                }

                //Assinatura EMAIL
                if (!string.IsNullOrEmpty(assinatura))
                {
                    // Appended after any inline image tags, so the signature appears below them.
                    message.Body += assinatura;
                }

                string addressTo;
                if (string.IsNullOrEmpty(para))
                {
                    // This check runs after the attachments are processed, so a missing file (with
                    // ThrowErroFileNotExist set) is reported before an empty recipient.
                    throw new Exception("Email não preenchido!");
                }
                else
                {
                    foreach (string mail in para.Split(';'))
                    {
                        addressTo = mail.Trim();
                        if (!string.IsNullOrEmpty(addressTo))
                        {
                            // One message is sent per recipient, clearing To each time, so
                            // recipients do not see each other and a failure stops the remaining
                            // addresses.
                            message.To.Clear();
                            message.To.Add(new MailAddress(addressTo));
                            // The same MailMessage, with its body and attachments, is reused for
                            // each recipient.
                            objSmtpClient.Send(message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validity is only whether MailAddress can parse the string.
        /// </summary>
        public bool ValidaEnderecoEmail(string enderecoEmail)
        {
            try
            {
                MailAddress mail = new MailAddress(enderecoEmail);
                return true;
            }
            catch
            {
                // Any exception, including those raised for a null or empty string, results in
                // false.
                return false;
            }
        }

        /// <summary>
        /// Both addresses are checked and their errors accumulated; throwError raises them
        /// together.
        /// </summary>
        public string ValidaEmail(cliente c, bool throwError = false)
        {
            string retorno = string.Empty;
            // A message is produced only when both fields are empty, or when a filled field fails
            // to parse.
            if (string.IsNullOrEmpty(c.Email_cli) && string.IsNullOrEmpty(c.Email_cli1))
            {
                retorno = "Email não preenchido\r\n";
            }
            else
            {
                if (!string.IsNullOrEmpty(c.Email_cli) && !ValidaEnderecoEmail(c.Email_cli))
                {
                    retorno = "Email " + c.Email_cli + " inválido\r\n";
                }

                if (!string.IsNullOrEmpty(c.Email_cli1) && !ValidaEnderecoEmail(c.Email_cli1))
                {
                    // Uses += so the second address's error follows the first; both can be
                    // reported together.
                    retorno += "Email " + c.Email_cli1 + " inválido\r\n";
                }
            }

            if (throwError && retorno.Length > 0)
            {
                throw new Exception(retorno);
            }

            return retorno;
        }

        #region iCommand Members

        public bool get_iCommand_Wait()
        {
            return true;
        }

        public string get_iCommand_Mensagem()
        {
            return "Enviando emails";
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
            // The runner's execute step sends using the fields the constructor set, and the result
            // is then read through get_iCommand_Resultado.
            Enviar();
        }

        #endregion
    }
}
