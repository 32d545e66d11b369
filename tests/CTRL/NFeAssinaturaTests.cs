/*
 * Signs a generated NF-e and checks the result with .NET's SignedXml. A self-signed RSA
 * certificate is built with BouncyCastle and saved as a PFX in a fresh temp folder. The static
 * Configuracao is pointed at that certificate and issuer, and a one-item sale is generated and
 * signed through a ControlerNFe subclass that exposes its XmlDocument. The signed file is saved
 * and read back before verification. The test then checks the access key, the signature, its
 * failure after tampering, and the certificate's days of validity. Configuracao.Carregar in a
 * finally block puts the settings back for the other tests.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using BLL;
using CTRL;
using CustomControls;
using Xunit;

namespace Tests.CTRL
{
    [Collection("Banco")]
    public class NFeAssinaturaTests
    {
        /// <summary>Exposes the document the controller built.</summary>
        class NFeTeste : ControlerNFe
        {
            /// <summary>
            /// objXML is the document GeraNFe fills and Assinar signs; reading it here lets the
            /// test save and inspect it.
            /// </summary>
            public XmlDocument Xml { get { return objXML; } }
        }

        /// <summary>Self-signed RSA 2048 certificate with its key, as a PFX (Mono 6.8 has no CertificateRequest).</summary>
        static byte[] CriaPfx(string dn, string senha, DateTime validoAte)
        {
            var random = new Org.BouncyCastle.Security.SecureRandom();
            var kpg = new Org.BouncyCastle.Crypto.Generators.RsaKeyPairGenerator();
            kpg.Init(new Org.BouncyCastle.Crypto.KeyGenerationParameters(random, 2048));
            var kp = kpg.GenerateKeyPair();
            var gen = new Org.BouncyCastle.X509.X509V3CertificateGenerator();
            var nome = new Org.BouncyCastle.Asn1.X509.X509Name(dn);
            // A serial taken from the clock's ticks gives each generated certificate a different
            // serial.
            gen.SetSerialNumber(Org.BouncyCastle.Math.BigInteger.ValueOf(DateTime.UtcNow.Ticks));
            gen.SetIssuerDN(nome);
            gen.SetSubjectDN(nome);
            // Backdated a day, so the certificate is already valid when the signature is checked.
            gen.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            // The caller passes now plus 10 days, which gives the 9 whole days checked at the end.
            gen.SetNotAfter(validoAte);
            gen.SetPublicKey(kp.Public);
            // Issuer and subject are the same name and the certificate is signed with its own
            // private key, which makes it self-signed.
            var cert = gen.Generate(new Org.BouncyCastle.Crypto.Operators.Asn1SignatureFactory("SHA256WITHRSA", kp.Private, random));
            var store = new Org.BouncyCastle.Pkcs.Pkcs12StoreBuilder().Build();
            // The private key is stored under one alias with a single-certificate chain, so the
            // PFX carries both the key and the certificate.
            store.SetKeyEntry("teste", new Org.BouncyCastle.Pkcs.AsymmetricKeyEntry(kp.Private), new[] { new Org.BouncyCastle.Pkcs.X509CertificateEntry(cert) });
            using (var ms = new MemoryStream())
            {
                // The password given here is the one the PFX must later be opened with ("1234" in
                // both places).
                store.Save(ms, senha.ToCharArray(), random);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Mod-11 check digit: the digits are weighted 2 to 9 from the right, with the weights
        /// wrapping back to 2. For "123": 3·2 + 2·3 + 1·4 = 16, 16 % 11 = 5, and 11 − 5 = 6. A
        /// remainder of 0 or 1 gives 0. Only digits are expected.
        /// </summary>
        static int DigitoModulo11(string s)
        {
            int peso = 2, soma = 0;
            for (int i = s.Length - 1; i >= 0; i--) { soma += (s[i] - '0') * peso; peso = peso == 9 ? 2 : peso + 1; }
            int r = soma % 11;
            return (r == 0 || r == 1) ? 0 : 11 - r;
        }

        [Fact]
        public void Venda_gerada_e_assinada_verifica()
        {
            // Assina overwrites several static settings, so they are always reloaded afterwards,
            // even when an assertion fails.
            try { Assina(); } finally { Configuracao.Carregar(); }
        }

        static void Assina()
        {
            // A GUID-named folder keeps each run's PFX and XML apart.
            string tmp = Path.Combine(Path.GetTempPath(), "nfe-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(tmp);
            string pfx = Path.Combine(tmp, "teste.pfx");
            // The certificate's CN carries the same number as the issuer's Cpf_cli.
            File.WriteAllBytes(pfx, CriaPfx("CN=EMPRESA TESTE LTDA:12345678000195", "1234", DateTime.UtcNow.AddDays(10)));

            var emit = new cliente
            {
                Cpf_cli = "12345678000195", Razao_social_cli = "EMPRESA TESTE LTDA", Nome_cli = "EMPRESA TESTE", Rg_cli = "111111111111",
                Estado_cli = "SP", Cidade_cli = "SAO PAULO", Cod_municipio_cli = "3550308", Endereco_cli = "RUA A", Num_end_cli = "1",
                Bairro_cli = "CENTRO", Cep_cli = "01001000", Tel_cli = "1130000000", Regime_tributario_cli = "1", Comp_cli = "",
            };
            Configuracao.objUser = emit;
            Configuracao.pathData = tmp;
            Configuracao.nfceCertificado = pfx;      // ControlerNFe uses it when objUser.Certificado_digital_cli is empty
            Configuracao.nfceSenha = "1234";
            Configuracao.nfeAmbiente = NFeTags.Ambiente.Homologacao;

            var ctrl = new NFeTeste();
            var objNFe = new nfe(emit, 0m);
            objNFe.ObjIdent = new NFeIdent("87654321", "VENDA", "55", "1", "123", DateTime.Now, DateTime.Now, "1", "1", "1", "1", "1", "1", "", null, null, null);
            objNFe.Identificador_ie_dest_nfe = "9";
            objNFe.ObjDest = new cliente { Cpf_cli = "52998224725", Nome_cli = "CONSUMIDOR TESTE", Estado_cli = "SP", Cidade_cli = "SAO PAULO", Cod_municipio_cli = "3550308", Endereco_cli = "RUA B", Num_end_cli = "2", Bairro_cli = "CENTRO", Cep_cli = "01001000", Tel_cli = "", Comp_cli = "" };
            var p = new produto { Cod_prod = 1, Desc_final_prod = "PRODUTO TESTE", Preco_vnd_prod = 10m, ObjFisco = new fisco("21069090", "0", "0", "0", "102", "0", "0", "0", "", "99", "0", "49", "0", "49", "0", "5102", "6102", "", "", "", "") };
            // Two units at 10 give the 20.00 checked in vNF.
            objNFe.Add(new itemNFe(p, "1", "PRODUTO TESTE", 2, 10m, "21069090", "5102", false));
            objNFe.calculaImpostos();
            // The payment is added after calculaImpostos, so it takes whatever total that step
            // leaves.
            objNFe.Pagamentos.Add(new nfePagamento("01", objNFe.getTotalNFe(), "Dinheiro"));

            ctrl.GeraNFe(objNFe);
            // Signs the infNFe element; the reference checked below points at its Id.
            ctrl.Assinar(ctrl.Xml, "infNFe");
            string path = Path.Combine(tmp, "assinada.xml");
            // Verifying the copy read back from disk shows that the signature survives
            // serialisation.
            ctrl.Xml.SaveFormattingNone(path);

            // access key: 44 digits, state 35, model 55, mod-11 check digit, Id = "NFe" + key
            string chave = objNFe.ObjIdent.ChaveAcesso;
            Assert.Equal(44, chave.Length);
            Assert.StartsWith("35", chave);
            Assert.Equal(DigitoModulo11(chave.Substring(0, 43)).ToString(), chave.Substring(43));
            Assert.Equal("NFe" + chave, ((XmlElement)ctrl.Xml.GetElementsByTagName("infNFe")[0]).GetAttribute("Id"));
            Assert.Equal("20.00", ctrl.Xml.GetElementsByTagName("vNF")[0].InnerText);

            // the signature, read back from the file, verifies with the certificate: RSA-SHA1, SHA-1 digest, URI #NFe<key>
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.Load(path);
            var sx = new SignedXml(doc);
            sx.LoadXml((XmlElement)doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            var cert = new X509Certificate2(pfx, "1234");
            // With true, only the signature is checked against the certificate's key, with no
            // chain validation, which a self-signed certificate would not pass.
            Assert.True(sx.CheckSignature(cert, true));
            Assert.True(sx.CheckSignature());   // with the certificate carried in KeyInfo
            Assert.Equal(SignedXml.XmlDsigRSASHA1Url, sx.SignatureMethod);
            var reference = (Reference)sx.SignedInfo.References[0];
            Assert.Equal(SignedXml.XmlDsigSHA1Url, reference.DigestMethod);
            Assert.Equal("#NFe" + chave, reference.Uri);

            // a changed value no longer verifies
            doc.GetElementsByTagName("vNF")[0].InnerText = "999.99";
            Assert.False(sx.CheckSignature(cert, true));

            // certificate expiry: 9 whole days left warns (threshold 15)
            Assert.Equal(9, ctrl.CertificadoDiasValidade);
            Assert.True(ctrl.AvisaValidade);
        }
    }
}
