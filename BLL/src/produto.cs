/*
 * Holds one product record: codes, four sale prices with their minimum-quantity tiers, stock,
 * packaging and unit, a timed or weekday promotion, tax data in a fisco object, linked questions
 * and combo items. Rows from a DataTable go through retornaProduto into the long constructor,
 * which parses every column from text. The import paths (setCadastraNFe and the shorter
 * constructor) then run arrumaImportacao, which splits a size and unit out of a free-text
 * description through extrairUnidade and extrairTamanho. Only members marked JsonProperty are
 * serialized, and the app_ getters turn flags into 0/1 and promotion dates into UTC for that
 * output. The pam_ properties give flat read/write access for mass editing, several of them
 * reaching into objFisco and its child objects.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace BLL
{
	/// <summary>
	/// Opt-in serialization means only members tagged JsonProperty reach the JSON, under their
	/// short names; every other field and property is left out even when public.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class produto:iCodigo, produtoAltMassa, ICloneable
	{
		int nuvemId;
		object objTag;
		cliente objFornecedor;
		embalagem objEmbalagem;
		grupo objGrupo;

		[JsonProperty(PropertyName = "cod")]
		private Int64 cod_prod;
		[JsonProperty(PropertyName = "aux")]
		private String cod_aux;
		private int grade_cod_prod;
		private bool grade_raiz_prod;
		private bool grade_filho_prod;
		private int cod_uni;
		private int dias_vld_prod;
		private decimal preco_cst_prod;
		[JsonProperty(PropertyName = "preco")]
		private decimal preco_vnd_prod;
		[JsonProperty(PropertyName = "preco2")]
		private decimal preco_vnd2_prod;
		[JsonProperty(PropertyName = "preco3")]
		private decimal preco_vnd3_prod;
		[JsonProperty(PropertyName = "preco4")]
		private decimal preco_vnd4_prod;
		private decimal dsct_max_prod;
		private decimal qtd_min_prod;
		private String desc_prod;
		[JsonProperty(PropertyName = "desc")]
		private String desc_final_prod;
		private String desc_grade_prod;
		private DateTime dt_cad_prod;
		private DateTime dt_alt_prod;
		private decimal tam_emb_prod;
		bool slct_emb_prod;
		string imp_nome;
		[JsonProperty(PropertyName = "imp")]
		private int imp_prod;
		private String st_prod;
		private String uni_prod;
		private bool stt_prod;
		private bool balanca_prod;
		private bool paga_servico_prod;
		private bool adicional;
		private bool materia_prima_prod;
		private String ingredientes_prod;
		private decimal comissao_prod;
		private String class_sped;
		fisco objFisco;
		private decimal estoque_prod;
		private decimal estoque_alt;
		private DateTime dt_vnd_prod;

		private decimal qtd_min_tab2;
		private decimal qtd_min_tab3;
		private decimal qtd_min_tab4;
		private DateTime promocao_de;
		private DateTime promocao_ate;
		[JsonProperty(PropertyName = "promo_desc")]
		private decimal promocao_desconto;
		private bool dia_segunda;
		private bool dia_terca;
		private bool dia_quarta;
		private bool dia_quinta;
		private bool dia_sexta;
		private bool dia_sabado;
		private bool dia_domingo;
		private bool promocao_todas_condicoes;

		[JsonProperty(PropertyName = "cor")]
		private string cor;
		[JsonProperty(PropertyName = "ordem")]
		private int ordem;
		byte[] foto;

		/// <summary>
		/// Links this product to its questions; the Perguntas property and ComboValorMinimo both
		/// read through it, and setPerguntas fills it.
		/// </summary>
		List<produto_pergunta> produto_perguntas;

		/// <summary>
		/// Serialized as "combo_itens"; its prices feed ComboValorMinimo, and Clone gives the copy
		/// a new list.
		/// </summary>
		[JsonProperty(PropertyName = "combo_itens")]
		List<combo_item> combo_itens;
		bool combo;

		#region Get Set

		public int NuvemId
		{
			get { return nuvemId; }
			set { nuvemId = value; }
		}

		public object ObjTag
		{
			get { return objTag; }
			set { objTag = value; }
		}

		public cliente ObjFornecedor
		{
			get { return objFornecedor; }
			set { objFornecedor = value; }
		}

		public embalagem ObjEmbalagem
		{
			get { return objEmbalagem; }
			set { objEmbalagem = value; }
		}

		public grupo ObjGrupo
		{
			get { return objGrupo; }
			set { objGrupo = value; }
		}

		public long Cod_prod
		{
			get { return cod_prod; }
			set { cod_prod = value; }
		}

		public string Cod_aux
		{
			get { return cod_aux; }
			set { cod_aux = value; }
		}

		public int Grade_cod_prod
		{
			get { return grade_cod_prod; }
			set { grade_cod_prod = value; }
		}

		public bool Grade_raiz_prod
		{
			get { return grade_raiz_prod; }
			set { grade_raiz_prod = value; }
		}

		public bool Grade_filho_prod
		{
			get { return grade_filho_prod; }
			set { grade_filho_prod = value; }
		}

		public int Cod_uni
		{
			get { return cod_uni; }
			set { cod_uni = value; }
		}

		public int Dias_vld_prod
		{
			get { return dias_vld_prod; }
			set { dias_vld_prod = value; }
		}

		public decimal Preco_cst_prod
		{
			get { return preco_cst_prod; }
			set { preco_cst_prod = value; }
		}

		public decimal Preco_vnd_prod
		{
			get { return preco_vnd_prod; }
			set { preco_vnd_prod = value; }
		}

		public decimal Preco_vnd2_prod
		{
			get { return preco_vnd2_prod; }
			set { preco_vnd2_prod = value; }
		}

		public decimal Preco_vnd3_prod
		{
			get { return preco_vnd3_prod; }
			set { preco_vnd3_prod = value; }
		}

		public decimal Preco_vnd4_prod
		{
			get { return preco_vnd4_prod; }
			set { preco_vnd4_prod = value; }
		}

		public decimal Dsct_max_prod
		{
			get { return dsct_max_prod; }
			set { dsct_max_prod = value; }
		}

		public decimal Qtd_min_prod
		{
			get { return qtd_min_prod; }
			set { qtd_min_prod = value; }
		}

		public string Desc_prod
		{
			get { return desc_prod; }
			set { desc_prod = value; }
		}

		public string Desc_final_prod
		{
			get { return desc_final_prod; }
			set { desc_final_prod = value; }
		}

		public string Desc_grade_prod
		{
			get { return desc_grade_prod; }
			set { desc_grade_prod = value; }
		}

		public DateTime Dt_cad_prod
		{
			get { return dt_cad_prod; }
			set { dt_cad_prod = value; }
		}

		public DateTime Dt_alt_prod
		{
			get { return dt_alt_prod; }
			set { dt_alt_prod = value; }
		}

		public decimal Tam_emb_prod
		{
			get { return tam_emb_prod; }
			set { tam_emb_prod = value; }
		}

		public bool Slct_emb_prod
		{
			get { return slct_emb_prod; }
			set { slct_emb_prod = value; }
		}

		public string Imp_nome
		{
			get { return imp_nome; }
			set { imp_nome = value; }
		}

		public int Imp_prod
		{
			get { return imp_prod; }
			set { imp_prod = value; }
		}

		public string St_prod
		{
			get { return st_prod; }
			set { st_prod = value; }
		}

		public string Uni_prod
		{
			get { return uni_prod; }
			set { uni_prod = value; }
		}

		public bool Stt_prod
		{
			get { return stt_prod; }
			set { stt_prod = value; }
		}

		public bool Balanca_prod
		{
			get { return balanca_prod; }
			set { balanca_prod = value; }
		}

		public bool Paga_servico_prod
		{
			get { return paga_servico_prod; }
			set { paga_servico_prod = value; }
		}

		public bool Adicional
		{
			get { return adicional; }
			set { adicional = value; }
		}

		public bool Materia_prima_prod
		{
			get { return materia_prima_prod; }
			set { materia_prima_prod = value; }
		}

		public string Ingredientes_prod
		{
			get { return ingredientes_prod; }
			set { ingredientes_prod = value; }
		}

		public decimal Comissao_prod
		{
			get { return comissao_prod; }
			set { comissao_prod = value; }
		}

		public string Class_sped
		{
			get { return class_sped; }
			set { class_sped = value; }
		}

		public fisco ObjFisco
		{
			get { return objFisco; }
			set { objFisco = value; }
		}

		public decimal Estoque_prod
		{
			get { return estoque_prod; }
			set { estoque_prod = value; }
		}

		public decimal Estoque_alt
		{
			get { return estoque_alt; }
			set { estoque_alt = value; }
		}

		public DateTime Dt_vnd_prod
		{
			get { return dt_vnd_prod; }
			set { dt_vnd_prod = value; }
		}

		/// <summary>
		/// Serialized flag getters emit 1 or 0 rather than true or false, one per boolean they
		/// mirror.
		/// </summary>
		[JsonProperty(PropertyName = "promo_todas_cond")]
		public int app_promo_todas_cond
		{
			get { return promocao_todas_condicoes ? 1 : 0; }
		}

		[JsonProperty(PropertyName = "kilo")]
		public Int32 app_kilo
		{
			// Returns 0 for the unit spellings listed here, compared case-insensitively, and 1 for
			// anything else, so "KG" or "L" give 1 and "Unid" gives 0. uni_prod must not be null,
			// because ToLower is called on it.
			get { return uni_prod.ToLower() == "un" || uni_prod.ToLower() == "uni" || uni_prod.ToLower() == "unid" || uni_prod.ToLower() == "und" || uni_prod.ToLower() == "unidade" ? 0 : 1; }
		}

		[JsonProperty(PropertyName = "add")]
		public Int32 app_add
		{
			get { return adicional ? 1 : 0; }
		}

		[JsonProperty(PropertyName = "serv")]
		public Int32 app_serv
		{
			get { return paga_servico_prod ? 1 : 0; }
		}

		[JsonProperty(PropertyName = "combo")]
		public Int32 app_combo
		{
			get { return combo ? 1 : 0; }
		}

		[JsonProperty(PropertyName = "promo_de")]
		public DateTime app_promo_de
		{
			// ToUniversalTime treats a DateTime of Unspecified kind as local time, so values
			// parsed from text shift by the machine's UTC offset before serialization.
			get { return promocao_de.ToUniversalTime(); }
		}

		[JsonProperty(PropertyName = "promo_ate")]
		public DateTime app_promo_ate
		{
			get { return promocao_ate.ToUniversalTime(); }
		}

		[JsonProperty(PropertyName = "dia_seg")]
		public Int32 app_dia_seg
		{
			get { return dia_segunda ? 1 : 0; }
		}

		[JsonProperty(PropertyName = "dia_ter")]
		public Int32 app_dia_ter
		{
			get { return dia_terca ? 1 : 0; }
		}
		[JsonProperty(PropertyName = "dia_qua")]
		public Int32 app_dia_qua
		{
			get { return dia_quarta ? 1 : 0; }
		}
		[JsonProperty(PropertyName = "dia_qui")]
		public Int32 app_dia_qui
		{
			get { return dia_quinta ? 1 : 0; }
		}
		[JsonProperty(PropertyName = "dia_sex")]
		public Int32 app_dia_sex
		{
			get { return dia_sexta ? 1 : 0; }
		}
		[JsonProperty(PropertyName = "dia_sab")]
		public Int32 app_dia_sab
		{
			get { return dia_sabado ? 1 : 0; }
		}
		[JsonProperty(PropertyName = "dia_dom")]
		public Int32 app_dia_dom
		{
			get { return dia_domingo ? 1 : 0; }
		}

		public byte[] Foto
		{
			get { return foto; }
			set { foto = value; }
		}

		public string FotoBase64
		{
			get
			{
				// A product without a photo gives an empty string rather than null.
				if (foto != null)
				{
					return Convert.ToBase64String(foto);
				}

				return string.Empty;
			}
		}

		public List<produto_pergunta> Produto_perguntas
		{
			get { return produto_perguntas; }
			set { produto_perguntas = value; }
		}

		[JsonProperty(PropertyName = "perguntas")]
		public List<pergunta> Perguntas
		{
			// Projects each link to its question, keeping the order of the list. Returns null, not
			// an empty list, when no links are set, which is why ComboValorMinimo tests for null.
			get { return produto_perguntas != null ? produto_perguntas.Select(p => p.Pergunta).ToList() : null; }
		}

		public List<combo_item> Combo_itens
		{
			get { return combo_itens; }
			set { combo_itens = value; }
		}

		public bool Combo
		{
			get { return combo; }
			set { combo = value; }
		}

		public decimal Margem_Lucro
		{
			get
			{
				// Markup on cost as a percentage, rounded to 2 places. Example: cost 10 and price
				// 15 give (15/10 − 1) × 100 = 50.00. A zero cost returns 0 so the division never
				// runs.
				return preco_cst_prod == (decimal)0 ? (decimal)0 : Math.Round((preco_vnd_prod / preco_cst_prod - (decimal)1) * 100, 2);
			}
		}

		public decimal Qtd_min_tab2
		{
			get { return qtd_min_tab2; }
			set { qtd_min_tab2 = value; }
		}

		public decimal Qtd_min_tab3
		{
			get { return qtd_min_tab3; }
			set { qtd_min_tab3 = value; }
		}

		public decimal Qtd_min_tab4
		{
			get { return qtd_min_tab4; }
			set { qtd_min_tab4 = value; }
		}

		public DateTime Promocao_de
		{
			get { return promocao_de; }
			set { promocao_de = value; }
		}

		public DateTime Promocao_ate
		{
			get { return promocao_ate; }
			set { promocao_ate = value; }
		}

		public decimal Promocao_desconto
		{
			get { return promocao_desconto; }
			set { promocao_desconto = value; }
		}

		public bool Dia_segunda
		{
			get { return dia_segunda; }
			set { dia_segunda = value; }
		}

		public bool Dia_terca
		{
			get { return dia_terca; }
			set { dia_terca = value; }
		}

		public bool Dia_quarta
		{
			get { return dia_quarta; }
			set { dia_quarta = value; }
		}

		public bool Dia_quinta
		{
			get { return dia_quinta; }
			set { dia_quinta = value; }
		}

		public bool Dia_sexta
		{
			get { return dia_sexta; }
			set { dia_sexta = value; }
		}

		public bool Dia_sabado
		{
			get { return dia_sabado; }
			set { dia_sabado = value; }
		}

		public bool Dia_domingo
		{
			get { return dia_domingo; }
			set { dia_domingo = value; }
		}

		public bool Promocao_todas_condicoes
		{
			get { return promocao_todas_condicoes; }
			set { promocao_todas_condicoes = value; }
		}

		public string Cor
		{
			get { return cor; }
			set { cor = value; }
		}

		public int Ordem
		{
			get { return ordem; }
			set { ordem = value; }
		}
		#endregion

		#region produtoAltMassa methods

		public Int64 pam_Codigo
		{
			get
			{
				return cod_prod;
			}
		}

		public string pam_Descricao_Final
		{
			get
			{
				return desc_final_prod;
			}
		}

		public string pam_Descricao
		{
			get
			{
				return desc_prod;
			}
			set
			{
				// Replaces the old short description wherever it occurs inside the final
				// description, then stores the new one. Example: desc_prod "Arroz",
				// desc_final_prod "Arroz 5 Kg", new value "Feijao" gives "Feijao 5 Kg".
				// desc_final_prod must not be null, and desc_prod must be neither null nor empty,
				// because String.Replace rejects both.
				desc_final_prod = desc_final_prod.Replace(desc_prod, value);
				desc_prod = value;
			}
		}

		public bool pam_Ativo
		{
			get
			{
				return stt_prod;
			}
			set
			{
				stt_prod = value;
			}
		}

		public decimal pam_Estoque_Atual
		{
			get
			{
				return estoque_prod;
			}
		}

		public decimal pam_Estoque_Alteracao
		{
			get
			{
				return estoque_alt;
			}
			set
			{
				estoque_alt = value;
			}
		}

		public decimal pam_Estoque_minimo
		{
			get
			{
				return qtd_min_prod;
			}
			set
			{
				qtd_min_prod = value;
			}
		}

		public decimal pam_Preco_Custo
		{
			get
			{
				return preco_cst_prod;
			}
			set
			{
				preco_cst_prod = value;
			}
		}

		public decimal pam_Preco_Margem
		{
			get
			{
				// Same markup formula as Margem_Lucro, except that a negative cost also gives 0.
				return preco_cst_prod <= 0 ? 0 : Math.Round((preco_vnd_prod / preco_cst_prod - 1) * 100, 2);
			}
			set
			{
				// Sets the sale price from a markup on cost: cost 10 and value 50 give 10 × 150 /
				// 100 = 15.00. When cost is zero or negative, the assignment inside the
				// conditional sets the cost to 0 and the sale price to 0 as well.
				preco_vnd_prod = preco_cst_prod <= 0 ? preco_cst_prod = 0 : Math.Round(preco_cst_prod * (value + 100) / 100, 2);
			}
		}

		public decimal pam_Preco_Venda1
		{
			get
			{
				return preco_vnd_prod;
			}
			set
			{
				preco_vnd_prod = value;
			}
		}

		public decimal pam_Preco_Venda2
		{
			get
			{
				return preco_vnd2_prod;
			}
			set
			{
				preco_vnd2_prod = value;
			}
		}

		public decimal pam_Preco_Venda3
		{
			get
			{
				return preco_vnd3_prod;
			}
			set
			{
				preco_vnd3_prod = value;
			}
		}

		public decimal pam_Preco_Venda4
		{
			get
			{
				return preco_vnd4_prod;
			}
			set
			{
				preco_vnd4_prod = value;
			}
		}

		public decimal pam_Qauntidade_minima2
		{
			get
			{
				return qtd_min_tab2;
			}
			set
			{
				qtd_min_tab2 = value;
			}
		}

		public decimal pam_Qauntidade_minima3
		{
			get
			{
				return qtd_min_tab3;
			}
			set
			{
				qtd_min_tab3 = value;
			}
		}

		public decimal pam_Qauntidade_minima4
		{
			get
			{
				return qtd_min_tab4;
			}
			set
			{
				qtd_min_tab4 = value;
			}
		}

		public decimal pam_Promocao_Desconto
		{
			get
			{
				return promocao_desconto;
			}
			set
			{
				promocao_desconto = value;
			}
		}

		public bool pam_Segunda
		{
			get
			{
				return dia_segunda;
			}
			set
			{
				dia_segunda = value;
			}
		}

		public bool pam_Terca
		{
			get
			{
				return dia_terca;
			}
			set
			{
				dia_terca = value;
			}
		}

		public bool pam_Quarta
		{
			get
			{
				return dia_quarta;
			}
			set
			{
				dia_quarta = value;
			}
		}

		public bool pam_Quinta
		{
			get
			{
				return dia_quinta;
			}
			set
			{
				dia_quinta = value;
			}
		}

		public bool pam_Sexta
		{
			get
			{
				return dia_sexta;
			}
			set
			{
				dia_sexta = value;
			}
		}

		public bool pam_Sabado
		{
			get
			{
				return dia_sabado;
			}
			set
			{
				dia_sabado = value;
			}
		}

		public bool pam_Domingo
		{
			get
			{
				return dia_domingo;
			}
			set
			{
				dia_domingo = value;
			}
		}

		public DateTime pam_Promocao_De
		{
			get
			{
				return promocao_de;
			}
			set
			{
				promocao_de = value;
			}
		}

		public DateTime pam_Promocao_Ate
		{
			get
			{
				return promocao_ate;
			}
			set
			{
				promocao_ate = value;
			}
		}

		public string pam_Fornecedor
		{
			get
			{
				// Reads through the supplier object, so ObjFornecedor must be set before this
				// getter is used.
				return ObjFornecedor.Nome_cli;
			}
			set
			{
				value = null;
			}
		}

		public string pam_Grupo
		{
			get
			{
				// Reads through the group object, so objGrupo must be set before this getter is
				// used.
				return objGrupo.Nome;
			}
			set
			{
				value = null;
			}
		}

		public string pam_Impressora
		{
			get
			{
				return imp_nome;
			}
			set
			{
				imp_nome = value;
			}
		}

		public string pam_Unidade
		{
			get
			{
				return uni_prod;
			}
			set
			{
				uni_prod = value;
			}
		}

		public int pam_Dias_validade
		{
			get
			{
				return dias_vld_prod;
			}
			set
			{
				dias_vld_prod = value;
			}
		}

		public bool pam_Envia_para_balanca
		{
			get
			{
				return balanca_prod;
			}
			set
			{
				balanca_prod = value;
			}
		}

		public bool pam_Paga_servico_garcon
		{
			get
			{
				return paga_servico_prod;
			}
			set
			{
				paga_servico_prod = value;
			}
		}

		public bool pam_Adicional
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

		public bool pam_Materia_prima
		{
			get
			{
				return materia_prima_prod;
			}
			set
			{
				materia_prima_prod = value;
			}
		}

		public decimal pam_Comissao
		{
			get
			{
				return comissao_prod;
			}
			set
			{
				comissao_prod = value;
			}
		}

		public decimal pam_Desconto_maximo
		{
			get
			{
				return dsct_max_prod;
			}
			set
			{
				dsct_max_prod = value;
			}
		}

		public string pam_Codigo_ANP
		{
			get
			{
				// This and each of the tax properties below dereference ObjFisco, and most also
				// dereference its ICMS, IPI, PIS, COFINS or NCM child, so all of those must exist
				// before any read or write.
				return ObjFisco.Codigo_anp;
			}
			set
			{
				ObjFisco.Codigo_anp = value;
			}
		}

		public string pam_Situacao_tributaria_ECF
		{
			get
			{
				return st_prod;
			}
			set
			{
				st_prod = value;
			}
		}

		public string pam_ICMS_CST
		{
			get
			{
				return objFisco.ObjICMS.CST;
			}
			set
			{
				objFisco.ObjICMS.CST = value;
			}
		}

		public decimal pam_ICMS_ALQ
		{
			get
			{
				return objFisco.ObjICMS.PICMS;
			}
			set
			{
				objFisco.ObjICMS.PICMS = value;
			}
		}

		public decimal pam_ICMS_RED_BC
		{
			get
			{
				return objFisco.ObjICMS.PRedBC;
			}
			set
			{
				objFisco.ObjICMS.PRedBC = value;
			}
		}

		public string pam_ICMS_CEST
		{
			get
			{
				return ObjFisco.ObjICMS.Cest;
			}
			set
			{
				ObjFisco.ObjICMS.Cest = value;
			}
		}

		public string pam_IPI_CST
		{
			get
			{
				return ObjFisco.ObjIPI.CST;
			}
			set
			{
				ObjFisco.ObjIPI.CST = value;
			}
		}

		public decimal pam_IPI_ALQ
		{
			get
			{
				return ObjFisco.ObjIPI.PIPI;
			}
			set
			{
				ObjFisco.ObjIPI.PIPI = value;
			}
		}

		public string pam_PIS_CST
		{
			get
			{
				return ObjFisco.ObjPIS.CST;
			}
			set
			{
				ObjFisco.ObjPIS.CST = value;
			}
		}

		public decimal pam_PIS_ALQ
		{
			get
			{
				return ObjFisco.ObjPIS.PPIS;
			}
			set
			{
				ObjFisco.ObjPIS.PPIS = value;
			}
		}

		public string pam_COFINS_CST
		{
			get
			{
				return ObjFisco.ObjCOFINS.CST;
			}
			set
			{
				ObjFisco.ObjCOFINS.CST = value;
			}
		}

		public decimal pam_COFINS_ALQ
		{
			get
			{
				return ObjFisco.ObjCOFINS.PCOFINS;
			}
			set
			{
				ObjFisco.ObjCOFINS.PCOFINS = value;
			}
		}

		public string pam_CFOP_Estadual
		{
			get
			{
				return ObjFisco.Cfop_estadual;
			}
			set
			{
				ObjFisco.Cfop_estadual = value;
			}
		}

		public string pam_CFOP_Federal
		{
			get
			{
				return ObjFisco.Cfop_federal;
			}
			set
			{
				ObjFisco.Cfop_federal = value;
			}
		}

		public string pam_NCM
		{
			get
			{
				return ObjFisco.ObjNCM.Codigo;
			}
			set
			{
				ObjFisco.ObjNCM.Codigo = value;
			}
		}
		#endregion

		/// <summary>
		/// Filled by getCadastroValido with one line per failed check; it stays null until that
		/// method has run once.
		/// </summary>
		private string mensagemCadastroInvalido;

		public produto() { }

		/// <summary>
		/// Every argument comes in as text, as read from a DataRow. A number or date that fails to
		/// parse is left at its default (0 or DateTime.MinValue), because TryParse writes the
		/// default to its out field on failure. Decimal and DateTime parsing follow the current
		/// culture.
		/// </summary>
		public produto(
			String cod_prod, String cod_aux, String grade_cod_prod, String grade_raiz_prod,
			String grade_filho_prod, String cod_uni, embalagem objEmbalagem, cliente objFornecedor, grupo objGrupo,
			String dias_vld_prod, String preco_cst_prod, String preco_vnd_prod, String preco_vnd2_prod,
			String preco_vnd3_prod, String preco_vnd4_prod, String dsct_max_prod, String qtd_min_prod,
			String desc_prod, String desc_final_prod, String desc_grade_prod, String dt_cad_prod, string dt_alt_prod,
			String tam_emb_prod, string slct_emb_prod, string imp_prod, string st_prod, String uni_prod,
			String stt_prod, String balanca_prod, String paga_servico_prod, String adicional,
			String materia_prima_prod, String ingredientes_prod, String comissao_prod, String qtd_min_tab2, string qtd_min_tab3, string qtd_min_tab4,
			String promocao_de, String promocao_ate, String promocao_desconto,
			String dia_segunda, String dia_terca, String dia_quarta, String dia_quinta, String dia_sexta, String dia_sabado, String dia_domingo,
			String promocao_todas_condicoes, string cor, string ordem, string combo, Object foto, string nuvemId, string class_sped, fisco objFisco, string dt_vnd_prod, string estoque_prod)
		{
			// Each TryParse writes straight into the field through out this.x, so no temporary
			// variable is needed.
			Int32.TryParse(nuvemId, out this.nuvemId);
			Int64.TryParse(cod_prod, out this.cod_prod);
			this.cod_aux = cod_aux;
			Int32.TryParse(grade_cod_prod, out this.grade_cod_prod);
			this.grade_raiz_prod = util.Boolean(grade_raiz_prod);
			this.grade_filho_prod = util.Boolean(grade_filho_prod);
			Int32.TryParse(cod_uni, out this.cod_uni);
			this.objEmbalagem = objEmbalagem;
			this.objFornecedor = objFornecedor;
			this.objGrupo = objGrupo;
			Int32.TryParse(dias_vld_prod, out this.dias_vld_prod);
			Decimal.TryParse(preco_cst_prod, out this.preco_cst_prod);
			Decimal.TryParse(preco_vnd_prod, out this.preco_vnd_prod);
			Decimal.TryParse(preco_vnd2_prod, out this.preco_vnd2_prod);
			Decimal.TryParse(preco_vnd3_prod, out this.preco_vnd3_prod);
			Decimal.TryParse(preco_vnd4_prod, out this.preco_vnd4_prod);
			// An empty maximum discount means 100, whereas a text that fails to parse gives 0.
			if (string.IsNullOrEmpty(dsct_max_prod))
			{
				this.dsct_max_prod = 100;
			}
			else
			{
				Decimal.TryParse(dsct_max_prod, out this.dsct_max_prod);
			}
			// An empty minimum quantity is stored as 0; a text that is present but fails to parse
			// also gives 0.
			if (string.IsNullOrEmpty(qtd_min_prod))
			{
				this.qtd_min_prod = 0;
			}
			else
			{
				Decimal.TryParse(qtd_min_prod, out this.qtd_min_prod);
			}
			this.desc_prod = desc_prod;
			this.desc_final_prod = desc_final_prod;
			this.desc_grade_prod = desc_grade_prod;
			DateTime.TryParse(dt_cad_prod, out this.dt_cad_prod);
			DateTime.TryParse(dt_alt_prod, out this.dt_alt_prod);
			Decimal.TryParse(tam_emb_prod, out this.tam_emb_prod);
			Int32.TryParse(imp_prod, out this.imp_prod);
			this.st_prod = st_prod;
			this.uni_prod = uni_prod;
			this.stt_prod = util.Boolean(stt_prod);
			this.slct_emb_prod = util.Boolean(slct_emb_prod);
			this.balanca_prod = util.Boolean(balanca_prod);
			this.paga_servico_prod = util.Boolean(paga_servico_prod);
			this.adicional = util.Boolean(adicional);
			this.materia_prima_prod = util.Boolean(materia_prima_prod);
			this.ingredientes_prod = ingredientes_prod;
			// An empty commission is stored as -1, a value no parsed text gives unless it is
			// written that way; setCadastraNFe uses the same -1.
			if (string.IsNullOrEmpty(comissao_prod))
			{
				this.comissao_prod = -1;
			}
			else
				Decimal.TryParse(comissao_prod, out this.comissao_prod);
			Decimal.TryParse(qtd_min_tab2, out this.qtd_min_tab2);
			Decimal.TryParse(qtd_min_tab3, out this.qtd_min_tab3);
			Decimal.TryParse(qtd_min_tab4, out this.qtd_min_tab4);
			DateTime.TryParse(promocao_de, out this.promocao_de);
			DateTime.TryParse(promocao_ate, out this.promocao_ate);
			Decimal.TryParse(promocao_desconto, out this.promocao_desconto);
			this.dia_segunda = util.Boolean(dia_segunda);
			this.dia_terca = util.Boolean(dia_terca);
			this.dia_quarta = util.Boolean(dia_quarta);
			this.dia_quinta = util.Boolean(dia_quinta);
			this.dia_sexta = util.Boolean(dia_sexta);
			this.dia_sabado = util.Boolean(dia_sabado);
			this.dia_domingo = util.Boolean(dia_domingo);
			this.promocao_todas_condicoes = util.Boolean(promocao_todas_condicoes);
			this.cor = cor;
			Int32.TryParse(ordem, out this.ordem);

			this.combo = util.Boolean(combo);

			// The photo comes in as an object; a DBNull from the database or any other non-byte[]
			// value makes the cast throw, and the catch stores null.
			try
			{
				this.foto = (byte[])foto;
			}
			catch
			{
				this.foto = null;
			}
			this.class_sped = class_sped;
			this.objFisco = objFisco;
			DateTime.TryParse(dt_vnd_prod, out this.dt_vnd_prod);
			Decimal.TryParse(estoque_prod, out this.estoque_prod);
		}

		/// <summary>
		/// Fills a product from a purchase-invoice import: cost and first sale price both take the
		/// given price, the packaging is a new embalagem built from "1", and the short and final
		/// descriptions start out equal. arrumaImportacao must run last, since it rebuilds the
		/// descriptions and the unit from desc_final_prod.
		/// </summary>
		public void setCadastraNFe(string descricao, grupo objGrupo, cliente objFornecedor, decimal preco, fisco objFisco)
		{
			this.objGrupo = objGrupo;
			objEmbalagem = new embalagem("1", string.Empty);
			this.desc_final_prod = this.desc_prod = descricao;
			this.objFornecedor = objFornecedor;
			this.preco_cst_prod = preco_vnd_prod = preco;
			class_sped = "0";
			this.objFisco = objFisco;
			comissao_prod = -1;
			dsct_max_prod = 100;
			arrumaImportacao();
		}

		/// <summary>
		/// Import constructor for a reduced set of columns. It passes empty strings for everything
		/// else, so those fields take the empty-input defaults of the full constructor (discount
		/// 100, commission -1, quantity 0) or a failed-parse 0. It then normalizes the description
		/// and unit.
		/// </summary>
		public produto(
			String cod_prod, String cod_aux, String dias_vld_prod, String preco_cst_prod, String preco_vnd_prod, String preco_vnd2_prod, 
			String preco_vnd3_prod, String preco_vnd4_prod, String dsct_max_prod, String qtd_min_prod, String dt_cad_prod, String dt_alt_prod,
			String tam_emb_prod, string desc_final_prod, String slct_emb_prod, string imp_prod, String st_prod, String uni_prod,
			string stt_prod, string balanca_prod, string paga_servico_prod, string adicional, string estoque, string ingredientes_prod, fisco objFisco)
			: this(cod_prod, cod_aux, string.Empty, string.Empty,
			string.Empty, String.Empty, null, null, null,
			dias_vld_prod, preco_cst_prod, preco_vnd_prod, preco_vnd2_prod,
			preco_vnd3_prod, preco_vnd4_prod, dsct_max_prod, qtd_min_prod,
			string.Empty, desc_final_prod, string.Empty, dt_cad_prod, dt_alt_prod,
			tam_emb_prod, slct_emb_prod, imp_prod, st_prod, uni_prod,
			stt_prod, balanca_prod, paga_servico_prod, adicional,
			string.Empty, ingredientes_prod, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, string.Empty,
			objFisco, string.Empty, estoque)
		{
			arrumaImportacao();
		}

		/// <summary>
		/// Normalizes an imported product. The promotion window is pinned to a single past day, the
		/// product is made active, and desc_prod is reset to the final description. Then either the
		/// given unit is trusted or the size and unit are parsed out of the description text.
		/// Finally uni_prod is always rewritten to "Kg" or "Un".
		/// </summary>
		private void arrumaImportacao()
		{
			// Both promotion dates fall on the same day in 2000, so promocaoTempo, which needs
			// today inside that range, is false.
			this.promocao_de = this.promocao_ate = new DateTime(2000, 1, 1);
			this.stt_prod = true;
			this.desc_prod = this.desc_final_prod;
			// A unit that already contains "un" or "kg" is taken as given; the description is then
			// only trimmed of "kg" text and is not parsed.
			if (uni_prod != null && uni_prod.ToLower().Contains("un"))
			{
				cod_uni = 1;
			}
			else if (uni_prod != null && uni_prod.ToLower().Contains("kg"))
			{
				cod_uni = 2;
				// Removes every "kg", in any case, from the short description; the final
				// description keeps it.
				desc_prod = Regex.Replace(desc_prod, "kg", "", RegexOptions.IgnoreCase).Trim();
			}
			else
			{
				// Lowercasing first matters: extrairUnidade and extrairTamanho search
				// case-sensitively for lowercase units and mark skipped matches by uppercasing
				// them.
				desc_final_prod = desc_final_prod.ToLower();
				uni_prod = string.Empty;
				// Example: "arroz 5kg" gives size 5, unit "kg", cod_uni 2 and the description
				// "arroz 5". "agua 500ml" first hits "g" inside "agua", marks it as "aGua", and on
				// the next pass returns 500, "ml" and cod_uni 5. "queijo kg" gives unit "kg" with
				// size 0, because no digits precede it.
				extrairUnidade(ref desc_final_prod, ref uni_prod, ref tam_emb_prod, out cod_uni);
				// Title-cases the leftover text and drops any " Un" or " Kg" word, so "arroz 5"
				// becomes "Arroz 5" in both descriptions.
				desc_final_prod = desc_prod = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(desc_final_prod.Trim()).Replace(" Un", string.Empty).Replace(" Kg", string.Empty).Trim();
				if (tam_emb_prod > 0)
				{
					// Removes the size digits from the short name only: "Arroz 5" becomes "Arroz".
					// Because Replace removes every occurrence, the same digits elsewhere in the
					// name also go.
					desc_prod = desc_prod.Replace(tam_emb_prod.ToString(), string.Empty).Trim();
				}
				// The unit suffix is appended to the final description when a size was found, or
				// for weight with no size. "Arroz 5" becomes "Arroz 5 Kg", and "Queijo" becomes
				// "Queijo Kg". cod_uni 1 adds nothing.
				if (tam_emb_prod > 0 || (cod_uni == 2 && tam_emb_prod == 0))
				{
					switch (cod_uni)
					{
						case 2:
							desc_final_prod = desc_final_prod + " Kg";
							break;
						case 3:
							desc_final_prod = desc_final_prod + " g";
							break;
						case 4:
							desc_final_prod = desc_final_prod + " L";
							break;
						case 5:
							desc_final_prod = desc_final_prod + " ml";
							break;
					}
				}
			}

			// "Kg" only for a weight product with no package size, such as "Queijo Kg". A packed
			// weight item such as "Arroz 5 Kg" ends up with "Un", as does every other case.
			if (cod_uni == 2 && this.tam_emb_prod == 0)
			{
				this.uni_prod = "Kg";
			}
			else
			{
				this.uni_prod = "Un";
			}
		}

		/// <summary>
		/// Refuses to copy a product that appears as the product of one of its own question
		/// answers. Otherwise it makes a shallow copy in which the related objects, the photo array
		/// and the tag are shared with the original, while the question and combo lists are
		/// replaced.
		/// </summary>
		public object Clone()
		{
			if (Produto_perguntas != null)
			{
				foreach (produto_pergunta pp in Produto_perguntas)
				{
					// pp.Pergunta and its Respostas must be non-null for every link. The codes are
					// compared as text through Cod_prod.ToString().
					foreach (pergunta_resposta pr in pp.Pergunta.Respostas)
					{
						if (pr.ObjProduto != null)
						{
							if (pr.Cod_Prod == Cod_prod.ToString())
							{
								throw new Exception("Dependencia recursiva do produto " + desc_final_prod + " e pergunta " + pp.Pergunta.Descricao + ". Remova o produto da lista de respostas.");
							}
						}
					}
				}
			}

			// MemberwiseClone copies every field by value or by reference, so the assignments that
			// follow re-point the related objects to the same instances they already hold.
			produto objConteudo = (produto)MemberwiseClone();
			objConteudo.objEmbalagem = objEmbalagem;
			objConteudo.objFisco = objFisco;
			objConteudo.objFornecedor = objFornecedor;
			objConteudo.objGrupo = objGrupo;
			objConteudo.objTag = objTag;//nao clona tag
			if (objConteudo.Produto_perguntas != null)
			{
				// ToList builds a new list from the items that the Clone<T> extension yields, so
				// adding or removing links on the copy does not change the original's list.
				objConteudo.Produto_perguntas = Produto_perguntas.Clone<produto_pergunta>().ToList();
			}
			if (objConteudo.Combo_itens != null)
			{
				objConteudo.Combo_itens = Combo_itens.Clone<combo_item>().ToList();
			}

			return objConteudo;
		}

		/// <summary>
		/// Keeps only the links whose Cod_prod is this product's code, sorted by Id, and optionally
		/// copies them. Every answer that has no product gets a generated one, and an answer that
		/// points back at this product throws.
		/// </summary>
		public void setPerguntas(List<produto_pergunta> produtoPerguntas, bool clone = false)
		{
			var perguntas = produtoPerguntas.Where(pp => pp.Cod_prod == Cod_prod).OrderBy(pp => pp.Id).ToList();
			if (clone)
			{
				perguntas = perguntas.Clone<produto_pergunta>().ToList();
			}
			// Must be assigned before the loop, because Perguntas is computed from this list.
			Produto_perguntas = perguntas;

			foreach (var p in Perguntas)
			{
				foreach (var pr in p.Respostas)
				{
					if (pr.ObjProduto == null)
					{
						// Builds the answer's product by copying this one and then overwriting
						// identity, prices and links. Clone runs its own loop check here, so a
						// self-reference already stored in an answer throws at this point.
						produto op = (produto)Clone();
						// An empty question list and no combo items keep the generated product
						// from carrying this product's questions or combo. Code 0 and an empty
						// auxiliary code keep it from matching any product by code.
						op.Produto_perguntas = new List<produto_pergunta>();
						op.Combo_itens = null;
						op.combo = false;
						op.Promocao_desconto = 0;
						op.Cod_prod = 0;
						op.Cod_aux = string.Empty;
						op.Desc_prod = op.Desc_final_prod = pr.Nome;
						// The four sale prices come from the answer's Valor fields and the cost is
						// 0, so the answer's charge becomes the whole price of the generated
						// product.
						op.Preco_vnd_prod = pr.Valor;
						op.Preco_vnd2_prod = pr.Valor2;
						op.Preco_vnd3_prod = pr.Valor3;
						op.Preco_vnd4_prod = pr.Valor4;
						op.Preco_cst_prod = 0;
						pr.ObjProduto = op;
					}
					else
					{
						// An answer that already holds a product with this product's own code
						// would make the product contain itself, so the load stops with an error
						// naming the product and the question.
						if (cod_prod == pr.ObjProduto.cod_prod)
						{
							throw new Exception(string.Format("Loop entre um produto e uma pergunta. No produto {0} - {1} remova a pergunta {2} - {3}.",
								cod_prod, desc_prod, p.Id, p.Descricao));
						}
					}
				}
			}
		}

		/// <summary>
		/// Retorna se o produto possui preços diferenciados de acordo com a quantidade vendida.
		/// </summary>
		/// <returns></returns>
		public bool getTabelaQtdMin()
		{
			// True when any of the three tier thresholds is above zero; zero or negative
			// thresholds count as unset.
			return qtd_min_tab2 > 0 || qtd_min_tab3 > 0 || qtd_min_tab4 > 0;
		}

		/// <summary>
		/// Usar apenas voltando desconto.
		/// </summary>
		public void setPromocaoDesconto()
		{
			// Each call subtracts the discount again from all four prices, so two calls on the
			// same instance take 10 down to 8 and then 6 with a discount of 2.
			if (getPromocaoVenda())
			{
				this.preco_vnd_prod -= promocao_desconto;
				this.preco_vnd2_prod -= promocao_desconto;
				this.preco_vnd3_prod -= promocao_desconto;
				this.preco_vnd4_prod -= promocao_desconto;
			}
		}

		public bool getPromocaoVenda()
		{
			// With promocao_todas_condicoes both the weekday and the date/time window must match;
			// otherwise either one is enough.
			if (promocao_todas_condicoes)
			{
				return promocaoDoDia() && promocaoTempo();
			}
			else
			{
				return promocaoDoDia() || promocaoTempo();
			}
		}

		private bool promocaoDoDia()
		{
			// DayOfWeek numbers Sunday as 0 through Saturday as 6, and each case checks the
			// matching dia_ flag against the local clock.
			switch ((int)DateTime.Now.DayOfWeek)
			{
				case 0:
					if (!dia_domingo)
					{
						return false;
					}
					break;
				case 1:
					if (!dia_segunda)
					{
						return false;
					}
					break;
				case 2:
					if (!dia_terca)
					{
						return false;
					}
					break;
				case 3:
					if (!dia_quarta)
					{
						return false;
					}
					break;
				case 4:
					if (!dia_quinta)
					{
						return false;
					}
					break;
				case 5:
					if (!dia_sexta)
					{
						return false;
					}
					break;
				case 6:
					if (!dia_sabado)
					{
						return false;
					}
					break;
				default:
					return false;
			}

			return true;
		}

		private bool promocaoTempo()
		{
			// The date and the time of day are tested separately. From 01/03 18:00 to 31/03 22:00
			// therefore means 18:00 to 22:00 on every day of that range, not one continuous
			// period. Both ends are inclusive.
			return DateTime.Now.Date >= promocao_de.Date && DateTime.Now.Date <= promocao_ate.Date && DateTime.Now.TimeOfDay >= promocao_de.TimeOfDay && DateTime.Now.TimeOfDay <= promocao_ate.TimeOfDay;
		}

		/// <summary>
		/// Lowest price a combo can reach: the sum of its item prices plus each question's
		/// ValorMinimo. Items 5 and 7 with one question at 2 give 14. With no items and no
		/// questions the result is 0.
		/// </summary>
		public decimal ComboValorMinimo()
		{
			decimal valorMinimo = 0;
			if (combo_itens != null)
			{
				valorMinimo = combo_itens.Sum(i => i.Preco_item);
			}
			if (Perguntas != null)
			{
				foreach (pergunta p in Perguntas)
				{
					valorMinimo += p.ValorMinimo;
				}
			}
			return valorMinimo;
		}

		/// <summary>
		/// Faz os testes basicos de valor invalido.
		/// </summary>
		/// <returns></returns>
		public bool getCadastroValido()
		{
			// Reset on each call so that messages from an earlier validation do not carry over;
			// the result is true only when no check added text.
			mensagemCadastroInvalido = string.Empty;
			if (cod_prod <= 0)
			{
				mensagemCadastroInvalido += "Código inválido.\r\n";
			}
			if (string.IsNullOrEmpty(desc_final_prod))
			{
				mensagemCadastroInvalido += "Descrição vazia.\r\n";
			}
			// objFisco and its ObjICMS must be set, because these checks read them without null
			// tests.
			if (string.IsNullOrEmpty(objFisco.Cfop_estadual))
			{
				mensagemCadastroInvalido += "CFOP estadual em branco.\r\n";
			}
			if (objFisco.ObjNCM == null)
			{
				mensagemCadastroInvalido += "NCM inválido.\r\n";
			}
			// An empty CEST passes; a non-empty one must be exactly 7 characters long, but its
			// characters are not checked.
			if (!string.IsNullOrEmpty(objFisco.ObjICMS.Cest) && objFisco.ObjICMS.Cest.Length != 7)
			{
				mensagemCadastroInvalido += "CEST deve possuir 7 dígitos.\r\n";
			}
			// Cnpj_fab is checked with Validar.CNPJ only when it is filled.
			if (!string.IsNullOrEmpty(ObjFisco.Cnpj_fab) && !Validar.CNPJ(ObjFisco.Cnpj_fab))
			{
				mensagemCadastroInvalido += "CNPJ do fabricante incorreto.\r\n";
			}

			if (mensagemCadastroInvalido == string.Empty)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public string getMensagemCadastroInvalido()
		{
			return this.mensagemCadastroInvalido;
		}

		public bool getMovimento()
		{
			// Only an active product that is neither an add-on nor a grade root counts.
			return stt_prod && !adicional && !grade_raiz_prod;
		}

		public bool unidadeKilo()
		{
			// Exact match on "kg", ignoring case; a null unit gives false. This is stricter than
			// app_kilo, which treats any non-unit spelling as 1.
			return uni_prod != null && uni_prod.ToLower() == "kg";
		}

		/// <summary>
		/// Retorna o CFOP de acordo com o origem do produto
		/// </summary>
		/// <param name="interestadual"></param>
		/// <returns></returns>
		public string getCFOP(bool interestadual)
		{
			// The flag picks the federal CFOP for interstate operations and the state CFOP
			// otherwise; objFisco must be set.
			if (interestadual) return objFisco.Cfop_federal;
			else return objFisco.Cfop_estadual;
		}

		/// <summary>
		/// Returns the last word of the grade description when it is a whole number: "Tenis Preto
		/// 42" gives "42", while "Camiseta M" gives "". Desc_grade_prod must not be null.
		/// </summary>
		public string getGradeNumero()
		{
			// se for tenis, calçado... retorna o numero
			String numero = Desc_grade_prod;
			int posicao = numero.LastIndexOf(' ');
			if (posicao > 0)
			{
				// Substring keeps the leading space (" 42"), which int.TryParse accepts as
				// whitespace. With no space, or a space only at index 0, the whole text is tried.
				numero = Desc_grade_prod.Substring(posicao);
			}
			// The same variable is reused for the parsed number; on failure it becomes 0, but it
			// is not returned.
			if (int.TryParse(numero, out posicao))
			{
				return posicao.ToString();
			}
			return String.Empty;
		}

		/// <summary>
		/// Converts every row with retornaProduto, in row order, and never skips a row.
		/// </summary>
		public static List<produto> retornaProdutos(DataTable result)
		{
			List<produto> objLista = new List<produto>();
			foreach (DataRow row in result.Rows)
			{
				objLista.Add(retornaProduto(row));
			}

			return objLista;
		}

		public static produto retornaProdutoExiste(DataRow row)
		{
			// A DBNull code, for example from an outer join that matched no product, turns into an
			// empty string, so the method returns null instead of building an empty product.
			if (row["cod_prod"].ToString() == string.Empty)
			{
				return null;
			}

			return retornaProduto(row);
		}

		public static produto retornaProduto(DataRow row)
		{
			string dt_vnd_prod = string.Empty, estoque_prod = string.Empty;
			// The sale date and the stock are read only when the result set has a dt_vnd_prod
			// column, and estoque_prod is assumed to come with it. Otherwise both stay empty and
			// parse to their defaults.
			if (row.Table.Columns.Contains("dt_vnd_prod"))
			{
				dt_vnd_prod = row["dt_vnd_prod"].ToString();
				estoque_prod = row["estoque_prod"].ToString();
			}

			// Every other column listed here must exist in the row, or the indexer throws. The
			// related embalagem, cliente, grupo and fisco objects are built from the same row. The
			// photo is passed raw so the constructor can cast it.
			return new produto(row["cod_prod"].ToString(), row["cod_aux"].ToString(), row["grade_cod_prod"].ToString(), row["grade_raiz_prod"].ToString(),
				row["grade_filho_prod"].ToString(), row["cod_uni"].ToString(), embalagem.retornaEmbalagem(row), cliente.retornaCliente(row),
				grupo.retornaGrupo(row, false), row["dias_vld_prod"].ToString(), row["preco_cst_prod"].ToString(), row["preco_vnd_prod"].ToString(),
				row["preco_vnd2_prod"].ToString(), row["preco_vnd3_prod"].ToString(), row["preco_vnd4_prod"].ToString(), row["dsct_max_prod"].ToString(),
				row["qtd_min_prod"].ToString(), row["desc_prod"].ToString(), row["desc_final_prod"].ToString(), row["desc_grade_prod"].ToString(),
				row["dt_cad_prod"].ToString(), row["dt_alt_prod"].ToString(), row["tam_emb_prod"].ToString(), row["slct_emb_prod"].ToString(), row["imp_prod"].ToString(),
				row["st_prod"].ToString(), row["uni_prod"].ToString(), row["stt_prod"].ToString(), row["balanca_prod"].ToString(),
				row["paga_servico_prod"].ToString(), row["adicional"].ToString(), row["materia_prima_prod"].ToString(), row["ingredientes_prod"].ToString(),
				row["comissao_prod"].ToString(), row["qtd_min_tab2"].ToString(), row["qtd_min_tab3"].ToString(), row["qtd_min_tab4"].ToString(), row["promocao_de"].ToString(),
				row["promocao_ate"].ToString(), row["promocao_desconto"].ToString(), row["dia_segunda"].ToString(), row["dia_terca"].ToString(),
				row["dia_quarta"].ToString(), row["dia_quinta"].ToString(), row["dia_sexta"].ToString(), row["dia_sabado"].ToString(),
				row["dia_domingo"].ToString(), row["promocao_todas_condicoes"].ToString(), row["cor"].ToString(), row["ordem"].ToString(),
				row["combo"].ToString(), row["foto"], row["nuvemId"].ToString(), row["class_sped"].ToString(), fisco.retornaFisco(row),
				dt_vnd_prod, estoque_prod);
		}

		/// <summary>
		/// Separa unidade da descrição.
		/// </summary>
		/// <param name="descricao"></param>
		/// <param name="unidade_embalagem"></param>
		/// <param name="tamanho"></param>
		private static void extrairUnidade(ref String descricao, ref String unidade_embalagem, ref decimal tamanho, out int cod_uni_emb)
		{
			// Tries units from the most specific spelling to the least, so "kg" is found before
			// "k" and "lts" before "l". The first substring present wins, even inside a word such
			// as "agua". A text that matches none gets unit "Un", code 1 and no size.
			if (descricao.Contains("kilo"))
			{
				tamanho = extrairTamanho(ref descricao, "kilo", ref unidade_embalagem);
				cod_uni_emb = 2;
			}
			else if (descricao.Contains("kg"))
			{
				tamanho = extrairTamanho(ref descricao, "kg", ref unidade_embalagem);
				cod_uni_emb = 2;
			}
			else if (descricao.Contains("k"))
			{
				tamanho = extrairTamanho(ref descricao, "k", ref unidade_embalagem);
				cod_uni_emb = 2;
			}
			else if (descricao.Contains("gr"))
			{
				tamanho = extrairTamanho(ref descricao, "gr", ref unidade_embalagem);
				cod_uni_emb = 3;
			}
			else if (descricao.Contains("g"))
			{
				tamanho = extrairTamanho(ref descricao, "g", ref unidade_embalagem);
				cod_uni_emb = 3;
			}
			else if (descricao.Contains("ml"))
			{
				tamanho = extrairTamanho(ref descricao, "ml", ref unidade_embalagem);
				cod_uni_emb = 5;
			}
			else if (descricao.Contains("litros"))
			{
				tamanho = extrairTamanho(ref descricao, "litros", ref unidade_embalagem);
				cod_uni_emb = 4;
			}
			else if (descricao.Contains("lts"))
			{
				tamanho = extrairTamanho(ref descricao, "lts", ref unidade_embalagem);
				cod_uni_emb = 4;
			}
			else if (descricao.Contains("lt"))
			{
				tamanho = extrairTamanho(ref descricao, "lt", ref unidade_embalagem);
				cod_uni_emb = 4;
			}
			else if (descricao.Contains("l"))
			{
				tamanho = extrairTamanho(ref descricao, "l", ref unidade_embalagem);
				cod_uni_emb = 4;
			}
			else if (descricao.Contains("m"))
			{
				tamanho = extrairTamanho(ref descricao, "m", ref unidade_embalagem);
				cod_uni_emb = 1;
			}
			else if (descricao.Contains("mts"))
			{
				tamanho = extrairTamanho(ref descricao, "mts", ref unidade_embalagem);
				cod_uni_emb = 1;
			}
			else if (descricao.Contains("metro"))
			{
				tamanho = extrairTamanho(ref descricao, "metro", ref unidade_embalagem);
				cod_uni_emb = 1;
			}
			else
			{
				unidade_embalagem = "Un";
				cod_uni_emb = 1;
				return;
			}

			// An empty unit means extrairTamanho found the match embedded in a word and uppercased
			// it. Since Contains is case-sensitive, the retry looks past that occurrence. Each
			// pass uppercases one more match, so the recursion ends.
			if (unidade_embalagem == string.Empty)
			{
				extrairUnidade(ref descricao, ref unidade_embalagem, ref tamanho, out cod_uni_emb);
			}
		}

		/// <summary>
		/// Looks at the first occurrence of unidade. When it stands free of letters on both sides,
		/// the method reads the digits, commas and dots just before it as the size, removes the
		/// unit text and sets unidade_final. When letters touch it, it only uppercases that
		/// occurrence and returns 0.
		/// </summary>
		private static decimal extrairTamanho(ref String descricao, String unidade, ref String unidade_final)
		{
			int tamanho_un = unidade.Length;
			int posicao_final = descricao.IndexOf(unidade);
			int posicao_unidade = descricao.IndexOf(unidade);
			bool unidade_fora = false;
			bool encontrou_tamanho = true;
			string tamanho_string = string.Empty;

			// A match counts as embedded when a letter or symbol other than a space or digit sits
			// right after it or right before it. For "agua 500ml" with "g", the "u" that follows
			// marks it as embedded; for "arroz 5kg" with "kg", the "5" before it does not.
			if ((posicao_final + tamanho_un < descricao.Length && descricao.Substring(posicao_final + tamanho_un, 1) != " " && !char.IsDigit(descricao, posicao_final + tamanho_un)) ||
				(posicao_final > 0 && descricao.Substring(posicao_final - 1, 1) != " " && !char.IsDigit(descricao, posicao_final - 1)))
			{
				unidade_fora = true;
				posicao_final = -1;
			}
			// Scanning starts just left of the unit, or is skipped entirely for an embedded match,
			// where the position is already -1.
			posicao_final--;
			while (encontrou_tamanho && posicao_final >= 0)
			{
				if (char.IsDigit(descricao, posicao_final))
				{
					tamanho_string = descricao.Substring(posicao_final, 1) + tamanho_string;
				}
				else if (descricao.Substring(posicao_final, 1) == "," || descricao.Substring(posicao_final, 1) == ".")
				{
					tamanho_string = descricao.Substring(posicao_final, 1) + tamanho_string;
				}
				else if (descricao.Substring(posicao_final, 1) == " ")
				{
					// Spaces between the number and the unit ("5 kg") are passed over; a space
					// after digits have been read ends the number.
					if (tamanho_string != string.Empty)
					{
						encontrou_tamanho = false;
					}
				}
				else
				{
					encontrou_tamanho = false;
				}

				posicao_final--;
			}

			decimal tam_decimal = 0;
			// The embedded case returns 0 and leaves unidade_final empty, which tells
			// extrairUnidade to search again.
			if (unidade_fora)
			{
				descricao = descricao.Substring(0, posicao_unidade) + descricao.Substring(posicao_unidade, tamanho_un).ToUpper() + descricao.Substring(posicao_unidade + tamanho_un, descricao.Length - posicao_unidade - tamanho_un);
			}
			else
			{
				// Dots at either end are trimmed before parsing. Parsing follows the current
				// culture, so whether "1,5" or "1.5" reads as one and a half depends on the
				// machine. Unparseable or empty text gives 0. The number itself stays in the
				// description; only the unit is cut.
				Decimal.TryParse(tamanho_string.Trim(new char[] { '.' }), out tam_decimal);
				unidade_final = unidade;
				descricao = descricao.Substring(0, posicao_unidade) + descricao.Substring(posicao_unidade + tamanho_un, descricao.Length - posicao_unidade - tamanho_un);
			}
			return tam_decimal;
		}

		/// <summary>
		/// Returns the product code boxed as an object.
		/// </summary>
		public object getCodigo()
		{
			return this.cod_prod;
		}
	}
}
