/*
 * Helpers shared by fiscal document XML builders: turning a written memory stream into an
 * XmlDocument, picking the CNPJ or CPF tag by document length, cleaning and truncating text,
 * formatting numbers and dates, and writing elements only when they carry a value.
 */
using System;
using System.Xml;
using System.IO;
using BLL;
using AcessoBD;
using CustomControls;

namespace CTRL
{
    /// <summary>Herança base para classes relacionadas a XML.</summary>
    public abstract class NFXml {
        /// <summary>Converte a stream para um documento XMLdocument.</summary>
        public XmlDocument streamToDocument(MemoryStream objStream)
        {
            objStream.Flush();
            // A writer leaves the stream at its end; without rewinding, Load would find nothing to
            // read.
            objStream.Position = 0;
            XmlDocument objDoc = new XmlDocument();
            objDoc.Load(objStream);
            return objDoc;
        }

        public string tagCNPJ_CPF(cliente objCliente)
        {
            return tagCNPJ_CPF(objCliente.Cpf_cli);
        }

        public string tagCNPJ_CPF(string cpf_cnpj)
        {
            // Anything longer than 11 characters is treated as CNPJ, so an 11-digit number gives
            // "CPF" and a 14-digit one "CNPJ".
            return (cpf_cnpj.Length > 11) ? "CNPJ" : "CPF";
        }

        protected string formataString(string str)
        {
            // Only this overload trims the cleaned text; the length-limited one doesn't.
            if (str == null || str == string.Empty)
                return string.Empty;
            return util.getStringNFe(str).Trim();
        }
        
        protected string formataString(string str, int lenght)
        {
            if (string.IsNullOrEmpty(str))
                return string.Empty;
            // Truncation happens after cleaning, so the limit applies to the cleaned text: 60
            // cleaned characters with a limit of 50 keep the first 50.
            string strRetorno = util.getStringNoEmoj(util.getStringNFe(str));
            if (strRetorno.Length > lenght)
                strRetorno = strRetorno.Substring(0, lenght);
            return strRetorno;
        }

        protected string formataDecimal(decimal valor)
        {
            return util.FormtaBD(valor);
        }

        protected decimal multiplica(decimal valor, decimal aliquota)
        {
            // Applies a percentage and rounds to two places with Math.Round's default banker's
            // rounding: 33.33 at 18 gives 5.9994, stored as 6.00.
            return Math.Round((valor * aliquota) / 100, 2);
        }

        protected string formataDecimal(decimal valor, int nDecimal)
        {
            // The format gets nDecimal zeros after the point, so 3 gives "0.000".
            return util.FormtaBD(valor, "0." + string.Empty.PadLeft(nDecimal, '0'));
        }

        protected string formataDataFuso(DateTime data)
        {
            // The zzz part adds the local offset, such as "-03:00".
            return data.ToString("yyyy-MM-ddTHH:mm:sszzz");
        }

        protected string formataData(DateTime data)
        {
            return data.ToString("yyyy-MM-dd");
        }

        protected void WriteElementStringNotEmpty(XmlWriter writer, string tag, string value)
        {
            if (!string.IsNullOrEmpty(value))
                writer.WriteElementString(tag, value);
        }

        protected void WriteElementStringNotZero(XmlWriter writer, string tag, string value)
        {
            // Compared as text with "0.00", so only zeros formatted with two decimals are skipped;
            // "0" or "0.000" are still written.
            if (value != "0.00")
                writer.WriteElementString(tag, value);
        }
    }
}
