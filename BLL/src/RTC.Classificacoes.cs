/*
 * Looks up the tax classification record for a CST code and a classification code, using the CST
 * list that getRTC_CSTs returns. RTC_CST holds one CST with its flags, validity dates and its own
 * list of ClassificacoesTributarias. getCClassTrib first finds the CST and then searches only that
 * CST's list, so a classification code stored under a different CST is never matched. Both lookups
 * use exact, case-sensitive string equality and take the first match. A miss at either step throws
 * an Exception whose message names the missing code.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Reforma Tributária do Consumo (BETA)
    /// </summary>
    public partial class RTC
    {
        /// <summary>
        /// Codes must be passed in the same text form as they are stored, because no trimming or
        /// padding is applied. For example, "000" does not match "0".
        /// </summary>
        public static ClassificacoesTributarias getCClassTrib(string cst, string cClassTrib)
        {
            RTC_CST objCST = getRTC_CSTs().Where(r=> r.Cst == cst).FirstOrDefault();
            if (objCST == null)
            {
                throw new Exception("Erro no preenchimento dos campos da Reforma Tributária.\nCST " + cst + " não encontrado");
            }

            // If the matched CST has a null ClassificacoesTributarias list, Where throws
            // ArgumentNullException here instead of the descriptive message below.
            ClassificacoesTributarias objClassTrib = objCST.ClassificacoesTributarias.Where(ct => ct.CodClassTrib == cClassTrib).FirstOrDefault();
            if (objClassTrib == null)
            {
                throw new Exception("Erro no preenchimento dos campos da Reforma Tributária.\n" +
                    "Classificação Tributária " + cClassTrib + " não encontrada para o CST " + cst);
            }
            return objClassTrib;
        }
    }

    public class RTC_CST
    {
        public string Cst { get; set; }
        public string NomeCst { get; set; }
        public bool IndExigeTrib { get; set; }
        public bool IndMonofasica { get; set; }
        public bool IndReducaoAliq { get; set; }
        public bool IndDiferimento { get; set; }
        public DateTime DthPublicacao { get; set; }
        public DateTime DthIniVig { get; set; }
        public DateTime DthFimVig { get; set; }
        public DateTime CtrDthInc { get; set; }
        public bool IndReducaoBc { get; set; }
        public bool IndTransferenciaCred { get; set; }
        public bool IndNfe { get; set; }
        public bool IndNfce { get; set; }
        public bool IndCte { get; set; }
        public bool IndCteos { get; set; }
        public bool IndBpe { get; set; }
        public bool IndNf3e { get; set; }
        public bool IndNfcom { get; set; }
        public bool IndNfse { get; set; }
        public bool IndBpetm { get; set; }

        /// <summary>
        /// getCClassTrib searches this list after the CST matches, so an empty list makes every
        /// classification lookup for this CST fail.
        /// </summary>
        public List<ClassificacoesTributarias> ClassificacoesTributarias { get; set; }
    }

    public class ClassificacoesTributarias
    {
        public string CodClassTrib { get; set; }
        public string NomeClassTrib { get; set; }
        public bool IndTribRegular { get; set; }
        public bool IndPermiteCredPres { get; set; }
        public int PercRedIbs { get; set; }
        public int PercRedCbs { get; set; }
        public DateTime DthPublicacao { get; set; }
        public DateTime DthIniVig { get; set; }
        public DateTime DthFimVig { get; set; }
        public DateTime CtrDthInc { get; set; }
        public bool IndReducaoBc { get; set; }
        /// <summary>
        /// getCClassTrib does not read this field. A classification is matched by which RTC_CST
        /// list contains it, not by this value.
        /// </summary>
        public string Cst { get; set; }
        public bool IndMonoRetem { get; set; }
        public bool IndMonoRet { get; set; }
        public bool IndMonoDif { get; set; }
        public string NomeReduzido { get; set; }
        public bool IndMonoVal { get; set; }
        public bool IndNfe { get; set; }
        public bool IndNfce { get; set; }
        public bool IndCte { get; set; }
        public bool IndCteos { get; set; }
        public bool IndBpe { get; set; }
        public bool IndNf3e { get; set; }
        public bool IndNfcom { get; set; }
        public bool IndNfse { get; set; }
        public bool IndBpetm { get; set; }
        public bool IndBpeta { get; set; }
        public bool IndNfag { get; set; }
        public bool IndNfsvia { get; set; }
        public bool IndNfabi { get; set; }
        public string NroAnexo { get; set; }
        public string TexUrlLegislacao { get; set; }
        public bool PossuiIndDfe { get; set; }
    }
}
