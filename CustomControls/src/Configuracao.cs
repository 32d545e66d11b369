using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using AcessoBD;
using BLL;

namespace CustomControls
{
    /// <summary>
    /// Settings of this PC and of the whole system. Carregar() fills everything: first the
    /// settings file beside the programs (what is needed before the database opens), then the
    /// parameters saved by frmParametros (table parametros), the printers and the licence.
    /// Reference values start non-null so a caller never has to test them.
    /// </summary>
    public static class Configuracao
    {
        /// <summary>
        /// Keys of the settings kept on this PC only (one file per key under pathData\ConfigLocal).
        /// </summary>
        public enum Local
        {
            EMAIL_BOLETO,
            appLojaUltimoEventoImpresso,
            email_fiscal
        }

        #region constantes

        /// <summary>
        /// Name of the settings file read from the program folder.
        /// </summary>
        public const string ARQUIVO_CONFIGURACAO = "Weltalor.ini";

        /// <summary>
        /// Developer CNPJs sent as software house (SAT, NF-e, SiTef).
        /// </summary>
        public const string CNPJ_WELTALOR = "12345678000190";
        public const string CNPJ_DORBELIA = "<CNPJ_DORBELIA>";

        /// <summary>
        /// Editions of this build: the full edition, so both simplified editions are off.
        /// </summary>
        public const bool WELTALOR_FACIL = false;
        public const bool PALLAS_FACIL = false;

        private const string CHAVE_CRIPTOGRAFIA = "Weltalor.Configuracao.parametros";
        private static readonly byte[] SAL_CRIPTOGRAFIA = Encoding.ASCII.GetBytes("sispallas-parametros");

        #endregion

        #region arquivo de configuração

        /// <summary>
        /// Database server; "host:porta" is also accepted (BancoDados splits it).
        /// </summary>
        private static string servidorBD = "localhost";
        private static string portaBD = "3366";
        private static string bancoBD = "sispallas";
        private static string usuarioBD = "root";
        private static string senhaBD = "<ROOT_PASSWORD>";

        public static bool DESENVOLVIMENTO = false;
        /// <summary>
        /// This PC hosts the database.
        /// </summary>
        public static bool servidor = true;
        public static string pathData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dados");
        /// <summary>
        /// Base URL of the licence server, ending with "/" (the cloud's goes to
        /// API.nuvemAPI.URL_NUVEM).
        /// </summary>
        public static string urlLicenca = "http://127.0.0.1:5081/";
        /// <summary>
        /// Mail relay ("host:porta") and S3 storage ("http://chave:segredo@host:porta/") that
        /// replace the product's own; empty, the product's own are used.
        /// </summary>
        public static string servidorSMTP = string.Empty;
        public static string urlS3 = string.Empty;
        /// <summary>
        /// Host that takes the tax authority's web services in place of the state's addresses
        /// (URL_SEFAZ), each service keeping its path; empty: the real addresses.
        /// </summary>
        public static string urlSefaz = string.Empty;

        #endregion

        #region máquina

        public static string macAdress = string.Empty;
        /// <summary>
        /// Number of this PC in the table maquinas (found by the MAC); 0 when not registered.
        /// </summary>
        public static int numero_maquina;
        public static cliente objUser = new cliente();
        public static string versaoPallas = getVersao();
        public static string versaoWeltalor = versaoPallas;
        public static NFeTags.Ambiente nfeAmbiente = NFeTags.Ambiente.Producao;

        #endregion

        #region licença

        /// <summary>
        /// Rights answered by the licence server; without an answer, an account with no rights.
        /// </summary>
        public static AdminUser adminUser = new AdminUser();
        /// <summary>
        /// End of the licence; MinValue (expired) until the licence server grants one.
        /// </summary>
        public static DateTime usuarioDataTermino = DateTime.MinValue;

        public static string usuarioCodigo { get { return adminUser == null ? "0" : adminUser.pallas_code.ToString(); } }
        public static bool KDS { get { return adminUser != null && adminUser.kds; } }
        public static bool TEF { get { return adminUser != null && adminUser.tef; } }
        public static bool Chatbot { get { return adminUser != null && adminUser.chatbot; } }
        public static bool Nuvem { get { return adminUser != null && adminUser.nuvem; } }
        public static bool NuvemComandaAberta { get { return adminUser != null && adminUser.nuvem && adminUser.cardapio_digital; } }

        #endregion

        #region nuvem

        /// <summary>
        /// Cloud session (token, store, device) kept by API.nuvemAPI.
        /// </summary>
        public static API.nuvemDados nuvemDados = new API.nuvemDados();
        public static string nuvemEmail = string.Empty;
        public static string nuvemSenha = string.Empty;
        /// <summary>
        /// Cloud device id fixed by the first sale sent from this PC (machine parameter 93).
        /// </summary>
        public static int nuvemEquipIdFixo;

        /// <summary>
        /// Sales are sent to the cloud from the date the store was created there.
        /// </summary>
        public static DateTime nuvemInicio
        {
            get { return nuvemDados == null || nuvemDados.Loja == null ? DateTime.MinValue : nuvemDados.Loja.createdAt; }
        }

        #endregion

        #region 1 - balança

        public static int balanca_delay;
        public static string balanca_porta = string.Empty;
        public static int balanca_velocidade;
        public static string balanca_modelo = string.Empty;

        #endregion

        #region 2 - terminais e android

        public static bool identifica_funcionario_terminal;
        public static int impressora_padrao_terminal;
        /// <summary>
        /// One row per terminal: [0] has a scale (bool), [1] scale model, [2] automatic-sale
        /// product code, [3] terminal model.
        /// </summary>
        public static object[,] tabela_terminal = new object[0, 4];
        public static string androidOrdemGrupo = string.Empty;
        public static string androidOrdemProduto = string.Empty;
        public static bool androidAdicionalManual;
        public static bool androidCaixa;
        public static int androidVersaoAPI;
        public static int androidNFCeSerie;

