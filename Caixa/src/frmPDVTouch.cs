/*
 * Builds the touch-screen layout of a point-of-sale form on top of frmPDV by filling panels with
 * buttons for payment types, stock movements, account classifications, price tables and sale
 * closing. Each grid of buttons is sized with calculaDimencoes from the item count and column
 * count before its buttons are created with constroiBtn. The upper keypad area,
 * splitContainer4.Panel2, holds one panel at a time, and the toggle handler switches it between
 * the numeric keypad and the function keys.
 */
using BLL;
using CTRL;
using CustomControls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Caixa
{
	public abstract class frmPDVTouch : frmPDV
	{
		/// <summary>
		/// Column count read from configuration; a configured value of 0 falls back to 3.
		/// </summary>
		protected int c;

		public frmPDVTouch(ControlerPDVTeclado objPDV) : base(objPDV)
		{
			c = Configuracao.tsNumColunas == 0 ? 3 : Configuracao.tsNumColunas;	
		}

		protected override void exibePanelPadrao()
		{
			exibeTecladoSuperior(panelTecladoNumerico);
		}

		protected override void desenhaTecladoFechamento()
		{
			panelFechamento = new Panel();
			// The panel fills the lower half of the keypad panel it is shown in (the keys take the
			// upper half), e.g. a height of 600 gives a 300-high panel placed at y 300.
			panelFechamento.Size			= new Size(panelTecladoNumerico.Width, panelTecladoNumerico.Height/2);
			panelFechamento.Location		= new Point(0, panelTecladoNumerico.Height/2);
			// Closing buttons use half the width and a third of the height each; btnW then drops
			// to a quarter for the arrow keys, e.g. a 400-wide panel gives 200 and then 100.
			btnW	= panelFechamento.Width / 2;
			btnH	= panelFechamento.Height/3;
			desenhaBotoesFechamento(2, panelFechamento);
			btnW	= panelFechamento.Width / 4;
			btnLeft = constroiBtn("<-", "", 4, 0, panelFechamento);
			btnRight = constroiBtn("->", "", 4, 1, panelFechamento);
		}

		protected override void desenhaTecladoPagamentos()
		{
			panelTecladoPagamentos = new Panel();
			panelTecladoPagamentos.Size = new Size(splitContainer4.Panel2.Width, splitContainer4.Panel2.Height);
			List<moeda> objMoedas1 = objCaixa.getMoedasF10();
			// The grid is sized for every currency before any button exists, e.g. 7 currencies in
			// 3 columns; each button carries its moeda object and shares one click handler.
			calculaDimencoes(objMoedas1.Count, 3, panelTecladoPagamentos);
			for (int i = 0; i < objMoedas1.Count; i++)
			{
				moeda obj = objMoedas1[i];
				constroiBtn(obj.Desc_moeda, obj, 3, i, panelTecladoPagamentos).Click += btnEfetuaPagamento_Click;
			}
		}

		protected override void desenhaTecladoMovimentos()
		{
			panelMovimentosComPedido = new Panel();
			panelMovimentosSemPedido = new Panel();
			panelMovimentosComPedido.Size =panelMovimentosSemPedido.Size = new Size(splitContainer4.Panel2.Width, splitContainer4.Panel2.Height);
			calculaDimencoes(objCaixa.ObjMovimentosComPedido.Count, 3, panelMovimentosComPedido);
			for (int i = 0; i < objCaixa.ObjMovimentosComPedido.Count; i++)
			{
				// Each button gets its own handler from btnMovimentoClick bound to that movement's
				// code, while the button itself carries only the list index.
				constroiBtn(objCaixa.ObjMovimentosComPedido[i].Desc_tipo_mov, i, 3, i, panelMovimentosComPedido).Click += btnMovimentoClick(objCaixa.ObjMovimentosComPedido[i].Cod_tipo_mov);
			}

			calculaDimencoes(objCaixa.ObjMovimentosSemPedido.Count, 3, panelMovimentosSemPedido);
			for (int i = 0; i < objCaixa.ObjMovimentosSemPedido.Count; i++)
			{
				constroiBtn(objCaixa.ObjMovimentosSemPedido[i].Desc_tipo_mov, i , 3, i, panelMovimentosSemPedido).Click += btnMovimentoClick(objCaixa.ObjMovimentosSemPedido[i].Cod_tipo_mov);
			}
		}

		protected override void desenhaTecladoClassificacaoConta()
		{
			panelClassificacaoConta = new Panel();
			panelClassificacaoConta.Size = new Size(splitContainer4.Panel2.Width, splitContainer4.Panel2.Height);
			calculaDimencoes(objCaixa.ObjClassificacaoConta.Count, 3, panelClassificacaoConta);
			for (int i = 0; i < objCaixa.ObjClassificacaoConta.Count; i++)
			{
				constroiBtn(objCaixa.ObjClassificacaoConta[i].Desc_cc, i, 3, i, panelClassificacaoConta).Click += btnClassificacaoConta_Click;
			}
		}

		protected override void desenhaTecladoTabelaPreco()
		{
			panelTabelasPreco = new Panel();
			panelTabelasPreco.Size = panelTecladoNumerico.Size;
			// Always exactly four price-table buttons in two columns, with indices 0 to 3 matching
			// tables 1 to 4.
			calculaDimencoes(4, 2, panelTabelasPreco);
			btnTab1 = constroiBtn(Configuracao.tabela1, 0, 2, 0, panelTabelasPreco);
			btnTab2 = constroiBtn(Configuracao.tabela2, 1, 2, 1, panelTabelasPreco);
			btnTab3 = constroiBtn(Configuracao.tabela3, 2, 2, 2, panelTabelasPreco);
			btnTab4 = constroiBtn(Configuracao.tabela4, 3, 2, 3, panelTabelasPreco);
		}

		protected ButtonPDVTouch constroiBtnSendKeys(string texto, int c, int i, Panel panel)
		{
			// The label text doubles as the keys sent.
			return constroiBtnSendKeys(texto, texto, c, i, panel);
		}

		protected ButtonPDVTouch constroiBtn(string texto, int i, Panel panel)
		{
			// Shorthand for a three-column button with an empty second argument.
			return constroiBtn(texto, string.Empty, 3, i, panel);
		}

		protected void btnFim_Click(object sender, EventArgs e)
		{//termina venda, volta ao início.
			objPDV.setInicializa();
		}

		protected virtual void btnMudaTecladoSuperior_Click(object sender, EventArgs e)
		{//switch entre teclado numérico e comandos de item
			// The numeric keypad being shown is the test, so any other panel switches back to
			// numeric.
			if (splitContainer4.Panel2.Contains(panelTecladoNumerico))
			{
				substituiTecladoSuperior(panelTecladoFuncoes);
			}
			else {
				substituiTecladoSuperior(panelTecladoNumerico);
			}
		}

		protected override void substituiTecladoSuperior(Control panel)
		{
			if (panel == panelTecladoNumerico)
			{
				// The button names the keypad it will switch to, not the one on screen.
				btnMudaTeclados.Text = "Funções";
			}
			else
			{
				btnMudaTeclados.Text = "Numérico";
			}
			// Panel2 is cleared and refilled only when the panel is not already there, so a repeat
			// call just refreshes the label.
			if (!splitContainer4.Panel2.Controls.Contains(panel))
			{
				splitContainer4.Panel2.Controls.Clear();
				splitContainer4.Panel2.Controls.Add(panel);
			}
		}
	}
}
