/*
 * Holds shared static state for search screens: the kind of search in progress, the code and
 * description found, a selection condition, a list of selected items and two flags. Every member
 * is static, so each screen that reads or writes it sees the same values. Initialize resets only
 * part of this state.
 */
using BLL;
using System;
using System.Collections.Generic;


namespace Telas
{
	internal static class clsParametros
	{

		static int stt;
		static string codigo_pesquisado;
		static string descricao_pesquisada;
		static string condicao_selecionados;
		static Boolean reabrir_terceiro_form;
		static Boolean pesquisando_produto_especifico;
		static Pesquisando efetuando_psq;
		static List<selecionado> listaSelecionados;

		public enum Pesquisando { Nada=0, Secao, Embalagem, Fornecedor, ProdutoEspecifico, Funcionario, Cliente, Movimento, Caixa, ContaClassificacao, NotaFiscalEletronica,
									CentroCusto,Pergunta, Moeda, Comanda}

		static public int Stt { get => stt; set => stt = value; }
		static public string Codigo_pesquisado { get => codigo_pesquisado; set => codigo_pesquisado = value; }
		static public string Descricao_pesquisada { get => descricao_pesquisada; set => descricao_pesquisada = value; }
		static public string Condicao_selecionados { get => condicao_selecionados; set => condicao_selecionados = value; }
		static public Boolean Reabrir_terceiro_form { get => reabrir_terceiro_form; set => reabrir_terceiro_form = value; }
		static public Boolean Pesquisando_produto_especifico { get => pesquisando_produto_especifico; set => pesquisando_produto_especifico = value; }
		/// <summary>
		/// Setting ProdutoEspecifico also sets the specific-product flag to true, but setting any
		/// other value never clears it.
		/// </summary>
		static public Pesquisando Efetuando_psq { get => efetuando_psq; set { efetuando_psq = value; if (efetuando_psq == Pesquisando.ProdutoEspecifico) Pesquisando_produto_especifico = true; } }
		static public List<selecionado> ListaSelecionados { get => listaSelecionados; set => listaSelecionados = value; }

		/// <summary>
		/// Only the status, the search kind, the code (set to "0") and the description (set to
		/// empty) are reset; the condition, the list and both flags keep their values.
		/// </summary>
		static public void Initialize()
		{
			Stt = 0;
			Efetuando_psq = Pesquisando.Nada;
			Codigo_pesquisado = "0";
			Descricao_pesquisada = "";
		}
	}
}
