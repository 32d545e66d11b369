using System;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CustomControls;
using Tests.CTRL;
using Tests.Perifericos;
using Xunit;

namespace Tests.PrinoRo
{
    /// <summary>
    /// The keypad terminal as PrinoRo starts it (TerminalPDV over ControlerPDVTerminal), driven
    /// by a client speaking the Gertec frames on its TCP port.
    /// </summary>
    [Collection("Banco")]
    public class TerminalTests
    {
        /// <summary>A Gertec terminal: announces its id, types keys, keeps its two display lines.</summary>
        class Gertec : IDisposable
        {
            readonly TcpClient cliente;
            readonly char[][] tela = { new string(' ', 16).ToCharArray(), new string(' ', 16).ToCharArray() };
            int linha, coluna;

            public Gertec(int id)
            {
                for (int i = 0; cliente == null; i++)
                {
                    try { cliente = new TcpClient("127.0.0.1", global::Perifericos.TerminalGertec.PORTA); }
                    catch (SocketException) when (i < 50) { Thread.Sleep(100); }
                }
                new Thread(Le) { IsBackground = true }.Start();
                Envia('I', new[] { (byte)id });
            }

            void Envia(char comando, byte[] dados)
            {
                var frame = new byte[dados.Length + 2];
                frame[0] = (byte)comando;
                frame[1] = (byte)dados.Length;
                dados.CopyTo(frame, 2);
                cliente.GetStream().Write(frame, 0, frame.Length);
            }

            void Le()
            {
                var s = cliente.GetStream();
                try
                {
                    while (true)
                    {
                        int c = s.ReadByte(), n = s.ReadByte();
                        if (c < 0 || n < 0)
                            return;
                        var d = new byte[n];
                        for (int l = 0; l < n; l += s.Read(d, l, n - l)) { }
                        lock (tela)
                        {
                            if (c == 'L') { foreach (var t in tela) for (int i = 0; i < 16; i++) t[i] = ' '; linha = coluna = 0; }
                            if (c == 'P') { linha = d[0]; coluna = d[1]; }
                            if (c == 'D') foreach (char x in Encoding.GetEncoding("ISO-8859-1").GetChars(d)) if (coluna < 16) tela[linha][coluna++] = x;
                        }
                    }
                }
                catch (Exception) { }
            }

            /// <summary>Types the keys one at a time, as a person would.</summary>
            public void Digita(string teclas)
            {
                foreach (char t in teclas)
                {
                    Envia('K', new[] { (byte)t });
                    Thread.Sleep(250);
                }
            }

            /// <summary>The display's line l once it starts with the text (or after 10 s).</summary>
            public string Tela(int l, string inicio = "")
            {
                for (var fim = DateTime.Now.AddSeconds(10); ; Thread.Sleep(100))
                    lock (tela)
                        if (new string(tela[l]).StartsWith(inicio) || DateTime.Now > fim)
                            return new string(tela[l]).TrimEnd();
            }

            public void Dispose() { cliente.Close(); }
        }

        /// <summary>A terminal as PrinoRo starts one, with the current settings, driven by a Gertec client.</summary>
        static void Terminal(Action<Gertec> passos)
        {
            Configuracao.tabela_terminal = new object[,] { { false, "", "", "Gertec" } };
            var tipo = typeof(global::PrinoRo.frmWeltalorServico).Assembly.GetType("PrinoRo.TerminalPDV");
            object terminal = Activator.CreateInstance(tipo, 0, IntPtr.Zero);
            try
            {
                // the id the terminal's controller addresses (the second terminal in a process is 1)
                using (var g = new Gertec(((global::CTRL.ControlerPDVTerminal)Janela.Campo(terminal, "objControlerTerm")).Id))
                    passos(g);
            }
            finally
            {
                // the reader thread never returns (PrinoRo ends it with the process)
                ((Thread)Janela.Campo(terminal, "thread")).Abort();
                Configuracao.Carregar();
            }
        }

        [Fact]
        public void Terminal_segue_depois_de_texto_invalido_e_menu_consulta_produto_e_peso()
        {
            CaixaTests.Produto(120, "QUEIJO", 40m);
            PerifericosTests.ConfiguraImpressora();
            Configuracao.impressora_padrao_terminal = 1;
            Configuracao.cobra_porcentagem = true;
            global::BLL.pedido.ServicoPorcentagem = 0.10m;
            global::AcessoBD.pdvDAO.retornaComanda(131, true);
            Terminal(g =>
            {
                g.Digita("31,5*20\r");
                Assert.Equal("ERRO DIGITACAO", g.Tela(0, "ERRO DIGITACAO"));
                Assert.Equal("Comanda:", g.Tela(1, "Comanda:"));
                // the menu's option 3: weight × code price
                g.Digita("\b3");
                Assert.Equal("Valor * Produto", g.Tela(0, "Valor * Produto"));
                g.Digita("10*888\r");
                Assert.Equal("PROD NAO EXISTE", g.Tela(0, "PROD NAO EXISTE"));
                g.Digita("10*120\r");
                Assert.Equal("QUEIJO", g.Tela(0, "QUEIJO"));
                Assert.Equal(string.Format("Peso: {0:0.000}", 0.25m), g.Tela(1, "Peso"));
                // option 1: product lookup
                g.Digita("\b\b1");
                g.Digita("120");
                Assert.Equal(string.Format("QUEIJO     {0:0.00}", 40m), g.Tela(0, "QUEIJO     4"));
                // a sale typed on the terminal: tab 131, product 120
                g.Digita("\b\b\b\b131\r");
                g.Digita("120");
                g.Tela(0, "QUEIJO     4");
                g.Digita("\r");
                Assert.Equal(string.Format("C: 131 T: {0:0.00}", 44m), g.Tela(0, "C: 131 T: 4"));
                // option 4: the tab's check printed, with the service charge the terminal counted
                DateTime inicio = DateTime.Now.AddSeconds(-1);
                g.Digita("\b\b4");
                g.Digita("131\r");
                Assert.Equal("COMANDA IMPRESSA", g.Tela(0, "COMANDA IMPRESSA"));
                string conferencia = PerifericosTests.ProximoPdf(inicio);
                Assert.Contains("QUEIJO", conferencia);
                Assert.Matches(string.Format(@"SERVICO\s+{0:0.00}\s", 4m), conferencia);
                Assert.Matches(string.Format(@"TOTAL\s+{0:0.00}\s", 44m), conferencia);
            });
        }

        [Fact]
        public void Terminal_sem_mesa_cancela_o_item_e_volta_a_pedir_o_produto()
        {
            CaixaTests.Produto(121, "PORCAO FRITAS", 25m);
            // printed in the kitchen, so the table is asked
            global::AcessoBD.clsAcessoDados.executar("update produto set imp_prod = 1 where cod_prod = 121");
            global::AcessoBD.pdvDAO.retornaComanda(132, true);
            Terminal(g =>
            {
                g.Digita("132\r");
                g.Digita("2*121");
                g.Tela(0, "PORCAO");
                g.Digita("\r");
                Assert.Equal("Mesa:", g.Tela(1, "Mesa:"));
                g.Digita("\r");
                Assert.Equal("Mesa não informa", g.Tela(0, "Mesa não"));
                Assert.Equal("Prod:", g.Tela(1, "Prod:"));
            });
        }
    }
}