        #endregion

        #region 3 - impressoras

        /// <summary>
        /// Printers by number: the parameter array of getParamsImpressora until first use, then the
        /// Perifericos.Impressora built from it.
        /// </summary>
        public static Dictionary<int, object> dicImpressoras = new Dictionary<int, object>();

        #endregion

        #region 4 - SAT / NFC-e, 18 - assinatura SAT

        public static string caixaPOSID = string.Empty;
        private static string satInfo = string.Empty;
        public static bool caixaSATUsb;
        public static bool caixaSATFila;
        public static string caixaSATCodigoAtivacao = string.Empty;
        public static string caixaSATDiretorioMsg = string.Empty;
        public static string satVersao = string.Empty;
        public static bool caixaFechar;
        public static bool caixaNF;
        public static bool caixaCC;
        public static bool caixaNFCC;
        public static bool nfce;
        public static string nfceCertificado = string.Empty;
        public static string nfceSenha = string.Empty;
        public static string nfceCSCID = string.Empty;
        public static string nfceCSC = string.Empty;
        public static bool nfceCompleta;
        /// <summary>
        /// Below zero forces the next number (absolute value); otherwise the highest of this and
        /// the database.
        /// </summary>
        public static int nfceUltimaEmitida;
        public static bool caixaSATCNPJWeltalor;
        private static string satSignAC = string.Empty;

        #endregion

        #region 6 - PDV

        public static bool vende_preco;
        public static int cod_prod_preco;
        public static int etiqueta;
        public static bool pdvEtiquetaPeso;
        public static bool pdvExigeMotivoDeletar;
        public static bool pdvPDF;
        public static bool altera_descricao;
        public static bool cobra_porcentagem;
        public static int porcentagem;
        public static bool pdvDelivery;
        public static int pdvCodigoEntrega;
        public static bool venda_automatica_passa_comanda;
        public static int venda_automatica_cod_prod;
        public static int soma_codigo_cliente;
        public static bool exibeTabelasPreco;
        public static int tempo_inicializacao;
        public static bool mesa_igual_comanda;
        public static bool pdvMudaPrecoQtd;
        public static bool pdvImprimeAddZero;
        public static int pdvCupomProducao;
        public static bool pdvDeletaSemSairComanda;
        public static bool pdvVendeSemImprimir;
        public static bool pdvDeletaSemImprimir;
        public static string pdvDescontoCodigosProdutos = string.Empty;
        public static int pdvDesconto;
        public static int pdvNumeroViasCControle;
        public static bool pdvDivideLugar;
        public static bool pdvImprimeVendedor;
        public static bool pdvVendeEmbalagem;
        public static decimal pdvConfirmaVenda;
        public static bool pdvImprimeProdZero;
        public static string pdvCupomCabecalho = string.Empty;
        public static int pdvNumeroViasProducao;
        public static bool pdvImprimeEndProducao;
        public static bool pdvExibeImagens;
        public static bool pdvTaxaEntregaNuvem;
        public static int pdvCodigoCouvert;
        public static bool pdvBloqueiaEstoqueNegativo;
        /// <summary>
        /// No parameter saves it: the PDV always opens the short client screen.
        /// </summary>
        public static bool pdvTelaClienteCompleta;

        #endregion

        #region 7 - caixa

        public static bool caixa;
        public static int num_cx;
        public static int cmd_cx;
        public static bool faz_backup;
        private static TimeSpan horaBackup;
        public static bool caixa_impressora_cupom;
        public static int caixa_num_impressora;
        public static string comentario_impressora = string.Empty;
        public static string modo_relatorio = string.Empty;
        public static bool imprime_codigo_atendimento;
        public static bool imprime_codigo_produto;
        public static bool caixa_imprime_producao_fechar_conta;
        public static bool caixa_nao_imprime_saldo;
        public static bool caixa_imprime_valor_unitario;
        public static string caixaRelatProdutos = string.Empty;
        public static bool caixaRelatInfo;
        public static bool caixa_imprime_producao_caixa;
        public static string caixaEmailRelat = string.Empty;
        public static bool caixaAsCegas;
        public static bool caixaPagamentoParcial;
        public static int caixa_moeda_f9;
        public static bool caixaPerguntaImprimeNF;
        public static bool imprime_apenas_total_expandido;
        public static bool caixa_nfce_nuvem;
        /// <summary>
        /// Counter comandas of every cash PC (parameter 7), refreshed by getCaixasComandas.
        /// </summary>
        public static List<int> caixasComandas = new List<int>();

        /// <summary>
        /// Today at the hour set for the backup made when the cash is closed.
        /// </summary>
        public static DateTime hora_backup { get { return DateTime.Today.Add(horaBackup); } }

        #endregion

        #region 8 - personalização, 10 - backup, 11 - comanda/catraca, 12 - touch

        public static int retaguardaLimite;
        public static Color pdvCor1 = Color.White;
        public static Color pdvCor2 = Color.LightSteelBlue;
        public static string pdvPathImagem = string.Empty;
        public static string backupCopias = string.Empty;
        public static string comanda_prefixo = string.Empty;
        public static bool comanda_digito_verificador;
        public static bool comanda_digito_invisivel;
        public static bool catraca_possui;
        public static string catraca_modelo = string.Empty;
        public static string catraca_path_xml = string.Empty;
        public static int catraca_tamanho_codigo_barras;
        public static int comandaTempo;
        public static bool touchScreen;
        public static int tsNumColunas;

        #endregion

        #region 14 - iFood, 17 - cardápio digital

        public static decimal iFoodTaxa;
        public static int iFoodMoeda;
        public static decimal iFoodTaxaPgtoOnline;
        public static int cdpMoeda;
        public static bool pedidosOnline1Via;
        public static bool pedidosOnlineNFPronto;
        /// <summary>
        /// This PC receives online orders (iFood or digital menu).
        /// </summary>
        public static bool IntegradorPedidos;

