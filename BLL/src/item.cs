/*
 * Models one sale line of an order, built from a produto, from a database row whose columns are
 * parsed leniently from strings, or as a copy of another item. Changing price or quantity
 * (setTabela, setQuantidade, setAcrescimoValorUnitario, setValoresCusto, the unification methods)
 * always ends in calculaTotal, which resets the gross and altered totals. Add-ons live in an
 * itemComposto that is created on first use, shares this item's order index, and is walked by the
 * final-total, flattening and unification methods. Opt-in JSON serialization exports the marked
 * fields plus the computed nuvem_ properties.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BLL
{
	/// <summary>
	/// With OptIn, Json.NET writes only members marked JsonProperty, so fields such as id,
	/// tabela_it and total_alt_it never appear in the JSON.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class item : iItemPdv, iItemControler, iCodigo
	{
		/// <summary>
		/// getEAN writes this same literal rather than using the constant, so the two must be
		/// changed together.
		/// </summary>
		public const string SEMGTIN = "SEM GTIN";

        #region variaveis
        /// <summary>
        /// These flags are copied from the produto in the product constructor; adicional is also
        /// set by the row constructor when vinculado_add_it is above zero.
        /// </summary>
        private bool adicional;
        private bool desativado;
        private bool grade;
        private bool naoSaiuComanda;
        private bool materiaPrima;
        private bool combo;
        /// <summary>
        /// Position in the order. setIndexPedido pushes it down to add-ons, and get_iItemPdv_Num
        /// shows it 1-based.
        /// </summary>
        private int indexPedido;

        protected int id;
        private int num_seq_ped;
        private int pedIntId;
        private int vinculado_it;
        private int vinculado_add_it;
        /// <summary>
        /// Price table chosen in setTabela: 0 to 3 pick valor_venda_it1..4; -1 makes Combo return
        /// true.
        /// </summary>
        protected int tabela_it;
        [JsonProperty("cod_prod")]
        protected long cod_prod;
        [JsonProperty("cod_aux")]
        private string cod_aux;
        private int vendedor_cod;
        private string vendedor_nome;
        [JsonProperty("qtd")]
        protected decimal qtd_it;
        [JsonProperty("valor_bruto")]
        protected decimal total_bruto_it;
        protected string tipo_alt_it;
        [JsonProperty("valor_desconto")]
        protected decimal valor_alt_it;
        protected decimal total_alt_it;
        [JsonProperty("valor_servico")]
        protected decimal valor_servico_it;
        protected decimal valor_alt_total_it;
        /// <summary>
        /// calculaTotal never touches this. It comes from the database row or the setter,
        /// setUnifica sums it, and nuvem_comissao bases the commission on it.
        /// </summary>
        [JsonProperty("valor_final")]
        protected decimal total_final_it;
        private DateTime dt_hr_it;
        private bool deletado;
        [JsonProperty("valor_unitario_compra")]
        protected decimal valor_compra_it;
        [JsonProperty("valor_unitario")]
        protected decimal valor_venda_it;
        protected decimal valor_venda_it1;
        protected decimal valor_venda_it2;
        protected decimal valor_venda_it3;
        protected decimal valor_venda_it4;
        /// <summary>
        /// Base description without a table prefix. setTabela builds Desc_prod from it, so calling
        /// setTabela again replaces the prefix instead of stacking it.
        /// </summary>
        protected string descricao;
        [JsonProperty("descricao")]
        protected string desc_prod;
        /// <summary>
        /// Production-ticket flag: false for items built from a product, true for items loaded from
        /// a row; it drives both imprimeCupomProducao methods.
        /// </summary>
        private bool impressaoRealizada;
        [JsonProperty("paga_servico")]
        private bool paga_servico_it;
        private int impressora_it;
        private string ecf_icms_it;
        [JsonProperty("unidade")]
        protected string unidade_it;
        protected fisco objFisco;
        [JsonProperty("comanda")]
        private int comanda_original;
        private int lugar_mesa;
        private int atendimento;
        /// <summary>
        /// Created lazily by addAdicional; null means the item has no add-ons.
        /// </summary>
        private itemComposto objAdicionais;
        private itemComposto objCompostoPai;
        private movimento objMov;
        private produto objProduto;
        /// <summary>
        /// Stays null until setUnificaProducao first merges a line; after that it holds the seat of
        /// every merged line.
        /// </summary>
        private List<int> cadeirasUnificadas;
        private List<pergunta> perguntas;
        private Boolean consulta;
        private cliente objVendedor;
        #endregion

        /// <summary>
        /// A row with an empty cod_prod gives null; DBNull.ToString() is empty, so a null column
        /// does too. The row must contain every column named here, or the DataRow indexer throws.
        /// </summary>
        public static item retornaItem(DataRow row)
		{
			if (string.IsNullOrEmpty(row["cod_prod"].ToString()))
			{
				return null;
			}
			return new item(row["id"].ToString(), row["num_seq_ped"].ToString(), row["pedIntId"].ToString(), row["vinculado_it"].ToString(), row["vinculado_add_it"].ToString(), row["tabela_it"].ToString(), row["cod_prod"].ToString(), row["vendedor_cod"].ToString(), row["vendedor_nome"].ToString(), row["qtd_it"].ToString(), row["total_bruto_it"].ToString(), row["tipo_alt_it"].ToString(), row["valor_alt_it"].ToString(), row["total_alt_it"].ToString(), row["total_final_it"].ToString(), row["valor_servico_it"].ToString(), row["valor_alt_total_it"].ToString(), row["dt_hr_it"].ToString(), row["deleta_it"].ToString(), row["desc_prod"].ToString(), row["valor_compra_it"].ToString(), row["valor_venda_it"].ToString(), row["paga_servico_it"].ToString(), row["impressora_it"].ToString(), row["ecf_icms_it"].ToString(), row["unidade_it"].ToString(), fisco.retornaFisco(row), row["comanda_original"].ToString(), row["lugar_mesa"].ToString(), row["atendimento"].ToString());
		}

		/// <summary>
		/// Skips rows for which retornaItem returns null, so the list can be shorter than
		/// table.Rows.
		/// </summary>
		public static List<item> retornaItens(DataTable table)
		{
			List<item> list = new List<item>();
			foreach (DataRow row in table.Rows)
			{
				item item = retornaItem(row);
				if (item != null)
				{
					list.Add(item);
				}
			}
			return list;
		}

		/// <summary>
		/// One product flagged Adicional with a root item becomes an itemAdicional tied to that
		/// root, and primeiro is used only there. One product otherwise becomes a plain item. Any
		/// other count, including zero, goes to itemComposto.
		/// </summary>
		public static iItemControler getItem(List<produto> objProdutos, cliente objVendedor, decimal qtd, int tabela, string nome, bool concatena, string primeiro, int cadeira, object objItemRaiz)
		{
			if (objProdutos.Count == 1)
			{
				if (objProdutos[0].Adicional && objItemRaiz != null)
				{
					return new itemAdicional(objProdutos[0], objVendedor, qtd, primeiro, (item)objItemRaiz);
				}
				return new item(objProdutos[0], objVendedor, qtd, tabela, nome, concatena, cadeira);
			}
			return new itemComposto(objProdutos, objVendedor, qtd, tabela, nome, concatena, cadeira);
		}

		/// <summary>
		/// Builds an SQL condition on alias i. Both ends are inclusive under BETWEEN and are
		/// formatted by FormataBD.DataHora inside quotes.
		/// </summary>
		public static string DateHoraBetween(DateTime inicio, DateTime fim)
		{
			return string.Format("i.dt_hr_it between '{0}' and '{1}'", FormataBD.DataHora(inicio), FormataBD.DataHora(fim));
		}

		#region getsets
		public bool Grade
		{
			get
			{
				return grade;
			}
			set
			{
				grade = value;
			}
		}

		public bool Adicional
		{
			get
			{
				return adicional;
			}
			set
			{
				adicional = value;
			}
		}

		public bool MateriaPrima
		{
			get
			{
				return materiaPrima;
			}
			set
			{
				materiaPrima = value;
			}
		}

		public bool Desativado
		{
			get
			{
				return desativado;
			}
			set
			{
				desativado = value;
			}
		}

		public int IndexPedido => indexPedido;

		public int Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		public int Num_seq_ped
		{
			get
			{
				return num_seq_ped;
			}
			set
			{
				num_seq_ped = value;
			}
		}

		public int PedIntId
		{
			get
			{
				return pedIntId;
			}
			set
			{
				pedIntId = value;
			}
		}

		public int Vinculado_it
		{
			get
			{
				return vinculado_it;
			}
			set
			{
				vinculado_it = value;
			}
		}

		public int Vinculado_add_it
		{
			get
			{
				return vinculado_add_it;
			}
			set
			{
				vinculado_add_it = value;
			}
		}

		public int Tabela_it => tabela_it;

		/// <summary>
		/// Only the product constructor sets combo, so for row-loaded and copied items this is
		/// false unless tabela_it is -1.
		/// </summary>
		public bool Combo
		{
			get
			{
				if (tabela_it != -1)
				{
					return combo;
				}
				return true;
			}
		}

		public long Cod_prod
		{
			get
			{
				return cod_prod;
			}
			set
			{
				cod_prod = value;
			}
		}

		public string Cod_aux
		{
			get
			{
				return cod_aux;
			}
			set
			{
				cod_aux = value;
			}
		}

		public int Vendedor_cod
		{
			get
			{
				return vendedor_cod;
			}
			set
			{
				vendedor_cod = value;
			}
		}

		public string Vendedor_nome
		{
			get
			{
				return vendedor_nome;
			}
			set
			{
				vendedor_nome = value;
			}
		}

		public decimal Qtd_it => qtd_it;

		public decimal Total_bruto_it
		{
			get
			{
				return total_bruto_it;
			}
			set
			{
				total_bruto_it = value;
			}
		}

		public string Tipo_alt_it
		{
			get
			{
				return tipo_alt_it;
			}
			set
			{
				tipo_alt_it = value;
			}
		}

		public decimal Valor_alt_it
		{
			get
			{
				return valor_alt_it;
			}
			set
			{
				valor_alt_it = value;
			}
		}

		public decimal Total_alt_it
		{
			get
			{
				return total_alt_it;
			}
			set
			{
				total_alt_it = value;
			}
		}

		public decimal Valor_servico_it
		{
			get
			{
				return valor_servico_it;
			}
			set
			{
				valor_servico_it = value;
			}
		}

		public decimal Valor_alt_total_it
		{
			get
			{
				return valor_alt_total_it;
			}
			set
			{
				valor_alt_total_it = value;
			}
		}

		public decimal Total_final_it
		{
			get
			{
				return total_final_it;
			}
			set
			{
				total_final_it = value;
			}
		}

		public DateTime Dt_hr_it
		{
			get
			{
				return dt_hr_it;
			}
			set
			{
				dt_hr_it = value;
			}
		}

		public bool Deletado => deletado;

		public decimal Valor_compra_it
		{
			get
			{
				return valor_compra_it;
			}
			set
			{
				valor_compra_it = value;
			}
		}

		public decimal Valor_venda_it
		{
			get
			{
				return valor_venda_it;
			}
			set
			{
				valor_venda_it = value;
			}
		}

		public decimal Valor_venda_it1 => valor_venda_it1;

		public decimal Valor_venda_it2 => valor_venda_it2;

		public decimal Valor_venda_it3 => valor_venda_it3;

		public decimal Valor_venda_it4 => valor_venda_it4;

		public string Desc_prod
		{
			get
			{
				return desc_prod;
			}
			set
			{
				desc_prod = value;
			}
		}

		public bool ImpressaoRealizada
		{
			get
			{
				return impressaoRealizada;
			}
			set
			{
				impressaoRealizada = value;
			}
		}

		public bool Paga_servico_it
		{
			get
			{
				return paga_servico_it;
			}
			set
			{
				paga_servico_it = value;
			}
		}

		public int Impressora_it
		{
			get
			{
				return impressora_it;
			}
			set
			{
				impressora_it = value;
			}
		}

		public string Ecf_icms_it
		{
			get
			{
				return ecf_icms_it;
			}
			set
			{
				ecf_icms_it = value;
			}
		}

		public string Unidade_it
		{
			get
			{
				return unidade_it;
			}
			set
			{
				unidade_it = value;
			}
		}

		public fisco ObjFisco
		{
			get
			{
				return objFisco;
			}
			set
			{
				objFisco = value;
			}
		}

		public int Comanda_original
		{
			get
			{
				return comanda_original;
			}
			set
			{
				comanda_original = value;
			}
		}

		public int Lugar_mesa
		{
			get
			{
				return lugar_mesa;
			}
			set
			{
				lugar_mesa = value;
			}
		}

		public int Atendimento
		{
			get
			{
				return atendimento;
			}
			set
			{
				atendimento = value;
			}
		}

		public List<pergunta> Perguntas
		{
			get
			{
				return perguntas;
			}
			set
			{
				perguntas = value;
			}
		}

		public itemComposto ObjAdicionais
		{
			get
			{
				return objAdicionais;
			}
			set
			{
				objAdicionais = value;
			}
		}

		public itemComposto ObjCompostoPai => objCompostoPai;

		public movimento ObjMov
		{
			get
			{
				return objMov;
			}
			set
			{
				objMov = value;
			}
		}

		public produto ObjProduto
		{
			get
			{
				return objProduto;
			}
			set
			{
				objProduto = value;
			}
		}

		public List<int> CadeirasUnificadas
		{
			get
			{
				return cadeirasUnificadas;
			}
			set
			{
				cadeirasUnificadas = value;
			}
		}
        #endregion


        public override string ToString()
		{
			return $"{desc_prod} - {Total_final_it}";
		}

		public item()
		{
		}

		/// <summary>
		/// setIndexPedido runs while objAdicionais is still null, so it does not reindex the
		/// source's add-ons. The clone then shares the same objAdicionais instance. All four table
		/// prices get the source's current unit price. Flags such as desativado, materiaPrima and
		/// grade are not carried over, and neither are objProduto, objVendedor, cod_aux, perguntas
		/// or cadeirasUnificadas.
		/// </summary>
		public item(item i)
		{
			setIndexPedido(i.IndexPedido);
			Id = i.Id;
			Num_seq_ped = i.Num_seq_ped;
			pedIntId = i.pedIntId;
			Vinculado_it = i.Vinculado_it;
			Vinculado_add_it = i.Vinculado_add_it;
			Cod_prod = i.Cod_prod;
			vendedor_cod = i.vendedor_cod;
			vendedor_nome = i.vendedor_nome;
			qtd_it = i.Qtd_it;
			tabela_it = i.Tabela_it;
			Total_bruto_it = i.Total_bruto_it;
			Tipo_alt_it = i.Tipo_alt_it;
			Valor_alt_it = i.Valor_alt_it;
			Total_alt_it = i.Total_alt_it;
			Total_final_it = i.Total_final_it;
			Valor_servico_it = i.Valor_servico_it;
			Valor_alt_total_it = i.Valor_alt_total_it;
			Dt_hr_it = i.Dt_hr_it;
			Desc_prod = i.Desc_prod;
			Valor_compra_it = i.Valor_compra_it;
			Valor_venda_it = (valor_venda_it1 = (valor_venda_it2 = (valor_venda_it3 = (valor_venda_it4 = i.Valor_venda_it))));
			Paga_servico_it = i.Paga_servico_it;
			Impressora_it = i.Impressora_it;
			Ecf_icms_it = i.Ecf_icms_it;
			Unidade_it = i.Unidade_it;
			ImpressaoRealizada = i.ImpressaoRealizada;
			Adicional = i.Adicional;
			ObjFisco = i.ObjFisco;
			comanda_original = i.comanda_original;
			lugar_mesa = i.lugar_mesa;
			objAdicionais = i.objAdicionais;
			atendimento = i.atendimento;
		}

		/// <summary>
		/// Every numeric field goes through TryParse with the current culture, so an unparsable
		/// value leaves 0 or DateTime.MinValue. The table prices valor_venda_it1..4 stay 0, so
		/// possuiTabelas returns false for these items. impressaoRealizada is true, so a reloaded
		/// item asks only for a deletion ticket and never a new production ticket.
		/// </summary>
		public item(string id, string num_seq_ped, string pedIntId, string vinculado_it, string vinculado_add_it, string tabela_it, string cod_prod, string vendedor_cod, string vendedor_nome, string qtd_it, string total_bruto_it, string tipo_alt_it, string valor_alt_it, string total_alt_it, string total_final_it, string valor_servico_it, string valor_alt_total_it, string dt_hr_it, string deleta_it, string desc_prod, string valor_compra_it, string valor_venda_it, string paga_servico_it, string impressora_it, string ecf_icms_it, string unidade_it, fisco objFisco, string comanda_original, string lugar_mesa, string atendimento)
		{
			this.objFisco = objFisco;
			int.TryParse(id, out this.id);
			int.TryParse(num_seq_ped, out this.num_seq_ped);
			int.TryParse(pedIntId, out this.pedIntId);
			int.TryParse(vinculado_it, out this.vinculado_it);
			int.TryParse(vinculado_add_it, out this.vinculado_add_it);
			if (this.vinculado_add_it > 0)
			{
				adicional = true;
			}
			deletado = util.Boolean(deleta_it);
			this.paga_servico_it = util.Boolean(paga_servico_it);
			int.TryParse(tabela_it, out this.tabela_it);
			long.TryParse(cod_prod, out this.cod_prod);
			int.TryParse(vendedor_cod, out this.vendedor_cod);
			this.vendedor_nome = vendedor_nome;
			decimal.TryParse(qtd_it, out this.qtd_it);
			decimal.TryParse(total_bruto_it, out this.total_bruto_it);
			this.tipo_alt_it = tipo_alt_it.ToString();
			decimal.TryParse(valor_alt_it, out this.valor_alt_it);
			decimal.TryParse(total_alt_it, out this.total_alt_it);
			decimal.TryParse(total_final_it, out this.total_final_it);
			decimal.TryParse(valor_servico_it, out this.valor_servico_it);
			decimal.TryParse(valor_alt_total_it, out this.valor_alt_total_it);
			DateTime.TryParse(dt_hr_it, out this.dt_hr_it);
			this.desc_prod = (descricao = desc_prod);
			decimal.TryParse(valor_compra_it, out this.valor_compra_it);
			decimal.TryParse(valor_venda_it, out this.valor_venda_it);
			int.TryParse(impressora_it, out this.impressora_it);
			this.ecf_icms_it = ecf_icms_it;
			this.unidade_it = unidade_it;
			impressaoRealizada = true;
			int.TryParse(comanda_original, out this.comanda_original);
			int.TryParse(lugar_mesa, out this.lugar_mesa);
			int.TryParse(atendimento, out this.atendimento);
		}

		/// <summary>
		/// Prices, descricao and the flags must be set before setTabela, which picks the active
		/// price from the tables and computes the totals. A prefixo is joined with a space, so
		/// prefixo "X" and description "ABC" give "X ABC".
		/// </summary>
		public item(produto objProduto, cliente objVendedor, decimal qtd, int tabela, string nome, bool concatena, int cadeira, string prefixo = null)
		{
			naoSaiuComanda = true;
			Lugar_mesa = cadeira;
			this.objProduto = objProduto;
			objFisco = objProduto.ObjFisco;
			perguntas = objProduto.Perguntas;
			desativado = !objProduto.Stt_prod;
			adicional = objProduto.Adicional;
			materiaPrima = objProduto.Materia_prima_prod;
			paga_servico_it = objProduto.Paga_servico_prod;
			grade = objProduto.Grade_raiz_prod;
			if (objVendedor != null)
			{
				this.objVendedor = objVendedor;
				vendedor_cod = objVendedor.Cod_cli;
				vendedor_nome = objVendedor.Nome_cli;
			}
			Cod_prod = objProduto.Cod_prod;
			cod_aux = objProduto.Cod_aux;
			desc_prod = (descricao = ((!string.IsNullOrEmpty(prefixo)) ? (prefixo + " ") : string.Empty) + objProduto.Desc_final_prod);
			ecf_icms_it = objProduto.St_prod;
			unidade_it = objProduto.Uni_prod;
			valor_compra_it = objProduto.Preco_cst_prod;
			impressora_it = objProduto.Imp_prod;
			impressaoRealizada = false;
			valor_venda_it = objProduto.Preco_vnd_prod;
			valor_venda_it1 = objProduto.Preco_vnd_prod;
			valor_venda_it2 = objProduto.Preco_vnd2_prod;
			valor_venda_it3 = objProduto.Preco_vnd3_prod;
			valor_venda_it4 = objProduto.Preco_vnd4_prod;
			qtd_it = qtd;
			combo = objProduto.Combo;
			setTabela(tabela, nome, concatena);
		}

		/// <summary>
		/// Tries cod_prod as text first, then cod_aux, both through util.isEAN with verification.
		/// </summary>
		public string getEAN()
		{
			if (util.isEAN(cod_prod.ToString(), verify: true))
			{
				return cod_prod.ToString();
			}
			if (util.isEAN(Cod_aux, verify: true))
			{
				return Cod_aux;
			}
			return "SEM GTIN";
		}

		public void addAdicionais(List<item> list)
		{
			list.ForEach(delegate(item i)
			{
				addAdicional(i);
			});
		}

		/// <summary>
		/// The add-on takes this item's order index before it is stored. The first add-on creates
		/// the container and later ones are appended to it.
		/// </summary>
		public void addAdicional(item objAdicional)
		{
			objAdicional.setIndexPedido(getIndexPedido());
			if (objAdicionais == null)
			{
				objAdicionais = new itemComposto(objAdicional);
			}
			else
			{
				objAdicionais.addComposicao(objAdicional);
			}
		}

		public void removeAdicional(item objAdicional)
		{
			objAdicionais.removeComposicao(objAdicional);
		}

		/// <summary>
		/// Matches by reference, then searches the add-on container.
		/// </summary>
		public bool possuiItem(item objItem)
		{
			if (this == objItem)
			{
				return true;
			}
			if (objAdicionais != null)
			{
				return objAdicionais.possuiItem(objItem);
			}
			return false;
		}

		public void setComposto(itemComposto objComposto)
		{
			objCompostoPai = objComposto;
		}

		/// <summary>
		/// A standalone item counts as 1; inside a composite the parent supplies the count.
		/// </summary>
		public int getNumeroVinculados()
		{
			if (objCompostoPai == null)
			{
				return 1;
			}
			return objCompostoPai.getNumeroVinculados();
		}

		public void calculaTotal()
		{
			// The gross and altered totals are both reset to price × quantity, rounded to 2
			// places, for example 3 × 4.335 = 13.005 → 13.01 (the exact result depends on the
			// rounding util.Arredondar applies). Any discount previously in total_alt_it is
			// lost.
			total_alt_it = (total_bruto_it = util.Arredondar(Valor_venda_it * qtd_it, 2));
		}

		/// <summary>
		/// A negative valor lowers the price. For example, price 10 with valor 2 and quantity 3
		/// gives a unit price of 12 and totals of 36.
		/// </summary>
		public void setAcrescimoValorUnitario(decimal valor)
		{
			valor_venda_it += valor;
			calculaTotal();
		}

		public virtual List<item> getAdicionais()
		{
			List<item> list = new List<item>();
			if (objAdicionais != null)
			{
				list.AddRange(objAdicionais.getItensAll());
			}
			return list;
		}

		/// <summary>
		/// Tax estimate is the altered total times the NCM national and state rates in percent, for
		/// example 50.00 × (13.45 + 18) / 100 = 15.725 → 15.73 (the exact result depends on the
		/// rounding util.Arredondar applies). objFisco and its NCM must be set.
		/// </summary>
		public virtual decimal getTributosTotais()
		{
			return util.Arredondar(getValorTotalAlterado() * (objFisco.ObjNCM.Nacional + objFisco.ObjNCM.Estadual) / new decimal(100), 2);
		}

		/// <summary>
		/// Rounded on its own, so this plus getTributosEstadual can differ by a cent from
		/// getTributosTotais.
		/// </summary>
		public decimal getTributosNacional()
		{
			return util.Arredondar(getValorTotalAlterado() * objFisco.ObjNCM.Nacional / new decimal(100), 2);
		}

		public decimal getTributosEstadual()
		{
			return util.Arredondar(getValorTotalAlterado() * objFisco.ObjNCM.Estadual / new decimal(100), 2);
		}

		/// <summary>
		/// Counts through the add-on container; 0 when there is none.
		/// </summary>
		public int getNumeroAdicionais()
		{
			if (objAdicionais == null)
			{
				return 0;
			}
			return objAdicionais.getNumeroVinculados();
		}

		/// <summary>
		/// For quantity 2, unit "UN", price 5.50 and no alteration this gives "2UN x   5.50 =
		/// 11.00". A nonzero Valor_alt_it adds a signed field, such as "   + 1.00", before " = ".
		/// </summary>
		public string getQtdUnitDescTotal()
		{
			string text = Qtd_it.ToString("0.###") + unidade_it + " x " + getValorUnitario().ToString("0.00").PadLeft(6);
			if (Valor_alt_it != 0m)
			{
				text += Valor_alt_it.ToString(" + 0.00; - 0.00").PadLeft(9);
			}
			return text + " = " + getValorTotalAlterado().ToString("0.00").PadLeft(7);
		}

		public virtual int get_iItemPdv_Index()
		{
			return indexPedido;
		}

		/// <summary>
		/// Display number, 1-based: index 0 shows "1".
		/// </summary>
		public virtual string get_iItemPdv_Num()
		{
			return (indexPedido + 1).ToString();
		}

		/// <summary>
		/// Whole quantities drop their decimals, so 3.00 shows "3". Fractional ones keep three
		/// places, so 0.5 shows "0.500".
		/// </summary>
		public virtual string get_iItemPdv_Quantidade()
		{
			if (qtd_it % 1m == 0m)
			{
				return qtd_it.ToString("0.###");
			}
			return qtd_it.ToString("0.000");
		}

		public virtual string get_iItemPdv_Descricao()
		{
			return Desc_prod;
		}

		public virtual string get_iItemPdv_ValorUnitario()
		{
			return getValorUnitario().ToString("0.00");
		}

		public virtual string get_iItemPdv_ValorTotal()
		{
			return getValorTotalBruto().ToString("0.00");
		}

		public int get_iItemPdv_ComandaOriginal()
		{
			return comanda_original;
		}

		/// <summary>
		/// Flips the flag on each call rather than setting it.
		/// </summary>
		public void is_iItemPdv_Consulta()
		{
			consulta = !consulta;
		}

		public bool get_iItemPdv_Consulta()
		{
			return consulta;
		}

		/// <summary>
		/// The active price and table price 1 become the cost price, and the other tables are left
		/// unchanged. Returns the new gross total, for example cost 4.00 × quantity 3 = 12.00.
		/// </summary>
		public decimal setValoresCusto()
		{
			valor_venda_it = (valor_venda_it1 = valor_compra_it);
			calculaTotal();
			return total_bruto_it;
		}

		public string getIds()
		{
			return "(" + Id + ")";
		}

		/// <summary>
		/// Sellable only when the item is active, not a grade root and not a raw material.
		/// </summary>
		public bool podeVender()
		{
			if (!getDesativado() && !getGradeRaiz())
			{
				return !getMateriaPrima();
			}
			return false;
		}

		/// <summary>
		/// Quantity 1 shows just "R$ total". Otherwise it shows, for example, "2 * 5.50 = R$
		/// 11.00". A marker line is added for each set flag.
		/// </summary>
		public string getInfo()
		{
			string text = desc_prod;
			if (!string.IsNullOrEmpty(cod_aux))
			{
				text = text + "\r\n" + cod_aux;
			}
			text = ((!(qtd_it == 1m)) ? (text + "\r\n\r\n" + qtd_it.ToString("0.###") + " * " + valor_venda_it.ToString("0.00") + " = R$ " + total_alt_it.ToString("0.00")) : (text + "\r\n\r\nR$ " + total_alt_it.ToString("0.00")));
			if (adicional)
			{
				text += "\r\n>> ADICIONAL <<";
			}
			if (materiaPrima)
			{
				text += "\r\n>> MATÉRIA PRIMA <<";
			}
			if (desativado)
			{
				text += "\r\n>> DESATIVADO <<";
			}
			if (grade)
			{
				text += "\r\n>> GRADE RAIZ <<";
			}
			return text;
		}

		/// <summary>
		/// Fits the description and altered total into c columns. With "ABCDEFGHIJ", total "12.50"
		/// and c = 12, the needed 16 exceeds 12, so the text becomes "ABCDEF 12.50". With c = 20
		/// the description is padded to 15 and followed by "12.50".
		/// </summary>
		public string getInfoTerminal(int c)
		{
			if (desativado)
			{
				return "DESATIVADO";
			}
			string text = total_alt_it.ToString("0.00");
			int num = desc_prod.Length + text.Length + 1;
			if (num > c)
			{
				return desc_prod.Substring(0, desc_prod.Length - num + c) + " " + text;
			}
			return desc_prod.PadRight(c - text.Length) + text;
		}

		public int getComandaOriginal()
		{
			return comanda_original;
		}

		public int getIndexPedido()
		{
			return indexPedido;
		}

		public decimal getValorTotalBruto()
		{
			return total_bruto_it;
		}

		public decimal getValorTotalAlterado()
		{
			return total_alt_it;
		}

		/// <summary>
		/// Adds this item's altered total to the add-ons' final totals, following them recursively.
		/// total_final_it is not used here.
		/// </summary>
		public decimal getValorTotalFinal()
		{
			return getValorTotalAlterado() + ((objAdicionais == null) ? 0m : objAdicionais.getValorTotalFinal());
		}

		public decimal getValorUnitario()
		{
			return valor_venda_it;
		}

		public decimal getQtd()
		{
			return qtd_it;
		}

		public decimal getValorVenda1()
		{
			return valor_venda_it1;
		}

		public decimal getValorVenda2()
		{
			return valor_venda_it2;
		}

		public decimal getValorVenda3()
		{
			return valor_venda_it3;
		}

		public decimal getValorVenda4()
		{
			return valor_venda_it4;
		}

		public item getItem()
		{
			return this;
		}

		public List<item> getItens()
		{
			return new List<item> { this };
		}

		/// <summary>
		/// Lists this item first, then the add-ons in the container's order.
		/// </summary>
		public List<item> getItensAll()
		{
			List<item> list = new List<item>();
			list.Add(this);
			if (objAdicionais != null)
			{
				list.AddRange(objAdicionais.getItensAll());
			}
			return list;
		}

		/// <summary>
		/// Virtual so that subclasses can return their own copies.
		/// </summary>
		public virtual iItemControler getClone()
		{
			return new item(this);
		}

		/// <summary>
		/// Only compares, despite the name. It returns true when neither side has add-ons, or when
		/// both have the same count and each add-on pairs one-to-one by description and unit price;
		/// quantities are ignored. [A 5, B 3] against [B 3, A 5] is true; against [A 5, A 5] it is
		/// false.
		/// </summary>
		public bool setUnificaAdicionais(itemComposto objAdd)
		{
			if (objAdicionais == null && objAdd == null)
			{
				return true;
			}
			if (objAdicionais != null && objAdd != null)
			{
				List<item> itens = objAdicionais.getItens();
				List<item> itens2 = objAdd.getItens();
				if (itens.Count != itens2.Count)
				{
					return false;
				}
				foreach (item item in itens)
				{
					item item2 = (from i in itens2
					where i.desc_prod == item.desc_prod && i.valor_venda_it == item.valor_venda_it
					select i).FirstOrDefault();
					if (item2 == null)
					{
						return false;
					}
					itens2.Remove(item2);
				}
				if (itens2.Count == 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Merges another line for production when add-ons match, quantities share a sign (zero
		/// never merges), and code, description and unit price are equal. The first merge seeds the
		/// seat list with this item's own seat. Add-on quantities are summed by the same
		/// description-and-price pairing, then the main quantity is summed and the totals are
		/// recomputed.
		/// </summary>
		public virtual bool setUnificaProducao(iItemControler i)
		{
			item item = i.getItem();
			if (setUnificaAdicionais(item.objAdicionais) && ((item.qtd_it > 0m && qtd_it > 0m) || (item.qtd_it < 0m && qtd_it < 0m)) && Cod_prod == item.Cod_prod && Desc_prod == item.Desc_prod && Valor_venda_it == item.Valor_venda_it)
			{
				if (cadeirasUnificadas == null)
				{
					cadeirasUnificadas = new List<int> { lugar_mesa };
				}
				if (ObjAdicionais != null)
				{
					List<item> itens = objAdicionais.getItens();
					List<item> itens2 = item.objAdicionais.getItens();
					foreach (item item2 in itens)
					{
						item item3 = (from b in itens2
						where b.desc_prod == item2.desc_prod && b.valor_venda_it == item2.valor_venda_it
						select b).FirstOrDefault();
						item2.qtd_it += item3.qtd_it;
						itens2.Remove(item3);
					}
				}
				cadeirasUnificadas.Add(item.lugar_mesa);
				qtd_it += item.Qtd_it;
				calculaTotal();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Stricter than setUnificaProducao. Both quantities must be whole and share a sign, the
		/// unit must not be "Kg", there must be no add-ons and no alteration value, and code,
		/// description and price must match. For example, 2 + 3 at 4.00 gives quantity 5 and totals
		/// of 20.00, and total_final_it is summed as well.
		/// </summary>
		public virtual bool setUnifica(iItemControler i)
		{
			item objOutro = i.getItem();
			if (qtd_it % 1m == 0m && !unidadeKilo() && getNumeroAdicionais() == 0 && Valor_alt_it == 0m && objOutro.qtd_it % 1m == 0m && !objOutro.unidadeKilo() && objOutro.getNumeroAdicionais() == 0 && objOutro.Valor_alt_it == 0m && ((objOutro.qtd_it > 0m && qtd_it > 0m) || (objOutro.qtd_it < 0m && qtd_it < 0m)) && Cod_prod == objOutro.Cod_prod && Desc_prod == objOutro.Desc_prod && Valor_venda_it == objOutro.Valor_venda_it)
			{
				qtd_it += objOutro.Qtd_it;
				total_final_it += objOutro.total_final_it;
				calculaTotal();
				return true;
			}
			return false;
		}

		public bool getAdicional()
		{
			return adicional;
		}

		public bool getDesativado()
		{
			return desativado;
		}

		public bool getMateriaPrima()
		{
			return materiaPrima;
		}

		public bool getGradeRaiz()
		{
			return grade;
		}

		public bool possuiPerguntas()
		{
			if (perguntas == null)
			{
				return false;
			}
			return perguntas.Count > 0;
		}

		/// <summary>
		/// Looks only at tables 2 to 4. Table 1 is the base price and does not count.
		/// </summary>
		public bool possuiTabelas()
		{
			if (!(valor_venda_it2 > 0m) && !(valor_venda_it3 > 0m))
			{
				return valor_venda_it4 > 0m;
			}
			return true;
		}

		/// <summary>
		/// Propagates the index to every add-on so they stay grouped with their parent.
		/// </summary>
		public void setIndexPedido(int indexPedido)
		{
			this.indexPedido = indexPedido;
			if (objAdicionais != null)
			{
				objAdicionais.setIndexPedido(indexPedido);
			}
		}

		/// <summary>
		/// Any tabela is stored, but only 0 to 3 change the price. If a table above 0 has price 0,
		/// it falls back to table 0: tabela 2 with valor_venda_it3 = 0 ends as tabela_it 0 at
		/// valor_venda_it1. The name is prefixed only for items with extra tables that are not
		/// add-ons.
		/// </summary>
		public void setTabela(int tabela, string nome, bool concatena)
		{
			tabela_it = tabela;
			switch (tabela)
			{
			case 0:
				valor_venda_it = valor_venda_it1;
				break;
			case 1:
				valor_venda_it = valor_venda_it2;
				break;
			case 2:
				valor_venda_it = valor_venda_it3;
				break;
			case 3:
				valor_venda_it = valor_venda_it4;
				break;
			}
			if (tabela > 0 && valor_venda_it == 0m)
			{
				tabela_it = 0;
				valor_venda_it = valor_venda_it1;
			}
			if (concatena && !string.IsNullOrEmpty(nome) && possuiTabelas() && !getAdicional())
			{
				Desc_prod = nome + " " + descricao;
			}
			calculaTotal();
		}

		/// <summary>
		/// Returns the text up to and including the first space when that space is at index 2 or
		/// later, so "MEIA PIZZA" gives "MEIA ". It returns null when there is no space or the
		/// space is at index 0 or 1.
		/// </summary>
		public string getTabelaDesc()
		{
			int num = desc_prod.IndexOf(' ');
			if (num > 1)
			{
				return desc_prod.Substring(0, num + 1);
			}
			return null;
		}

		/// <summary>
		/// After merges this joins the seats in the order they were added, for example "3, 1, 4".
		/// Otherwise it gives the item's own seat.
		/// </summary>
		public string getCadeirasString()
		{
			if (cadeirasUnificadas != null)
			{
				return string.Join(", ", cadeirasUnificadas.Select((int c) => c.ToString()));
			}
			return lugar_mesa.ToString();
		}

		public void setQuantidade(decimal quantidade)
		{
			qtd_it = quantidade;
			calculaTotal();
		}

		/// <summary>
		/// Exact, case-sensitive comparison; "KG" or "kg" do not count.
		/// </summary>
		public bool unidadeKilo()
		{
			return unidade_it == "Kg";
		}

		/// <summary>
		/// A new ticket is needed only for items with a printer that have not been printed and are
		/// not add-ons.
		/// </summary>
		public bool imprimeCupomProducao()
		{
			if (impressora_it > 0 && !impressaoRealizada)
			{
				return !adicional;
			}
			return false;
		}

		/// <summary>
		/// A deletion ticket applies only to items whose production ticket already went out.
		/// </summary>
		public bool imprimeCupomProducaoDelecao()
		{
			if (impressora_it > 0 && impressaoRealizada)
			{
				return !adicional;
			}
			return false;
		}

		/// <summary>
		/// Marking the item as printed stops imprimeCupomProducao from asking for a ticket.
		/// </summary>
		public void imprimeCupomProducaoCancela()
		{
			impressaoRealizada = true;
		}

		public object getCodigo()
		{
			return id;
		}

		/// <summary>
		/// True only for items built by the product constructor.
		/// </summary>
		public bool NaoSaiuComanda()
		{
			return naoSaiuComanda;
		}

		public cliente ObjVendedor
		{
			get
			{
				return objVendedor;
			}
			set
			{
				objVendedor = value;
			}
		}

		/// <summary>
		/// Reads objVendedor directly, so the seller must be set before serializing. The product
		/// constructor sets it when given one, or the setter can.
		/// </summary>
		[JsonProperty("vendedorId")]
		public int Nuvem_vendedorId => objVendedor.NuvemId;

		/// <summary>
		/// A Dt_hr_it with unspecified Kind is treated as local time by ToUniversalTime.
		/// </summary>
		[JsonProperty(PropertyName = "pedido_em")]
		public DateTime nuvem_pedidoEm => Dt_hr_it.ToUniversalTime();

		/// <summary>
		/// Empty when the item has no product, for example items loaded from a row.
		/// </summary>
		[JsonProperty(PropertyName = "grupo")]
		public string nuvem_grupo
		{
			get
			{
				if (objProduto != null)
				{
					return objProduto.ObjGrupo.Nome;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Null when there is no product or its NuvemId is 0.
		/// </summary>
		[JsonProperty(PropertyName = "produtoId")]
		public string nuvem_produtoId
		{
			get
			{
				if (objProduto != null && objProduto.NuvemId != 0)
				{
					return objProduto.NuvemId.ToString();
				}
				return null;
			}
		}

		[JsonProperty(PropertyName = "tipoMovimentoId")]
		public int nuvem_tipoMovimentoId
		{
			get
			{
				if (objMov != null)
				{
					return objMov.Cod_tipo_mov;
				}
				return 0;
			}
		}

		/// <summary>
		/// Uses the product's rate when a product exists and the rate is at least 0, otherwise the
		/// seller's rate. Rates are percentages of total_final_it, so 80.00 at 5 gives 4.00.
		/// </summary>
		[JsonProperty(PropertyName = "comissao")]
		public decimal nuvem_comissao
		{
			get
			{
				decimal num = ((objProduto == null || !(objProduto.Comissao_prod >= 0m)) ? objVendedor.Comissao_func : objProduto.Comissao_prod);
				return util.Arredondar(total_final_it * num / new decimal(100), 2);
			}
		}
	}
}
