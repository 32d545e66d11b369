/*
 * Answers the handheld app's text commands against the cash-register controller. Comando takes the
 * command name and positional arguments from APIConexao.Dados, applies a per-client connection
 * limit and dispatches on the name, and every reply is a JSON object string whose "retorno" is
 * "ok" or an error text. Reference data (products, groups, configuration, users, currencies,
 * printers) is serialized on a background task started by the constructor and cached in the json
 * fields, which CONEXAO waits for and ATUALIZAR_TUDO rebuilds. Sales arrive as JSON wrapped in
 * ComandoVendeItens objects kept in Comandos. Payments and printing run on the inherited
 * controller state (setComanda, objMovimento, objComanda), so their steps must run in the order
 * shown, and errors reset that state through setInicializa.
 */
using BLL;
using AcessoBD;
using API;
using CustomControls;
using RenviTia;
using Perifericos;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace CTRL
{
   public class ControlerCaixaApp : ControlerCaixa
   {
      public static readonly string CREATE_TABLE = "CREATE TEMPORARY TABLE venda_pedido (" +
         "codigo bigint,tabela tinyint,quantidade float,preco float,desconto float,lugar tinyint,descAdd varchar(500),vinculado int,adicional tinyint)";

      /// <summary>
      /// Raised once when a sale is first registered. Handlers get the same ComandoVendeItens
      /// instance that is stored in Comandos.
      /// </summary>
      public delegate void NovaVenda(ComandoVendeItens comado);
      public event NovaVenda onNovaVenda;

      /// <summary>
      /// Raised after every processing pass of a sale, including resent ones, so handlers can
      /// refresh its status.
      /// </summary>
      public delegate void AtualizaVenda(ComandoVendeItens comando);
      public event AtualizaVenda onAtualizaVenda;
      /// <summary>
      /// Seeded from celularDAO.CarregaUltimosComandos in the constructor. cmdVendeItensV5 searches
      /// it by Pedido.uuid so that a resent order reuses its saved object instead of adding a
      /// second one.
      /// </summary>
      private List<ComandoVendeItens> comandos;
      public List<ComandoVendeItens> Comandos
      {
         get { return comandos; }
         set { comandos = value; }
      }

      /// <summary>
      /// Cap that ValidaConexao applies to conexoes.Count. With no admin user it is 0, so every
      /// client not already listed is blocked.
      /// </summary>
      private int maxConexoes;
      public int MaxConexoes { get { return maxConexoes; } }

      /// <summary>
      /// These fields are JSON fragments built by carregaDados and appended verbatim between commas
      /// inside the CONEXAO reply object. jsonProdutos is a bare serialized list that
      /// compilaComandoConexao prefixes with the "produtos" key; jsonConfig already carries its
      /// "configuracao" key.
      /// </summary>
      private string jsonConfig;
      private string jsonMoedas;
      private string jsonUsuario;
      private string jsonFuncionario;
      private string jsonProdutos;
      private string jsonGrupos;
      private string jsonImpressoras;
      /// <summary>
      /// Admitted clients as (Ip, Id) pairs. Only its Count is compared with maxConexoes.
      /// </summary>
      private List<Tuple<string, string>> conexoes;
      private ImpressoraImage impressoraImage;
      /// <summary>
      /// The current background load. It is replaced on ATUALIZAR_TUDO and awaited before any
      /// reference data is sent.
      /// </summary>
      private Task taskCarregaDados;
      /// <summary>
      /// Failure of the last load, kept instead of thrown so that the next connection request can
      /// rethrow it and the client receives the message. A successful load sets it back to null.
      /// </summary>
      private Exception exCarregaDados;
      public ControlerCaixaApp() : base(false, true, 0)
      {
         this.numeroMaquina = 0;
         this.comandaCaixa = 0;
         this.salvaPagamento = true;
         if (Configuracao.DESENVOLVIMENTO)
            this.maxConexoes = 10;
         else
            this.maxConexoes = Configuracao.adminUser == null ? 0 : Configuracao.adminUser.smartphone_number;

         // NFCe is emitted through the cloud controller when caixa_nfce_nuvem is set, otherwise
         // through the local one; both get the configured series.
         if (NFCe)
            this.objNFCe = Configuracao.caixa_nfce_nuvem ? (ControlerNFCe)new ControlerNFCeNuvem(Configuracao.androidNFCeSerie) : new ControlerNFCe(Configuracao.androidNFCeSerie);
         this.conexoes = new List<Tuple<string, string>>();
         this.comandos = celularDAO.CarregaUltimosComandos();
         ComandoVendeItens.bitmapSucesso = util.ImageFromResource(Assembly.GetExecutingAssembly(), "CTRL.img.sucesso.png");
         ComandoVendeItens.bitmapErro = util.ImageFromResource(Assembly.GetExecutingAssembly(), "CTRL.img.erro.png");
         // Runs on the thread pool, so the constructor returns before the cached JSON exists.
         // compilaComandoConexao waits for this task.
         this.taskCarregaDados = Task.Run(this.carregaDados);
      }
      /// <summary>
      /// Empty override, so this base hook does nothing for this controller.
      /// </summary>
      protected override void ControllerPagamentosIntegrados(bool totem)
      {
      }
      /// <summary>
      /// Builds each cached fragment in turn. If a step throws, the fields after it keep their
      /// previous values (null on the first run), and the exception is stored for
      /// compilaComandoConexao to report.
      /// </summary>
      private void carregaDados()
      {
         try
         {
            impressoraImage = ImpressoraImage.GPOS700();
            jsonGrupos = celularDAO.jsonGrupos();
            List<produto> lstProdutos = produtoDAO.retorna_Produtos_Perguntas_Combos();
            jsonProdutos = util.JSONserialize(lstProdutos); ;
            jsonConfig = this.compilaComandoConfig();
            jsonUsuario = celularDAO.jsonUsuario();
            jsonMoedas = celularDAO.jsonMoedas();
            jsonFuncionario = celularDAO.jsonFuncionarios();
            jsonImpressoras = celularDAO.jsonImpressoras();
            exCarregaDados = null;
         }
         catch (Exception ex)
         {
            exCarregaDados = ex;
         }
      }
      /// <summary>
      /// A client counts as known when its Ip matches an entry; then nothing changes. It also
      /// counts as known when its non-empty Id matches; then that entry takes the new Ip, so a
      /// device that changed address keeps its slot. Any other client is added while Count is below
      /// maxConexoes and is marked Bloqueado otherwise. Example: max 2, with A and B listed, a new
      /// Ip with an empty Id gets Bloqueado = true.
      /// </summary>
      public void ValidaConexao(APIConexao c)
      {
         for (int i = 0; i < conexoes.Count; i++)
         {
            if (conexoes[i].Item1 == c.Ip)
               return;
            else if (c.Id.Length > 0 && c.Id == conexoes[i].Item2)
            {
               conexoes[i] = new Tuple<string, string>(c.Ip, c.Id);
               return;
            }
         }

         if (conexoes.Count >= maxConexoes)
            c.Bloqueado = true;
         else
            conexoes.Add(new Tuple<string, string>(c.Ip, c.Id));
      }
      /// <summary>
      /// Removes only the first entry that matches by Ip or by non-empty Id, freeing one slot for
      /// ValidaConexao.
      /// </summary>
      public void Desconectar(APIConexao c)
      {
         for (int i = 0; i < conexoes.Count; i++)
         {
            if (conexoes[i].Item1 == c.Ip || (c.Id.Length > 0 && c.Id == conexoes[i].Item2))
            {
               conexoes.RemoveAt(i);
               break;
            }

         }
      }
      /// <summary>
      /// Dados[0] is the command name, and the following entries are its positional arguments.
      /// Exceptions inside the switch, including missing arguments and bad number conversions, are
      /// logged and returned as a compilaErro reply instead of propagating.
      /// </summary>
      public string Comando(APIConexao c)
      {
         // Handled before ValidaConexao, so a disconnect never takes up a slot, even when the
         // limit is reached.
         if (c.Dados[0] == "DESCONECTAR")
         {
            this.Desconectar(c);
            return this.compilaComandoOK();
         }
         this.ValidaConexao(c);
         if (c.Bloqueado)
            return this.compilaMaxConexoes(c.Dados[0]);
         try
         {
            switch (c.Dados[0])
            {
               case "CONEXAO": return this.compilaComandoConexao(false);
               case "ATUALIZAR": return this.compilaComandoComandas();
               case "ATUALIZAR_TUDO": return this.compilaComandoConexao(true);
               case "AUTH_LOCAL": return this.cmdAuthLocal(c.Dados[1]);
               case "AUTH_LOCAL_IMPRIMIR": return this.cmdAuthLocal(c.Dados[1], c.Dados[2]);
               case "CLIENTE_PESQUISA": return this.cmdClientePesquisa(c.Dados[1]);
               case "CLIENTE_IDENTIFICA":
                  {
                     // The fifth entry (seller code) is optional; it is null when only four
                     // entries were sent.
                     string func = c.Dados.Length > 4 ? c.Dados[4] : null;
                     return this.cmdClienteIdentifica(c.Dados[1], c.Dados[2], c.Dados[3], func);
                  }
               case "PEDIDO_V5": return this.cmdVendeItensV5(c.Dados[1]);
               case "PEDIDO":
                  // The old order format is always rejected; orders are sold only through
                  // PEDIDO_V5.
                  throw new Exception("Atualize a versão do sistema e configure a última API disponível.");
               case "EXTRATO": return this.compilaComandoExtrato(c.Dados[1]);
               case "DELETAR":
                  {
                     RenviTiaHelper.DeletaItens(c.Dados[1], c.Dados[2], c.Dados[3]);
                     // The reply statement is built for the comanda given in Dados[2].
                     return this.compilaComandoExtrato(c.Dados[2]);
                  }
               case "TRANSFERIR":
                  {
                     celularDAO.transferirItens(c.Dados[2], c.Dados[3], c.Dados[4], 0);
                     return this.compilaComandoExtrato(c.Dados[2]);
                  }
               case "IMPRIMIR": return this.cmdBitmapConferencia(c.Dados[1], c.Dados[2], c.Dados[3], util.Boolean(c.Dados[4]));
               case "IMPRIMIR_PC": return cmdImprimeConferencia(Convert.ToInt32(c.Dados[1]), c.Dados[2], Convert.ToInt32(c.Dados[3]), util.Boolean(c.Dados[4]));
               case "CXSTATUS": return this.cmdCaixaStatus(c.Dados[1]);
               case "CXABRIR":
                  {
                     celularDAO.caixaAbrir(c.Dados[1], c.Dados[2]);
                     return this.cmdCaixaStatus(c.Dados[1]);
                  }
               case "CXFECHAR":
                  {
                     // Receives the whole Dados array; setCaixaFecha(string[]) parses the
                     // positions itself.
                     this.setCaixaFecha(c.Dados);
                     return this.cmdCaixaStatus(c.Dados[1]);
                  }
               case "PAGAMENTO":
               case "FECHAR":
                  {
                     // PAGAMENTO and FECHAR share this path; they differ only through the values
                     // Pedido takes from Dados[1..8].
                     RenviTia.Pedido pedido = new RenviTia.Pedido(c.Dados[1], c.Dados[2], c.Dados[3], c.Dados[4], c.Dados[5], c.Dados[6], c.Dados[7], c.Dados[8]);
                     return this.cmdCaixaPagamento(pedido);
                  }
               case "PEDIDO_PAGAMENTO":
                  {
                     return this.cmdPedidoPagamentoImediato(c.Dados[1]);
                  }
               default: throw new Exception("Comando não existe");
            }
         }
         catch (Exception ex)
         {
            Log.Append("LOG", "Weltalor de bolso.txt", ex, "Erro no comando: " + String.Join(", ", c.Dados));
            return compilaErro(c.Dados[0], ex);
         }
      }
      /// <summary>
      /// Reply for blocked clients. It leaves out the comandas list because the request was not
      /// processed.
      /// </summary>
      protected string compilaMaxConexoes(string comandoString)
      {
         StringBuilder sb = new StringBuilder();
         sb.Append("{");
         sb.Append("\"retorno\": " + util.JSONString("Comando: " + comandoString + "\r\nNúmero máximo de conexões!"));
         sb.Append("}");
         return sb.ToString();
      }
      /// <summary>
      /// "retorno" carries the command name and the exception message separated by CRLF. The
      /// current comandas list is still attached, so the app can refresh after a failure.
      /// </summary>
      protected string compilaErro(string comandoString, Exception ex)
      {
         StringBuilder sb = new StringBuilder();
         sb.Append("{");
         sb.Append("\"retorno\":");
         sb.Append(util.JSONString(comandoString + "\r\n" + ex.Message));
         sb.Append(",");
         sb.Append(celularDAO.jsonComandas(deliveryComanda));
         sb.Append("}");
         return sb.ToString();
      }
      /// <summary>
      /// With atualizar, a new load replaces the task before the wait, so the reply holds fresh
      /// data. Otherwise the reply waits for whatever load is running; right after startup, CONEXAO
      /// blocks until the constructor's load ends. A stored load failure is rethrown and turned
      /// into an error reply by Comando.
      /// </summary>
      protected string compilaComandoConexao(bool atualizar)
      {
         if (atualizar)
         {
            this.taskCarregaDados = Task.Run(() => { this.carregaDados(); });
         }
         if (!this.taskCarregaDados.IsCompleted)
            this.taskCarregaDados.Wait();
         if (exCarregaDados != null)
            throw exCarregaDados;
         var sb = new StringBuilder();
         sb.Append("{");
         sb.Append("\"retorno\": \"ok\",");
         sb.Append(celularDAO.jsonComandas(deliveryComanda));
         sb.Append(",");
         sb.Append(jsonConfig);
         sb.Append(",");
         sb.Append(jsonUsuario);
         sb.Append(",");
         sb.Append(jsonFuncionario);
         sb.Append(",");
         sb.Append("\"produtos\":");
         sb.Append(jsonProdutos);
         sb.Append(",");
         sb.Append(jsonGrupos);
         sb.Append(",");
         sb.Append(jsonMoedas);
         sb.Append(",");
         sb.Append(jsonImpressoras);
         sb.Append("}");
         return sb.ToString();
      }
      /// <summary>
      /// Builds the "configuracao" fragment. Booleans are sent as 1/0. accessToken and lojaId
      /// appear only when nuvemDados.Loja is set. notaFiscal is 1 when either nfce or caixaSATFila
      /// is on. "tabelas" always lists the four configured table names in order.
      /// </summary>
      protected string compilaComandoConfig()
      {
         var sb = new StringBuilder();
         sb.Append("\"configuracao\": {");
         sb.Append("\"cnpj\": \"" + Configuracao.objUser.Cpf_cli + "\",");
         if (Configuracao.nuvemDados.Loja != null)
         {
            sb.Append("\"accessToken\": \"" + Configuracao.nuvemDados.Token.id + "\",");
            sb.Append("\"lojaId\": " + Configuracao.nuvemDados.Loja.id.ToString() + ",");
         }
         sb.Append("\"versao\": " + Configuracao.androidVersaoAPI + ",");
         sb.Append("\"impressora\": " + Configuracao.caixa_num_impressora.ToString() + ",");
         sb.Append("\"imprimeProducaoCaixa\": " + (Configuracao.caixa_imprime_producao_caixa ? 1 : 0).ToString() + ",");
         sb.Append("\"notaFiscal\": " + (Configuracao.nfce || Configuracao.caixaSATFila ? 1 : 0).ToString() + ",");
         sb.Append("\"minutosSemPedido\": " + Configuracao.comandaTempo.ToString() + ",");
         sb.Append("\"servicoPorcentagem\": " + Configuracao.porcentagem.ToString() + ",");
         sb.Append("\"adicionalManual\": " + (Configuracao.androidAdicionalManual ? 1 : 0).ToString() + ",");
         sb.Append("\"precoMedio\": " + (itemComposto.MediaPreco ? 1 : 0).ToString() + ",");
         sb.Append("\"caixa\": " + (Configuracao.androidCaixa ? 1 : 0).ToString() + ",");
         sb.Append("\"ordemGrupo\": \"" + Configuracao.androidOrdemGrupo + "\",");
         sb.Append("\"ordemProduto\": \"" + Configuracao.androidOrdemProduto + "\",");
         sb.Append("\"tabelas\": [\"" + Configuracao.tabela1 + "\",\"" + Configuracao.tabela2 + "\",\"" + Configuracao.tabela3 + "\",\"" + Configuracao.tabela4 + "\"]");
         sb.Append("}");
         return sb.ToString();
      }
      /// <summary>
      /// "mensagem" carries the controller's pending message and error, so a command that recorded
      /// a non-fatal error still reports it with "ok".
      /// </summary>
      protected string compilaComandoOK()
      {
         StringBuilder sb = new StringBuilder();
         sb.Append("{");
         sb.Append("\"retorno\": \"ok\",");
         sb.Append("\"mensagem\": ");
         sb.Append(util.JSONString(this.getMensagemErro()));
         sb.Append("}");
         return sb.ToString();
      }
      protected string compilaComandoComandas()
      {
         StringBuilder sb = new StringBuilder();
         sb.Append("{");
         sb.Append("\"retorno\": \"ok\",");
         sb.Append("\"mensagem\": ");
         sb.Append(util.JSONString(this.getMensagemErro()));
         sb.Append(",");
         sb.Append(celularDAO.jsonComandas(deliveryComanda));
         sb.Append("}");
         return sb.ToString();
      }
      protected string cmdClientePesquisa(string codigo)
      {
         cliente cli = clienteDAO.selectCliente(codigo);
         StringBuilder sb = new StringBuilder();
         sb.Append("{");
         sb.Append("\"retorno\": \"ok\",");
         sb.Append("\"cliente\": " + RenviTiaHelper.toJSON(cli));
         sb.Append("}");
         return sb.ToString();
      }
      /// <summary>
      /// Cod_cli 0 means a new customer: it gets the next code and is marked active before it is
      /// validated and inserted. Otherwise only phone, CPF and name from the app are copied onto
      /// the stored record before the update. Invalid data throws before anything is written. The
      /// customer and the number of people are then saved on the comanda. When a couvert product is
      /// configured, the couvert is sold through the inherited controller and the state is then
      /// reset. The seller is chosen by the code in funcionario; when that code is absent,
      /// non-numeric or not positive, Configuracao.objUser is used (e.g. funcionario null →
      /// TryParse gives 0 → objUser).
      /// </summary>
      protected string cmdClienteIdentifica(string comanda, string jsonCliente, string pessoas, string funcionario)
      {
         cliente cli = new cliente();
         util.JSONpopulate(jsonCliente, cli);
         if (cli.Cod_cli == 0)
         {
            cli.Cod_cli = Convert.ToInt32(clienteDAO.proximoCodigo());
            cli.Ativo_cli = true;
            cli.Cliente_cli = true;
            cli.Dt_cad_cli = new DateTime();
            if (cli.Valida())
               clienteDAO.Insert(cli);
            else
               throw new Exception(cli.getMensagemCadastroInvalido());
         }
         else
         {
            cliente objCliente = clienteDAO.retornaCliente(cli.Cod_cli.ToString());
            objCliente.Tel_cli = cli.Tel_cli;
            objCliente.Cpf_cli = cli.Cpf_cli;
            objCliente.Nome_cli = cli.Nome_cli;
            cli = objCliente;
            if (cli.Valida())
               clienteDAO.Update(cli);
            else
               throw new Exception(cli.getMensagemCadastroInvalido());
         }
         BLL.comanda comObj = pdvDAO.retornaComanda(comanda, false);
         if (comObj == null)
            throw new Exception("Comanda " + comanda + " não existe!");
         comObj.ObjCliente = cli;
         comObj.Numero_pessoas_cmd = Convert.ToInt32(pessoas);
         pdvDAO.comandaIdentifica(comObj);
         if (Configuracao.pdvCodigoCouvert > 0)
         {
            int cod;
            int.TryParse(funcionario, out cod);
            cliente objVendedor = cod > 0 ? pdvDAO.retornaVendedorRenviTia(cod) : Configuracao.objUser;
            if (objVendedor == null)
               throw new Exception("Vendedor " + funcionario + " não existe");
            this.setComanda(comObj.Cod_cmd.ToString());
            this.objFuncVendedor = objVendedor;
            this.vendeCouvert();
            this.setInicializa();
         }
         return this.compilaComandoComandas();
      }
      protected string compilaComandoExtrato(string comanda)
      {
         StringBuilder sb = new StringBuilder();
         sb.Append("{");
         sb.Append("\"retorno\": \"ok\",");
         sb.Append(celularDAO.jsonComandas(deliveryComanda));
         sb.Append(",");
         sb.Append(celularDAO.jsonExtrato(comanda, salvaPagamento));
         sb.Append("}");
         return sb.ToString();
      }
      /// <summary>
      /// Blocks on the remote lookup through .Result. The authorization is always rendered onto
      /// impressoraImage first. When a printer number is given, it is also printed there and a
      /// plain OK is returned. Otherwise the reply carries the serialized auth plus the rendered
      /// image in Base64 when a bitmap exists.
      /// </summary>
      protected string cmdAuthLocal(string cmd, string impressora = "")
      {
         LocalAuth auth = APIWeltalor.getLocalAuth(cmd).Result;
         BLL.comanda comanda = new BLL.comanda(cmd);
         ((Impressora)this.impressoraImage).pdvLocalAuth(comanda, auth);
         if (!String.IsNullOrEmpty(impressora))
         {
            Impressora imp = Impressora.getImpressora(Convert.ToInt32(impressora));
            imp.pdvLocalAuth(comanda, auth);
            return this.compilaComandoOK();
         }
         else
         {
            StringBuilder sb = new StringBuilder();
            sb.Append("{");
            sb.Append("\"retorno\": \"ok\",");
            sb.Append("\"localAuth\":");
            sb.Append(util.JSONserialize(auth));
            if (this.impressoraImage.Bitmap != null)
            {
               sb.Append(",\"comprovanteBase64\": \"" + this.impressoraImage.BitmapBase64 + "\"");
            }
            sb.Append("}");
            return sb.ToString();
         }
      }
      /// <summary>
      /// Always registers the sale as new, with no uuid lookup, and sets fechaCmd before selling,
      /// so cmdCaixaPagamento closes the comanda. An error reported by the app aborts before any
      /// payment is recorded.
      /// </summary>
      protected string cmdPedidoPagamentoImediato(string json)
      {
         ComandoVendeItens cmd = new ComandoVendeItens(json);
         this.comandos.Add(cmd);
         this.onNovaVenda?.Invoke(cmd);
         cmd.Pedido.fechaCmd = true;
         RenviTiaHelper.VendeItensV5(cmd);
         this.onAtualizaVenda?.Invoke(cmd);
         if (cmd.AppErro())
            throw new Exception(cmd.AppErroString());
         return this.cmdCaixaPagamento(cmd.Pedido);
      }
      /// <summary>
      /// A resent order with a known uuid switches to the saved object and drops the freshly parsed
      /// one, so onNovaVenda fires once per uuid while VendeItensV5 runs on every send. An error
      /// recorded on the command is thrown after onAtualizaVenda has been raised.
      /// </summary>
      protected string cmdVendeItensV5(string json)
      {
         ComandoVendeItens cmd = new ComandoVendeItens(json);
         ComandoVendeItens cmdSalvo = this.comandos.Find(c => { return c.Pedido.uuid == cmd.Pedido.uuid; });
         if (cmdSalvo != null)
            cmd = cmdSalvo;
         if (cmdSalvo == null)
         {
            this.comandos.Add(cmd);
            this.onNovaVenda?.Invoke(cmd);
         }
         RenviTiaHelper.VendeItensV5(cmd);
         this.onAtualizaVenda?.Invoke(cmd);
         if (cmd.AppErro())
            throw new Exception(cmd.AppErroString());
         return this.compilaComandoComandas();
      }
      /// <summary>
      /// Records the statement print through celularDAO, then renders the conference onto
      /// impressoraImage. Render failures go to setErro and come back in "mensagem" instead of
      /// failing the command.
      /// </summary>
      protected string cmdBitmapConferencia(string comanda, string pessoas, string cpf, bool dividir)
      {
         celularDAO.imprimirExtrato(comanda, pessoas, cpf);
         movimento objMovimento = this.getMovimento(comanda);
         imprimirConferencia(impressoraImage, objMovimento, dividir);
         StringBuilder sb = new StringBuilder();
         sb.Append("{");
         sb.Append("\"retorno\": \"ok\",");
         sb.Append("\"mensagem\": ");
         sb.Append(util.JSONString(this.getMensagemErro()));
         sb.Append(",");
         sb.Append("\"comprovanteBase64\": \"" + impressoraImage.BitmapBase64 + "\",");
         sb.Append(celularDAO.jsonComandas(deliveryComanda));
         sb.Append("}");
         return sb.ToString();
      }
      protected string cmdCaixaStatus(string func)
      {
         StringBuilder sb = new StringBuilder();
         sb.Append("{");
         sb.Append("\"retorno\": \"ok\",");
         sb.Append(celularDAO.caixaStatus(func));
         sb.Append("}");
         return sb.ToString();
      }
      /// <summary>
      /// Checks run in this order: the opening exists, it is not closed (Stt_cx 1), it has an
      /// employee, the employee holds CX_Servico_Garcom when the service charge is removed, and at
      /// least one payment is present. The opening and comanda are then loaded into the inherited
      /// state. Existing payments are cleared, and service, discount ("D$") and each payment
      /// (matched by currency code) are applied. Each throwExceptionError aborts and resets if the
      /// base controller recorded an error. With fechaCmd the comanda is finalized, printed
      /// fiscally or as a conference, released at the turnstile and fully reset. Without it only
      /// the payments are stored through gravaMoedasApp.
      /// </summary>
      protected string cmdCaixaPagamento(RenviTia.Pedido pedido)
      {
         caixa objCaixa = caixaDAO.getCaixaAbertoAbt(pedido.caixa);
         if (objCaixa == null)
            throw new Exception(String.Format("Abertura de Caixa {0} nao existe!", pedido.caixa));
         if (objCaixa.Stt_cx == 1)
            throw new Exception(String.Format("Abertura de Caixa {0} já foi fechada!", pedido.caixa));
         if (objCaixa.ObjFunc == null)
            throw new Exception(String.Format("Vendedor {0} não existe", pedido.vendedor));
         if (!pedido.servico && !objCaixa.ObjFunc.getPrivilegio(BLL.privilegios.privilegiosIndex.CX_Servico_Garcom))
            throw new Exception("Vendedor " + objCaixa.ObjFunc.Nome_cli + " não tem permissao para remover o serviço do garçom.");
         if (pedido.pagamentos.Count == 0)
            throw new Exception("Nenhum pagamento informado!");
         this.setNumeroAberturaCaixa(pedido.caixa);
         this.setComanda(pedido.comanda.ToString());
         this.throwExceptionError();
         this.objMovimento.ObjListMovimentoMoeda = new List<movimento_moeda>();
         this.objComanda.setServico(pedido.servico);
         this.setAlteracaoTotal("D$", pedido.desconto);
         this.throwExceptionError();
         foreach (var pag in pedido.pagamentos)
         {
            moeda objMoeda = this.objMoedas.Find(m => { return m.Cod_moeda == pag.cod_moeda; });
            this.objMovimento.addPagamento(new movimento_moeda(objMoeda, pag.valor));
         }
         this.throwExceptionError();
         // Read before setFinaliza and inicializaCompleto run, and returned to the app as "nsp".
         int sp = this.objComanda.ObjPedido.Num_seq_ped;
         if (pedido.fechaCmd)
         {
            this.objMovimento.ObjPedido.Cpf_cnpj = pedido.cpf;
            this.setFinaliza(ControlerCaixa.finalizaConta.Fechar);
            this.throwExceptionError();
            if (pedido.notaFiscal || getApenasFiscal())
            {
               this.emitir_SAT_NFCe(this.objMovimento);
               this.imprimirCupomFiscal((Impressora)this.impressoraImage, this.objMovimento);
            }
            else
                this.imprimirConferencia(impressoraImage, this.objMovimento, false);
            this.setCatraca(this.objComanda.Cod_cmd.ToString(), ControlerPDV.EstadoComanda.Liberada);
            this.inicializaCompleto();
         }
         else
         {
            caixaDAO.gravaMoedasApp(this.objMovimento, objCaixa);
            this.setInicializa();
         }
         StringBuilder sb = new StringBuilder();
         sb.Append("{");
         sb.Append("\"retorno\": \"ok\",");
         sb.Append("\"mensagem\": ");
         sb.Append(util.JSONString(this.getMensagemErro()));
         sb.Append(",");
         sb.Append("\"nsp\": " + sp.ToString() + ",");
         if (impressoraImage.Bitmap != null)
         {
            sb.Append("\"comprovanteBase64\": \"" + impressoraImage.BitmapBase64 + "\",");
         }
         sb.Append(celularDAO.jsonComandas(deliveryComanda));
         sb.Append("}");
         return sb.ToString();
      }
      /// <summary>
      /// nsp &gt; 0 loads a stored movement; otherwise one is built from the open comanda. A
      /// movement that is unsaved (Cod_mov &lt;= 0) or has neither a CFe nor an emitted NFCe gets a
      /// conference print; any other goes through emission and a fiscal coupon. Errors are recorded
      /// with setErro and reported in "mensagem".
      /// </summary>
      protected string cmdImprimeConferencia(int imp, string cmd, int nsp, bool dividir)
      {
         try
         {
            Perifericos.Impressora objImp = Impressora.getImpressora(imp);
            movimento mov = (nsp > 0 ? caixaDAO.getMovimento(1, nsp) : this.getMovimento(cmd));
            if (mov.Cod_mov <= 0 || (mov.ObjPedido.ObjCFe == null && mov.ObjPedido.NFCeEmitida() == null))
               this.imprimirConferencia(objImp, mov, dividir);
            else
            {
               this.emitir_SAT_NFCe(mov);
               this.imprimirCupomFiscal(objImp, mov);
            }
         }
         catch (Exception ex)
         {
            this.setErro(ex);
         }
         return this.compilaComandoComandas();
      }
      /// <summary>
      /// NFCe is used when enabled and PodeEmitir allows it; otherwise the SAT queue is used when
      /// active; with neither, nothing is sent. Failures are recorded rather than thrown, so
      /// printing still proceeds.
      /// </summary>
      protected void emitir_SAT_NFCe(BLL.movimento objMov)
      {
         try
         {
            if (this.NFCe && this.objNFCe.PodeEmitir())
               this.objNFCe.EmiteNFCe(objMov);
            else if (this.SATFila)
               this.objSAT.enviarVenda(objMov);
         }
         catch (Exception ex)
         {
            this.setErro(ex);
         }
      }
      protected void imprimirConferencia(Impressora objImp, movimento objMov, bool dividir)
      {
         try
         {
            objImp.caixaImprimeComprovantes(objMov, dividir, false);
         }
         catch (Exception ex)
         {
            this.setErro(ex);
         }
      }
      /// <summary>
      /// arr[1] is the opening number, arr[2] the change amount, and then (currency code, value)
      /// pairs follow from index 3. The bound Length - 1 skips a trailing unpaired entry. Example:
      /// ["CXFECHAR","5","10","1","50","2","20"] gives pairs (1,50) and (2,20). The opening is
      /// checked for validity only after parsing.
      /// </summary>
      protected void setCaixaFecha(string[] arr)
      {
         this.setNumeroAberturaCaixa(Convert.ToInt32(arr[1]));
         decimal valorTroco = util.ConvertToDecimal(arr[2]);
         List<Tuple<int, decimal>> moedas = new List<Tuple<int, decimal>>();
         for (int i = 3; i < arr.Length - 1; i += 2)
            moedas.Add(new Tuple<int, decimal>(Convert.ToInt32(arr[i]), util.ConvertToDecimal(arr[i + 1])));
         if (celularDAO.caixaAberturaInvalida(Convert.ToInt32(arr[1])))
            throw new Exception("Caixa fechado!");
         this.setCaixaFecha(valorTroco, moedas);
      }
      /// <summary>
      /// The movement's description is "Caixa: n" in cashier mode and "PDV PB" otherwise. The
      /// service charge follows cobra_porcentagem. Payments already made on the comanda are
      /// attached only when salvaPagamento is on, which the constructor sets.
      /// </summary>
      protected movimento getMovimento(string comanda)
      {
         movimento objMov = new movimento(num_abt_cx, Configuracao.androidCaixa ? "Caixa: " + numeroCaixa.ToString() : "PDV PB");
         BLL.comanda comandaObj = pdvDAO.retornaComanda(comanda, false);
         comandaObj.setServico(Configuracao.cobra_porcentagem);
         objMov.ObjPedido = comandaObj.ObjPedido;
         objMov.ObjCliente = comandaObj.ObjCliente;
         if (this.salvaPagamento)
            objMov.ObjListMovimentoMoeda = caixaDAO.getComandaPagamentos(comandaObj);
         return objMov;
      }
      /// <summary>
      /// Joins message and error with CRLF; Trim removes the separator when one side is empty, e.g.
      /// "" and "X" give "X".
      /// </summary>
      protected string getMensagemErro()
      {
         return (this.getMensagem() + "\r\n" + this.getErro()).Trim();
      }
      /// <summary>
      /// Resets the controller state before throwing, so the next command does not inherit a
      /// half-built sale. A blank error does nothing.
      /// </summary>
      protected void throwExceptionError()
      {
         string erro = this.getErro().Trim();
         if (string.IsNullOrEmpty(erro))
            return;
         this.setInicializa();
         throw new Exception(erro);
      }
   }

}