        #endregion

        #region 27 - envio para a contabilidade

        public static DateTime contadorUltimoEnvio;
        public static DateTime contadorUltimaTentativa;
        public static int contadorTentativas;

        /// <summary>
        /// The accountant's address: the last one typed when sending the files.
        /// </summary>
        public static string contadorEmail { get { return getConfigLocal(Local.email_fiscal); } }

        #endregion

        #region parâmetros do sistema (20..92)

        public static string colunas_fornecedor = string.Empty;
        public static string colunas_produto_especifico = string.Empty;
        public static string colunas_funcioanrio = string.Empty;
        public static string colunas_cliente = string.Empty;
        /// <summary>
        /// Names of the 4 client subdivisions (bool0..bool3); an empty name is not used.
        /// </summary>
        public static string[] clienteSubdivisao = new string[] { "", "", "", "" };
        public static string pdv_colunas_produto = string.Empty;
        public static string tabela1 = string.Empty;
        public static string tabela2 = string.Empty;
        public static string tabela3 = string.Empty;
        public static string tabela4 = string.Empty;
        public static object[] emailUsuario = new object[] { "", "", "", "", "", false };
        public static string nfeCFOP = string.Empty;
        public static string nfePathLogo = string.Empty;
        public static string nfeIcmsCST = string.Empty;
        public static string nfeIpiCST = string.Empty;
        public static decimal nfeIpiAlq;
        public static string nfePisCST = string.Empty;
        public static decimal nfePisAlq;
        public static string nfeCofinsCST = string.Empty;
        public static decimal nfeCofinsAlq;
        public static bool nfeAlteracaoManualXML;
        public static string nfeCNPJContador = string.Empty;
        public static string RTC_CST = string.Empty;
        public static string RTC_cClassTrib = string.Empty;
        public static decimal tituloMulta;
        /// <summary>
        /// Interest per month, in percent.
        /// </summary>
        public static decimal tituloJuros;
        public static short tituloDiasBaixaDevolucao;
        public static decimal tituloFatorModerador;
        public static int crediarioEntradaPrimeiraCompra;
        public static int crediarioDescontoAntesVencimentoDias;
        public static int crediarioDescontoAntesVencimento;
        public static string[] grade = new string[0];
        public static string tefIpServidor = string.Empty;
        public static string tefIdLoja = string.Empty;
        public static string tefCodigoSupervisor = string.Empty;
        public static bool tefGerenciadorPadrao;
        public static string tefGerenciadorPadraoDiretorio = string.Empty;
        public static string pdfLogo = string.Empty;
        public static string pdfRodape = string.Empty;
        public static int caixaOrcamentoDiasValidade;

        #endregion

        #region aparência e revenda

        public static Color cor_enter = Color.LightYellow;
        public static Color cor_leave = SystemColors.Window;
        /// <summary>
        /// Reseller branding, from pathData\Revenda (menu.png, retaguarda.png, assinatura.txt);
        /// null or empty when absent.
        /// </summary>
        public static Image revendaMenu;
        public static Image revendaRetaguarda;
        public static string revendaAssinautra = string.Empty;

        #endregion

        /// <summary>
        /// BLL.config keeps the parameter being read in a static field, so reads are serialised.
        /// </summary>
        private static readonly object lockConfig = new object();

        #region carga

        /// <summary>
        /// Loads everything; call it once at program start, before any form opens. Reads the
        /// settings file, opens the database (creating it on the server PC when missing), then
        /// loads this PC's and the system's parameters, the printers and the licence.
        /// </summary>
        public static void Carregar()
        {
            lerArquivoConfiguracao(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ARQUIVO_CONFIGURACAO));
            Directory.CreateDirectory(pathData);

            // Homologation mode (file written by frmParametros) works on its own copy of the
            // database.
            string banco = bancoBD;
            if (File.Exists(Path.Combine(pathData, "Homologacao.txt")))
            {
                nfeAmbiente = NFeTags.Ambiente.Homologacao;
                banco += "Homologacao";
            }
            else
                nfeAmbiente = NFeTags.Ambiente.Producao;

            BancoDados.PORT = portaBD;
            clsAcessoDados.ObjBD = new BancoDados(servidorBD, usuarioBD, senhaBD, banco);
            clsAcessoDados.SetPort(pathData);
            // CreateDbIfNotExist works on this PC's server and names the database "sispallas" +
            // suffix.
            if (servidor && banco.StartsWith("sispallas", StringComparison.OrdinalIgnoreCase))
                clsAcessoDados.CreateDbIfNotExist(banco.Substring("sispallas".Length), null);
            clsAcessoDados.FechaConexao();
            clsAcessoDados.AbreConexao();

            macAdress = getMac();
            carregaParametros();
            atualizaLicenca();
        }

        private static void lerArquivoConfiguracao(string arquivo)
        {
            Dictionary<string, string> valores = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (File.Exists(arquivo))
            {
                foreach (string linha in File.ReadAllLines(arquivo))
                {
                    string l = linha.Trim();
                    int i = l.IndexOf('=');
                    if (l.Length == 0 || l.StartsWith("#") || l.StartsWith(";") || i <= 0)
                        continue;
                    valores[l.Substring(0, i).Trim()] = l.Substring(i + 1).Trim();
                }
            }

            servidorBD = valorArquivo(valores, "SERVIDOR_BD", "localhost");
            portaBD = valorArquivo(valores, "PORTA_BD", "3366");
            bancoBD = valorArquivo(valores, "BANCO_BD", "sispallas");
            usuarioBD = valorArquivo(valores, "USUARIO_BD", "root");
            senhaBD = valores.ContainsKey("SENHA_BD") ? valores["SENHA_BD"] : "<ROOT_PASSWORD>";
            string path = valorArquivo(valores, "PATH_DATA", "Dados");
            pathData = Path.IsPathRooted(path) ? path : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            DESENVOLVIMENTO = simArquivo(valorArquivo(valores, "DESENVOLVIMENTO", "0"));
            // Without the key, the PC that runs the database locally is the server.
            string host = servidorBD.Split(':')[0];
            servidor = simArquivo(valorArquivo(valores, "SERVIDOR",
                host == "localhost" || host == "127.0.0.1" ? "1" : "0"));
            API.nuvemAPI.URL_NUVEM = barraFinal(valorArquivo(valores, "URL_NUVEM", "http://127.0.0.1:5080/"));
            urlLicenca = barraFinal(valorArquivo(valores, "URL_LICENCA", "http://127.0.0.1:5081/"));
            servidorSMTP = valorArquivo(valores, "SERVIDOR_SMTP", string.Empty);
            urlS3 = valorArquivo(valores, "URL_S3", string.Empty);
            urlSefaz = valorArquivo(valores, "URL_SEFAZ", string.Empty);
        }

