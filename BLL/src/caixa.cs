/*
 * Holds one opening of a numbered till: its operator, status, opening and next values, dates,
 * notes and the per-currency amounts given at closing. Instances are built from a data row, and
 * the per-currency list must be set before any total is read. The totals add up the informed
 * amount, the system amount and their difference. Newtonsoft serialization is opt-in, so only
 * members marked with JsonProperty are written. Some of these are computed from the row data, such
 * as the UTC dates and the ids taken from the operator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Newtonsoft.Json;

namespace BLL
{
    /// <summary>
    /// Opt-in means private fields marked with JsonProperty are written as well, and every unmarked
    /// member is left out.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class caixa : iCodigo
    {
        //ATRIBUTO
        [JsonProperty(PropertyName = "abertura")]
        private string num_abt_cx;
        public string Num_abt_cx { get { return num_abt_cx; } set { num_abt_cx = value; } }

        /// <summary>
        /// False when the opening number holds a comma, which can happen because the constructor
        /// only strips parentheses. A null num_abt_cx throws here.
        /// </summary>
        public bool Instancia { get { return !num_abt_cx.Contains(","); } }

        //ATRIBUTO
        private int cod_func;
        public int Cod_func { get { return cod_func; } set { cod_func = value; } }     

        //ATRIBUTO
        private cliente objFunc;
        public cliente ObjFunc { get { return objFunc; } set { objFunc = value; } }

        //ATRIBUTO
        [JsonProperty(PropertyName = "numero")]
        private int num_cx;
        public int Num_cx { get { return num_cx; } set { num_cx = value; } }

        [JsonProperty(PropertyName = "status")]
        private int stt_cx;
        public int Stt_cx { get { return stt_cx; } set { stt_cx = value; } }
        
        [JsonProperty(PropertyName = "valor_inicial")]
        private decimal vlr_ini_cx;
        public decimal Vlr_ini_cx { get { return vlr_ini_cx; } set { vlr_ini_cx = value; } }

        private DateTime dt_ini_cx;
        public DateTime Dt_ini_cx { get { return dt_ini_cx; } set { dt_ini_cx = value; } }

        private DateTime dt_fim_cx;
        public DateTime Dt_fim_cx { get { return dt_fim_cx; } set { dt_fim_cx = value; } }

        [JsonProperty(PropertyName = "valor_proximo")]
        private decimal vlr_proximo_cx;
        public decimal Vlr_proximo_cx { get { return vlr_proximo_cx; } set { vlr_proximo_cx = value; } }

        [JsonProperty(PropertyName = "valores")]
        private List<caixaInfo> objValoresInformados;
        public List<caixaInfo> ObjValoresInformados { get { return objValoresInformados; } set { objValoresInformados = value; } }

        [JsonProperty(PropertyName = "observacao")]
        private string obs_cx;
        public string Obs_cx { get { return obs_cx; } set { obs_cx = value; } }

        private long nuvemId;
        public long NuvemId { get { return nuvemId; } set { nuvemId = value; } }

        private bool nuvemFechado;
        public bool NuvemFechado { get { return nuvemFechado; } set { nuvemFechado = value; } }

        //CONSTRUTOR
        public caixa(string num_abt_cx, string cod_func, cliente objFunc, string num_cx, string stt_cx, string vlr_ini_cx, string dt_ini_cx, string dt_fim_cx, string vlr_proximo_cx, string obs_cx, string nuvemId, bool nuvemFechado)
        {
            // "(12,3)" is stored as "12,3", so Instancia becomes false. Every TryParse that fails
            // leaves 0, MinValue or 0L in place.
            this.num_abt_cx = num_abt_cx.Replace("(", string.Empty).Replace(")", string.Empty); int.TryParse(cod_func, out this.cod_func);
            this.objFunc = objFunc; int.TryParse(num_cx, out this.num_cx);
            int.TryParse(stt_cx, out this.stt_cx); decimal.TryParse(vlr_ini_cx, out this.vlr_ini_cx);
            DateTime.TryParse(dt_ini_cx, out this.dt_ini_cx); DateTime.TryParse(dt_fim_cx, out this.dt_fim_cx);
            decimal.TryParse(vlr_proximo_cx, out this.vlr_proximo_cx); this.obs_cx = obs_cx;
            long.TryParse(nuvemId, out this.nuvemId); this.nuvemFechado = nuvemFechado;
        }

        //RETORNA CAIXA
        public static caixa retornaCaixa(DataRow row)
        {
            // The row must also carry the columns cliente.retornaCliente reads. The flag goes
            // through FormataBD.Boolean rather than a parse.
            return new caixa(row["num_abt_cx"].ToString(), row["cod_func"].ToString(),//cod_func
                             cliente.retornaCliente(row),
                             row["num_cx"].ToString(), row["stt_cx"].ToString(),
                             row["vlr_ini_cx"].ToString(), row["dt_ini_cx"].ToString(),
                             row["dt_fim_cx"].ToString(), row["vlr_proximo_cx"].ToString(),
                             row["obs_cx"].ToString(), row["nuvemIdCaixa"].ToString(), BLL.FormataBD.Boolean(row["nuvemFechado"]));
        }

        /// <summary>
        /// Returns true at the first entry with a nonzero informed value, and false for an empty
        /// list. ObjValoresInformados has to be assigned first because the constructor never sets
        /// it.
        /// </summary>
        public bool getImprimeDiferenca()
        {
            foreach (var item in this.ObjValoresInformados)
            {
                if (item.ValorInformado != 0)
                    return true;
            }

            return false;
        }

        public decimal getTotalInformado()
        {
            // Sum over an empty list is 0.
            return ObjValoresInformados.Sum(x => x.ValorInformado);
        }

        public decimal getTotalSistema()
        {
            return ObjValoresInformados.Sum(x => x.ValorSistema);
        }

        public decimal getTotalDiferenca()
        {
            // Each Diferenca is informed minus system, so this equals getTotalInformado() minus
            // getTotalSistema().
            return ObjValoresInformados.Sum(x => x.Diferenca);
        }

        public string getNumero()
        {
            // num_cx 3 gives "CX3" with no space. num_cx 0 with an operator named ANA gives "CX
            // ANA", and with no operator it gives an empty string.
            if (this.num_cx == 0)
            {
                if (this.objFunc == null)
                    return string.Empty;
                else
                    return "CX " + this.ObjFunc.Nome_cli;
            }

            else
                return "CX" + this.num_cx.ToString();
        }

        /// <summary>
        /// The key exposed through iCodigo is the cleaned opening number string.
        /// </summary>
        public object getCodigo()
        {
            return this.num_abt_cx;
        }
        
        [JsonProperty(PropertyName = "id")]
        public string nuvem_id { get { return this.nuvemId <= 0 ? null : this.nuvemId.ToString(); } }

        [JsonProperty(PropertyName = "equipamentoId")]
        public int equipamentoId { get; set; }

        [JsonProperty(PropertyName = "lojaId")]
        public int lojaId { get; set; }
        
        [JsonProperty(PropertyName ="operadorId")]
        public int operadorId { get { return objFunc.NuvemId; } }

        [JsonProperty(PropertyName = "ultimo_mov")]
        public int nuvem_ultimo_mov { get; set; }

        [JsonProperty(PropertyName = "aberto_em")]
        public DateTime nuvem_aberto_em { get { return dt_ini_cx.ToUniversalTime(); } }

        [JsonProperty(PropertyName = "fechado_em")]
        public DateTime nuvem_fechado_em { get { return dt_fim_cx.ToUniversalTime(); } }
    }
}
