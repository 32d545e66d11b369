// Stand-in for the tax authority (SEFAZ), which cannot be reached from here: this is not the real
// service. The checks the authority makes on what it receives, shared by the SOAP stand-in
// (stubs/Sefaz) and the cloud's NFC-e issuing (stubs/CloudServer compiles this file too): the
// signature against the certificate it carries, the certificate's CNPJ, the access key and its
// check digit, and the totals of the items.
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text.RegularExpressions;
using System.Xml;

namespace Sefaz
{
    /// <summary>
    /// A refusal: the status code and the reason the authority answers.
    /// </summary>
    public class Rejeicao : Exception
    {
        public string CStat { get; }

        public Rejeicao(string cStat, string xMotivo) : base("Rejeição: " + xMotivo)
        {
            CStat = cStat;
        }
    }

    /// <summary>
    /// What the checks read from an invoice that passed them.
    /// </summary>
    public class NotaConferida
    {
        public string Chave, Cnpj, Mod, Serie, NNF, TpAmb, CUF, DhEmi, VNF;
        /// <summary>
        /// The signed NFe element alone, as received.
        /// </summary>
        public XmlDocument Documento;
    }

    public static class Conferencia
    {
        public const string NS = "http://www.portalfiscal.inf.br/nfe";

        /// <summary>
        /// Module 11 over the digits, weights 2 to 9 from the right; remainders 0 and 1 give 0.
        /// </summary>
        public static int Modulo11(string digitos)
        {
            int soma = 0, peso = 2;
            for (int i = digitos.Length - 1; i >= 0; i--)
            {
                soma += (digitos[i] - '0') * peso;
                peso = peso == 9 ? 2 : peso + 1;
            }
            int resto = soma % 11;
            return resto < 2 ? 0 : 11 - resto;
        }

        public static bool Digitos(string s, int tamanho)
        {
            return s != null && s.Length == tamanho && s.All(c => c >= '0' && c <= '9');
        }

        /// <summary>
        /// 44 digits whose last one is the check digit of the 43 before it.
        /// </summary>
        public static void Chave(string chave)
        {
            if (!Digitos(chave, 44) || Modulo11(chave.Substring(0, 43)).ToString() != chave.Substring(43))
                throw new Rejeicao("236", "Chave de Acesso com dígito verificador inválido");
        }

        /// <summary>
        /// The two check digits of a CNPJ (module 11 of the 12, then of the 13 digits).
        /// </summary>
        public static bool CnpjValido(string cnpj)
        {
            if (!Digitos(cnpj, 14) || cnpj.Distinct().Count() == 1)
                return false;
            int d1 = Modulo11(cnpj.Substring(0, 12));
            return d1.ToString() == cnpj.Substring(12, 1) && Modulo11(cnpj.Substring(0, 12) + d1).ToString() == cnpj.Substring(13);
        }

        public static string Texto(XmlNode pai, string caminho)
        {
            XmlNode no = pai;
            foreach (string nome in caminho.Split('/'))
            {
                no = no?.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == nome);
            }
            return no?.InnerText;
        }

        public static XmlElement Elemento(XmlNode pai, string nome)
        {
            return pai.SelectSingleNode(".//*[local-name()='" + nome + "']") as XmlElement;
        }