        private static string valorArquivo(Dictionary<string, string> valores, string chave, string padrao)
        {
            string v;
            return valores.TryGetValue(chave, out v) && v.Length > 0 ? v : padrao;
        }

        private static bool simArquivo(string valor)
        {
            return valor == "1" || valor.Equals("true", StringComparison.OrdinalIgnoreCase) || valor.Equals("sim", StringComparison.OrdinalIgnoreCase);
        }

        private static string barraFinal(string url)
        {
            return url.EndsWith("/") ? url : url + "/";
        }

        /// <summary>
        /// Parameters: this PC's rows win over the global ones (getConfigSistemaAll lists them
        /// first, getConfigMaquina overrides); printers (code 3) are read apart.
        /// </summary>
        private static void carregaParametros()
        {
            DataTable usuario = clsAcessoDados.executar("SELECT * FROM cliente WHERE cod_cli = 1");
            objUser = (usuario.Rows.Count > 0 ? cliente.retornaCliente(usuario.Rows[0]) : null) ?? new cliente();

            maquina pc = configDAO.getConfigMaquinas().FirstOrDefault(m => m.Mac == macAdress && !string.IsNullOrEmpty(macAdress));
            numero_maquina = pc == null ? 0 : pc.Numero;

            Dictionary<int, string> p = new Dictionary<int, string>();
            foreach (DataRow r in configDAO.getConfigSistemaAll(macAdress).Rows)
            {
                int cod = Convert.ToInt32(r["cod_param"]);
                if (cod != 3 && !p.ContainsKey(cod))
                    p[cod] = r["desc_param"].ToString();
            }
            if (numero_maquina > 0)
                foreach (DataRow r in configDAO.getConfigMaquina(numero_maquina).Rows)
                    p[Convert.ToInt32(r["cod_param"])] = r["desc_param"].ToString();

            lock (lockConfig)
            {
                carregaMaquina(p);
                carregaSistema(p);
            }

            Dictionary<int, object> impressoras = new Dictionary<int, object>();
            foreach (DataRow r in configDAO.getConfigImpressoras().Rows)
            {
                string desc = r["desc_param"].ToString();
                if (r["numero"] != DBNull.Value && desc.Trim().Length > 0)
                    impressoras[Convert.ToInt32(r["numero"])] = getParamsImpressora(desc);
            }
            dicImpressoras = impressoras;

            getCaixasComandas();
            carregaRevenda();
        }

        private static string valor(Dictionary<int, string> p, int cod)
        {
            string v;
            return p.TryGetValue(cod, out v) && v != null ? v : string.Empty;
        }

        /// <summary>
        /// Selects parameter cod in BLL.config; the token positions below are those of
        /// frmParametros.GravarPC / btnGravar_Click.
        /// </summary>
        private static void param(Dictionary<int, string> p, int cod)
        {
            config.setParam(valor(p, cod));
        }

