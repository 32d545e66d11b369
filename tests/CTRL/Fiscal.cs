using System;
using System.Diagnostics;
using System.IO;
using AcessoBD;
using BLL;
using CustomControls;
using MySql.Data.MySqlClient;

namespace Tests.CTRL
{
    /// <summary>
    /// The store as an NF-e/NFC-e issuer, set up as its screens save it: customer 1 (frmCliente)
    /// with the store's CNPJ and state, and this PC as machine 8, register 8 (series 8; other tests use register 7), with the
    /// NFC-e tab of Parametros (parameter group 4): the certificate file and its password, the
    /// CSC id and CSC. The SEFAZ stand-in (stubs/Sefaz) answers on URL_SEFAZ of Weltalor.ini.
    /// </summary>
    public static class Fiscal
    {
        public const string CNPJ = "11222333000181";
        public const string SEFAZ = "http://127.0.0.1:5082/";
        static readonly System.Collections.Generic.Dictionary<string, string> pfx = new System.Collections.Generic.Dictionary<string, string>();

        /// <summary>
        /// A self-signed certificate naming the CNPJ (the store's by default), as a PFX with
        /// password 1234 (test data, made with openssl; 3DES so Mono reads it).
        /// </summary>
        public static string Certificado(string cnpj = CNPJ)
        {
            if (pfx.ContainsKey(cnpj))
                return pfx[cnpj];
            string dir = Path.Combine(Path.GetTempPath(), "cert-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            Openssl(dir, "req -x509 -newkey rsa:2048 -keyout chave.pem -out cert.pem -days 30 -nodes -subj \"/CN=LOJA TESTE LTDA:" + cnpj + "\"");
            Openssl(dir, "pkcs12 -export -in cert.pem -inkey chave.pem -out loja.pfx -passout pass:1234 -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1");
            return pfx[cnpj] = Path.Combine(dir, "loja.pfx");
        }

        static void Openssl(string dir, string argumentos)
        {
            var p = Process.Start(new ProcessStartInfo("openssl", argumentos) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true });
            p.StandardError.ReadToEnd();
            p.WaitForExit();
            if (p.ExitCode != 0)
                throw new Exception("openssl " + argumentos);
        }

        /// <summary>
        /// nuvem: the register's "NFC-e pela nuvem" (parameter 7, position 28).
        /// </summary>
        public static void Loja(bool nfce, bool nuvem = false, string certificado = null)
        {
            cliente loja = clienteDAO.retornaCliente("1");
            loja.Cpf_cli = CNPJ;
            loja.Razao_social_cli = "LOJA TESTE LTDA";
            loja.Nome_cli = "LOJA TESTE";
            loja.Rg_cli = "111222333444";
            loja.Endereco_cli = "RUA DAS FLORES";
            loja.Num_end_cli = "100";
            loja.Bairro_cli = "CENTRO";
            loja.Cidade_cli = "SAO PAULO";
            loja.Cod_municipio_cli = "3550308";
            loja.Estado_cli = "SP";
            loja.Cep_cli = "01001000";
            loja.Tel_cli = "1130000000";
            loja.Regime_tributario_cli = "1";
            loja.Juridica_cli = true;
            clienteDAO.Update(loja);

            clsAcessoDados.executar("delete from maquinas where numero = 8");
            var cmd = new MySqlCommand("insert into maquinas values (null, 8, ?mac, 'CAIXA 8')");
            cmd.Parameters.AddWithValue("?mac", Configuracao.macAdress);
            clsAcessoDados.executar(cmd);
            clsAcessoDados.executar("delete from parametros where (numero = 8 and cod_param in (4, 7)) or (numero = 1 and cod_param = 3)");
            clsAcessoDados.executar("insert into parametros values (1, 3, 'PDF 1 PDF  48 0 Lucida_Console 8,25  1 0 64 0 0')");
            // caixa, register 8, no counter tab, no backup, backup hour, receipt printer on, printer 1
            Banco.Tabela("insert into parametros values (8, 7, ?0)", "1 8 0 0 0000 1 1" + new string(' ', 21) + (nuvem ? " 1" : " 0"));
            // the NFC-e tab: fiscal receipt at the close, NFC-e on, certificate, password, CSC id, CSC
            configDAO.gravaConfigMaquina(8, 4, config.getParamToSave("", "", "", "", false, false, "", "", "", false, nfce, false, false, false, nfce,
                certificado ?? Certificado(), "1234", "000001", "CSC0TESTE0LOJA0123456789", false, "", false));
            Configuracao.Carregar();
            Configuracao.pdvNumeroViasCControle = 1;
            Configuracao.pdvConfirmaVenda = 10000m;
        }

        public static void Limpa()
        {
            clsAcessoDados.executar("delete from maquinas where numero = 8");
            clsAcessoDados.executar("delete from parametros where (numero = 8 and cod_param in (4, 7)) or (numero = 1 and cod_param = 3)");
            Configuracao.Carregar();
        }

        /// <summary>
        /// A company customer of the store's state, to whom the NF-e goes.
        /// </summary>
        public static cliente Destinatario()
        {
            var c = clienteDAO.retornaCliente("900");
            if (c != null)
                return c;
            c = new cliente
            {
                Cod_cli = 900, Nome_cli = "CLIENTE EMPRESA", Razao_social_cli = "CLIENTE EMPRESA LTDA", Cpf_cli = "11444777000161", Rg_cli = "",
                Endereco_cli = "AV PAULISTA", Num_end_cli = "1000", Bairro_cli = "BELA VISTA", Cidade_cli = "SAO PAULO", Cod_municipio_cli = "3550308",
                Estado_cli = "SP", Cep_cli = "01310100", Tel_cli = "1140000000", Comp_cli = "", Juridica_cli = true,
            };
            clienteDAO.Insert(c);
            return clienteDAO.retornaCliente("900");
        }
    }
}
