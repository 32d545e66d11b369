/*
 * Drives one order terminal with a two-row display: a dedicated thread polls keys every 100 ms and
 * either feeds the sale flow in CTRL.ControlerPDVTerminal or runs a local query menu. The
 * controller calls atualizar as its observer, and the fase methods then redraw the display, with
 * row 1 holding a label plus the typed text and row 0 holding order data, messages or errors. The
 * typed text lives in the controller's Digitacao, which the key loop, the menu and the phase
 * handlers all share. The Sair phase ends the whole process.
 */
using Perifericos;
using System;
using System.Threading;

namespace PrinoRo
{
    class TerminalPDV : CustomControls.iObservador
    {
        private Terminal objModeloTerm;
        private CTRL.ControlerPDVTerminal objControlerTerm;
        private Thread thread;
        private string modelo, ip;
        private int id;
        /// <summary>
        /// visualizandoMenu routes keys to the menu, capturaDigitacaoMenu means an open option
        /// takes typed input, reescreveCabecalho makes the next key redraw the option header first,
        /// and escolheComSem makes the next key pick with or without.
        /// </summary>
        private bool visualizandoMenu, capturaDigitacaoMenu, reescreveCabecalho, escolheComSem;
        /// <summary>
        /// linhas is the fixed row count passed to the controller; controleMenu holds the open
        /// option (0 for the option list, or 2, 3 or 4); colunas is the display width reported by
        /// the terminal model.
        /// </summary>
        private int linhas = 2, controleMenu, colunas;
        /// <summary>
        /// Set after a sale screen is drawn, so that the next key first restores the label row.
        /// </summary>
        private bool vendaEfetuada;
        /// <summary>
        /// Text shown before the typed input on row 1; its length sets the cursor column, so it
        /// must be set before any cursor placement.
        /// </summary>
        private string label;

        public string Ip { get { return this.ip; } set { this.ip = value; } }
        /// <summary>
        /// Keeps the local id and the controller's Id in step.
        /// </summary>
        public int Id { get { return this.id; } set { id = this.objControlerTerm.Id = value; } }
        public bool Gertec { get { return objModeloTerm is TerminalGertec; } }
        
        public TerminalPDV(int i, IntPtr handle)
        {
            // The model name comes from row i, column 3 of the configured terminal table.
            this.modelo = ((object[,])CustomControls.Configuracao.tabela_terminal)[i, 3].ToString();
            this.objModeloTerm = Terminal.getTerminal(this.modelo, handle);

            int id_modelo = this.objModeloTerm.getIndexModelo();
            this.colunas = this.objModeloTerm.getColunas();
            // Passes two rows, the model's column count, and i as the terminal's position in the
            // table.
            this.objControlerTerm = new CTRL.ControlerPDVTerminal(this.colunas, this.linhas, id_modelo, i, new serialTerminal(this.objModeloTerm));
            this.objControlerTerm.adicionaObservador(this);
            // The observer is registered before setInicializa, so any callback raised during it
            // reaches atualizar.
            this.objControlerTerm.setInicializa();

            // A foreground thread that loops forever, so it keeps the process alive until
            // something ends the process, as faseSair does.
            this.thread = new Thread(Ler);
            this.thread.Start();
        }