        private static void carregaMaquina(Dictionary<int, string> p)
        {
            // 1 balança: ativo, delay, porta, velocidade, modelo, etiquetadora
            param(p, 1);
            balanca_delay = config.getInt(1);
            balanca_porta = config.getString(2);
            balanca_velocidade = config.getInt(3);
            balanca_modelo = config.getString(4);

            // 2 terminais: tecladinho, nº terminais, identifica func., impressora, grid 4 colunas
            // por terminal, then 7 Android values at the end.
            string terminais = valor(p, 2);
            int tokens = terminais.Split(' ').Length;
            int celulas = Math.Max(0, tokens - 11);
            param(p, 2);
            identifica_funcionario_terminal = config.getBool(2);
            impressora_padrao_terminal = config.getInt(3);
            int linhasGrid = celulas / 4;
            int linhas = Math.Max(config.getInt(1), linhasGrid);
            object[,] tabela = new object[linhas, 4];
            for (int i = 0; i < linhas; i++)
            {
                int b = 4 + i * 4;
                bool existe = i < linhasGrid;
                tabela[i, 0] = existe && config.getBool(b);
                tabela[i, 1] = existe ? config.getString(b + 1) : string.Empty;
                tabela[i, 2] = existe ? config.getString(b + 2) : string.Empty;
                tabela[i, 3] = existe ? config.getString(b + 3) : string.Empty;
            }
            tabela_terminal = tabela;
            if (tokens >= 11)
            {
                int a = tokens - 7;
                androidOrdemGrupo = config.getString(a + 1);
                androidOrdemProduto = config.getString(a + 2);
                androidAdicionalManual = config.getBool(a + 3);
                androidCaixa = config.getBool(a + 4);
                androidVersaoAPI = config.getInt(a + 5);
                androidNFCeSerie = config.getInt(a + 6);
            }
            else
            {
                androidOrdemGrupo = androidOrdemProduto = string.Empty;
                androidAdicionalManual = androidCaixa = false;
                androidVersaoAPI = androidNFCeSerie = 0;
            }

            // 4 SAT / NFC-e
            param(p, 4);
            caixaPOSID = config.getString(0);
            satInfo = config.getString(2);
            caixaSATUsb = config.getBool(4);
            caixaSATFila = config.getBool(5);
            caixaSATCodigoAtivacao = config.getString(6);
            caixaSATDiretorioMsg = config.getString(7);
            satVersao = config.getString(8);
            caixaFechar = config.getBool(9);
            caixaNF = config.getBool(10);
            caixaCC = config.getBool(11);
            caixaNFCC = config.getBool(12);
            nfce = config.getBool(14);
            nfceCertificado = config.getString(15);
            nfceSenha = config.getString(16);
            nfceCSCID = config.getString(17);
            nfceCSC = config.getString(18);
            nfceCompleta = config.getBool(19);
            nfceUltimaEmitida = config.getInt(20);
            caixaSATCNPJWeltalor = config.getBool(21);

            // 18 assinatura do SAT (texto puro)
            satSignAC = valor(p, 18).Trim();

            // 6 PDV
            param(p, 6);
            vende_preco = config.getBool(2);
            cod_prod_preco = config.getInt(3);
            etiqueta = config.getInt(4);
            pdvEtiquetaPeso = config.getBool(5);
            pdvExigeMotivoDeletar = config.getBool(6);
            pdvPDF = config.getBool(7);
            altera_descricao = config.getBool(9);
            cobra_porcentagem = config.getBool(10);
            porcentagem = config.getInt(11);
            // the orders compute the service charge with this fraction
            pedido.ServicoPorcentagem = porcentagem / 100m;
            pdvDelivery = config.getBool(12);
            pdvCodigoEntrega = config.getInt(13);
            venda_automatica_passa_comanda = config.getBool(14);
            venda_automatica_cod_prod = config.getInt(15);
            soma_codigo_cliente = config.getInt(16);
            exibeTabelasPreco = config.getBool(17);
            tempo_inicializacao = config.getInt(18);
            mesa_igual_comanda = config.getBool(20);
            pdvMudaPrecoQtd = config.getBool(22);
            pdvImprimeAddZero = config.getBool(23);
            pdvCupomProducao = Math.Max(0, config.getInt(24));
            pdvDeletaSemSairComanda = config.getBool(25);
            pdvVendeSemImprimir = config.getBool(27);
            pdvDeletaSemImprimir = config.getBool(28);
            pdvDescontoCodigosProdutos = config.getString(29);
            pdvDesconto = config.getInt(30);
            pdvNumeroViasCControle = config.getInt(32);
            pdvDivideLugar = config.getBool(33);
            pdvImprimeVendedor = config.getBool(34);
            pdvVendeEmbalagem = config.getBool(35);
            pdvConfirmaVenda = config.getDecimal(38);
            pdvImprimeProdZero = config.getBool(40);
            pdvCupomCabecalho = config.getString(41);
            pdvNumeroViasProducao = config.getInt(42);
            pdvImprimeEndProducao = config.getBool(43);
            pdvExibeImagens = config.getBool(44);
            pdvTaxaEntregaNuvem = config.getBool(45);
            pdvCodigoCouvert = config.getInt(46);
            pdvBloqueiaEstoqueNegativo = config.getBool(48);

            // 7 caixa
            param(p, 7);
            caixa = config.getBool(0);
            num_cx = config.getInt(1);
            cmd_cx = config.getInt(2);
            faz_backup = config.getBool(3);
            horaBackup = getHora(config.getString(4));
            caixa_impressora_cupom = config.getBool(5);
            caixa_num_impressora = config.getInt(6);
            comentario_impressora = config.getString(7);
            modo_relatorio = config.getString(8);
            imprime_codigo_atendimento = config.getBool(9);
            imprime_codigo_produto = config.getBool(13);
            caixa_imprime_producao_fechar_conta = config.getBool(15);
            caixa_nao_imprime_saldo = config.getBool(16);
            caixa_imprime_valor_unitario = config.getBool(17);
            caixaRelatProdutos = config.getString(18);
            caixaRelatInfo = config.getBool(19);
            caixa_imprime_producao_caixa = config.getBool(21);
            caixaEmailRelat = config.getString(22);
            caixaAsCegas = config.getBool(23);
            caixaPagamentoParcial = config.getBool(24);
            caixa_moeda_f9 = config.getInt(25);
            caixaPerguntaImprimeNF = config.getBool(26);
            imprime_apenas_total_expandido = config.getBool(27);
            caixa_nfce_nuvem = config.getBool(28);

            // 8 personalização: limite, -, -, -, -, cor1, cor2, imagem PDV, cor total
            param(p, 8);
            retaguardaLimite = config.getInt(0);
            pdvCor1 = getCor(config.getString(5), Color.White);
            pdvCor2 = getCor(config.getString(6), Color.LightSteelBlue);
            pdvPathImagem = config.getString(7);

            // 10 backup: -, pasta das cópias, hora, minuto, automático
            param(p, 10);
            backupCopias = config.getString(1);

            // 11 comanda / catraca
            param(p, 11);
            comanda_prefixo = config.getString(0);
            comanda_digito_verificador = config.getBool(1);
            comanda_digito_invisivel = config.getBool(2);
            catraca_possui = config.getBool(3);
            catraca_modelo = config.getString(4);
            catraca_path_xml = config.getString(5);
            catraca_tamanho_codigo_barras = config.getInt(6);
            comandaTempo = config.getInt(7);

            // 12 touch screen: ativo, -, nº colunas
            param(p, 12);
            touchScreen = config.getBool(0);
            tsNumColunas = config.getInt(2);

            // 14 iFood, 17 cardápio digital
            param(p, 14);
            iFoodTaxa = config.getDecimal(2);
            iFoodMoeda = config.getInt(3);
            iFoodTaxaPgtoOnline = config.getDecimal(7);
            bool iFoodRecebe = config.getBool(9);
            param(p, 17);
            cdpMoeda = config.getInt(0);
            bool cdpRecebe = config.getBool(1);
            pedidosOnline1Via = config.getBool(2);
            pedidosOnlineNFPronto = config.getBool(3);
            IntegradorPedidos = iFoodRecebe || cdpRecebe;

            // 27 contabilidade: último envio, última tentativa (ticks), tentativas
            param(p, 27);
            contadorUltimoEnvio = config.getDateTime(0);
            contadorUltimaTentativa = config.getDateTime(1);
            contadorTentativas = config.getInt(2);

            // 93 equipamento da nuvem
            param(p, 93);
            nuvemEquipIdFixo = config.getInt(0);
        }

