/*
 * Holds a moeda read from DataTable rows or built in code, and classifies it by its sitefFuncao
 * text and its cod_sat code. getMoedas maps each row through retornaUm into the seven-argument
 * constructor, which parses the numeric fields leniently. Json.NET serializes only the members
 * tagged JsonProperty, so cod_moeda, alteracao and nuvemId stay out of JSON, while cod_sat is also
 * exposed through the derived moedaTipoId.
 */
using System.Data;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.Collections.Generic;
using System;

namespace BLL
{
    [JsonObject(MemberSerialization.OptIn)]
    public class moeda : iCodigo
    {
        public const string CORRENTISTA = "Correntista";

        private int cod_moeda;

        [JsonProperty(PropertyName = "nome")]
        private string desc_moeda;

        [JsonProperty(PropertyName = "cod_sat")]
        private string cod_sat;

        [JsonProperty(PropertyName = "status")]
        private bool ativo;

        [JsonProperty(PropertyName = "sitef_funcao")]
        private string sitefFuncao;

        private decimal alteracao;

        private int nuvemId = 0;

        /// <summary>
        /// Builds the special entry that Correntista() recognises: code -1 with the CORRENTISTA
        /// description, and the other text fields empty.
        /// </summary>
        public static moeda getCorrentista()
        {
            return new moeda("-1", CORRENTISTA, string.Empty, "1", string.Empty, string.Empty, string.Empty);
        }

        public int Cod_moeda
        {
            get => cod_moeda;
            set => cod_moeda = value;
        }

        public string Desc_moeda
        {
            get => desc_moeda;
            set => desc_moeda = value;
        }

        public string Cod_sat
        {
            get => cod_sat;
            set => cod_sat = value;
        }

        public bool Ativo
        {
            get => ativo;
            set => ativo = value;
        }

        public string SitefFuncao { get => sitefFuncao; set => sitefFuncao = value; }

        public decimal Alteracao { get => alteracao; set => alteracao = value; }

        public moeda()
        {
        }

        /// <summary>
        /// Defaults ativo to "1" and leaves sitefFuncao empty. The empty nuvemId and alteracao
        /// texts fail to parse, which leaves both at 0.
        /// </summary>
        public moeda(string cod_moeda, string desc_moeda, string cod_sat) : this(cod_moeda, desc_moeda, cod_sat, "1", "", "", "")
        {
        }

        public moeda(string cod_moeda, string desc_moeda, string cod_sat, string ativo, string sitefFuncao, string nuvemId, string alteracao)
        {
            int.TryParse(cod_moeda, out this.cod_moeda);
            this.desc_moeda = desc_moeda;
            this.cod_sat = cod_sat;
            this.ativo = util.Boolean(ativo);
            this.sitefFuncao = sitefFuncao;
            int.TryParse(nuvemId, out this.nuvemId);
            decimal.TryParse(alteracao, out this.alteracao);
        }

        public object getCodigo()
        {
            return cod_moeda;
        }

        /// <summary>
        /// Returns null when the row's table has no desc_moeda column, and getMoedas then fills its
        /// list with one null per row. Otherwise all seven columns must exist.
        /// </summary>
        public static moeda retornaUm(DataRow row)
        {
            if (row.Table.Columns.Contains("desc_moeda"))
                return new moeda(row["cod_moeda"].ToString(), row["desc_moeda"].ToString(),
                    row["cod_sat"].ToString(), row["ativo"].ToString(), row["sitef_funcao"].ToString(), row["nuvemId"].ToString(), row["alteracao"].ToString());
            else
                return null;
        }

        public static List<moeda> getMoedas(DataTable table)
        {
            var list = new List<moeda>();
            foreach (DataRow row in table.Rows)
            {
                list.Add(retornaUm(row));
            }
            return list;
        }

        /// <summary>
        /// Needs both the -1 code and the exact CORRENTISTA text, so a row that only reuses the
        /// name does not match.
        /// </summary>
        public bool Correntista()
        {
            return cod_moeda == -1 && desc_moeda == CORRENTISTA;
        }

        /// <summary>
        /// PIX matches any sitefFuncao that contains PIX, while Mercado_Pago below needs the exact
        /// text.
        /// </summary>
        public bool PIX => sitefFuncao.Contains("PIX");

        /// <summary>
        /// True for an all-integer sitefFuncao such as "3" or for "CARTDIGI". False for empty text
        /// or any other text, such as "PIX".
        /// </summary>
        public bool SiTEF()
        {
            if (sitefFuncao != String.Empty)
            {
                if (int.TryParse(sitefFuncao, out _))
                    return true;

                return sitefFuncao == "CARTDIGI";
            }

            return false;
        }

        public bool PagamentoIntegrado => SmartTEF || Mercado_Pago;

        public bool Mercado_Pago => sitefFuncao == "PIX";

        public bool SmartTEF => sitefFuncao == "SmartTEF";

        public bool CombinaInteiro(string name)
        {
            return util.getStringNoAccents(desc_moeda, true, false, false).ToLower() == util.getStringNoAccents(name, true, false, false).ToLower();
        }

        /// <summary>
        /// Matches when any space-separated word of desc_moeda equals any word of name, after both
        /// pass through the same accent stripping and lowercasing that CombinaInteiro uses.
        /// </summary>
        public bool CombinaPalavra(string name)
        {
            string[] a = util.getStringNoAccents(desc_moeda, true, false, false).ToLower().Split(' ');
            string[] b = util.getStringNoAccents(name, true, false, false).ToLower().Split(' ');

            foreach (var itemA in a)
            {
                foreach (var itemB in b)
                {
                    if (itemA == itemB)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        public int NuvemId { get => nuvemId; set => nuvemId = value; }

        [JsonProperty(PropertyName = "lojaId")]
        public int lojaId {get;set;}

        /// <summary>
        /// Maps cod_sat to the moedaTipoId sent in JSON: "01" gives 1, "04" gives 2, "03" gives 3,
        /// "11" gives 4 and "17" gives 5, and any other code falls back to 1.
        /// </summary>
        [JsonProperty(PropertyName = "moedaTipoId")]
        public int nuvem_moedaTipoId
        {
            get
            {
                switch (cod_sat)
                {
                    case "01":
                        return 1;
                    case "03":
                        return 3;
                    case "04":
                        return 2;
                    case "11":
                        return 4;
                    case "17":
                        return 5;
                    default:
                        return 1;
                }
            }
        }
    }
}
