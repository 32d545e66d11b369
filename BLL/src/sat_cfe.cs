/*
 * Represents one fiscal coupon, either a SAT CF-e or an NFC-e, loaded from a database row, a
 * pipe-delimited QR code string or the coupon XML. setXml reads CFe or CFeCanc XML, builds the QR
 * code text and assigns it through Qr_code. The Qr_code setter runs carregaDados, which fills the
 * access key, emission date, total and CPF/CNPJ. setNFCeXml fills the same fields directly from
 * NFC-e or cancellation event XML. The loaded XmlDocument is kept for getXML and NSP_MOV_Arquivo,
 * so one of the XML loaders must run before either of them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace BLL
{
    public class sat_cfe : IEquatable<sat_cfe>
    {
        private Int32 id;
        private bool cancelamento;
        private Int32 sessao;
        private Int32 sat_numero;
        private Int32 cfe_numero;
        private string qr_code; //Chave de acesso do Cupom Fiscal Eletrônico – SAT
        private DateTime data_emissao;
        private bool cancelado;
        private bool consulta;

        private XmlDocument objXmlCFe;
        private string chaveConsulta;
        private int nsp;
        private int mov; //Número seqüencial do movimento (equivalente ao número da NFC-e)
        private string valorTotalCFe;
        private string CPFCNPJvalue;
        /// <summary>
        /// The XML loaders set this flag. It is true for every NFC-e, and for SAT XML only when the
        /// issuer CNPJ equals one of two fixed values. NSP_MOV_Arquivo does nothing while it is
        /// false.
        /// </summary>
        private bool pallas;

        public Int32 Id
        {
            get { return id; }
            set { id = value; }
        }
        public bool Cancelamento
        {
            get { return cancelamento; }
            set { cancelamento = value; }
        }
        public Int32 Sessao
        {
            get { return sessao; }
            set { sessao = value; }
        }
        public Int32 Sat_numero
        {
            get { return sat_numero; }
            set { sat_numero = value; }
        }
        public Int32 Cfe_numero
        {
            get { return cfe_numero; }
            set { cfe_numero = value; }
        }
        public string Qr_code
        {
            get { return qr_code; }
            // Every assignment reparses the text. The value needs at least four '|'-separated
            // parts, with the second in yyyyMMddHHmmss form, or carregaDados throws partway
            // through.
            set
            {
                qr_code = value;
                carregaDados();                
            }
        }
        public DateTime Data_emissao
        {
            get { return data_emissao; }
            set { data_emissao = value; }
        }
        public bool Cancelado
        {
            get { return cancelado; }
            set { cancelado = value; }
        }
        public bool Consulta
        {
            get { return consulta; }
            set { consulta = value; }
        }
        public XmlDocument ObjXmlCFe
        {
            get { return objXmlCFe; }
        }
        public string ChaveConsulta
        {
            get { return chaveConsulta; }
            set { chaveConsulta = value; }
        }
        public int Nsp
        {
            get { return nsp; }
            set { nsp = value; }
        }
        public int Mov
        {
            get { return mov; }
        }
        public string ValorTotalCFe
        {
            get { return valorTotalCFe; }
            set { valorTotalCFe = value; }
        }
        public string CPFCNPJValue
        {
            get { return CPFCNPJvalue; }
            set { CPFCNPJvalue = value; }
        }
        public bool Pallas
        {
            get { return pallas; }
        }

        public sat_cfe()
        {
        }

        public sat_cfe(string xml)
        {
            setXml(xml);
        }

        public sat_cfe(string id, string cancelamento, string sessao, string sat_numero, string cfe_numero, 
            string qr_code, string data_emissao, string cancelado)
        {
            // A failed parse leaves the numeric field at zero. Qr_code is assigned through the
            // property so that carregaDados runs. data_emissao is set after that, so the row's
            // date overrides the date taken from the QR code, and an unparsable row date becomes
            // DateTime.MinValue.
            Int32.TryParse(id, out this.id);
            this.cancelamento = util.Boolean(cancelamento);
            Int32.TryParse(sessao, out this.sessao);
            Int32.TryParse(sat_numero, out this.sat_numero);
            Int32.TryParse(cfe_numero, out this.cfe_numero);
            Qr_code = qr_code;
            DateTime.TryParse(data_emissao, out this.data_emissao);
            this.cancelado = util.Boolean(cancelado);
        }

        public static List<sat_cfe> retornaSAT_CFes(DataTable table)
        {
            List<sat_cfe> lista = new List<sat_cfe>();
            foreach (DataRow row in table.Rows)
            {
                lista.Add(retornaSAT_CFe(row));
            }
            return lista;
        }

        public static sat_cfe retornaSAT_CFe(DataRow row)
        {
            // A null database value becomes an empty string here. The TryParse calls turn an empty
            // string into zero, but an empty qr_code makes carregaDados throw.
            return new sat_cfe(row["id"].ToString(), row["cancelamento"].ToString(), row["sessao"].ToString(),
                row["sat_numero"].ToString(), row["cfe_numero"].ToString(), row["qr_code"].ToString(),
                row["data_emissao"].ToString(), row["cancelado"].ToString());
        }

        private void carregaDados()
        {
            // Example: for "K|<dEmi><hEmi>|10.00|<doc>|<sig>", chaveConsulta becomes "K", the 14
            // digits become the date, "10.00" becomes the total and <doc> becomes the CPF/CNPJ.
            // The fifth part is not read.
            string [] q = qr_code.Split('|');
            chaveConsulta = q[0];
            /* yyyyMMddHHmmss */
            data_emissao = DateTime.ParseExact(q[1], "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            valorTotalCFe = q[2];
            CPFCNPJvalue = q[3];
        }

        /// <summary>
        /// Selects the XML root path. setXml must set cancelamento before calling this, and
        /// NSP_MOV_Arquivo reuses the same path.
        /// </summary>
        public string getPathTag()
        {
            if (cancelamento)
            {
                return "/CFeCanc/";
            }
            return "/CFe/";
        }

        public void setNFCeXml(string xml)
        {
            objXmlCFe = new XmlDocument();
            objXmlCFe.LoadXml(xml);

            XmlNode tpEvento = objXmlCFe.SelectSingleNode("/procEventoNFe/evento/infEvento/tpEvento");
            // Only a cancellation event whose tpEvento is 110111 takes the short branch below. Any
            // other document is read as an nfeProc.
            cancelamento = tpEvento != null && tpEvento.InnerText == "110111";

            if (cancelamento)
            {
                chaveConsulta = objXmlCFe.SelectSingleNode("/procEventoNFe/evento/infEvento/chNFe").InnerText;

                string dhEvento = objXmlCFe.SelectSingleNode("/procEventoNFe/evento/infEvento/dhEvento").InnerText;

                // The series and number are taken from fixed positions of the access key, so the
                // key must be at least 34 characters long. This branch leaves the total, CPF/CNPJ
                // and qr_code unset.
                string sat_numero_txt = chaveConsulta.Substring(22, 3);
                string cfe_numero_txt = chaveConsulta.Substring(25, 9);

                sat_numero = Convert.ToInt32(sat_numero_txt);
                cfe_numero = Convert.ToInt32(cfe_numero_txt);
                data_emissao = Convert.ToDateTime(dhEvento);
                pallas = true;
                return;

            }

            string pathTag = "/nfeProc/NFe/infNFe/";
            string serie = objXmlCFe.SelectSingleNode(pathTag + "ide/serie").InnerText;
            /* esse valor é sem zeros na frente */
            string nNF = objXmlCFe.SelectSingleNode(pathTag + "ide/nNF").InnerText;
            string dhEmi = objXmlCFe.SelectSingleNode(pathTag + "ide/dhEmi").InnerText;
            // Each SelectSingleNode(...).InnerText call throws NullReferenceException when its tag
            // is absent.
            chaveConsulta = objXmlCFe.SelectSingleNode("/nfeProc/protNFe/infProt/chNFe").InnerText;
            CPFCNPJvalue = util.getNodeText(objXmlCFe, pathTag + "dest/CPF") + util.getNodeText(objXmlCFe, pathTag + "dest/CNPJ");
            valorTotalCFe = objXmlCFe.SelectSingleNode(pathTag + "total/ICMSTot/vNF").InnerText;

            pallas = true;

            sat_numero = Convert.ToInt32(serie);
            cfe_numero = Convert.ToInt32(nNF);
            // Convert.ToDateTime parses with the current culture, and a dhEmi that carries a UTC
            // offset is converted to local time.
            data_emissao = Convert.ToDateTime(dhEmi);

        }

        /// <summary>
        /// ATENÇÃO: Essa rotina só funciona após Envio Normal, Contingência OffLine ou Retorno de Contingência OffLine
        /// </summary>
        public void setXml(string xml)
        {
            objXmlCFe = new XmlDocument();
            objXmlCFe.LoadXml(xml);

            // A document without a /CFe root is treated as a cancellation and read under
            // /CFeCanc/.
            cancelamento = (objXmlCFe.SelectSingleNode("/CFe") == null);
            string pathTag = getPathTag();
            string nserieSAT = objXmlCFe.SelectSingleNode(pathTag + "infCFe/ide/nserieSAT").InnerText;
            string nCFe = objXmlCFe.SelectSingleNode(pathTag + "infCFe/ide/nCFe").InnerText;
            string dEmi = objXmlCFe.SelectSingleNode(pathTag + "infCFe/ide/dEmi").InnerText;
            string hEmi = objXmlCFe.SelectSingleNode(pathTag + "infCFe/ide/hEmi").InnerText;
            string Id = objXmlCFe.SelectSingleNode(pathTag + "infCFe").Attributes["Id"].Value;
            string vCFe = objXmlCFe.SelectSingleNode(pathTag + "infCFe/total/vCFe").InnerText;
            string assinaturaQRCODE = objXmlCFe.SelectSingleNode(pathTag + "infCFe/ide/assinaturaQRCODE").InnerText;

            // This local variable hides the CPFCNPJvalue field. The field is filled later, when
            // carregaDados parses the QR code built below.
            string CPFCNPJvalue = util.getNodeText(objXmlCFe, pathTag + "infCFe/dest/CPF") + util.getNodeText(objXmlCFe, pathTag + "infCFe/dest/CNPJ");

            // Builds the layout that carregaDados reads: Id|dEmi+hEmi|vCFe|CPF/CNPJ|signature.
            // dEmi and hEmi join to form the 14-digit yyyyMMddHHmmss date.
            string qr_code = Id + "|" + dEmi + hEmi + "|" + vCFe + "|" + CPFCNPJvalue + "|" + assinaturaQRCODE;

            sat_numero = Convert.ToInt32(nserieSAT);
            cfe_numero = Convert.ToInt32(nCFe);

            string CNPJ = objXmlCFe.SelectSingleNode(pathTag + "infCFe/ide/CNPJ").InnerText;
            pallas = (CNPJ == "02500781000109" || CNPJ == "34864549000146");

            // This assignment must follow the reads above, because the setter runs carregaDados,
            // which sets chaveConsulta, data_emissao, valorTotalCFe and CPFCNPJvalue from the
            // string.
            this.Qr_code = qr_code;
        }

        public string getXML()
        {
            // Serializes the loaded document as indented UTF-8 text. An XmlException is swallowed
            // and the method returns an empty string, but a null document is not caught.
            string stringXML = string.Empty;
            MemoryStream ms = new MemoryStream();
            XmlTextWriter xw = new XmlTextWriter(ms, Encoding.UTF8);
            try
            {
                xw.Formatting = Formatting.Indented;

                objXmlCFe.WriteContentTo(xw);

                xw.Flush();
                ms.Flush();

                ms.Position = 0;
                stringXML = new StreamReader(ms).ReadToEnd();
            }
            catch (XmlException)
            {

            }
            ms.Close();
            xw.Close();
            return stringXML;
        }

        /// <summary>
        /// Hashes this instance's own numbers; the argument x is not read.
        /// </summary>
        public int GetHashCode(sat_cfe x)
        {
            return sat_numero.GetHashCode() ^ cfe_numero.GetHashCode();
        }

        public override int GetHashCode()
        {
            return sat_numero.GetHashCode() ^ cfe_numero.GetHashCode();
        }

        public bool Equals(sat_cfe y)
        {
            // y must not be null, because its fields are read directly.
            return sat_numero == y.sat_numero && cfe_numero == y.cfe_numero;
        }

        public void NSP_MOV_Arquivo()
        {
            // Skipped for cancellations, for coupons where pallas is false, and whenever nsp is
            // already non-zero.
            if (this.cancelamento || nsp != 0 || !pallas) { return; }

            string[] inf = objXmlCFe.SelectSingleNode(getPathTag() + "infCFe/infAdic/infCpl").InnerText.Split(' ');
            for (int i = 0; i < inf.Length; i++)
            {
                // Each value is the token after a label, cut at its first newline. Example: infCpl
                // "NSP: 12 MOV: 34\nxyz" splits into NSP:, 12, MOV: and 34\nxyz, giving nsp 12 and
                // mov 34. A label that is the last token gets an empty value, and Convert.ToInt32
                // rejects that with FormatException.
                string value = (i <= inf.Length - 2 ? inf[i + 1].Trim().Split('\n')[0] : string.Empty);

                if (inf[i] == "NSP:")
                {
                    nsp = Convert.ToInt32(value);
                }
                else if (inf[i] == "MOV:")
                {
                    mov = Convert.ToInt32(value);
                }
            }
        }
    }
}