        private static void carregaSistema(Dictionary<int, string> p)
        {
            // 15 login da nuvem (criptografado): email, senha, equipamento
            string nuvem = valor(p, 15);
            config.setParam(nuvem.Length == 0 ? nuvem : getConfigDecrypt(nuvem));
            nuvemEmail = config.getString(0);
            nuvemSenha = config.getString(1);

            // 20..25 colunas das pesquisas, gravadas como texto puro
            colunas_fornecedor = valor(p, 20);
            colunas_produto_especifico = valor(p, 21);
            colunas_funcioanrio = valor(p, 22);
            colunas_cliente = valor(p, 23);
            param(p, 24);
            clienteSubdivisao = new string[] { config.getString(0), config.getString(1), config.getString(2), config.getString(3) };
            pdv_colunas_produto = valor(p, 25);

            // 30 tabelas de preço
            param(p, 30);
            tabela1 = config.getString(0);
            tabela2 = config.getString(1);
            tabela3 = config.getString(2);
            tabela4 = config.getString(3);

            // 40 email: máscara, email, senha, smtp, porta, SSL
            param(p, 40);
            emailUsuario = new object[] { config.getString(0), config.getString(1), config.getString(2), config.getString(3), config.getString(4), config.getBool(5) };

            // 50 NF-e
            param(p, 50);
            nfeCFOP = config.getString(1);
            nfePathLogo = config.getString(3);
            nfeIcmsCST = config.getString(4);
            nfeIpiCST = config.getString(5);
            nfeIpiAlq = config.getDecimal(6);
            nfePisCST = config.getString(7);
            nfePisAlq = config.getDecimal(8);
            nfeCofinsCST = config.getString(9);
            nfeCofinsAlq = config.getDecimal(10);
            nfeAlteracaoManualXML = config.getBool(12);
            nfeCNPJContador = config.getString(13);
            RTC_CST = config.getString(14);
            RTC_cClassTrib = config.getString(15);

            // 60 títulos / crediário
            param(p, 60);
            tituloMulta = config.getDecimal(0);
            tituloJuros = config.getDecimal(1);
            tituloDiasBaixaDevolucao = config.getShort(2);
            tituloFatorModerador = config.getDecimal(3);
            crediarioEntradaPrimeiraCompra = config.getInt(4);
            crediarioDescontoAntesVencimentoDias = config.getInt(5);
            crediarioDescontoAntesVencimento = config.getInt(6);

            // 70 grade "P|M|G"
            grade = valor(p, 70).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            // 90 TEF: IP, ID loja, supervisor, usa Gerenciador Padrão, diretório
            param(p, 90);
            tefIpServidor = config.getString(0);
            tefIdLoja = config.getString(1);
            tefCodigoSupervisor = config.getString(2);
            tefGerenciadorPadrao = config.getBool(3);
            tefGerenciadorPadraoDiretorio = config.getString(4);

            // 91 PDF: logo, rodapé, email
            param(p, 91);
            pdfLogo = config.getString(0);
            pdfRodape = config.getString(1);

            // 92 orçamento: dias de validade (texto puro)
            param(p, 92);
            caixaOrcamentoDiasValidade = config.getInt(0);
        }

        private static void carregaRevenda()
        {
            string dir = Path.Combine(pathData, "Revenda");
            revendaMenu = carregaImagem(Path.Combine(dir, "menu.png"));
            revendaRetaguarda = carregaImagem(Path.Combine(dir, "retaguarda.png"));
            string assinatura = Path.Combine(dir, "assinatura.txt");
            revendaAssinautra = File.Exists(assinatura) ? File.ReadAllText(assinatura).Trim() : string.Empty;
        }

        private static Image carregaImagem(string arquivo)
        {
            if (!File.Exists(arquivo))
                return null;
            // From a copy in memory, so the file is not kept locked.
            return Image.FromStream(new MemoryStream(File.ReadAllBytes(arquivo)));
        }

        /// <summary>
        /// "HHmm" (as saved from the hour box) → time of day; anything else → midnight.
        /// </summary>
        private static TimeSpan getHora(string hhmm)
        {
            int h, m;
            if (hhmm.Length == 4 && int.TryParse(hhmm.Substring(0, 2), out h) && int.TryParse(hhmm.Substring(2, 2), out m) && h < 24 && m < 60)
                return new TimeSpan(h, m, 0);
            return TimeSpan.Zero;
        }

        /// <summary>
        /// ARGB saved by Color.ToArgb(); empty or 0 (never chosen) keeps the default.
        /// </summary>
        private static Color getCor(string argb, Color padrao)
        {
            int v;
            return int.TryParse(argb, out v) && v != 0 ? Color.FromArgb(v) : padrao;
        }

        private static string getMac()
        {
            try
            {
                NetworkInterface placa = NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.OperationalStatus == OperationalStatus.Up
                        && n.NetworkInterfaceType != NetworkInterfaceType.Loopback
                        && n.NetworkInterfaceType != NetworkInterfaceType.Tunnel
                        && n.GetPhysicalAddress().GetAddressBytes().Length == 6)
                    .OrderBy(n => n.NetworkInterfaceType == NetworkInterfaceType.Ethernet ? 0 : n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 ? 1 : 2)
                    .ThenBy(n => n.Name)
                    .FirstOrDefault();
                if (placa == null)
                    return string.Empty;
                return string.Join("-", placa.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2")));
            }
            catch (NetworkInformationException)
            {
                return string.Empty;
            }
        }