        public void Ler()
        {
            DateTime dtRefresh = DateTime.Now;

            while (true)
            {
                try
                {
                    // '\0' is treated as no key, since both branches act only when c > '\0'.
                    char c = this.objModeloTerm.Captura(this.objControlerTerm.Id);

                    if (this.visualizandoMenu)
                    {
                        if (c > '\0')
                        {
                            // With an option open, the key edits or submits that option's input;
                            // otherwise the key itself chooses the option.
                            if (this.capturaDigitacaoMenu)
                            {
                                switch (c)
                                {
                                    case (char)('\b'):

                                        // Backspace on empty input leaves the menu and restarts
                                        // the sale flow.
                                        if (this.objControlerTerm.Digitacao == string.Empty)
                                            this.menuInicializa();
                                        else
                                            this.backSpace();

                                        break;
                                    case (char)('\r'):

                                        // When the tab query is not open or the header is pending,
                                        // menuExibeCaracter only redraws the pending header,
                                        // because exibeCaracter rejects '\r'.
                                        if (this.objControlerTerm.Digitacao == string.Empty)
                                        {
                                            //caso seja a opção de consulta de comanda, retorna sem digitar nada a comanda que esta consumindo o item selecionado
                                            if (this.controleMenu == 2 && !this.reescreveCabecalho)
                                                this.menuExibeDados(this.objControlerTerm.getItemConsultaDescricao(), this.objControlerTerm.getItemConsultaValor());
                                            else
                                                this.menuExibeCaracter(c);
                                        }
                                        else
                                        {
                                            if (this.controleMenu == 2)
                                            {
                                                this.objControlerTerm.setConsultaComanda(this.objControlerTerm.Digitacao);
                                                this.menuExibeDados(this.objControlerTerm.getItemConsultaDescricao(), this.objControlerTerm.getItemConsultaValor());
                                            }
                                            else
                                            {
                                                // Set before the query runs, so the next key redraws
                                                // the header over the result.
                                                this.reescreveCabecalho = true;
                                                if (this.controleMenu == 3)
                                                {
                                                    // The controller computes from the typed text, and
                                                    // the result rows show the product description and
                                                    // the computed weight.
                                                    this.objControlerTerm.setMenuCalculaValor(this.objControlerTerm.Digitacao);
                                                    this.menuExibeDados(this.objControlerTerm.getMenuProdutoDescricao(), this.objControlerTerm.getMenuCalculaPeso());
                                                }
                                                else if (this.controleMenu == 4)
                                                    this.menuExibeDados(this.objControlerTerm.setImprimirConferenciaMesa(this.objControlerTerm.Digitacao), string.Empty);
                                            }
                                        }

                                        // Input is cleared after every Enter, so the next query
                                        // starts empty.
                                        this.objControlerTerm.Digitacao = string.Empty;

                                        break;
                                    default:
                                        this.menuExibeCaracter(c);
                                        break;
                                }
                            }
                            else
                            {
                                // Digits map to options: '3' gives 3 and opens the quantity query,
                                // while any key outside 1–4, such as 'A' (17), leaves the menu.
                                this.menuExibeCabecalho(c - '0');
                            }
                        }
                    }
                    else
                    {
                        if (c > '\0')
                        {
                            // A key press restarts the one-second idle count, which postpones the
                            // next timer tick.
                            dtRefresh = DateTime.Now;

                            // After a sale screen, the first key restores the label row before it
                            // is handled.
                            if (this.vendaEfetuada)
                            {
                                this.vendaEfetuada = false;
                                this.setLabel();
                            }

                            // Only backspace, '1' ("+") and '3' ("-") end the with/without choice;
                            // any other key is ignored and the choice stays open.
                            if (this.escolheComSem)
                            {
                                switch (c)
                                {
                                    case (char)('\b'):
                                        this.escolheComSem = false;
                                        this.objControlerTerm.setComSem(null);
                                        break;
                                    case '1':
                                        this.escolheComSem = false;
                                        this.objControlerTerm.setComSem("+");
                                        break;
                                    case '3':
                                        this.escolheComSem = false;
                                        this.objControlerTerm.setComSem("-");
                                        break;
                                }
                            }
                            else
                            {
                                switch (c)
                                {
                                    case (char)('\b'):
                                        // Backspace on empty input opens the menu in the Comanda
                                        // phase and restarts the flow in every other phase.
                                        if (this.objControlerTerm.Digitacao == string.Empty)
                                        {
                                            if (this.objControlerTerm.getFaseAtual() == CTRL.ControlerPDV.Fase.Comanda)
                                                this.menuExibeOpcoes();
                                            else
                                                this.objControlerTerm.setInicializa();
                                        }
                                        else
                                            this.backSpace();
                                        break;
                                    case (char)('\r'):
                                        // Enter hands the typed text to the controller.
                                        this.objControlerTerm.setDigitacao(this.objControlerTerm.Digitacao);
                                        break;
                                    default:
                                        this.exibeCaracter(c);
                                        break;
                                }
                            }
                        }

                        // Ticks only in sale mode, after more than a second with no key or since
                        // the previous tick; with the 100 ms sleep, this check runs about ten
                        // times a second.
                        if (DateTime.Now.Subtract(dtRefresh).TotalSeconds > 1)
                        {
                            dtRefresh = DateTime.Now;
                            this.objControlerTerm.timer_Tick();
                        }
                    }
                }
                catch(Exception ex)
                {
                    // Errors are logged per terminal, for example to terminal3.txt under LOG when
                    // IdSistema is 3, together with the controller's log, and the loop then
                    // continues.
                    BLL.Log.Append("LOG", string.Concat("terminal", this.objControlerTerm.IdSistema.ToString(), ".txt"), ex, this.objControlerTerm.getLog());
                }
                finally
                {
                    // Runs after every pass, failed ones included, so a repeating error is logged
                    // at most about ten times a second.
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Fits a line to exactly colunas characters: with 16 columns, a 20-character line is cut
        /// to 16 and a 14-character line gets 2 spaces of padding.
        /// </summary>
        private void ajustaTamanhoLinha(ref string linha)
        {
            if (linha.Length > this.colunas)
                linha = linha.Substring(0, this.colunas);
            else
                linha = linha.PadRight(this.colunas);
        }

        /// <summary>
        /// Needs non-empty input, which the callers check. With label "Prod: " and input "123", the
        /// input becomes "12", the cursor moves to column 8, a space covers the '3', and the cursor
        /// returns to column 8.
        /// </summary>
        private void backSpace()
        {
            this.objControlerTerm.Digitacao = this.objControlerTerm.Digitacao.Substring(0, this.objControlerTerm.Digitacao.Length - 1);

            this.posicionaCursor();
            this.objModeloTerm.Display(this.objControlerTerm.Id, " ");
            this.posicionaCursor();

            this.objControlerTerm.setDigitacaoProduto(this.objControlerTerm.Digitacao);
        }

        private void posicionaCursor()
        {
            // Places the cursor on row 1, in the column just after the label and the input.
            this.objModeloTerm.PosicionaCurson(this.objControlerTerm.Id, 1, this.label.Length + this.objControlerTerm.Digitacao.Length);
        }

        private void menuExibeCaracter(char c)
        {
            if (this.reescreveCabecalho)
            {
                this.reescreveCabecalho = false;
                this.menuExibeCabecalho(this.controleMenu);
            }

            this.exibeCaracter(c);
        }

        private void exibeCaracter(char c)
        {
            // Accepts only digits, '+', ',', '-', '*' and 'P'; '.' and every other key are
            // dropped.
            if ((c > '/' && c < ':') || (c > '*' && c < '.') || (c == '*' || c == 'P'))
            {
                this.objControlerTerm.Digitacao += c;
                this.objModeloTerm.Display(this.objControlerTerm.Id, c.ToString());

                this.objControlerTerm.setDigitacaoProduto(this.objControlerTerm.Digitacao);

                // A comma during product search refreshes row 0, which stays blank unless the
                // controller has a pending message or error.
                if (c == ',' && this.objControlerTerm.getFaseAtual() == CTRL.ControlerPDV.Fase.PesquisaProduto)
                    this.setDados(string.Empty);
            }
        }

        /// <summary>
        /// Setting a new label always discards the typed input.
        /// </summary>
        private void setLabel(string label)
        {
            this.label = label;
            this.objControlerTerm.Digitacao = string.Empty;

            this.setLabel();
        }

        private void setLabel()
        {
            // Padded to colunas but not truncated.
            string dados = string.Concat(this.label, this.objControlerTerm.Digitacao).PadRight(this.colunas);

            this.objModeloTerm.PosicionaCurson(this.objControlerTerm.Id, 1, 0);
            this.objModeloTerm.Display(this.objControlerTerm.Id, dados);

            this.posicionaCursor();
        }

        private void setDados(string dados)
        {
            // With something pending, an error wins over a message because it is checked last, and
            // either one replaces dados; getLimpaDigitacao can also clear the input and redraw row
            // 1.
            if (this.objControlerTerm.pendencia())
            {
                if (!this.objControlerTerm.mensagemEmpty())
                    dados = this.objControlerTerm.getMensagem();

                if (!this.objControlerTerm.erroEmpty())
                    dados = this.objControlerTerm.getErro();

                if (this.objControlerTerm.getLimpaDigitacao())
                {
                    this.objControlerTerm.Digitacao = string.Empty;
                    this.setLabel();
                }
            }

            this.ajustaTamanhoLinha(ref dados);

            // Row 0 is written first, then the cursor goes back to the input position on row 1.
            this.objModeloTerm.PosicionaCurson(this.objControlerTerm.Id, 0, 0);
            this.objModeloTerm.Display(this.objControlerTerm.Id, dados);

            this.posicionaCursor();
        }

        #region Menu de Funcionalidade
        
        private void menuInicializa()
        {
            this.visualizandoMenu = false;
            this.capturaDigitacaoMenu = false;

            this.objControlerTerm.setInicializa();
        }

        private void menuExibeOpcoes()
        {
            // An empty label makes later cursor moves start the input at column 0.
            this.controleMenu = 0;
            this.label = string.Empty;
            this.visualizandoMenu = true;

            this.objModeloTerm.LimpaDisplay(this.objControlerTerm.Id);
            // Row 0 lists options 1 and 2 and row 1 lists options 3 and 4, matching the numbers in
            // menuExibeCabecalho.
            this.objModeloTerm.Display(this.objControlerTerm.Id, "1-C.Prod 2-C.Cmd");

            this.objModeloTerm.PosicionaCurson(this.objControlerTerm.Id, 1, 0);
            this.objModeloTerm.Display(this.objControlerTerm.Id, "3-C.Qtd  4-Imp");
        }

        private void menuExibeCabecalho(int c)
        {
            switch (c)
            {
                case 1:
                    this.menuConsultaProduto();
                    break;
                case 2:
                    this.menuConsultaComanda();
                    break;
                case 3:
                    this.menuConsultaQuantidade();
                    break;
                case 4:
                    this.menuImprimeComanda();
                    break;
                default:
                    this.menuInicializa();
                    break;
            }
        }

        /// <summary>
        /// The product query leaves menu mode, so its keys follow the sale path while the
        /// controller searches.
        /// </summary>
        private void menuConsultaProduto()
        {
            this.objModeloTerm.LimpaDisplay(this.objControlerTerm.Id);
            this.objModeloTerm.Display(this.objControlerTerm.Id, "Codigo Produto");

            this.objModeloTerm.PosicionaCurson(this.objControlerTerm.Id, 1, 0);

            this.visualizandoMenu = false;
            this.objControlerTerm.setPesquisaProdutoIgnoraEnter();
        }

        private void menuConsultaQuantidade()
        {
            // Each open option sets controleMenu, which the Enter handling in Ler reads, and turns
            // on input capture.
            this.controleMenu = 3;
            this.capturaDigitacaoMenu = true;

            this.objModeloTerm.LimpaDisplay(this.objControlerTerm.Id);
            this.objModeloTerm.Display(this.objControlerTerm.Id, "Valor * Produto");

            this.objModeloTerm.PosicionaCurson(this.objControlerTerm.Id, 1, 0);
        }

        private void menuConsultaComanda()
        {
            this.controleMenu = 2;
            this.capturaDigitacaoMenu = true;

            this.objModeloTerm.LimpaDisplay(this.objControlerTerm.Id);
            this.objModeloTerm.Display(this.objControlerTerm.Id, "Consulta Comanda");

            this.objModeloTerm.PosicionaCurson(this.objControlerTerm.Id, 1, 0);
        }

        private void menuImprimeComanda()
        {
            this.controleMenu = 4;
            this.capturaDigitacaoMenu = true;

            this.objModeloTerm.LimpaDisplay(this.objControlerTerm.Id);
            this.objModeloTerm.Display(this.objControlerTerm.Id, "Imprime Comanda");

            this.objModeloTerm.PosicionaCurson(this.objControlerTerm.Id, 1, 0);
        }

        private void menuExibeDados(string linha0, string linha1)
        {
            // A controller error replaces the first line and flags the header to be redrawn on the
            // next key.
            if (!this.objControlerTerm.erroEmpty())
            {
                this.reescreveCabecalho = true;
                linha0 = this.objControlerTerm.getErro();
            }

            this.ajustaTamanhoLinha(ref linha0);
            this.ajustaTamanhoLinha(ref linha1);

            this.objModeloTerm.LimpaDisplay(this.objControlerTerm.Id);
            this.objModeloTerm.Display(this.objControlerTerm.Id, linha0);

            this.objModeloTerm.PosicionaCurson(this.objControlerTerm.Id, 1, 0);
            this.objModeloTerm.Display(this.objControlerTerm.Id, linha1);
        }

        #endregion

        #region Events

        public void atualizar()
        {
            // Observer callback: redraws for the controller's current phase, and any phase not
            // listed draws nothing.
            switch (this.objControlerTerm.getFaseAtual())
            {
                case CTRL.ControlerPDV.Fase.Sair:
                    this.faseSair();
                    break;
                case CTRL.ControlerPDV.Fase.Comanda:
                    this.faseComanda();
                    break;
                case CTRL.ControlerPDV.Fase.Funcionario:
                    this.faseFuncionario();
                    break;
                case CTRL.ControlerPDV.Fase.Produto:
                    this.faseProduto();
                    break;
                case CTRL.ControlerPDV.Fase.PesquisaProduto:
                    this.fasePesquisaProduto();
                    break;
                case CTRL.ControlerPDV.Fase.Mesa:
                    this.faseMesa();
                    break;
                case CTRL.ControlerPDV.Fase.TerminalComSem:
                    this.faseComSem();
                    break;
                case CTRL.ControlerPDV.Fase.Adicional:
                    this.faseAdicional();
                    break;
                case CTRL.ControlerPDV.Fase.ItemVendido:
                case CTRL.ControlerPDV.Fase.AdicionalVendido:
                    this.faseVendaEfetuada();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// These observer prompts have no screen here: confirmations always pass, messages are
        /// dropped, text input comes back empty and no client is returned.
        /// </summary>
        public bool confirma(string titulo, string mensagem) { return true; }

        public void mensagem(string titulo, string mensagem, bool erro) { }

        public string texto(string titulo, bool permiteVazio = true) { return string.Empty; }

        public BLL.cliente privilegio() { return null; }

        /// <summary>
        /// Ends the whole process, not just this terminal.
        /// </summary>
        private void faseSair() { Environment.Exit(0); }

        private void faseComanda()
        {
            this.setLabel("Comanda: ");
            this.setDados(string.Empty);
        }

        /// <summary>
        /// Outside the menu, redraws the product search line and then the label row with the input
        /// cleared.
        /// </summary>
        private void fasePesquisaProdutoComanda()
        {
            if (!this.visualizandoMenu)
            {
                this.fasePesquisaProduto();
                this.objControlerTerm.Digitacao = string.Empty;
                this.setLabel();
            }
        }

        /// <summary>
        /// Row 0 shows the tab and the total, e.g. "C: 7   T: 12.50", using the decimal separator
        /// of the current culture.
        /// </summary>
        private void faseFuncionario()
        {
            this.setLabel("Func: ");

            string dados = this.getComanda() + this.getTotal();
            this.setDados(dados);
        }

        private void faseProduto()
        {
            this.setLabel("Prod: ");
            // In product search mode row 0 shows the product; otherwise it shows the tab and the
            // employee.
            if (this.objControlerTerm.getModoPesquisaProduto())
                this.setDados(this.objControlerTerm.getProduto());
            else
            {
                string dados = this.getComanda() + " " + this.objControlerTerm.getFuncionario();
                this.setDados(dados);
            }
        }

        private void fasePesquisaProduto()
        {
            // Empty input outside search mode shows the tab and the total; anything else shows the
            // product text.
            if (this.objControlerTerm.Digitacao == string.Empty && !this.objControlerTerm.getModoPesquisaProduto())
            {
                this.setDados(this.getComanda() + this.getTotal());
            }
            else
                this.setDados(this.objControlerTerm.getProduto());
        }

        private void faseMesa()
        {
            this.setLabel("Mesa: ");
            this.objControlerTerm.Digitacao = this.objControlerTerm.getComandaIdentificador();
            this.objControlerTerm.Digitacao = string.Empty;
        }

        private void faseComSem()
        {
            // Set so that the next key in Ler picks with or without.
            this.escolheComSem = true;
            this.setLabel("1-COM      3-SEM");
            this.objControlerTerm.Digitacao = string.Empty;
        }

        private void faseAdicional()
        {
            this.objControlerTerm.setAdicionalTerm();
        }

        private void faseVendaEfetuada()
        {
            // Sets the label without drawing it; the next key redraws row 1 through vendaEfetuada.
            this.label = "Prod: ";
            this.vendaEfetuada = true;

            this.objModeloTerm.LimpaDisplay(this.objControlerTerm.Id);

            this.objModeloTerm.Display(this.objControlerTerm.Id, this.getComanda() + this.getTotal());

            this.objModeloTerm.PosicionaCurson(this.objControlerTerm.Id, 1, 0);
            // Row 1 shows the item count and the last item's total; "I: " plus "3" padded to three
            // gives "I: 3  ".
            this.objModeloTerm.Display(this.objControlerTerm.Id, this.getNumeroItens() + this.getTotalUltimoItem());

            this.objControlerTerm.Digitacao = string.Empty;
        }

        private string getComanda()
        {
            // The tab is padded to three characters so the total starts at a fixed column: "7"
            // gives "C: 7  ".
            return "C: " + this.objControlerTerm.getComanda().PadRight(3);
        }

        private string getTotal()
        {
            return " T: " + this.objControlerTerm.getTotal().ToString("0.00");
        }

        private string getNumeroItens()
        {
            return "I: " + this.objControlerTerm.getItens().Count.ToString().PadRight(3);
        }

        private string getTotalUltimoItem()
        {
            return " V: " + this.objControlerTerm.getItemVendidoTotal();
        }

        #endregion
    }
}
