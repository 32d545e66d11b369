/*
 * Base controller for signed fiscal XML. It holds environment, state, emitter and a signing
 * certificate that is resolved on first use. It can sign one element with an enveloped XML-DSig
 * signature using SHA-1 digests, and validate a document against a cached XSD. The constructor
 * reads all settings from configuration. The Certificado getter picks or loads the certificate
 * once and refreshes the days-left count on every read. Validar resets sbValidacao, and
 * ValidationEventHandler appends translated messages to it, which are thrown together as one
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using BLL;

namespace CTRL
{
    public abstract class ControlerXML
    {
        #region Propriedades e Campos

        protected NFeTags.Ambiente ambiente;
        protected NFeTags.Estado estado;
        protected cliente objEmitente;
        /// <summary>
        /// Cached after the first read of Certificado; the setter replaces it.
        /// </summary>
        private X509Certificate2 certificado;

        /// <summary>
        /// A store serial number or a certificate file path; empty means the user is asked to
        /// choose.
        /// </summary>
        private string certificadoNumeroSerie;
        private string certificadoSenha;
        private long certificadoDiasValidade;

        public long CertificadoDiasValidade
        {
            get
            {
                return certificadoDiasValidade;
            }

            set
            {
                certificadoDiasValidade = value;
            }
        }

        /// <summary>
        /// Also false before Certificado has been read once, because the day count is only computed
        /// there.
        /// </summary>
        public bool AvisaValidade
        {
            get
            {
                return certificado != null && certificadoDiasValidade < 15;
            }
        }

        public X509Certificate2 Certificado
        {
            get
            {
                // Resolution happens once. Later reads reuse the cached certificate even if the
                // settings change.
                if (certificado == null)
                {
                    if (string.IsNullOrEmpty(certificadoNumeroSerie))
                        certificado = buscaNome();
                    else
                        certificado = buscaNroSerieArquivo(certificadoNumeroSerie, certificadoSenha);
                }

                // The cast truncates toward zero, so 14.9 days gives 14, and the count turns
                // negative once the certificate expires.
                certificadoDiasValidade = (long)(certificado.NotAfter - DateTime.Now).TotalDays;

                return certificado;
            }
            set { certificado = value; }
        }

        public NFeTags.Ambiente Ambiente
        {
            get { return ambiente; }
            set { ambiente = value; }
        }
        public NFeTags.Estado Estado
        {
            get { return estado; }
            set { estado = value; }
        }

        #endregion
        public ControlerXML(string certificadoNumeroSerie, string certificadoSenha)
        {
            this.certificadoNumeroSerie = certificadoNumeroSerie;
            this.certificadoSenha = certificadoSenha;

            objEmitente = CustomControls.Configuracao.objUser;
            ambiente = CustomControls.Configuracao.nfeAmbiente;
            // When IBS/CBS are shown, sets fisco.CClassTrib from the configured CST and cClassTrib
            // pair before any document is built.
            if (CustomControls.Configuracao.destacaIBSCBS())
                fisco.CClassTrib = RTC.getCClassTrib(CustomControls.Configuracao.RTC_CST, CustomControls.Configuracao.RTC_cClassTrib);

            // The development flag overrides the configured environment with homologation.
            if (CustomControls.Configuracao.DESENVOLVIMENTO)
                ambiente = NFeTags.Ambiente.Homologacao;
            estado = NFeTags.getEstado(objEmitente.Estado_cli);
            // Built once and reused both when reading schemas and when validating documents.
            eventHandler = new ValidationEventHandler(ValidationEventHandler);
        }

        #region getRandomCNF
        private Random random = new Random();
        /// <summary>
        /// The upper bound of Next is exclusive, so results run from 12345678 to 98765431 and
        /// always have eight digits. The shared Random avoids repeats from identical seeds within
        /// one instance.
        /// </summary>
        public string getRandomCNF()
        {
            return random.Next(12345678, 98765432).ToString();
        }
        #endregion

        #region getCertificados privates
        /// <summary>
        /// Shows a single-selection dialog over the usable certificates; closing it without a
        /// choice throws.
        /// </summary>
        private X509Certificate2 buscaNome()
        {
            X509Certificate2Collection objs = X509Certificate2UI.SelectFromCollection(getCertificados(), "Certificado(s) Digital(is) disponível(is)", "Selecione o Certificado Digital", X509SelectionFlag.SingleSelection);
            if (objs.Count == 0)
                throw new Exception("Nenhum certificado escolhido");
            return objs[0];
        }
        /// <summary>
        /// A store certificate whose SerialNumber string matches exactly wins. Otherwise the value
        /// is treated as a file path and opened with the password.
        /// </summary>
        private X509Certificate2 buscaNroSerieArquivo(string numeroSerie, string senha)
        {
            foreach (X509Certificate2 cert2 in getCertificados())
            {
                if (cert2.SerialNumber == numeroSerie)
                {
                    return cert2;
                }
            }
            if (File.Exists(numeroSerie))
                return new X509Certificate2(numeroSerie, senha);
            else throw new Exception("Nenhum certificado válido foi encontrado com o número de série informado: " + numeroSerie + " ou arquivo não existe!");
        }
        /// <summary>
        /// Keeps only current-user personal certificates that have a private key and are within
        /// their validity period right now.
        /// </summary>
        private static X509Certificate2Collection getCertificados()
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2Collection col = new X509Certificate2Collection();
            foreach (X509Certificate2 c in store.Certificates)
            {
                if (c.HasPrivateKey && c.NotAfter > DateTime.Now && c.NotBefore < DateTime.Now)
                {
                    col.Add(c);
                }

            }
            store.Dispose();
            return col;
        }
        #endregion

        #region getAllCertificados
        /// <summary>
        /// The leading empty row lets a bound list show no selection. The serial column is the
        /// value saved back as the serial number.
        /// </summary>
        public static DataTable getAllCertificados()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("nome", typeof(string));
            dt.Columns.Add("serial", typeof(string));
            dt.Rows.Add(new object[] { string.Empty, string.Empty });
            foreach (var item in getCertificados())
                dt.Rows.Add(new object[] { string.Format("NS: {0} NOME: {1} VALIDO: {2} ATÉ {3}", item.GetSerialNumberString(), item.FriendlyName, item.NotBefore, item.NotAfter), item.GetSerialNumberString() });
            return dt;
        }
        #endregion

        #region LerDispositivo
        /// <summary>
        /// Copies the provider and container of key and passes the PIN as the key password with
        /// NoPrompt, so no PIN dialog appears. An Exchange key maps to KeyNumber 1 and any other to
        /// 2. Any failure returns null.
        /// </summary>
        public RSACryptoServiceProvider LerDispositivo(RSACryptoServiceProvider key, string PIN)
        {
            try
            {
                CspParameters parms = new CspParameters(key.CspKeyContainerInfo.ProviderType, key.CspKeyContainerInfo.ProviderName);
                SecureString pwd = new SecureString();
                string s = PIN;
                for (int i = 0; i < s.Length; i++)
                {
                    char c = s[i];
                    pwd.AppendChar(c);
                }
                parms.ProviderName = key.CspKeyContainerInfo.ProviderName;
                parms.ProviderType = key.CspKeyContainerInfo.ProviderType;
                parms.KeyNumber = (key.CspKeyContainerInfo.KeyNumber == KeyNumber.Exchange) ? 1 : 2;
                parms.KeyContainerName = key.CspKeyContainerInfo.KeyContainerName;
                parms.KeyPassword = pwd;
                parms.Flags = CspProviderFlags.NoPrompt;

                return new RSACryptoServiceProvider(parms);
            }
            catch
            {
                return null;
            }
        }
        #endregion

        #region Assinar
        /// <summary>
        /// Exactly one element named refURI must exist, and it must carry an Id attribute. The
        /// reference points at "#" plus that Id, and the input document is mutated and returned.
        /// </summary>
        public XmlDocument Assinar(XmlDocument xmlDoc, string refURI)
        {
            XmlNodeList listSign = xmlDoc.GetElementsByTagName(refURI);
            if (listSign.Count == 0)
                throw new Exception("A tag de assinatura " + refURI + " inexiste");

            if (listSign.Count > 1)
                throw new Exception("A tag de assinatura " + refURI + " não é unica");


            KeyInfo KeyInfo = new KeyInfo();
            KeyInfoX509Data x509Data = new KeyInfoX509Data(Certificado);
            KeyInfo.AddClause(x509Data);


            // NF-e 4.00 requires SHA-1 digests and RSA-SHA1; net48 would otherwise default to SHA-256.
            Reference reference = new Reference() { DigestMethod = SignedXml.XmlDsigSHA1Url };
            reference.Uri = "#" + listSign[0].Attributes["Id"].InnerText;

            XmlDsigEnvelopedSignatureTransform envelop = new XmlDsigEnvelopedSignatureTransform();
            reference.AddTransform(envelop);

            XmlDsigC14NTransform c14 = new XmlDsigC14NTransform();
            reference.AddTransform(c14);

            SignedXml signedXml = new SignedXml(xmlDoc) { KeyInfo = KeyInfo, SigningKey = Certificado.GetRSAPrivateKey(), SignedInfo = { SignatureMethod = SignedXml.XmlDsigRSASHA1Url } };
            signedXml.AddReference(reference);



            signedXml.ComputeSignature();
            XmlElement sig = signedXml.GetXml();

            // The Signature element is appended as the last child of the document root, not inside
            // the signed element.
            xmlDoc.DocumentElement.AppendChild(xmlDoc.ImportNode(sig, true));

            return xmlDoc;
        }
        #endregion

        #region Validar

        /// <summary>
        /// Parsed schemas keyed by file path, so each XSD is read once per instance.
        /// </summary>
        private Dictionary<string, XmlSchema> schemas;
        StringBuilder sbValidacao;
        ValidationEventHandler eventHandler;

        /// <summary>
        /// Removes the namespace prefix from the message, and detects English text by "The " before
        /// rewording. The message is cut at " according" or " dependendo". The first quoted field
        /// name is then looked up in objDicCampos; for 'CRT' the name becomes its label and a hint
        /// line is appended.
        /// </summary>
        private void ValidationEventHandler(Object sender, ValidationEventArgs e)
        {
            sbValidacao.Append("\r\n");

            string msg = e.Message.Replace("http://www.portalfiscal.inf.br/nfe:", string.Empty);
            bool estrangeiro = msg.Contains("The ");
            if (estrangeiro)
                msg = msg.Replace("The '", "O campo '").Replace("element is invalid - The value", "com o conteúdo").Replace("is invalid", "é inválido");
            else
                msg = msg.Replace("O elemento", "O campo").Replace("é inválido - O valor", "com o conteúdo");

            var txtPadrao = estrangeiro ? " according" : " dependendo";
            var indPadrao = msg.IndexOf(txtPadrao);
            if (indPadrao > 0)
                msg = msg.Substring(0, indPadrao);
            var indCampo = msg.IndexOf("'") + 1;
            if (indCampo > 0)
            {
                var indCampoFim = msg.IndexOf("'", indCampo);
                var chave = msg.Substring(indCampo, indCampoFim - indCampo);
                string[] arr;
                if (objDicCampos.TryGetValue(chave, out arr))
                    msg = msg.Replace(chave, arr[0]) + "\r\n" + arr[1];
            }

            sbValidacao.Append(msg);

            sbValidacao.Append("\r\n");
        }
        /// <summary>
        /// Field name maps to a readable label (index 0) and a hint for the user (index 1).
        /// </summary>
        private Dictionary<string, string[]> objDicCampos = new Dictionary<string, string[]>()
        {
            {"CRT", new string[] { "Código do regime tributário", "Verifique no fornecedor 1, na aba NFe" } },
            {"IE", new string[] { "Inscrição estadual", "Verifique a inscrição estadual do destinatário ou se a IE está de acordo com o campo \"Identificador da IE\" na aba Destinatário" } },
            {"fone", new string[] { "Telefone", "Verifique o telefone do emitente, destinatário e transportadora" } },
            {"pICMSInter", new string[] { "Aliquota interestadual", "Verifique a aliquota interestadual do estado do destinatário" } },
        };

        /// <summary>
        /// Does nothing when manual XML editing is enabled. Exceptions thrown while reading or
        /// validating are swallowed, so only messages collected by the handler cause a throw.
        /// </summary>
        public void Validar(XmlDocument objXml, string pathSchema)
        {
            if (CustomControls.Configuracao.nfeAlteracaoManualXML)
                return;

            sbValidacao = new StringBuilder();

            if (schemas == null)
                schemas = new Dictionary<string, XmlSchema>();
            try
            {
                if (!schemas.ContainsKey(pathSchema))
                {
                    schemas.Add(pathSchema, XmlSchema.Read(new XmlTextReader(pathSchema), eventHandler));
                }

                // A fresh schema set is assigned on every call, so the document is checked only
                // against this schema.
                objXml.Schemas = new XmlSchemaSet();
                objXml.Schemas.Add(schemas[pathSchema]);
                objXml.Validate(eventHandler);
            }
            catch { }

            if (sbValidacao.Length > 0)
                throw new Exception(sbValidacao.ToString());
        }
        #endregion
    }
}
