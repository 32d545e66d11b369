/*
 * Issues and cancels SAT fiscal coupons and runs device queries, either by calling the native
 * SAT.dll directly (USB) or by recording the request in the database and waiting for a reply file
 * in a shared message folder (FILA without USB). Each native call gets a fresh random session
 * number, and every pipe-separated reply goes through trataRetornoSAT, which splits it, builds the
 * user text in mensagem, stores returned coupon XML on the order and, when USB and FILA are both
 * set, copies the raw reply into the message folder. The constructor creates the data folders,
 * picks schema files by configured version and, for USB, finds the text encoding of the
 * manufacturer's DLL. Before a USB sale or cancellation, the first call queries operational status
 * so diasOffline is known.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Runtime.InteropServices;
using BLL;
using AcessoBD;
using CustomControls;
using System.Diagnostics;
using System.Threading;

namespace CTRL
{
    public class ControlerSAT : ControlerXML
    {
        /// <summary>
        /// Encoding used to decode strings returned by the DLL; set only in USB mode by
        /// encontraEncoding, and pointerToString relies on it.
        /// </summary>
        private Encoding encoding;

        /// <summary>
        /// USB means calls go straight to SAT.dll; FILA means replies are exchanged as files in
        /// pathMensagens.
        /// </summary>
        private bool USB, FILA;
        /// <summary>
        /// pathGerado holds a yyyyMM subfolder fixed when the constructor runs, while pathRetorno
        /// is the root under which replies are filed by emission month.
        /// </summary>
        string pathRaiz, pathGerado, pathRetorno, pathMensagens, pathLog, pathSchemaVenda, pathSchemaCancelamento, versao,
            codigoAtivacao;
        cliente objEmit;
        /// <summary>
        /// Session numbers handed out so far; getNumeroSeccao clears it once it holds 100, so
        /// numbers can repeat only after a clear.
        /// </summary>
        private HashSet<int> objSessoes;
        private SATXml objSATXml;
        private Random objRand;
        /// <summary>
        /// Last session number handed out; compared with the number in each reply and stamped on
        /// every decoded CFe.
        /// </summary>
        private int nSessao;
        private const char pipe = '|';
        /// <summary>
        /// Rebuilt for every reply: trataRetornoSAT and carregaArquivoRetorno reset it, and
        /// addMensagem appends one line per non-empty text.
        /// </summary>
        private string mensagem;
        /// <summary>
        /// Whole days since the last SEFAZ communication, from the latest status query; 7 or more
        /// adds a warning to each reply, 10 or more blocks sales and cancellations.
        /// </summary>
        private int diasOffline;
        /// <summary>
        /// Becomes true only after consultarStatusOperacional finishes, so a failed query is
        /// retried before the next sale or cancellation.
        /// </summary>
        private bool primeiroComando;

        public string Mensagem
        {
            get { return mensagem; }
        }

        public int DiasOffline
        {
            get { return diasOffline; }
        }

        /// <summary>
        /// Same root as pathRetorno; the argument is appended unchanged, so a month folder name in
        /// yyyyMM form points at that month's saved replies.
        /// </summary>
        public static string getPathRetorno(string data)
        {
            return Configuracao.pathData + @"\SAT\Retorno\" + data;
        }

        public ControlerSAT(string numeroCaixa, cliente objEmit, string codigoAtivacao, string diretorioMsg, bool USB, bool FILA) : base(null, null)
        {
            string pathAtual = Directory.GetCurrentDirectory() + @"\";
            // Checked before any folder is created, so a missing DLL leaves nothing on disk.
            if (USB && !File.Exists("SAT.dll"))
                throw new Exception("SAT.dll não encontrada, copie as DLLs do fabricante do SAT para a pasta " + pathAtual + "\r\nRenomeie a dll principal para SAT.dll");
            this.USB = USB;
            this.FILA = FILA;
            // The month is taken once here, so generated files keep going to the same month folder
            // for as long as this instance lives.
            string mes = DateTime.Now.ToString("yyyyMM") + @"\";
            pathRaiz = Configuracao.pathData + @"\SAT\";
            pathGerado = pathRaiz + @"Gerado\" + mes;
			pathRetorno = pathRaiz + @"Retorno\";
			pathLog = pathRaiz + @"LOG\";
			CustomControls.Util.DiretorioCria(pathGerado);
            CustomControls.Util.DiretorioCria(pathRetorno);
            CustomControls.Util.DiretorioCria(pathLog);

            // Must run after USB and FILA are assigned, because it reads both.
            testeMensagens(diretorioMsg);

            // Any configured value other than "0.07" falls back to version 0.08 and its schemas.
            if (Configuracao.satVersao == "0.07")
            {
                versao = "0.07";
                pathSchemaVenda = pathAtual + @"Schemas SAT\CFeRecebido_7.xsd";
                pathSchemaCancelamento = pathAtual + @"Schemas SAT\CancRecebido_7.xsd";
            }
            else
            {
                versao = "0.08";
                pathSchemaVenda = pathAtual + @"Schemas SAT\CFeRecebido_8.xsd";
                pathSchemaCancelamento = pathAtual + @"Schemas SAT\CancRecebido_8.xsd";
            }
            this.objEmit = objEmit;            
            // Converted once and reused by every native call that needs the activation code.
            this.codigoAtivacao = ConvertToUTF8(codigoAtivacao);

            string signAC = Configuracao.getSATSignAC();
            objSessoes = new HashSet<int>();
            objSATXml = new SATXml(versao, signAC, numeroCaixa, objEmit);
            objRand = new Random();
			// Last step, after USB is set; it returns at once when USB is off.
			encontraEncoding();
        }

        private void testeMensagens(string diretorioMsg)
        {
            // Only queue mode needs the message folder; otherwise pathMensagens stays unset.
            if (FILA)
            {
                if (string.IsNullOrEmpty(diretorioMsg))
                    throw new Exception("SAT em fila e parâmetro diretório das mensagens não preenchido.");
                // Trailing backslashes are trimmed and one is added back, so "C:\msg\\" and
                // "C:\msg" both become "C:\msg\".
                pathMensagens = diretorioMsg.TrimEnd(new char[] { '\\' }) + @"\";
                string[] arquivos;
                try
                {
                    // Listing the folder is how access is checked; any failure is rethrown with
                    // the path.
                    arquivos = Directory.GetFiles(pathMensagens);
                }
                catch (Exception ex)
                {
                    throw new Exception("Diretório das mensagens do SAT inacessível.\r\n" + pathMensagens, ex);
                }
				// With USB also on, every file already in the folder is deleted, ignoring files
				// that can't be removed, so the folder holds only replies written from this run
				// onward.
				if (USB)
					foreach (string arquivo in arquivos)
					{
						try
						{
							File.Delete(arquivo);
						}
						catch { }
					}
			}
		}

		private void encontraEncoding()
		{
			if (!USB)
				return;
			// The DLL's OriginalFilename from its version resource is the key used to pick the
			// encoding.
			var fvi = FileVersionInfo.GetVersionInfo("SAT.dll");
			
			string arquivoConfiguracao = "SAT encoding.txt";
			List<SATEncoding> objLista = new List<SATEncoding>();

			// A missing file leaves the list empty, which falls through to creating a new entry.
			if (File.Exists(arquivoConfiguracao))
				util.JSONpopulate(File.ReadAllText(arquivoConfiguracao), objLista);

			SATEncoding objAchado = objLista.Where(s => s.Fabricante == fvi.OriginalFilename).FirstOrDefault();
			// An unknown DLL gets "utf-8" and the whole list is written back as JSON, so editing
			// that entry changes the encoding used on the next start.
			if (objAchado == null)
			{
				objAchado = new SATEncoding()
				{
					Fabricante = fvi.OriginalFilename,
					Encoding = "utf-8"
				};

				objLista.Add(objAchado);
				File.WriteAllText(arquivoConfiguracao, util.JSONserialize(objLista, true));
			}

			// Throws if the stored name isn't one Encoding.GetEncoding recognises.
			encoding = Encoding.GetEncoding(objAchado.Encoding);
		}

		private void addMensagem(string texto)
        {
            // Null or empty texts add nothing, so callers can pass optional fields without
            // checking them.
            if (!string.IsNullOrEmpty(texto))
                mensagem += texto + "\r\n";
        }

        public bool haveMensagem()
        {
            return !string.IsNullOrEmpty(mensagem);
        }

        /// <summary>
        /// Picks a random number from 0 to 999998 not yet in objSessoes, records it in nSessao and
        /// returns it.
        /// </summary>
        private int getNumeroSeccao()
        {
            // Clearing at 100 keeps the set small and makes sure the retry loop finds a free
            // number quickly.
            if (objSessoes.Count == 100)
                objSessoes.Clear();
            int numero;
            do
            {
                numero = objRand.Next(0, 999999);
            } while (!objSessoes.Add(numero));
            nSessao = numero;
            return numero;
        }

        private string getStringFromBase64(string stringBase64)
        {
            byte[] bytes = Convert.FromBase64String(stringBase64);
            // Decoded as UTF-8, the encoding of the documents the device returns.
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Overwrites any existing file; the text is written with StreamWriter's default UTF-8
        /// encoding.
        /// </summary>
        private void salvaArquivo(string arquivo, string path)
        {
            using (StreamWriter sw = new StreamWriter(path))
            {
                sw.Write(arquivo);
                sw.Close();
            }
        }

        /// <summary>
        /// Queue mode: writes the request to the database, then polls for the reply file named
        /// after the order's Num_seq_ped.
        /// </summary>
        private void carregaArquivo(movimento objMov, bool cancelamento)
        {
            caixaDAO.gravaFilaSAT(objMov, cancelamento);
            string path = pathMensagens + objMov.ObjPedido.Num_seq_ped.ToString() + ".txt";

            // Each attempt sleeps one second first, so this waits about 15 seconds before giving
            // up on the file.
            for (int i = 0; i < 15; i++)
            {
                if (trataRetornoSATFila(path, objMov))
                    return;
            }
            // If the database shows the coupon as issued, one more attempt is made; when the file
            // is still missing, only a message is added and no exception is thrown.
            if (caixaDAO.verificaSATEmitido(objMov, cancelamento))
            {
                if (trataRetornoSATFila(path, objMov))
                    return;
                addMensagem("SAT emitido, mas o arquivo não foi encontrado!\r\n" + path);
            }
            else
                throw new Exception("Tempo esgotado, verifique se a fila do SAT está aberta no servidor!\r\nArquivo não encontrado: " + path);

        }

        /// <summary>
        /// Waits one second, then, if the reply file exists, processes it and returns true; false
        /// means not there yet.
        /// </summary>
        private bool trataRetornoSATFila(string path, movimento objMovimento)
        {
            // The sleep comes before the check, so even a file that is already present costs one
            // second.
            Thread.Sleep(1000);
            if (File.Exists(path))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(path))
                    {
                        trataRetornoSAT(sr.ReadToEnd(), objMovimento);
                    }
                }
                finally
                {
                    // Deleted once it's been read, even if trataRetornoSAT throws, so a later
                    // attempt waits for its own reply.
                    File.Delete(path);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Re-encodes the text as UTF-8 bytes and reads them back with the system default code
        /// page; ASCII is unchanged, while "é", two bytes in UTF-8, becomes two characters under a
        /// single-byte default code page.
        /// </summary>
        private string ConvertToUTF8(string dados)
        {
            byte[] bytes = Encoding.Unicode.GetBytes(dados);
            byte[] utf8Bytes = Encoding.Convert(Encoding.Unicode, Encoding.UTF8, bytes);
            return Encoding.Default.GetString(utf8Bytes);
        }

        private void salvaArquivoRetorno(movimento objMov, sat_cfe objCFe)
        {
            // Folder is the coupon's emission month, not the current one, and is created when
            // missing.
            string path = pathRetorno + objCFe.Data_emissao.ToString("yyyyMM");
            CustomControls.Util.DiretorioCria(path);

            // For coupon number 123 from order 45 the name is "123-venda-45.xml", or
            // "123-cancel-45.xml" for a cancellation; carregaArquivoRetorno builds the same name
            // and must stay in step with it.
            path = path + @"\" + objCFe.Cfe_numero.ToString() + (objCFe.Cancelamento ? "-cancel-" : "-venda-") + objMov.ObjPedido.Num_seq_ped.ToString() + ".xml";
            salvaArquivo(objCFe.ObjXmlCFe.OuterXml, path);
        }

        /// <summary>
        /// Reloads a reply saved earlier instead of contacting the device again; throws when the
        /// file isn't there.
        /// </summary>
        private void carregaArquivoRetorno(movimento objMov, sat_cfe objCFe)
        {
            mensagem = string.Empty;
            string path = pathRetorno + objCFe.Data_emissao.ToString("yyyyMM") + @"\" + objCFe.Cfe_numero.ToString() + (objCFe.Cancelamento ? "-cancel-" : "-venda-") + objMov.ObjPedido.Num_seq_ped.ToString() + ".xml";
            if (File.Exists(path))
                objCFe.setXml(File.ReadAllText(path));
            else
                throw new Exception("Arquvio não encontrado!\r\n\r\n" + path);
        }

        private void enviarPrimeiroComando()
        {
            // Development configuration skips both the status query and the offline limit.
            if (Configuracao.DESENVOLVIMENTO)
                return;
            if (!primeiroComando)
                consultarStatusOperacional();
            // Uses the day count from the last status query, so after the first call the stored
            // value is reused rather than queried again.
            if (diasOffline >= 10)
                throw new Exception("SAT está sem comunicação com a SEFAZ a " + diasOffline.ToString() + " dias!");
        }

        /// <summary>
        /// Sends caller-supplied XML, passed through objSATXml.vendaDesenvolvimento, with a
        /// throwaway movimento and pedido, then returns whatever CFe trataRetornoSAT stored on that
        /// pedido.
        /// </summary>
        public sat_cfe enviarVendaDesenvolvimento(string xml)
        {
            movimento objMov = new movimento(1, string.Empty);
            objMov.ObjPedido = new pedido();
            trataRetornoSAT(SATDeclaracao.EnviarDadosVenda(getNumeroSeccao(), codigoAtivacao, ConvertToUTF8(objSATXml.vendaDesenvolvimento(xml))), objMov);
            return objMov.ObjPedido.ObjCFe;
        }

        /// <summary>
        /// Order that already has a CFe is reloaded from its saved reply; otherwise USB sends
        /// directly and non-USB goes through the queue.
        /// </summary>
        public void enviarVenda(movimento objMov)
        {
            if (objMov.ObjPedido.ObjCFe == null)
            {
                if (USB)
                {
                    try
                    {
                        enviarPrimeiroComando();
                        enviarVendaSAT(objMov);
                    }
                    catch (Exception ex)
                    {
                        // On failure the error is logged, flagged in the database and, in queue
                        // mode, its text written to the order's reply file before being wrapped
                        // and rethrown.
                        Log.Append("LOG", "sat.txt", ex, string.Format("Erro ao emitir sat NSP {0}", objMov.ObjPedido.Num_seq_ped));
                        filaSalvaRetorno(objMov, ex);
                        throw new Exception("Erro ao emitir o SAT", ex);
                    }
                }
                else
                    carregaArquivo(objMov, false);
            }
            else
                carregaArquivoRetorno(objMov, objMov.ObjPedido.ObjCFe);
        }

        /// <summary>
        /// The XML is saved to pathGerado before validation, so a document that fails the schema
        /// can still be inspected.
        /// </summary>
        private void enviarVendaSAT(movimento objMov)
        {
            XmlDocument objXml = objSATXml.venda(objMov);
            salvaArquivo(objXml.InnerXml, pathGerado + "venda-" + objMov.ObjPedido.Num_seq_ped.ToString() + ".xml");
            Validar(objXml, pathSchemaVenda);

            trataRetornoSAT(enviarDadosVenda(objXml), objMov);
            // Reached only if trataRetornoSAT didn't throw, so the database records the emission
            // only after the reply was accepted.
            caixaDAO.gravaEmissaoSAT(objMov);
        }

        /// <summary>
        /// Checks that the device answers, then sends the sale with a new session number and
        /// returns the raw reply string.
        /// </summary>
        public string enviarDadosVenda(XmlDocument objXml)
        {
            try
            {
                // This check uses up its own session number before the sale gets one.
                consultarSAT();
            }
            catch (Exception ex)
            {
                throw new Exception("SAT não está operacional.", ex);
            }
            int numeroSessao = getNumeroSeccao();
            try
            {
                IntPtr retorno = SATDeclaracao.EnviarDadosVenda(numeroSessao, codigoAtivacao, ConvertToUTF8(objXml.InnerXml));
                return pointerToString(retorno);
            }
            catch (Exception ex1)
            {
                // If sending throws, the device is asked about the original session number, using
                // yet another session number, and that reply is returned instead.
                try
                {
                    IntPtr retorno = SATDeclaracao.ConsultarNumeroSessao(getNumeroSeccao(), codigoAtivacao, numeroSessao);
                    return pointerToString(retorno);
                }
                catch (Exception ex2)
                {
                    // The query failure's message wraps the send failure as its inner exception,
                    // so both causes stay in the chain.
                    throw new Exception(string.Format("Erro ao enviar dados da venda. Falha ao consultar número da sessao {0}.", numeroSessao), new Exception(ex2.Message, ex1));
                }
            }
        }

        public void cancelarVenda(movimento objMov)
        {
            if (objMov.ObjPedido.ObjCFeCancelamento == null)
            {
                // Cancels only within 30 minutes of Data_emissao: a coupon issued at 10:00 is
                // refused at 10:31; ObjCFe must already be set.
                if (DateTime.Now.Subtract(objMov.ObjPedido.ObjCFe.Data_emissao).TotalMinutes > 30)
                    throw new Exception("Não é possivel cancelar este CFe!\r\n\r\nEmissão realizada a mais de 30 minutos!\r\nData emissão: " + util.FormtaDataHoraTela(objMov.ObjPedido.ObjCFe.Data_emissao));
                if (USB)
                {
                    try
                    {
                        enviarPrimeiroComando();
                        cancelarVendaSAT(objMov);
                    }
                    catch (Exception ex)
                    {
                        // Same failure handling as enviarVenda, except that nothing is written to
                        // the sat.txt log.
                        filaSalvaRetorno(objMov, ex);
                        throw new Exception("Erro ao cancelar o SAT", ex);
                    }
                }
                else
                    carregaArquivo(objMov, true);
            }
            else
                carregaArquivoRetorno(objMov, objMov.ObjPedido.ObjCFeCancelamento);
        }

        private void cancelarVendaSAT(movimento objMov)
        {
            XmlDocument objXml = objSATXml.cancelamento(objMov);
            salvaArquivo(objXml.InnerXml, pathGerado + "cancel-" + objMov.ObjPedido.Num_seq_ped.ToString() + ".xml");

            Validar(objXml, pathSchemaCancelamento);
            
            // Called only to refresh nSessao, which the next line passes to the device.
            getNumeroSeccao();
            // The sale's ChaveConsulta tells the device which coupon the cancellation XML refers
            // to.
            trataRetornoSAT(SATDeclaracao.CancelarUltimaVenda(nSessao, codigoAtivacao, objMov.ObjPedido.ObjCFe.ChaveConsulta, ConvertToUTF8(objXml.InnerXml)), objMov);
            caixaDAO.gravaEmissaoSATCancelamento(objMov);
        }

        /// <summary>
        /// Asks the device about cNumeroSessao, sending the query under a freshly drawn session
        /// number.
        /// </summary>
        private void consultarNumeroSessao(int cNumeroSessao, movimento objMov)
        {
            trataRetornoSAT(SATDeclaracao.ConsultarNumeroSessao(getNumeroSeccao(), codigoAtivacao, cNumeroSessao), objMov);
        }

        private void filaSalvaRetorno(movimento objMov, Exception ex)
        {
            // Marks the order's queue entry as failed in the database, then writes the exception
            // text as its reply.
            caixaDAO.gravaErroFilaSAT(objMov);
            filaSalvaRetorno(objMov, ex.Message);
        }

        private void filaSalvaRetorno(movimento objMov, string retorno)
        {
            // Writes only when USB and FILA are both on and an order is given, using the same file
            // name carregaArquivo polls for.
            if (USB && FILA && objMov != null)
                salvaArquivo(retorno, pathMensagens + objMov.ObjPedido.Num_seq_ped.ToString() + ".txt");
        }

        /// <summary>
        /// Counts bytes up to the first zero, copies them and decodes them with the manufacturer's
        /// encoding; for bytes 'A', 'B', 0 the length is 2.
        /// </summary>
        private string pointerToString(IntPtr pointer)
        {
            int length = 0;
            while (Marshal.ReadByte(pointer + length) != 0)
            {
                length++;
            }
            byte[] bytes = new byte[length];
            Marshal.Copy(pointer, bytes, 0, length);

            return encoding.GetString(bytes);
        }

        private string[] trataRetornoSAT(IntPtr pointer, movimento objMov)
        {
            return trataRetornoSAT(pointerToString(pointer), objMov);
        }

        /// <summary>
        /// Parses a reply of pipe-separated fields, builds mensagem, acts on the reply code and
        /// returns the split fields for callers such as consultarStatusOperacional.
        /// </summary>
        private string[] trataRetornoSAT(string retornoPipe, movimento objMov)
        {
            // Runs before any parsing, so even a reply that is rejected below reaches the message
            // folder.
            filaSalvaRetorno(objMov, retornoPipe);
            mensagem = string.Empty;
            string[] retornos = retornoPipe.Split(pipe);
            // Too few fields to parse: the raw reply itself becomes the exception message.
            if (retornos.Length < 5)
                throw new Exception(retornoPipe);

            try
            {
                int cNumeroSessao = Convert.ToInt32(retornos[0]);
                // First two characters of the code field choose the layout; for "06" and "07"
                // replies field 2 carries the CCCC code, shifting the message and SEFAZ text one
                // field to the right.
                string cEEEEE = retornos[1].Substring(0, 2);
                string cEEEEEfull = retornos[1];
                string cMensagem = string.Empty;
                string cCCCC = string.Empty;
                string cMensagemSEFAZ = string.Empty;
                // Only checked for direct USB calls; a mismatch adds a warning but doesn't stop
                // processing.
                if (USB && nSessao != cNumeroSessao)
                    addMensagem("Número de sessão diferente do enviado!\r\nSessão enviada: " + nSessao.ToString() + "\r\nSessão recebida: " + cNumeroSessao.ToString());
                if (cEEEEE == "06" || cEEEEE == "07")
                {
                    cCCCC = retornos[2].Trim();
                    cMensagem = retornos[3].Trim();
                    string bipado = retornos[4].Trim();
                    cMensagemSEFAZ = retornos[5].Trim();
                }
                else
                {
                    cMensagem = retornos[2].Trim();
                    string bipado = retornos[3].Trim();
                    cMensagemSEFAZ = retornos[4].Trim();
                }

                // Device message is left out only for codes 06000 and 07000.
                if (cEEEEEfull != "06000" && cEEEEEfull != "07000")
                    addMensagem(cMensagem);
                // For other layouts cCCCC stays empty, which maps to an empty string and adds
                // nothing.
                addMensagem(getCCCCMensagem(cCCCC));
                addMensagem(cMensagemSEFAZ);
                if (diasOffline >= 7)
                    addMensagem("SAT está sem comunicação com a SEFAZ a " + diasOffline.ToString() + " dias!");
                // Full code picks the action: 06000 and 07000 store the decoded coupon from field
                // 6 as sale or cancellation and save it; 08000, 10000 and 14000 do nothing more;
                // 09000 and 15000 decode field 5; any other code throws with the text built above.
                switch (cEEEEEfull)
                {
                    case "06000":
                        objMov.ObjPedido.ObjCFe = getCFe(retornos[6]);
                        salvaArquivoRetorno(objMov, objMov.ObjPedido.ObjCFe);
                        break;
                    case "07000":
                        objMov.ObjPedido.ObjCFeCancelamento = getCFe(retornos[6]);
                        salvaArquivoRetorno(objMov, objMov.ObjPedido.ObjCFeCancelamento);
                        break;
                    case "08000":
                    case "10000":
                    case "14000":
                        break;
                    case "09000":
                        sat_cfe objCFe = getCFe(retornos[5]);
                        addMensagem(objCFe.getXML());
                        break;
                    case "15000":
                        // Relative to the current directory and overwritten on each extraction;
                        // Process.Start then opens it with its associated program.
                        string path = "SATLog.txt";
                        using (StreamWriter sw = new StreamWriter(path, false))
                        {
                            string[] logs = getStringFromBase64(retornos[5]).Split('\n');
                            for (int i = 0; i < logs.Length; i++)
                                sw.WriteLine(logs[i]);
                            sw.Close();
                        }
                        Process.Start(path);
                        break;
                    default:
                        throw new Exception(mensagem);
                }
            }
            catch (Exception ex)
            {
                // Logs the raw reply and field count for any failure above, including the
                // unknown-code exception, then rethrows.
                Log.Append("LOG", "sat retorno.txt", ex, string.Format("Retorno: {0} Length: {1}", retornoPipe, retornos.Length));
                throw ex;
            }
            return retornos;
        }

        /// <summary>
        /// Returns the text for a known CCCC code; unknown or empty codes give an empty string,
        /// which addMensagem skips.
        /// </summary>
        private string getCCCCMensagem(string CCCC)
        {
            switch (CCCC)
            {
                case "1002": return "Código da UF não confere com a Tabela do IBGE";
                case "1003": return "Código da UF diferente da UF registrada no SAT";
                case "1004": return "Rejeição: Versão do leiaute do arquivo de entrada do SAT não é válida.";
                case "1019": return "Rejeição: numeração dos itens não é sequencial crescente";
                case "1073": return "Rejeição: Valor de Desconto sobre total não é maior ou igual a zero.";
                case "1074": return "Rejeição: Valor de Acréscimo sobre total não é maior ou igual a zero.";
                case "1203": return "Rejeição: Emitente não  autorizado para uso do SAT.";
                case "1207": return "Rejeição: CNPJ do emitente inválido";
                case "1220": return "Rejeição: Valor do rateio do desconto sobre subtotal do item (N) inválido.";
                case "1224": return "Rejeição: CNPJ da Software House inválido";
                case "1226": return "Rejeição: Código da UF do Emitente dive ge da UF receptora.";
                case "1228": return "Rejeição: Valor do rateio do acréscimo sobre subtotal do item (N) inválido.";
                case "1229": return "Rejeição: IE do emitente não informada";
                case "1230": return "Rejeição: IE do emitente diferente da IE do contribuinte autorizado para uso do SAT";
                case "1235": return "Rejeição: CNPJ do destinatário inválido";
                case "1237": return "Rejeição: CPF do destinatário inválido";
                case "1258": return "Rejeição: Data/hora inválida. Problemas com o relógio interno do SAT-CF-e";
                case "1287": return "Rejeição: Código Município do FG - ISSQN: dígito inválido. Exceto os códigos descritos no Anexo 2 que apresentam dígito inválido.";
                case "1408": return "Rejeição: Valor total do CF-e-SAT maior que o somatório dos valores de Meio de Pagamento empregados em seu pagamento.";
                case "1409": return "Rejeição: Valor total do CF-e-SAT supera o máximo permitido no arquivo de Parametrização de Uso";
                case "1450": return "Rejeição: Código de modelo de documento fiscal diferente de 59";
                case "1455": return "Rejeição: Assinatura do Aplicativo Comercial não é válida.";
                case "1457": return "Rejeição: Código de Natureza da Operação para ISSQN inválido";
                case "1459": return "Rejeição: Código do produto ou serviço em branco";
                case "1460": return "Rejeição: GTIN do item (N) inválido";
                case "1461": return "Rejeição: Descrição do produto ou serviço em branco";
                case "1462": return "Rejeição: CFOP não é de Operação de saída prevista para CF-e-SAT";
                case "1463": return "Rejeição: Unidade Comercia do produto ou serviço em branco";
                case "1464": return "Rejeição: Quantidade Comercial do item (N) inválido.";
                case "1465": return "Rejeição: Valor Unitário do item (N) inválido.";
                case "1467": return "Rejeição: Regra de cálculo do Item (N) inválido (diferente de 'A' e 'T')";
                case "1468": return "Rejeição: Valor do Desconto do item (N) inválido.";
                case "1469": return "Rejeição: Valor de outras despesas acessórias do item (N) inválido.";
                case "1471": return "Rejeição: Origem da mercadoria do Item (N) inválido (diferente de 0, 1 , 2  3  4  5  6  7  8)";
                case "1472": return "Rejeição: CST do Item (N) inválido (diferente de 00, 20, 90)";
                case "1473": return "Rejeição: Alíquota efetiva do ICMS do item (N) não é maior ou igual a zero.";
                case "1475": return "Rejeição: CST do Item (N) inválido (diferente de 40 e 41 e 60)";
                case "1476": return "Rejeição: Código de situação da operação - Simples Nacional - do Item (N) inválido (diferente de 102, 300, 400 e 500)";
                case "1477": return "Rejeição: Código de situação da operação - Simples Nacional - do Item (N) inválido (diferente de 900)";
                case "1478": return "Rejeição: Código de Situação Tributária do PIS Inválido (diferente de 01, 02 e 05)";
                case "1479": return "Rejeição: Base de cálculo do PIS do item (N) inválido";
                case "1480": return "Rejeição: Alíquota do PIS do item (N) não é maior ou igual a zero.";
                case "1482": return "Rejeição: Código de Situação Tributária do PIS Inválido (diferente de 03)";
                case "1483": return "Rejeição: Qtde Vendida do item (N) não é maior ou igual a zero.";
                case "1484": return "Rejeição: Alíquota do PIS em R$ do item (N) não é maior ou igual a zero.";
                case "1486": return "Rejeição: Código de Situação Tributária do PIS Inválido (diferente de  04, 06, 07, 08 e 09)";
                case "1487": return "Rejeição: Código de Situação Tributária do PIS inválido (diferente de  49)";
                case "1488": return "Rejeição: Código de Situação Tributária do PIS Inválido (diferente de  99)";
                case "1490": return "Rejeição: Código de Situação Tributária da COFINS Inválido (diferente de  01, 02 e 05)";
                case "1491": return "Rejeição: Base de cálculo do COFINS do item (N) inválido.";
                case "1492": return "Rejeição: Alíquota da COFINS do item (N) não é maior ou igual a zero.";
                case "1494": return "Rejeição: Código de Situação Tributária da COFINS Inválido (diferente de  03)";
                case "1496": return "Rejeição: Alíquota da COFINS em R$ do item (N) não é maior ou igual a zero.";
                case "1498": return "Rejeição: Código de Situação Tributária da COFINS Inválido (diferente de  04, 06, 07, 08 e 09)";
                case "1499": return "Rejeição: Código de Situação Tributária da COFINS Inválido (diferente de  49)";
                case "1500": return "Rejeição: Código de Situação Tributária da COFINS Inválido (diferente de  99)";
                case "1501": return "Rejeição: Operação com tributação de ISSQN sem informar a Inscrição Municipal";
                case "1503": return "Rejeição: Valor das deduções para o ISSQN do item (N) não é maior ou igual a zero.";
                case "1505": return "Rejeição: Alíquota efetiva do ISSQN do item (N) não é maior ou igual a  2,00 (2%) e menor ou igual a 5,00 (5%).";
                case "1507": return "Rejeição: Indicador de rateio para ISSQN inválido";
                case "1509": return "Rejeição: Código municipal de Tributação do ISSQN do Item (N) em branco.";
                case "1510": return "Rejeição: Código de Natureza da Operação para ISSQN inválido";
                case "1511": return "Rejeição: Indicador de Incentivo Fiscal do ISSQN do item (N) inválido (diferente de 1 e 2)";
                case "1527": return "Rejeição: Código do Meio de Pagamento inválido";
                case "1528": return "Rejeição: Valor do Meio de Pagamento inválido.";
                case "1533": return "Rejeição: Valor aproximado dos tributos do CF-e  SAT negativo.";
                case "1534": return "Rejeição: Valor aproximado dos tributos do produto negativo.";
                case "1535": return "Rejeição: código da credenciadora de cartão de débito ou crédito inválido";
                case "1536": return "Rejeição: código da credenciadora de cartão de débito ou crédito não informado para meio de pagamento cartão de débito ou crédito";
                case "1603": return "Alerta: Código de regime tributário é incompatível com o grupo de ICMSSN102.";
                case "1604": return "Alerta: Código de regime tributário é incompatível com o grupo de ICMSSN900.";
                case "1751": return "Rejeição: não informado código do produto.";
                case "1752": return "Rejeição: código de produto informado fora do padrão ANP.";
                default: return string.Empty;
            }
        }
        /// <summary>
        /// Decodes base64 coupon XML into a new sat_cfe stamped with the current nSessao.
        /// </summary>
        private sat_cfe getCFe(string CFeBase64)
        {
            sat_cfe objCFe = new sat_cfe()
            {
                Sessao = nSessao
            };
            objCFe.setXml(getStringFromBase64(CFeBase64));
            return objCFe;
        }

        /// <summary>
        /// Status check that sends no activation code; with no order, nothing is written to the
        /// message folder.
        /// </summary>
        public void consultarSAT()
        {
            trataRetornoSAT(SATDeclaracao.ConsultarSAT(getNumeroSeccao()), null);
        }

        /// <summary>
        /// Builds a test document from one product and sends it through the end-to-end test call.
        /// </summary>
        public void testFimFim(produto objProd)
        {
            XmlDocument objXml = objSATXml.testeFimAFim(objProd);
            trataRetornoSAT(SATDeclaracao.TesteFimAFim(getNumeroSeccao(), codigoAtivacao, objXml.InnerXml), null);
        }

        /// <summary>
        /// Runs a status query, marks the first command done, computes diasOffline and appends the
        /// device's status fields to mensagem.
        /// </summary>
        public void consultarStatusOperacional()
        {
            string[] retorno = trataRetornoSAT(SATDeclaracao.ConsultarStatusOperacional(getNumeroSeccao(), codigoAtivacao), null);
            primeiroComando = true;
            // Field 24 must be in yyyyMMddHHmmss form, or ParseExact throws.
            DateTime dataUltimaComunicacao = DateTime.ParseExact(retorno[24], "yyyyMMddHHmmss", null);
            // If field 21 is empty or all zeros, the device counts as zero days offline; otherwise
            // the elapsed days are truncated, so 9.9 days gives 9.
            if (retorno[21].Trim(new char[] { '0' }) == string.Empty)
                diasOffline = 0;
            else
                diasOffline = (int)DateTime.Now.Subtract(dataUltimaComunicacao).TotalDays;

            // Indexing up to field 27 requires a reply with at least 28 fields.
            addMensagem("\r\nNSERIE: " + retorno[5] +
            "\r\nTIPO LAN: " + retorno[6] +
            "\r\nLAN IP: " + retorno[7] +
            "\r\nLAN MAC: " + retorno[8] +
            "\r\nLAN MASK: " + retorno[9] +
            "\r\nLAN GW: " + retorno[10] +
            "\r\nLAN DNS 1: " + retorno[11] +
            "\r\nLAN DNS 2: " + retorno[12] +
            "\r\nSTATUS LAN: " + retorno[13] +
            "\r\nNIVEL BATERIA: " + retorno[14] +
            "\r\nMT TOTAL: " + retorno[15] +
            "\r\nMT USADA: " + retorno[16] +
            "\r\nDH ATUAL: " + retorno[17] +
            "\r\nVER SB: " + retorno[18] +
            "\r\nVER LAYOUT: " + retorno[19] +
            "\r\nULTIMO CFe: " + retorno[20] +
            "\r\nLISTA INICIAL : " + retorno[21] +
            "\r\nLISTA FINAL: " + retorno[22] +
            "\r\nDH CFe: " + retorno[23] +
            "\r\nDH ULTIMA: " + retorno[24] +
            "\r\nCERT EMISSAO: " + retorno[25] +
            "\r\nCERT VENCIMENTO: " + retorno[26] +
            "\r\nESTADO OPERACAO: " + retorno[27]);
        }

        /// <summary>
        /// Public form of the session query, run without an order.
        /// </summary>
        public void consultarNumeroSessao(int cNumeroSessao)
        {
            consultarNumeroSessao(cNumeroSessao, null);
        }

        public void atualizarSoftware()
        {
            trataRetornoSAT(SATDeclaracao.AtualizarSoftwareSAT(getNumeroSeccao(), codigoAtivacao), null);
        }

        /// <summary>
        /// The reply goes through trataRetornoSAT, where code 15000 writes SATLog.txt and opens it.
        /// </summary>
        public void extrairLog()
        {
            trataRetornoSAT(SATDeclaracao.ExtrairLogs(getNumeroSeccao(), codigoAtivacao), null);
        }
    }

	/// <summary>
	/// One entry of the JSON list in "SAT encoding.txt": the DLL's original file name and the
	/// encoding name passed to Encoding.GetEncoding.
	/// </summary>
	internal class SATEncoding
	{
		private string fabricante;
		private string encoding;

		public string Fabricante
		{
			get { return fabricante; }
			set { fabricante = value; }
		}
		public string Encoding
		{
			get { return encoding; }
			set { encoding = value; }
		}
	}
}
