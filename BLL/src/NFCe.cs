/*
 * Plain data holder with auto-properties only: integer identifiers, an emission timestamp, a
 * decimal total, status text, and several XML strings and URLs. It has no logic or validation, so
 * any consistency between these values is kept by the code that fills it.
 */
using System;

namespace BLL
{
    public class NFCe
    {
        public int id { get; set; }
        public int serie { get; set; }
        public int nNF { get; set; }
        public int cNF { get; set; }
        public string chNFe { get; set; }
        public DateTime dhEmi { get; set; }
        public decimal vNF { get; set; }
        public string cStat { get; set; }
        public string nProt { get; set; }
        public string xMotivo { get; set; }
        public string xmlUrl { get; set; }
        public string xmlCancelamentoUrl { get; set; }
        public string xmlProcNFe { get; set; }
        public string xmlCancelamentoProcNFe { get; set; }
        public string xmlInutilizacaoProc { get; set; }
    }
}
