/*
 * Holds one currency line of a till closing: the amount the operator reported, the amount the
 * system counted, and their difference. The list of lines is built from a table whose columns hold
 * both amounts, and only the marked members go into JSON.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;

namespace BLL
{
    [JsonObject(MemberSerialization.OptIn)]
    public class caixaInfo
    {
        private moeda objMoeda;
        public moeda ObjMoeda { get { return objMoeda; } set { objMoeda = value; } } 

        public string Desc_moeda { get { return ObjMoeda.Desc_moeda; } }

        [JsonProperty(PropertyName = "valor_informado")]
        private decimal valorInformado;
        public decimal ValorInformado { get { return valorInformado; } set { valorInformado = value; } }

        [JsonProperty(PropertyName = "valor_contabilizado")]
        private decimal valorSistema;
        public decimal ValorSistema { get { return valorSistema; } set { valorSistema = value; } }

        /// <summary>
        /// Positive when more was reported than counted: 100 reported against 90 counted gives 10.
        /// </summary>
        public decimal Diferenca { get { return this.valorInformado - this.ValorSistema; } }

        public caixaInfo(moeda objMoeda, string informado, string sistema)
        {
            this.objMoeda = objMoeda;
            decimal.TryParse(informado, out this.valorInformado);
            decimal.TryParse(sistema, out this.valorSistema);
        }

        /// <summary>
        /// Positional form: columns 0 and 1 go to moeda and column 2 is the system value, while the
        /// informed value stays 0. Convert.ToDecimal throws on non-numeric text, unlike the
        /// TryParse path.
        /// </summary>
        public caixaInfo(DataRow row)
        {
            this.ObjMoeda    = new moeda(row[0].ToString(), row[1].ToString(),string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            this.ValorSistema = Convert.ToDecimal(row[2].ToString());
        }

        public static List<caixaInfo> retornaCaixaInfos(DataTable tabela)
        {
            List<caixaInfo> lista = new List<caixaInfo>();

            foreach (DataRow row in tabela.Rows)
            {
                // An empty table gives an empty list.
                lista.Add(retornaCaixaInfo(row));
            }

            return lista;
        }

        private static caixaInfo retornaCaixaInfo(DataRow row)
        {
            // Reads columns by name, informado and sistema, plus whatever moeda.retornaUm needs
            // from the same row.
            return new caixaInfo(BLL.moeda.retornaUm(row), row["informado"].ToString(),
                                 row["sistema"].ToString());
        }

        [JsonProperty(PropertyName = "moedaId")]
        public int nuvem_recebidoEm { get { return objMoeda.NuvemId; } }
    }
}
