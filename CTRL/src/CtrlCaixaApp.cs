/*
 * Holds three helpers around the cash register. ControlerCaixaFacil sends production items that
 * have no printer to the receipt printer. ControlerCMD runs an external process, feeds it one
 * command followed by "exit", and gathers its output and error text. ControlerImpressao prints the
 * closing report for the selected cash openings, with sections chosen by configuration.
 */
using Perifericos;
using System;
using System.Collections.Generic;
using BLL;
using AcessoBD;
using static BLL.privilegios;
using CustomControls;
using System.Diagnostics;
using API;

namespace CTRL
{
   public class ControlerCaixaFacil: ControlerCaixa
   {
      public ControlerCaixaFacil(bool balanca, bool funcionario, int tempoPopupProduto) : base(balanca, funcionario, tempoPopupProduto)
      {
      }
      /// <summary>
      /// Items with printer 0 are assigned numeroImpressoraCupom before the base printing runs. The
      /// delivery product is left unassigned.
      /// </summary>
      protected override void imprimirProducaoPadrao(BLL.cliente objCliente, BLL.pedido objPedido, List<BLL.iItemControler> objItensImpressao)
      {
         foreach (BLL.iItemControler obj in objItensImpressao)
         {
            foreach (BLL.item objItem in obj.getItens())
            {
               if (objItem.Impressora_it == 0 && objItem.Cod_prod != Configuracao.pdvCodigoEntrega)
                  objItem.Impressora_it = this.numeroImpressoraCupom;
            }
         }
         base.imprimirProducaoPadrao(objCliente, objPedido, objItensImpressao);
      }
   }
   public class ControlerCMD
   {
      private const int WM_SETTEXT = 0x000C;
      private Process process;
      private string erro;
      private string output;

      public string Erro
      {
         get { return erro; }
         set { erro = value; }
      }

      public string Output
      {
         get { return output; }
         set { output = value; }
      }

      /// <summary>
      /// True only when no error text arrived since Start; before Start, erro is null, so it
      /// returns false.
      /// </summary>
      public bool success()
      {
         return erro == String.Empty;
      }

      public ControlerCMD(string fileName, string arguments, string workingDirectory)
      {
         this.process = new Process();
         this.process.StartInfo.FileName = fileName;
         this.process.StartInfo.Arguments = arguments;
         this.process.StartInfo.WorkingDirectory = workingDirectory;
         this.process.StartInfo.UseShellExecute = false;
         this.process.StartInfo.RedirectStandardOutput = true;
         this.process.StartInfo.RedirectStandardError = true;
         this.process.StartInfo.RedirectStandardInput = true;
         this.process.StartInfo.CreateNoWindow = true;
         this.process.OutputDataReceived += new DataReceivedEventHandler(process_OutputDataReceived);
         this.process.ErrorDataReceived += new DataReceivedEventHandler(process_ErrorDataReceived);
      }

      /// <summary>
      /// Clears both buffers first, then starts asynchronous reads that append through the handlers
      /// below.
      /// </summary>
      public void Start()
      {
         erro = output = String.Empty;
         this.process.Start();
         this.process.BeginOutputReadLine();
         this.process.BeginErrorReadLine();
      }

      /// <summary>
      /// Sends the command and "exit" as separate lines, then blocks until the process ends, so
      /// only one command runs per Start.
      /// </summary>
      public void Input(string comando)
      {
         this.process.StandardInput.Write(comando + this.process.StandardInput.NewLine + "exit" + this.process.StandardInput.NewLine);
         this.process.WaitForExit();
      }

      public void Exit()
      {
         this.Input(String.Empty);
      }

      /// <summary>
      /// Lines are appended without separators, and the handler may run on another thread than the
      /// caller. The final null Data adds nothing.
      /// </summary>
      void process_ErrorDataReceived(object sender, DataReceivedEventArgs e)
      {
         erro += e.Data;
      }

      void process_OutputDataReceived(object sender, DataReceivedEventArgs e)
      {
         output += e.Data;
      }
   }

   public class ControlerImpressao
   {
      /// <summary>
      /// Does nothing when no printer exists. The same selecionados value is passed to every
      /// caixaDAO query. The "INFO. COMPLEMENTAR" title is printed when at least one of the
      /// sections it heads will follow. "Produtos" and "VendasXFuncionarios" are alternatives. The
      /// waiter-service sections need cobra_porcentagem and a positive percentage, and the whole
      /// report goes out as one coupon at the end.
      /// </summary>
      public static void imprimeFechamentoCaixa(string selecionados)
      {
         if (Impressora.possuiImpressora())
         {
            Impressora objImp = Impressora.getImpressora();
            caixa objCaixa = caixaDAO.getCaixas(selecionados);

            Comprovante objComp = new Comprovante(objImp, 1);
            objComp.relatCaixa(objCaixa, caixaDAO.relatResultado(selecionados), caixaDAO.relatCaixaMoedas(selecionados));

            if (Configuracao.modo_relatorio == "Completo" ||
               Configuracao.caixaRelatProdutos == "Produtos" || Configuracao.caixaRelatProdutos == "VendasXFuncionarios" ||
               Configuracao.caixaRelatInfo)
            {
               objComp.relatTituloGrupo("INFO. COMPLEMENTAR");
            }

            if (Configuracao.modo_relatorio == "Completo")
            {
               objComp.relatGrupos4Colunas(caixaDAO.relatCaixaCompleto(selecionados));
            }

            if (Configuracao.caixaRelatProdutos == "Produtos")
            {
               objComp.relatGrupos4Colunas(caixaDAO.relatCaixaProdutos(selecionados));
            }
            else if (Configuracao.caixaRelatProdutos == "VendasXFuncionarios")
            {
               objComp.relatGrupos4Colunas(caixaDAO.relatCaixaProdutosXFuncionarios(selecionados));
            }

            if (Configuracao.cobra_porcentagem && Configuracao.porcentagem > 0)
            {
               objComp.relatGrupos4Colunas(caixaDAO.relatCaixaServicoGarcon(selecionados));
               objComp.relatGrupos4Colunas(caixaDAO.relatCaixaServicoTotalGarcon(selecionados));
            }

            if (Configuracao.caixaRelatInfo)
            {
               objComp.relatTituloGrupo("PEDIDOS POR ATENDIMENTO");
               objComp.relatGrupos4Colunas(caixaDAO.relatCaixaPedidosPorCanal(selecionados));
               
               objComp.relatGrupos4Colunas(caixaDAO.relatCaixaDelecao(selecionados));
            }
            objImp.imprimirCupom(objComp);
         }
      }
   }
   public class mensagem
   {
      public mensagem(): base() { }
   }
}