        private static string getVersao()
        {
            Assembly a = Assembly.GetEntryAssembly() ?? typeof(Configuracao).Assembly;
            return a.GetName().Version.ToString(3);
        }

        #endregion

        #region licença

        /// <summary>
        /// Asks the licence server for this client's rights and licence end. Any refusal or
        /// failure leaves an account with no rights and an expired date.
        /// </summary>
        public static void atualizaLicenca()
        {
            AdminUser admin = new AdminUser();
            DateTime termino = DateTime.MinValue;
            try
            {
                Request pedido = new Request(adminUser == null ? 0 : adminUser.pallas_code, macAdress, string.Empty);
                pedido.connection.cnpj = objUser.Cpf_cli;
                pedido.connection.pallas_version = versaoPallas;
                pedido.connection.date_pc = DateTime.Now;
                Connection resposta;
                termino = LicencaCliente.Consultar(urlLicenca, pedido, out resposta);
                admin = resposta.admin_user;
            }
            catch (Exception ex)
            {
                Log.Append("LOG", "licenca.txt", ex);
            }
            adminUser = admin;
            usuarioDataTermino = termino;
        }

        /// <summary>
        /// The licence server's message for the PDV, when there is one.
        /// </summary>
        public static bool showMessagePDV()
        {
            return adminUser != null && !string.IsNullOrWhiteSpace(adminUser.message_pdv);
        }

        #endregion

        #region métodos

        /// <summary>
        /// Reads a setting kept on this PC; empty when never written.
        /// </summary>
        public static string getConfigLocal(Local chave)
        {
            string arquivo = getArquivoLocal(chave);
            return File.Exists(arquivo) ? File.ReadAllText(arquivo) : string.Empty;
        }

        public static void setConfigLocal(Local chave, string valor)
        {
            string arquivo = getArquivoLocal(chave);
            Directory.CreateDirectory(Path.GetDirectoryName(arquivo));
            File.WriteAllText(arquivo, valor ?? string.Empty);
        }

        private static string getArquivoLocal(Local chave)
        {
            return Path.Combine(pathData, "ConfigLocal", chave.ToString() + ".txt");
        }

        /// <summary>
        /// Saves parameter id of this PC (e.g. 27 accountant e-mail counters, 93 cloud device).
        /// </summary>
        public static void setConfigMaquina(int id, string valor)
        {
            configDAO.setConfigMaquina(numero_maquina, id, valor);
        }

        /// <summary>
        /// Decodes a printer's parameter (code 3) in the order frmParametros saves it: nome,
        /// modelo, endereço, velocidade, colunas, linhas a pular, fonte, tamanho da fonte, réplica,
        /// corta papel, abre gaveta, colunas condensado, beep, raw.
        /// </summary>
        public static object[] getParamsImpressora(string param)
        {
            lock (lockConfig)
            {
                config.setParam(param ?? string.Empty);
                return new object[]
                {
                    config.getString(0),
                    config.getInt(1),
                    config.getString(2),
                    config.getString(3),
                    config.getInt(4),
                    config.getInt(5),
                    config.getString(6),
                    getTamanhoFonte(config.getStringNoReplace(7)),
                    config.getString(8),
                    config.getBool(9),
                    config.getBool(10),
                    config.getInt(11),
                    config.getBool(12),
                    config.getBool(13)
                };
            }
        }

        /// <summary>
        /// Font sizes are saved with the PC's decimal separator ("8,25" or "8.25").
        /// </summary>
        private static float getTamanhoFonte(string tamanho)
        {
            float f;
            if (float.TryParse(tamanho.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out f) && f > 0)
                return f;
            return 8.25f;
        }

        /// <summary>
        /// The ICMS situation codes, regular regime (CST) and Simples Nacional (CSOSN).
        /// </summary>
        public static List<CST> getICMS_CST()
        {
            return new List<CST>()
            {
                new CST("00", "Tributada integralmente", true),
                new CST("10", "Tributada e com cobrança do ICMS por substituição tributária", true, false, true),
                new CST("20", "Com redução de base de cálculo", true, true),
                new CST("30", "Isenta ou não tributada e com cobrança do ICMS por substituição tributária", false, false, true),
                new CST("40", "Isenta"),
                new CST("41", "Não tributada"),
                new CST("50", "Suspensão"),
                new CST("51", "Diferimento", true, true),
                new CST("60", "ICMS cobrado anteriormente por substituição tributária", false, false, true),
                new CST("61", "Tributação monofásica sobre combustíveis cobrada anteriormente"),
                new CST("70", "Com redução de base de cálculo e cobrança do ICMS por substituição tributária", true, true, true),
                new CST("90", "Outras", true, true, true),
                new CST("101", "Tributada pelo Simples Nacional com permissão de crédito", true),
                new CST("102", "Tributada pelo Simples Nacional sem permissão de crédito"),
                new CST("103", "Isenção do ICMS no Simples Nacional para faixa de receita bruta"),
                new CST("201", "Tributada pelo Simples Nacional com permissão de crédito e com cobrança do ICMS por substituição tributária", true, false, true),
                new CST("202", "Tributada pelo Simples Nacional sem permissão de crédito e com cobrança do ICMS por substituição tributária", false, false, true),
                new CST("203", "Isenção do ICMS no Simples Nacional para faixa de receita bruta e com cobrança do ICMS por substituição tributária", false, false, true),
                new CST("300", "Imune"),
                new CST("400", "Não tributada pelo Simples Nacional"),
                new CST("500", "ICMS cobrado anteriormente por substituição tributária (substituído) ou por antecipação", false, false, true),
                new CST("900", "Outros", true, true, true)
            };
        }