        /// <summary>
        /// Checks the enveloped signature of the element that carries it: it must sign, by its Id,
        /// the child named assinado, and verify with the certificate in its KeyInfo, which must be
        /// in its validity and name the CNPJ (same root of 8 digits). The element is taken out of
        /// the message with its namespace, as it was signed. Returns it as its own document.
        /// </summary>
        public static XmlDocument Assinatura(XmlElement raiz, string assinado, string cnpj)
        {
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(raiz.OuterXml);
            XmlElement alvo = doc.DocumentElement.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == assinado);
            XmlElement sig = doc.DocumentElement.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "Signature" && e.NamespaceURI == SignedXml.XmlDsigNamespaceUrl);
            if (sig == null)
                throw new Rejeicao("290", "Certificado Assinatura inválido (sem assinatura)");
            string id = alvo?.GetAttribute("Id");
            var sx = new SignedXml(doc);
            X509Certificate2 cert;
            try
            {
                sx.LoadXml(sig);
                cert = sx.KeyInfo.OfType<KeyInfoX509Data>().SelectMany(k => k.Certificates.Cast<X509Certificate2>()).FirstOrDefault();
            }
            catch (Exception ex)
            {
                throw new Rejeicao("298", "Assinatura difere do padrão do Sistema (" + ex.Message + ")");
            }
            if (cert == null)
                throw new Rejeicao("290", "Certificado Assinatura inválido (sem certificado)");
            if (sx.SignedInfo.References.Count != 1 || ((Reference)sx.SignedInfo.References[0]).Uri != "#" + id)
                throw new Rejeicao("298", "Assinatura difere do padrão do Sistema (referência diferente de #" + id + ")");
            if (DateTime.Now > cert.NotAfter || DateTime.Now < cert.NotBefore)
                throw new Rejeicao("282", "Certificado de Assinatura fora da validade");
            if (!sx.CheckSignature(cert, true))
                throw new Rejeicao("297", "Assinatura difere do calculado");
            Match m = Regex.Match(cert.Subject, @"(\d{14})");
            if (!m.Success || cnpj == null || cnpj.Length < 8 || m.Value.Substring(0, 8) != cnpj.Substring(0, 8))
                throw new Rejeicao("213", "CNPJ-Base do Emitente difere do CNPJ-Base do Certificado Digital");
            return doc;
        }

        static decimal Valor(string s)
        {
            return decimal.Parse(string.IsNullOrEmpty(s) ? "0" : s, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// An invoice (NFe element) as the authority checks it before authorising: the Id is "NFe"
        /// and the access key, whose check digit is right and whose parts are the state, CNPJ,
        /// model, series, number, emission type and code of the ide; the signature and the
        /// certificate; the products' total is the sum of the items; an NFC-e carries its QR code
        /// with the key.
        /// </summary>
        public static NotaConferida NFe(XmlElement nfe)
        {
            XmlElement inf = nfe.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "infNFe");
            if (nfe.NamespaceURI != NS || inf == null)
                throw new Rejeicao("225", "Falha no Schema XML da NFe");
            string id = inf.GetAttribute("Id");
            if (!id.StartsWith("NFe"))
                throw new Rejeicao("502", "Erro na Chave de Acesso - Campo Id não corresponde à concatenação dos campos correspondentes");
            var n = new NotaConferida { Chave = id.Substring(3) };
            Chave(n.Chave);
            XmlElement ide = inf.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "ide");
            if (ide == null)
                throw new Rejeicao("225", "Falha no Schema XML da NFe");
            n.CUF = Texto(ide, "cUF");
            n.Mod = Texto(ide, "mod");
            n.Serie = Texto(ide, "serie");
            n.NNF = Texto(ide, "nNF");
            n.TpAmb = Texto(ide, "tpAmb");
            n.DhEmi = Texto(ide, "dhEmi");
            n.Cnpj = Texto(inf, "emit/CNPJ") ?? Texto(inf, "emit/CPF");
            n.VNF = Texto(inf, "total/ICMSTot/vNF");
            DateTimeOffset dhEmi;
            if (!DateTimeOffset.TryParse(n.DhEmi, CultureInfo.InvariantCulture, DateTimeStyles.None, out dhEmi))
                throw new Rejeicao("225", "Falha no Schema XML da NFe (dhEmi)");
            string esperada = n.CUF + dhEmi.ToString("yyMM") + (n.Cnpj ?? "").PadLeft(14, '0') + (n.Mod ?? "").PadLeft(2, '0')
                + (n.Serie ?? "").PadLeft(3, '0') + (n.NNF ?? "").PadLeft(9, '0') + Texto(ide, "tpEmis") + Texto(ide, "cNF") + Texto(ide, "cDV");
            if (esperada != n.Chave)
                throw new Rejeicao("502", "Erro na Chave de Acesso - Campo Id não corresponde à concatenação dos campos correspondentes");

            n.Documento = Assinatura(nfe, "infNFe", n.Cnpj);

            decimal soma = inf.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == "det").Sum(d => Valor(Texto(d, "prod/vProd")));
            if (soma != Valor(Texto(inf, "total/ICMSTot/vProd")))
                throw new Rejeicao("564", "Total do Produto / Serviço difere do somatório dos itens");
            if (n.Mod == "65")
            {
                string qr = Texto(nfe, "infNFeSupl/qrCode");
                if (string.IsNullOrEmpty(qr) || !qr.Contains(n.Chave))
                    throw new Rejeicao("464", "Código de Hash no QR-Code difere do calculado (QR-Code sem a chave de acesso)");
            }
            return n;
        }
    }
}