        /// <summary>
        /// Free text of the SAT/NFC-e tab followed by a control summary of the sale: cash, order,
        /// quantity of items and value of the products.
        /// </summary>
        public static string getInfoSAT(movimento objMov)
        {
            StringBuilder info = new StringBuilder(satInfo.Trim());
            pedido objPedido = objMov == null ? null : objMov.ObjPedido;
            if (objPedido != null)
            {
                List<item> itens = objPedido.getItens_NF();
                if (info.Length > 0)
                    info.Append(" | ");
                info.AppendFormat(new CultureInfo("pt-BR"), "Caixa: {0} Pedido: {1} Qtd. itens: {2} Valor produtos: R$ {3:N2}",
                    num_cx, objPedido.Num_seq_ped, pedido.getTotalQtd(itens), itens.Sum(i => i.getValorTotalAlterado()));
            }
            return info.ToString();
        }

        /// <summary>
        /// Taxes of the service charge item added to the SAT: not taxed, by the store's regime.
        /// </summary>
        public static fisco getFiscoGorjetaSAT()
        {
            bool normal = objUser.getRegimeNormal();
            string icms = normal ? "41" : "400";
            string pisCofins = normal ? "08" : "49";
            return new fisco("99", "0", "0", "0", icms, "0", "0", "0", string.Empty, "99", "0", pisCofins, "0", pisCofins, "0",
                "5102", "5102", string.Empty, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// SAT signature of this PC (parameter 18) or, when empty, the one of the licence.
        /// </summary>
        public static string getSATSignAC()
        {
            if (!string.IsNullOrEmpty(satSignAC))
                return satSignAC;
            return adminUser == null || adminUser.signature_sat == null ? string.Empty : adminUser.signature_sat;
        }

        /// <summary>
        /// True when the previous month's files are due to the accountant: an address is known,
        /// nothing was sent this month, and after a failure the wait (1 hour per failed attempt)
        /// has passed.
        /// </summary>
        public static bool EnviaEmailContador()
        {
            if (string.IsNullOrWhiteSpace(contadorEmail))
                return false;
            DateTime inicioMes = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            if (contadorUltimoEnvio >= inicioMes)
                return false;
            if (contadorTentativas > 0 && DateTime.Now < contadorUltimaTentativa.AddHours(contadorTentativas))
                return false;
            return true;
        }

        /// <summary>
        /// Encrypts a parameter (the cloud login, code 15) so it is not stored as plain text; every
        /// PC on the same database can read it back.
        /// </summary>
        public static string GetConfigEncrypt(string param)
        {
            using (Aes aes = criaAes())
            {
                aes.GenerateIV();
                using (ICryptoTransform t = aes.CreateEncryptor())
                {
                    byte[] dados = Encoding.UTF8.GetBytes(param ?? string.Empty);
                    byte[] cifrado = t.TransformFinalBlock(dados, 0, dados.Length);
                    return Convert.ToBase64String(aes.IV.Concat(cifrado).ToArray());
                }
            }
        }

        /// <summary>
        /// Reverses GetConfigEncrypt; a value saved before it was encrypted is returned as is.
        /// </summary>
        public static string getConfigDecrypt(string param)
        {
            try
            {
                byte[] dados = Convert.FromBase64String(param);
                using (Aes aes = criaAes())
                {
                    aes.IV = dados.Take(16).ToArray();
                    using (ICryptoTransform t = aes.CreateDecryptor())
                        return Encoding.UTF8.GetString(t.TransformFinalBlock(dados, 16, dados.Length - 16));
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is CryptographicException || ex is ArgumentException)
            {
                return param;
            }
        }

        private static Aes criaAes()
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes chave = new Rfc2898DeriveBytes(CHAVE_CRIPTOGRAFIA, SAL_CRIPTOGRAFIA, 1000))
                aes.Key = chave.GetBytes(32);
            return aes;
        }

        /// <summary>
        /// Refreshes caixasComandas: the comanda of every PC with the cash enabled (parameter 7).
        /// </summary>
        public static void getCaixasComandas()
        {
            List<int> comandas = new List<int>();
            DataTable caixas = clsAcessoDados.executar("SELECT desc_param FROM parametros WHERE cod_param = 7");
            lock (lockConfig)
            {
                foreach (DataRow r in caixas.Rows)
                {
                    config.setParam(r[0].ToString());
                    if (config.getBool(0) && config.getInt(2) > 0 && !comandas.Contains(config.getInt(2)))
                        comandas.Add(config.getInt(2));
                }
            }
            caixasComandas = comandas;
        }

        /// <summary>
        /// Highlights IBS/CBS (tax reform) once its CST and classification are configured.
        /// </summary>
        public static bool destacaIBSCBS()
        {
            return !string.IsNullOrWhiteSpace(RTC_CST) && !string.IsNullOrWhiteSpace(RTC_cClassTrib);
        }

        /// <summary>
        /// The client that imports Unimed consultations: one of its client subdivisions is
        /// "Unimed".
        /// </summary>
        public static bool isVELRANOR()
        {
            return clienteSubdivisao != null && clienteSubdivisao.Contains("Unimed");
        }

        public static string PathProgramFiles()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
            return string.IsNullOrEmpty(path) ? Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) : path;
        }

        /// <summary>
        /// emailUsuario as ControlerEmail reads it: máscara, email, senha, smtp, porta (number),
        /// SSL (bool), with email, smtp and porta filled.
        /// </summary>
        public static bool validaObjEmail(object[] dados)
        {
            int porta;
            return dados != null && dados.Length >= 6
                && !string.IsNullOrWhiteSpace(dados[1] as string)
                && !string.IsNullOrWhiteSpace(dados[3] as string)
                && int.TryParse(dados[4] as string, out porta)
                && dados[5] is bool;
        }

        #endregion
    }
}
