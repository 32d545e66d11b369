/*
 * Turns sales, payment, cash-register and fiscal data into a list of printable `Linha` entries
 * (text, format, alignment, bold) for one receipt printer. The constructor copies the printer's
 * widths for normal, condensed and expanded text. Each builder method appends lines in call order
 * to the shared `objLinhas` list, always through `addLinha`, which splits text on carriage returns
 * and wraps it to the width of its format. The caller then reads `ObjLinhas` and `Copias`, and
 * some builders overwrite `copias` or replace the list. Production tickets go through
 * `getProducao`; SAT and NFC-e extracts read their values straight from the fiscal XML.
 */
using BLL;
using CustomControls;
using CustomControls.Pagamento;
using iFood;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace Perifericos
{
    /// <summary>
    /// An instance holds one document. Builders only append to `objLinhas`, so calling two public
    /// builders on the same instance prints both documents one after the other. `caixaImprimePix`
    /// is the exception, because it replaces the list.
    /// </summary>
    public class Comprovante
    {
        /// <summary>
        /// Number of copies to print. The constructor sets it, and `caixaImprimeComprovante` and
        /// `pdvImprimeConferencia` overwrite it from configuration when they finish.
        /// </summary>
        private int copias;
        /// <summary>
        /// Width in characters of a `NORMAL` line. It is the default width for wrapping, rules and
        /// all the column helpers.
        /// </summary>
        private int colunas;
        /// <summary>
        /// Width of a `CONDENSADO` line. Every SAT and NFC-e line is built against this width.
        /// </summary>
        private int colunasCondensado;
        /// <summary>
        /// Width of an `EXPANDIDO` line, which `getColunasExpandido` reports for the printer.
        /// </summary>
        private int colunasExpandido;
        /// <summary>
        /// Printer index used as a filter. Production tickets skip any item or sub-item whose
        /// `Impressora_it` differs, so each printer gets only its own items.
        /// </summary>
        private int indexImpressora;
        /// <summary>
        /// True for narrow printers. It makes `SAT_Rodape` split the access-key barcode in two.
        /// </summary>
        private bool pequena;
        /// <summary>
        /// The output. Each entry is one printed line or one special element (logo, barcode, QR
        /// code, paper cut).
        /// </summary>
        private List<Linha> objLinhas;
        /// <summary>
        /// A dash rule exactly one condensed line wide, built once in the constructor and reused as
        /// the separator on fiscal extracts.
        /// </summary>
        private string linhaTracoCondensado;
        /// <summary>
        /// The printer's own line-break marker. `SAT_Rodape` puts it inside the text so that a
        /// single bold line breaks into several.
        /// </summary>
        private string tagPulaLinha;

        #region Propriedades

        /// <summary>
        /// Returns the live list, not a copy, so the caller sees every line appended so far.
        /// </summary>
        public List<Linha> ObjLinhas
        {
            get { return objLinhas; }
            set { objLinhas = value; }
        }
        public int Copias
        {
            get { return copias; }
            set { copias = value; }
        }
        /// <summary>
        /// Copies every width and flag from the printer once. Later changes to the `Impressora`
        /// object do not affect a document that already exists.
        /// </summary>
        public Comprovante(Impressora impressora, int copias = 1)
        {
            this.copias = copias;
            objLinhas = new List<Linha>();
            colunas = impressora.Colunas;
            colunasCondensado = impressora.ColunasCondensado;
            colunasExpandido = impressora.getColunasExpandido();
            indexImpressora = impressora.IndexImpressora;
            // For example, a printer with 32 normal columns is narrow and one with 48 is not.
            pequena = colunas <= 32;
            linhaTracoCondensado = new string('-', colunasCondensado);
            tagPulaLinha = impressora.TagPulaLinha;
        }

        #endregion

        /// <summary>
        /// Builds a kitchen/production ticket. The copy count comes from `pdvNumeroViasProducao`,
        /// and the layout from `pdvCupomProducao`.
        /// </summary>
        public static Comprovante getProducao(Impressora impressora, cliente cliente, pedido pedido, List<iItemControler> items, bool cancelamento = false, string nomeFunc = null)
        {
            Comprovante c = new Comprovante(impressora, Configuracao.pdvNumeroViasProducao);
            // Models 0 and 3 share the large layout; model 3 also prints add-ons in expanded text
            // (see `cupomProducaoItemAdd`). Model 1 is the compact layout and model 2 prints one
            // ticket per unit. Any other value throws before any line is added.
            switch (Configuracao.pdvCupomProducao)
            {
                case 0:
                case 3:
                    c.CupomProducao_Grande_Venda(cliente, pedido, items, cancelamento, nomeFunc);
                    break;
                case 1:
                    c.CupomProducao_Simples_Venda(cliente, pedido, items, cancelamento, nomeFunc);
                    break;
                case 2:
                    c.CupomProducaoIndividual(cliente, pedido, items);
                    break;
                default:
                    throw new Exception(string.Format("Cupom de produção modelo {0} não suportado!", Configuracao.pdvCupomProducao));
            }
            return c;
        }

        #region Primitivas

        /// <summary>
        /// Adds `n` blank lines filled with spaces at normal width. An empty string cannot be used
        /// here: `addLinha` turns empty text back into a call to this method, so it would recurse
        /// without end.
        /// </summary>
        private void addLineFeed(int n)
        {
            string texto = new string(' ', colunas);
            for (int i = 0; i < n; i++)
                addLinha(texto, Formato.NORMAL, Alinhamento.Esquerda);
        }
        /// <summary>
        /// Chooses the wrap width from the format and delegates to the overload below. Formats
        /// without a width (logo, barcode, QR code, paper cut) go into the list as one unwrapped
        /// entry. They may carry empty text, and `prefixoLinha` is ignored for them.
        /// </summary>
        protected void addLinha(string texto, Formato formato = Formato.NORMAL, Alinhamento alinha = Alinhamento.Esquerda, bool negrito = false, string prefixoLinha = "")
        {
            switch (formato)
            {
                case Formato.NORMAL:
                    addLinha(colunas, texto, formato, alinha, negrito, prefixoLinha);
                    break;
                case Formato.CONDENSADO:
                    addLinha(colunasCondensado, texto, formato, alinha, negrito, prefixoLinha);
                    break;
                case Formato.EXPANDIDO:
                    addLinha(colunasExpandido, texto, formato, alinha, negrito, prefixoLinha);
                    break;
                default:
                    objLinhas.Add(new Linha(texto, formato, alinha, negrito));
                    break;
            }
        }
        /// <summary>
        /// Wraps text into as many lines as needed at `colunas` characters. Null or empty text
        /// becomes one blank line. Text containing `'\r'` is split there, and each trimmed piece is
        /// handled again, so an empty piece between two `'\r'` also becomes a blank line.
        /// </summary>
        protected void addLinha(int colunas, string texto, Formato formato = Formato.NORMAL, Alinhamento alinha = Alinhamento.Esquerda, bool negrito = false, string prefixoLinha = "")
        {
            if (texto == null || texto == string.Empty)
            {
                addLineFeed(1);
                return;
            }
            else if (texto.Contains("\r"))
            {
                string[] linhas = texto.Split('\r');
                foreach (string s in linhas)
                    addLinha(colunas, s.Trim(), formato, alinha, negrito, prefixoLinha);
                return;
            }
            // The prefix is counted against the width. With 48 columns and the prefix `" "`, a
            // 100-character text becomes chunks of 47, 47 and 6 characters, each line starting
            // with the prefix.
            colunas -= prefixoLinha.Length;
            while (texto.Length > 0)
            {
                // The local width shrinks only on the last, shorter chunk, right before the loop
                // ends. It therefore never shortens an earlier line.
                colunas = texto.Length > colunas ? colunas : texto.Length;
                objLinhas.Add(new Linha(prefixoLinha + texto.Substring(0, colunas), formato, alinha, negrito));
                texto = texto.Substring(colunas);
            }
        }
        /// <summary>
        /// Adds the logo marker. The empty text is accepted because `LOGO` takes the unwrapped
        /// branch of `addLinha`.
        /// </summary>
        protected void addLogo()
        {
            addLinha(string.Empty, Formato.LOGO, Alinhamento.Centralizado);
        }
        /// <summary>
        /// Returns text fitted to exactly `colunas` characters. Emoji are stripped first, then the
        /// text is cut to the width and filled with `completaTexto` on the side set by the
        /// alignment.
        /// </summary>
        protected string CompletaTexto(Alinhamento alinhamento, string texto, char completaTexto, int colunas)
        {
            texto = util.getStringNoEmoj(texto);
            if (texto.Length > colunas)
                texto = texto.Substring(0, colunas);
            StringBuilder retorno = new StringBuilder(colunas);
            if (alinhamento == Alinhamento.Esquerda)
            {
                retorno.Append(texto);
                retorno.Append(completaTexto, colunas - texto.Length);
            }
            else if (alinhamento == Alinhamento.Centralizado)
            {
                // When centered, the left fill takes the rounded-down half and the right fill
                // takes whatever is left. For example, width 10 with `"ABC"` gives 3 fill
                // characters, `ABC`, then 4 fill characters.
                retorno.Append(completaTexto, (colunas - texto.Length) / 2);
                retorno.Append(texto);
                retorno.Append(completaTexto, colunas - retorno.Length);
            }
            else if (alinhamento == Alinhamento.Direita)
            {
                retorno.Append(completaTexto, colunas - texto.Length);
                retorno.Append(texto);
            }
            return retorno.ToString();
        }
        /// <summary>
        /// Same as above, using the normal line width.
        /// </summary>
        protected string CompletaTexto(Alinhamento alinhamento, string texto, char completaTexto)
        {
            return CompletaTexto(alinhamento, texto, completaTexto, colunas);
        }
        /// <summary>
        /// Width for a format. Any format other than condensed or expanded, including the special
        /// ones, falls back to the normal width.
        /// </summary>
        protected int getColunas(Formato formato)
        {
            switch (formato)
            {
                case Formato.CONDENSADO:
                    return colunasCondensado;
                case Formato.EXPANDIDO:
                    return colunasExpandido;
                default:
                    return colunas;
            }
        }
        /// <summary>
        /// A line made of one character repeated to the full width of the format. It is used for
        /// the horizontal rules between sections.
        /// </summary>
        protected string RepeteCaracter(char c, Formato formato = Formato.NORMAL)
        {
            int colunas = getColunas(formato);
            return new string(c, colunas);
        }

        #endregion

        #region Colunas múltiplas

        /// <summary>
        /// Three columns where the first takes what is left, then two right-aligned columns of 11
        /// characters each. At 48 columns the widths are 26, 11 and 11.
        /// </summary>
        private void addLinha_X_10_10(string t1, string t2, string t3)
        {
            addLinha3Colunas(t1, t2, t3, 0, 11, 11, false);
        }
        /// <summary>
        /// Like above but with a 6-character middle column, used for short counts. At 48 columns
        /// the widths are 31, 6 and 11.
        /// </summary>
        private void addLinha_X_5_10(string t1, string t2, string t3)
        {
            addLinha3Colunas(t1, t2, t3, 0, 6, 11, false);
        }
        /// <summary>
        /// A 7-character quantity column, a left-aligned description taking the rest, and a
        /// 9-character value. At 48 columns the widths are 7, 32 and 9.
        /// </summary>
        private void addLinha_7_X_9(string t1, string t2, string t3)
        {
            addLinha3Colunas(t1, t2, t3, 7, 0, 9, true);
        }
        /// <summary>
        /// Lays out three texts in fixed widths that add up to the normal width. A width passed as
        /// zero takes the room left by the other two, and the widths are resolved in the order
        /// first, second, third. `esqueda2` chooses left or right alignment for the middle column.
        /// </summary>
        private void addLinha3Colunas(string c1, string c2, string c3, int t1, int t2, int t3, bool esqueda2)
        {
            if (t1 == 0)
                t1 = colunas - t2 - t3;
            if (t2 == 0)
                t2 = colunas - t1 - t3;
            if (t3 == 0)
                t3 = colunas - t2 - t1;

            // The first and third columns are cut one character short, so at least one space
            // always separates them from their neighbour. The middle column may fill its full
            // width.
            int l1 = t1 - 1;
            int l2 = t2;
            int l3 = t3 - 1;
            if (c1.Length > l1)
                c1 = c1.Substring(0, l1);
            if (c2.Length > l2)
                c2 = c2.Substring(0, l2);
            if (c3.Length > l3)
                c3 = c3.Substring(0, l3);

            // Worked example at 48 columns, using `addLinha_X_10_10("QTD x
            // PRODUTO","UNIT","TOTAL")`: 13 characters plus 13 spaces, then 7 spaces plus `UNIT`,
            // then 6 spaces plus `TOTAL`. That is exactly 48 characters, so the line does not
            // wrap.
            StringBuilder texto = new StringBuilder(colunas);
            texto.Append(c1);
            texto.Append(' ', t1 - c1.Length);
            if (esqueda2)
            {
                texto.Append(c2);
                texto.Append(' ', t2 - c2.Length);
            }
            else
            {
                texto.Append(' ', t2 - c2.Length);
                texto.Append(c2);
            }
            texto.Append(' ', t3 - c3.Length);
            texto.Append(c3);
            addLinha(texto.ToString());
        }
        /// <summary>
        /// A left text and a right text on one normal line. The right text is never cut; it gets
        /// one separating space, and the left text is cut to whatever room is left.
        /// </summary>
        private void addLinha_X_Y(string t1, string t2)
        {
            int t1_tamanho, t2_tamanho;

            // For example, at 48 columns with `"MOV: 123"` on the right, the right column is 9
            // characters and the left text can be up to 39.
            t2_tamanho = t2.Length + 1;
            t1_tamanho = colunas - t2_tamanho;

            if (t1.Length > t1_tamanho)
                t1 = t1.Substring(0, t1_tamanho);

            StringBuilder texto = new StringBuilder(colunas);
            texto.Append(t1);
            texto.Append(' ', t1_tamanho - t1.Length);
            // The first `Append` pads the left column to its width. This one adds only the single
            // space reserved in front of the right text.
            texto.Append(' ', t2_tamanho - t2.Length);
            texto.Append(t2);
            addLinha(texto.ToString());
        }
        /// <summary>
        /// Right-aligns a quantity in 5 characters plus a space, then pads the product name to the
        /// rest of the line. `PadLeft` never truncates, so a longer quantity pushes the name right.
        /// A long name goes past the width and wraps, and the continuation lines start at the left
        /// margin.
        /// </summary>
        private void addLinha_5_X(string t1, string t2)
        {
            //5, colunas - 6
            t1 = t1.PadLeft(5) + ' ';
            t2 = t2.PadRight(colunas - t1.Length);
            addLinha(t1 + t2);
        }

        #endregion

        #region Montagem das linhas

        /// <summary>
        /// Header shared by payment receipts and check printouts. It prints the logo and company
        /// block, the document-type line, then one of three movement blocks. After that come the
        /// command and sequence numbers, the seller, the order counters and the order title, each
        /// shown only when its condition holds.
        /// </summary>
        protected void montaCabecalho(movimento objMovimento, pedido objPedido)
        {
            addLogo();
            // Without a configured header text, the name, phone (only when set) and formatted
            // CPF/CNPJ of the logged-in company are printed instead.
            if (string.IsNullOrEmpty(Configuracao.pdvCupomCabecalho))
            {
                addLinha(Configuracao.objUser.Nome_cli, Formato.NORMAL, Alinhamento.Centralizado);
                if (!string.IsNullOrEmpty(Configuracao.objUser.Tel_cli))
                    addLinha(util.FormataTelefone(Configuracao.objUser.Tel_cli), Formato.NORMAL, Alinhamento.Centralizado);
                addLinha(util.formataCNPJ_CPF(Configuracao.objUser.Cpf_cli), Formato.NORMAL, Alinhamento.Centralizado);
            }
            else
                addLinha(Configuracao.pdvCupomCabecalho, Formato.NORMAL, Alinhamento.Centralizado);

            addLinha("DOC. SEM VALOR FISCAL", Formato.NORMAL, Alinhamento.Centralizado);

            addLinha(RepeteCaracter('-'), Formato.NORMAL, Alinhamento.Esquerda);
            // Both this branch and the next accept `Cod_mov == 0`, so the partial-payment case has
            // to be tested first. Otherwise an unsaved movement that already has payments would
            // print as a plain check. A saved movement falls through to the register and movement
            // lines.
            if (Configuracao.caixaPagamentoParcial && objMovimento != null && objMovimento.Cod_mov == 0 && objMovimento.existePagamento())
            {
                addLinha("PAGAMENTO PARCIAL CONFERÊNCIA", Formato.NORMAL, Alinhamento.Esquerda);
                addLinha(objMovimento.Caixa_desc.ToUpper() + " " + util.FormtaDataHoraTela(DateTime.Now), Formato.NORMAL, Alinhamento.Esquerda);
            }
            else if (objMovimento == null || objMovimento.Cod_mov == 0)
                addLinha("CONFERÊNCIA " + util.FormtaDataHoraTela(DateTime.Now), Formato.NORMAL, Alinhamento.Esquerda);
            else
            {
                addLinha_X_Y(objMovimento.Caixa_desc.ToUpper(), util.FormtaDataHoraTela(objMovimento.Dt_hr_rec));
                addLinha_X_Y(objMovimento.getDescricaoMovimento().ToUpper(), "MOV: " + objMovimento.Cod_mov.ToString());
            }
            // Command number on the left and sequence number on the right, using `addLinha_X_Y`,
            // so the sequence is never cut.
            addLinha_X_Y("CMD: " + objPedido.Cmd_ped.ToString(), "NSP: " + objPedido.Num_seq_ped.ToString());
            // The seller shown is the one on the first item of the order only.
            if (Configuracao.pdvImprimeVendedor && objPedido.getItens() != null && objPedido.getItens().Count > 0)
                addLinha("FUNC: " + objPedido.getItens()[0].Vendedor_nome, Formato.NORMAL, Alinhamento.Esquerda);
            // Counter lines (external-order data, service number, takeaway) come before the title,
            // so they appear near the top of the receipt.
            montaContadorPedido(objPedido);
            // The title is printed in bold expanded text, but not when configuration keeps
            // expanded text for totals only. It is also skipped for external orders, except totem
            // orders.
            if (!Configuracao.imprime_apenas_total_expandido && (!objPedido.PedidoExterno || objPedido.PedidoExterno_Totem))
                addLinha(pdvHelper.getTituloPedido(objPedido).ToUpper(), Formato.EXPANDIDO, Alinhamento.Esquerda, true);
            addLinha(RepeteCaracter('-'), Formato.NORMAL, Alinhamento.Esquerda);
        }
        /// <summary>
        /// Cancellation banner, framed by full-width `=` rules, with the operator name and a blank
        /// line. Callers add it before anything else so it heads the ticket.
        /// </summary>
        protected void montaCancelamento(string nomeFunc)
        {
            addLinha(RepeteCaracter('='), Formato.NORMAL, Alinhamento.Esquerda);
            addLinha("CANCELADO", Formato.EXPANDIDO, Alinhamento.Centralizado);
            addLinha(RepeteCaracter('='), Formato.NORMAL, Alinhamento.Esquerda);
            addLinha("OPERADOR: " + nomeFunc, Formato.NORMAL, Alinhamento.Esquerda);
            addLineFeed(1);
        }
        /// <summary>
        /// Identification block for an order. External orders show their note and, unless they come
        /// from a totem, the integrator header, the integrator with the customer reference, and the
        /// order type. After that come the service counter and a takeaway banner when they apply.
        /// </summary>
        protected void montaContadorPedido(pedido objPedido)
        {
            if (objPedido.PedidoExterno)
            {
                if (!string.IsNullOrEmpty(objPedido.Observacao))
                {
                    addLinha(objPedido.Observacao, Formato.EXPANDIDO, Alinhamento.Centralizado, true);
                    addLineFeed(1);
                }
                if (!objPedido.PedidoExterno_Totem)
                {
                    var pedidoIntegrador = objPedido.PedidoIntegrador;
                    addLinha(pedidoIntegrador.impressaoCabecalho(), Formato.NORMAL, Alinhamento.Esquerda);
                    addLineFeed(1);
                    addLinha(pedidoIntegrador.Integrador.ToString() + " #" + pedidoIntegrador.ReferenciaCliente, Formato.EXPANDIDO, Alinhamento.Centralizado, true);
                    addLinha(pedidoIntegrador.tipo, Formato.EXPANDIDO, Alinhamento.Centralizado, true);
                    addLineFeed(1);
                }
            }
            // The service counter appears only when enabled in configuration and greater than
            // zero. A zero counter prints nothing.
            if (Configuracao.imprime_codigo_atendimento && objPedido.Contador_ped > 0)
            {
                addLineFeed(1);
                addLinha("Nº " + objPedido.Contador_ped.ToString(), Formato.EXPANDIDO, Alinhamento.Centralizado, true);
                addLineFeed(1);
            }
            if (objPedido.Viagem)
            {
                addLinha(">> VIAGEM <<", Formato.EXPANDIDO, Alinhamento.Centralizado, true);
                addLineFeed(1);
            }
        }

        /// <summary>
        /// Short test page: a 60-digit ruler at normal width. It wraps at the printer width, so the
        /// break point shows the column count.
        /// </summary>
        public void paginaTestePequeno()
        {
            string texto = "123456789012345678901234567890123456789012345678901234567890";
            addLinha("NORMAL", Formato.NORMAL, Alinhamento.Centralizado);
            addLinha(new string('-', colunas), Formato.NORMAL, Alinhamento.Esquerda);
            addLinha(texto, Formato.NORMAL, Alinhamento.Esquerda);
        }
        /// <summary>
        /// Full test page covering each text format in plain and bold, each wrap width, accented
        /// characters, a CODE128 barcode and a QR code.
        /// </summary>
        public void paginaTeste()
        {
            string texto = "1234567890123456789012345678901234567890123456789012345678901234567890123456789012345678901234567890";
            addLogo();

            addLinha("EXPANDIDO", Formato.EXPANDIDO, Alinhamento.Centralizado);
            addLinha("EXPANDIDO", Formato.EXPANDIDO, Alinhamento.Centralizado, true);
            addLinha(new string('-', colunasExpandido), Formato.EXPANDIDO, Alinhamento.Esquerda);
            // The expanded ruler is cut to the expanded width so it stays on a single line. The
            // normal and condensed rulers are left whole and wrap.
            addLinha(texto.Substring(0, Math.Min(colunasExpandido, texto.Length)), Formato.EXPANDIDO, Alinhamento.Esquerda);
            addLineFeed(2);

            addLinha("NORMAL", Formato.NORMAL, Alinhamento.Centralizado);
            addLinha("NORMAL", Formato.NORMAL, Alinhamento.Centralizado, true);
            addLinha(new string('-', colunas), Formato.NORMAL, Alinhamento.Esquerda);
            addLinha(texto, Formato.NORMAL, Alinhamento.Esquerda);
            addLineFeed(2);

            addLinha("CONDENSADO", Formato.CONDENSADO, Alinhamento.Centralizado);
            addLinha("CONDENSADO", Formato.CONDENSADO, Alinhamento.Centralizado, true);
            addLinha(new string('-', colunasCondensado), Formato.CONDENSADO, Alinhamento.Esquerda);
            addLinha(texto, Formato.CONDENSADO, Alinhamento.Esquerda);
            addLineFeed(2);

            addLinha("TESTE DE ACENTOS", Formato.NORMAL, Alinhamento.Centralizado);
            addLinha("áéíóúãç ÁÉÍÓÚÃÇ ºª", Formato.NORMAL, Alinhamento.Centralizado);

            addLinha("12345678901234567890", Formato.CODE128, Alinhamento.Esquerda);
            addLinha("https://delivery.pdv-sistema.example/demonstracao/mesa/1", Formato.QRCODE, Alinhamento.Esquerda);
        }
        /// <summary>
        /// Copies a card-terminal receipt line by line at normal width. It splits on `'\n'` only
        /// and leaves any `'\r'` to `addLinha`. It can first add five blank lines to separate it
        /// from earlier content.
        /// </summary>
        public void caixaImprimeViaTEF(string comprovante, bool addLinhaBranco = false)
        {
            if (addLinhaBranco)
                addLineFeed(5);
            foreach (string s in comprovante.Split('\n'))
                addLinha(s);
        }
        /// <summary>
        /// Builds lines from three parallel `'|'`-separated lists, where entry i of each list
        /// describes line i. The format and alignment lists need at least as many entries as the
        /// text list, and each format must be an exact `Formato` member name or `Enum.Parse`
        /// throws.
        /// </summary>
        public void appPrintText(string textos, string formatos, string alinhamentos)
        {
            string[] vtextos = textos.Split('|');
            string[] vformatos = formatos.Split('|');
            string[] valinhamentos = alinhamentos.Split('|');
            for (int i = 0; i < vtextos.Length; i++)
            {
                string texto = vtextos[i];
                Formato formato = (Formato)Enum.Parse(typeof(Formato), vformatos[i]);
                Alinhamento alinha = Alinhamento.Esquerda;
                switch (valinhamentos[i])
                {
                    // `REPETE_CHAR` replaces the text with its first character repeated across the
                    // format width, and the line keeps left alignment. For example, texts
                    // `"=|TOTAL"`, formats `"NORMAL|EXPANDIDO"` and alignments
                    // `"REPETE_CHAR|DIREITA"` give a full `=` rule, then `TOTAL` right-aligned in
                    // expanded text.
                    case "REPETE_CHAR":
                        char c = texto.ToCharArray()[0];
                        texto = RepeteCaracter(c, formato);
                        break;
                    case "DIREITA":
                        alinha = Alinhamento.Direita;
                        break;
                    case "CENTRO":
                        alinha = Alinhamento.Centralizado;
                        break;
                    case "ESQUERDA":
                    default:
                        break;
                }
                addLinha(texto, formato, alinha);
            }
        }
        /// <summary>
        /// One small ticket per unit, each ending in a paper cut, for the items that belong to this
        /// printer. All tickets share the order title computed once at the top.
        /// </summary>
        private void CupomProducaoIndividual(cliente objCliente, pedido objPedido, List<iItemControler> objItensImpressao)
        {
            string titulo = pdvHelper.getTituloPedido(objPedido).ToUpper();
            foreach (iItemControler objItem in objItensImpressao)
            {
                if (objItem.getItem().Impressora_it != indexImpressora)
                    continue;
                // Casting truncates the quantity. If it equals the original, the quantity is
                // whole: 3 prints three tickets without a quantity. If there is a fraction, such
                // as 1.5, one ticket is printed that shows the quantity.
                int qtdImpre = (int)objItem.getQtd();
                if (qtdImpre == objItem.getQtd())
                {
                    while (qtdImpre > 0)
                    {
                        cupomProducaoIndividualProduto(titulo, objCliente, objPedido, objItem, false);
                        qtdImpre--;
                    }
                }
                else
                {
                    cupomProducaoIndividualProduto(titulo, objCliente, objPedido, objItem, true);
                }
            }
            // Drops the last line, which is the cut marker of the last ticket, so the document
            // does not end with its own cut.
            objLinhas.RemoveAt(objLinhas.Count - 1);
        }

        /// <summary>
        /// One unit ticket: logo, company, item time, seller, customer when present, a title line
        /// ruled to the full width, the unit price in expanded text, and the item lines. It ends
        /// with a blank line and a paper cut.
        /// </summary>
        private void cupomProducaoIndividualProduto(string titulo, cliente objCliente, pedido objPedido, iItemControler objItem, bool imprimeQtd)
        {
            addLogo();
            addLinha(Configuracao.objUser.Nome_cli, Formato.NORMAL, Alinhamento.Esquerda);
            addLinha("DATA: " + objItem.getItem().Dt_hr_it.ToString("dd/MM/yy HH:mm"), Formato.NORMAL, Alinhamento.Esquerda);
            addLinha("VENDEDOR: " + objItem.getItem().Vendedor_nome, Formato.NORMAL, Alinhamento.Esquerda);
            if (objCliente != null)
                addLinha("CLIENTE: " + objCliente.getNomeAbreviado(), Formato.NORMAL, Alinhamento.Esquerda);
            // With identifier `"A1"` and title `"MESA 5"`, the text becomes `"MESA 5  A1 "` (11
            // characters). At 48 columns it is then followed by 37 dashes.
            string contador = (string.IsNullOrEmpty(objPedido.Identificador_ped) ? "" : " " + objPedido.Identificador_ped.Trim());
            string texto = titulo + " " + contador + " ";
            texto += new string('-', colunas - texto.Length);
            addLinha(texto, Formato.NORMAL, Alinhamento.Esquerda);
            addLineFeed(1);
            addLinha("   R$ " + objItem.getValorUnitario().ToString("0.00"), Formato.EXPANDIDO, Alinhamento.Esquerda);
            cupomProducaoItem(objItem, imprimeQtd);
            addLineFeed(1);
            addLinha(string.Empty, Formato.CORTA_PAPEL, Alinhamento.Esquerda);
        }
        /// <summary>
        /// Large production layout. The cancellation banner (if any) comes first, then the
        /// counters, identifier and customer in expanded text, the title with the time, the seller,
        /// and each item with its quantity. The customer address goes at the end when configured.
        /// </summary>
        private void CupomProducao_Grande_Venda(cliente objCliente, pedido objPedido, List<iItemControler> objItensImpressao, bool cancelamento = false, string nomeFunc = null)
        {
            string titulo = pdvHelper.getTituloPedido(objPedido).ToUpper();
            if (cancelamento)
                montaCancelamento(nomeFunc);
            // Items are first merged by `pedido.getItensUnificadosProducao`, so the header time
            // and seller come from the first merged entry.
            objItensImpressao = pedido.getItensUnificadosProducao(objItensImpressao);
            montaContadorPedido(objPedido);

            if (!string.IsNullOrEmpty(objPedido.Identificador_ped))
            {
                addLinha(objPedido.Identificador_ped, Formato.EXPANDIDO, Alinhamento.Esquerda);
                addLineFeed(1);
            }
            if (objCliente != null)
            {
                addLinha(objCliente.getNomeAbreviado(), Formato.EXPANDIDO, Alinhamento.Esquerda);
                addLinha(util.FormataTelefone(objCliente.Tel_cli), Formato.EXPANDIDO, Alinhamento.Esquerda);
                addLineFeed(1);
            }
            if (objItensImpressao.Count > 0)
            {
                string horario = objItensImpressao[0].getItem().Dt_hr_it.ToString("HH:mm");
                // The time sits at the right edge of the expanded line. With 24 expanded columns
                // and `"12:30"`, the title is padded to 19 characters. `PadRight` does not
                // truncate, so a longer title pushes the time along and the line wraps.
                addLinha(titulo.PadRight(colunasExpandido - horario.Length) + horario, Formato.EXPANDIDO, Alinhamento.Esquerda);
                addLineFeed(2);
                addLinha("VENDEDOR: " + objItensImpressao[0].getItem().Vendedor_nome, Formato.NORMAL, Alinhamento.Esquerda);
            }
            else
                addLinha(titulo, Formato.EXPANDIDO, Alinhamento.Esquerda);
            addLinha(RepeteCaracter('-'), Formato.NORMAL, Alinhamento.Esquerda);
            foreach (var item in objItensImpressao)
                cupomProducaoItem(item, true);

            if (objCliente != null && Configuracao.pdvImprimeEndProducao)
            {
                addLineFeed(1);
                montaCliente(objCliente);
            }
        }
        /// <summary>
        /// Prints one order entry's parts that belong to this printer, followed by a closing rule.
        /// If none match, it prints nothing, not even the rule.
        /// </summary>
        private void cupomProducaoItem(iItemControler objItem, bool imprimeQtd)
        {
            var itens = objItem.getItens();
            itens = itens.Where(i => i.getItem().Impressora_it == indexImpressora).ToList();
            if (itens.Count == 0)
                return;

            addLineFeed(1);
            string descricaoTabela = null;
            for (int i = 0; i < itens.Count; i++)
            {
                // Compositions (combos and split items) print the table description once, on the
                // first part, then each part's own description. Other items print quantity and
                // description directly.
                if (itens[i] is itemComposicao)
                {
                    if (itens[i].Combo)
                    {
                        if (i == 0)
                        {
                            descricaoTabela = objItem.getTabelaDesc();
                            if (descricaoTabela != null)
                            {
                                // `" 0.###x "` drops trailing zeros: 2 gives `" 2x "` and 1.5
                                // gives `" 1.5x "`. Three spaces stand in for the hidden quantity
                                // so the descriptions keep the same indent.
                                addLinha((imprimeQtd ? itens[i].getQtd().ToString(" 0.###x ") : "   ") + descricaoTabela, Formato.EXPANDIDO, Alinhamento.Esquerda);
                                addLineFeed(1);
                            }
                        }
                        if (descricaoTabela == null)
                        {
                            addLinha(itens[i].Desc_prod, Formato.EXPANDIDO, Alinhamento.Esquerda, prefixoLinha: " ");
                        }
                        else
                        {
                            // The part description is cut by the length of the table description,
                            // on the rule that it starts with that text. Its `Desc_prod` must be
                            // at least that long or `Substring` throws.
                            addLinha(itens[i].Desc_prod.Substring(descricaoTabela.Length), Formato.EXPANDIDO, Alinhamento.Esquerda, prefixoLinha: " ");
                        }
                        cupomProducaoItemAdd(itens[i]);
                    }
                    else
                    {
                        if (i == 0)
                        {
                            descricaoTabela = objItem.getTabelaDesc();
                            if (descricaoTabela != null)
                            {
                                // Non-combo compositions show the parent entry's quantity rounded
                                // to a whole number. `Math.Round` on a decimal rounds halves to
                                // even, so 2.5 becomes 2.
                                addLinha((imprimeQtd ? Math.Round(objItem.getQtd()).ToString(" 0.###x ") : "   ") + descricaoTabela, Formato.EXPANDIDO, Alinhamento.Esquerda);
                                addLineFeed(1);
                            }
                        }
                        if (descricaoTabela == null)
                        {
                            addLinha(itens[i].Desc_prod, Formato.EXPANDIDO, Alinhamento.Esquerda, prefixoLinha: " ");
                        }
                        else
                        {
                            addLinha(itens[i].Desc_prod.Substring(descricaoTabela.Length), Formato.EXPANDIDO, Alinhamento.Esquerda, prefixoLinha: " ");
                        }
                        // The `true` argument divides add-on quantities by the part's quantity
                        // (see `cupomProducaoItemAdd`).
                        cupomProducaoItemAdd(itens[i], true);
                    }
                }
                else
                {
                    // Plain items use `"0.###x "` without the leading space of the composition
                    // lines. They are indented one space when the quantity is shown and three when
                    // it is not.
                    addLinha((imprimeQtd ? itens[i].Qtd_it.ToString("0.###x ") : "") + itens[i].Desc_prod, Formato.EXPANDIDO, Alinhamento.Esquerda, prefixoLinha: imprimeQtd ? " " : "   ");
                    cupomProducaoItemAdd(itens[i]);
                }

                // Two blank lines separate the parts, so each one stands apart on the kitchen
                // ticket.
                addLineFeed(2);
            }
            // When seats are split, the closing rule carries the seat list on its right and is
            // filled with dashes on the left to the normal width. Otherwise it is a plain rule.
            if (Configuracao.pdvDivideLugar)
                addLinha(CompletaTexto(Alinhamento.Direita, " Cadeira: " + objItem.getItem().getCadeirasString() + " --", '-'), Formato.NORMAL, Alinhamento.Esquerda);
            else
                addLinha(RepeteCaracter('-'), Formato.NORMAL, Alinhamento.Esquerda);
        }
        /// <summary>
        /// Prints every add-on of a part as a quantity plus a description. Layout 3 uses expanded
        /// text with a 4-space indent; the others use normal text with an 8-space indent.
        /// </summary>
        private void cupomProducaoItemAdd(item item, bool MeioAMeio = false)
        {
            var itensAdiconais = item.getAdicionais();
            foreach (item i in itensAdiconais)
            {
                var qtd = i.Qtd_it;
                // For split items, the add-on quantity is divided by the part quantity and
                // rounded. A part of 0.5 with an add-on of 0.5 prints `1x`.
                if (MeioAMeio)
                    qtd = Math.Round(qtd / item.Qtd_it);
                if (Configuracao.pdvCupomProducao == 3)
                    addLinha(qtd.ToString("0.###x ") + i.Desc_prod, Formato.EXPANDIDO, Alinhamento.Esquerda, prefixoLinha: "    ");
                else
                    addLinha(qtd.ToString("0.###x ") + i.Desc_prod, Formato.NORMAL, Alinhamento.Esquerda, prefixoLinha: "        ");
            }
        }
        /// <summary>
        /// Compact production layout in normal text: counters, a takeaway mark, identifier and
        /// customer, the title with the time, seller, a QTD/PRODUTO header, then one row per part
        /// with its add-ons underneath.
        /// </summary>
        private void CupomProducao_Simples_Venda(cliente objCliente, pedido objPedido, List<iItemControler> objItensImpressao, bool cancelamento = false, string nomeFunc = null)
        {
            string titulo = pdvHelper.getTituloPedido(objPedido).ToUpper();
            if (cancelamento)
                montaCancelamento(nomeFunc);
            montaContadorPedido(objPedido);
            // `montaContadorPedido` has already printed its own takeaway banner, so takeaway
            // orders show both marks.
            if (objPedido.Viagem)
                addLinha("*** VIAGEM ***", Formato.NORMAL, Alinhamento.Esquerda);
            if (!string.IsNullOrEmpty(objPedido.Identificador_ped))
                addLinha(objPedido.Identificador_ped, Formato.NORMAL, Alinhamento.Esquerda);
            if (objCliente != null)
            {
                addLinha(objCliente.getNomeAbreviado(), Formato.NORMAL, Alinhamento.Esquerda);
                addLinha(util.FormataTelefone(objCliente.Tel_cli), Formato.NORMAL, Alinhamento.Esquerda);
            }
            if (objItensImpressao.Count > 0)
            {
                // The title is padded to 18 characters before the time. A longer title pushes the
                // time to the right.
                addLinha(titulo.PadRight(18) + objItensImpressao[0].getItem().Dt_hr_it.ToString("HH:mm"), Formato.NORMAL, Alinhamento.Esquerda);
                addLineFeed(2);
                addLinha("VENDEDOR: " + objItensImpressao[0].getItem().Vendedor_nome, Formato.NORMAL, Alinhamento.Esquerda);
            }
            else
                addLinha(titulo, Formato.EXPANDIDO, Alinhamento.Esquerda);
            addLinha(RepeteCaracter('-'), Formato.NORMAL, Alinhamento.Esquerda);
            // The column header uses the same 5+1 layout as the item rows, so the headings line up
            // over the quantities and names.
            addLinha_5_X("QTD", "PRODUTO");
            foreach (var item in objItensImpressao)
                cupomDeliveryProducaoItem(item);
            addLineFeed(1);
            addLinha(RepeteCaracter('-'), Formato.NORMAL, Alinhamento.Esquerda);
            if (objCliente != null && Configuracao.pdvImprimeEndProducao)
            {
                addLineFeed(1);
                montaCliente(objCliente);
            }
        }
        /// <summary>
        /// Prints this printer's parts with the quantity on the first part only, and each add-on
        /// under its part marked with `"   * "`. It returns the ids of everything printed, each
        /// preceded by a space: ids 10 and 11 give `" 10 11"`. The compact layout ignores the
        /// returned value.
        /// </summary>
        private string cupomDeliveryProducaoItem(iItemControler objItem)
        {
            string idSat = string.Empty;
            var itens = objItem.getItens();
            itens = itens.Where(i => i.getItem().Impressora_it == indexImpressora).ToList();
            for (int i = 0; i < itens.Count; i++)
            {
                if (i == 0)
                    addLinha_5_X(itens[i].Qtd_it.ToString("0.###"), itens[i].Desc_prod);
                else
                    addLinha_5_X(string.Empty, itens[i].Desc_prod);
                idSat = idSat + " " + itens[i].Id.ToString();

                var itensAdiconais = itens[i].getAdicionais();
                foreach (item ia in itensAdiconais)
                {
                    addLinha_5_X(string.Empty, "   * " + ia.Desc_prod);
                    idSat = idSat + " " + ia.Id.ToString();
                }
            }
            return idSat;
        }

        /// <summary>
        /// Receipt for an `Order` from an external ordering app. It uses the same company header as
        /// `montaCabecalho`, then the short reference in expanded text, date and reference, item
        /// and sub-item rows in three columns, the subtotal, and prepaid payments only.
        /// </summary>
        public void appPedido(Order order)
        {
            addLogo();

            if (string.IsNullOrEmpty(Configuracao.pdvCupomCabecalho))
            {
                addLinha(Configuracao.objUser.Nome_cli, Formato.NORMAL, Alinhamento.Centralizado);
                if (!string.IsNullOrEmpty(Configuracao.objUser.Tel_cli))
                    addLinha(util.FormataTelefone(Configuracao.objUser.Tel_cli), Formato.NORMAL, Alinhamento.Centralizado);
                addLinha(util.formataCNPJ_CPF(Configuracao.objUser.Cpf_cli), Formato.NORMAL, Alinhamento.Centralizado);
            }
            else
                addLinha(Configuracao.pdvCupomCabecalho, Formato.NORMAL, Alinhamento.Centralizado);

            addLineFeed(1);

            addLinha("PEDIDO " + order.shortReference, Formato.EXPANDIDO, Alinhamento.Centralizado);

            addLineFeed(1);

            // Creation time on the left and the full reference on the right, which is never cut.
            addLinha_X_Y(order.createdAt.ToString("dd/MM/yyyy HH:mm"), order.reference);

            addLinha(new string('-', colunas), Formato.NORMAL, Alinhamento.Esquerda);

            //QTD x PRODUTO     UNIT TOTAL

            addLinha_X_10_10("QTD x PRODUTO", "UNIT", "TOTAL");

            // Sub-items print right after their parent with the same three-column layout and no
            // extra indent.
            foreach (var item in order.items)
            {
                addLinha_X_10_10($"{item.quantity}x {item.name}", item.price.ToString("0.00"), item.Total.ToString("0.00"));

                foreach (var subItem in item.subItems)
                    addLinha_X_10_10($"{subItem.quantity}x {subItem.name}", subItem.price.ToString("0.00"), subItem.Total.ToString("0.00"));
            }

            // The trailing space on these right-aligned lines keeps the values one column in from
            // the edge and lines them up with the dash rule.
            addLinha("---------- ", Formato.NORMAL, Alinhamento.Direita);
            addLinha($"TOTAL = {order.subTotal.ToString("0.00")} ", Formato.NORMAL, Alinhamento.Direita);

            foreach (var payment in order.payments)
                if (payment.prepaid)
                    addLinha($"{payment.name}: {payment.value.ToString("0.00")} ", Formato.NORMAL, Alinhamento.Direita);

            if (!string.IsNullOrEmpty(Configuracao.comentario_impressora))
            {
                addLineFeed(1);
                addLinha(Configuracao.comentario_impressora, Formato.NORMAL, Alinhamento.Centralizado);
            }
        }
        /// <summary>
        /// Delivery-driver statement: one neighbourhood and commission row per entry, a count line,
        /// the sum of commissions, then the fixed amount and grand total when a fixed amount is
        /// set. It closes with a signature line and the customer name.
        /// </summary>
        public void caixaImprimeExtratoEntregador(cliente objCliente, decimal fixo, List<Tuple<string, decimal>> list)
        {
            addLinha("Extrato de entregas", Formato.NORMAL, Alinhamento.Centralizado);
            addLinha(DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss"), Formato.NORMAL, Alinhamento.Centralizado);

            addLineFeed(1);
            addLinha_X_Y("Bairro", "Comissao");
            addLinha(new string('-', colunas), Formato.NORMAL, Alinhamento.Esquerda);

            foreach (var linha in list)
                addLinha_X_Y(linha.Item1, linha.Item2.ToString("0.00"));
            // The count is padded so that 10 dashes end at the right edge, right under the
            // commission column. Three entries at 48 columns give `"3 Entregas"` padded to 38
            // characters, then 10 dashes.
            addLinha((list.Count.ToString() + " Entregas").PadRight(colunas - 10, ' ') + new string('-', 10), Formato.NORMAL, Alinhamento.Esquerda);
            montaPagamento("Total das entregas", list.Sum(i => i.Item2).ToString("0.00"));
            // For commissions of 5, 5 and 7.5 with a fixed amount of 20, the lines read 17.50,
            // 20.00, and a total of 37.50. With no fixed amount, only the 17.50 line appears.
            if (fixo > 0)
            {
                montaPagamento("Fixo", fixo.ToString("0.00"));
                addLinha(new string('-', 10), Formato.NORMAL, Alinhamento.Direita);
                montaPagamento("Total", (fixo + list.Sum(i => i.Item2)).ToString("0.00"));
            }

            addLineFeed(3);
            // The signature rule is 5 characters shorter than the line and centered, which leaves
            // a small margin on each side.
            addLinha(new string('-', colunas - 5), Formato.NORMAL, Alinhamento.Centralizado);
            addLinha(objCliente.Nome_cli, Formato.NORMAL, Alinhamento.Centralizado);
        }
        /// <summary>
        /// Partial-payment receipt: header, totals, each currency paid in expanded text, then what
        /// is still owed. The last line is the account total minus the amount paid, so it is
        /// negative when more than the total was paid.
        /// </summary>
        public void caixaImprimePagamento(movimento objMovimento)
        {
            montaCabecalho(objMovimento, objMovimento.ObjPedido);
            montaTotaisExpandido(objMovimento.ObjPedido);
            foreach (var mm in objMovimento.ObjListMovimentoMoeda)
                montaTotalExpandido(mm.ObjMoeda.Desc_moeda, mm.Valor, true);
            montaTotalExpandido("Falta", objMovimento.getTotalConta() - objMovimento.getTotalPago(), true);
        }

        public void linhasExpandidoCentro(List<string> linhas)
        {
            foreach (string linha in linhas)
                addLinha(linha, Formato.EXPANDIDO, Alinhamento.Centralizado);
        }

        /// <summary>
        /// Full payment receipt. The sections are appended in this fixed order: optional
        /// cancellation banner, header, paid installments, products, payments, note, customer,
        /// extra information, the configured footer comment, and pending PIX QR codes. The copy
        /// count is then replaced by `pdvNumeroViasCControle`.
        /// </summary>
        public void caixaImprimeComprovante(pedido objPedido, movimento objMovimento, bool produtosDivididos, bool reimpressao, bool cancelamento = false, string nomeFunc = null)
        {
            if (cancelamento)
                montaCancelamento(nomeFunc);
            montaCabecalho(objMovimento, objPedido);
            montaTituloPago(objMovimento);
            montaProdutos(objPedido, produtosDivididos);
            // External orders take payments from the integrator data, which can still fall back to
            // the cashier's payments.
            if (objPedido.PedidoExterno)
                montaPagamentosCardapioDigital(objMovimento, objPedido);
            else
                montaPagamentos(objMovimento);
            montaObservacao(objPedido);
            montaCliente(objMovimento, objMovimento.ObjCliente, objPedido, reimpressao);
            montaInformacoesAdicionais(objMovimento, objPedido);
            if (!string.IsNullOrEmpty(Configuracao.comentario_impressora))
            {
                addLineFeed(1);
                addLinha(Configuracao.comentario_impressora, Formato.NORMAL, Alinhamento.Centralizado);
            }
            montaPagamentosPIX(objMovimento);
            copias = Configuracao.pdvNumeroViasCControle;
        }
        /// <summary>
        /// Clears every line added so far and prints only the unpaid PIX QR codes. If none are
        /// pending, the document ends up empty.
        /// </summary>
        public void caixaImprimePix(movimento objMovimento)
        {
            objLinhas = new List<Linha>();
            montaPagamentosPIX(objMovimento);
        }
        /// <summary>
        /// Table sign-in slip: the command number in bold expanded text and a QR code holding the
        /// sign-in URL.
        /// </summary>
        internal void pdvLocalAuth(comanda objComanda, LocalAuth localAuth)
        {
            addLinha($"MESA {objComanda.Cod_cmd}", Formato.EXPANDIDO, Alinhamento.Centralizado, true);
            addLinha(localAuth.url, Formato.QRCODE, Alinhamento.Esquerda);
        }

        /// <summary>
        /// Check printout before payment. With no movement, the header prints the check label with
        /// the current time, there is no payment section, and the customer block shows only
        /// customer data. The copy count comes from the same setting as the payment receipt.
        /// </summary>
        public void pdvImprimeConferencia(pedido objPedido, cliente objCliente, bool produtosDivididos)
        {
            montaCabecalho(null, objPedido);
            montaProdutos(objPedido, produtosDivididos);
            montaCliente(null, objCliente, objPedido, false);
            montaInformacoesAdicionais(null, objPedido);
            copias = Configuracao.pdvNumeroViasCControle;
        }

        protected void montaProdutos(pedido objPedido, bool produtosDivididos)
        {
            if (produtosDivididos)
                montaProdutosDivididos(objPedido);
            else
                montaProdutosUnificado(objPedido);
        }
        /// <summary>
        /// Product list with its totals. An order with no items in `ObjItensC` returns at once, so
        /// neither the header nor the totals are printed.
        /// </summary>
        protected void montaProdutosUnificado(pedido objPedido)
        {
            if (objPedido.ObjItensC == null || objPedido.ObjItensC.Count == 0)
                return;

            // The unit-price mode uses a two-column header over a two-line item layout. Otherwise
            // it is quantity, product and value on one line (see `montaProdutoItem`).
            if (Configuracao.caixa_imprime_valor_unitario)
                addLinha_X_Y("PRODUTO", "QTD x UNIT - DESC = TOTAL");
            else
                addLinha_7_X_9("QTD", "PRODUTO", "VALOR");

            // Items come from `getItens_CC`, with the configured flags deciding whether
            // zero-priced products and add-ons are included.
            var itens = objPedido.getItens_CC(Configuracao.pdvImprimeProdZero, Configuracao.pdvImprimeAddZero);
            foreach (item item in itens)
                montaProdutoItem(item);

            int qtd = pedido.getTotalQtd(itens);
            // `" ITEM "` carries a trailing space so it is as long as `" ITENS"`. Three items at
            // 48 columns give `"3 ITENS"` padded to 38 characters plus 10 dashes, filling the
            // line.
            addLinha((qtd.ToString() + (qtd == 1 ? " ITEM " : " ITENS")).PadRight(colunas - 10, ' ') + new string('-', 10), Formato.NORMAL, Alinhamento.Direita);
            
            montaTotaisExpandido(objPedido);
        }
        /// <summary>
        /// Split-by-seat receipt. The whole order's totals come first, then each seat's sub-order
        /// under its own rule and bold seat label, with its own product list and totals.
        /// </summary>
        protected void montaProdutosDivididos(pedido objPedido)
        {
            montaTotaisExpandido(objPedido);
            foreach (pedido objPedidoLugar in objPedido.getPedidoDividoLugar())
            {
                addLineFeed(1);
                addLinha(RepeteCaracter('-'), Formato.NORMAL, Alinhamento.Esquerda);
                addLinha("LUGAR: " + objPedidoLugar.getLugar().ToString(), Formato.EXPANDIDO, Alinhamento.Centralizado, true);
                montaProdutosUnificado(objPedidoLugar);
            }
        }

        /// <summary>
        /// Totals block. With no price change and no service charge, one expanded Total line is
        /// enough. Otherwise the products, the change (discount or surcharge), the service charge,
        /// a rule and the final total are printed.
        /// </summary>
        protected void montaTotaisExpandido(pedido objPedido)
        {
            if (string.IsNullOrEmpty(objPedido.Tipo_alt_ped) && !Configuracao.cobra_porcentagem)
            {
                montaTotalExpandido("Total", objPedido.getTotalProdutos(), true);
                return;
            }

            // When only the total is to be expanded, the breakdown lines drop to normal width
            // while the final total stays expanded.
            var imprime_numeral = !Configuracao.imprime_apenas_total_expandido;

            montaTotalExpandido("Produtos", objPedido.getTotalProdutos(), imprime_numeral);
            if (!string.IsNullOrEmpty(objPedido.Tipo_alt_ped))
                montaTotalExpandido(objPedido.getAlteracaoDesc(), objPedido.Valor_alt_ped, imprime_numeral);
            if (Configuracao.cobra_porcentagem)
                montaTotalExpandido("Servico", objPedido.getServico(), imprime_numeral);
            addLinha("-------- ", Formato.EXPANDIDO, Alinhamento.Direita, true);
            montaTotalExpandido("Total", objPedido.getTotalConta(), true);
        }
        /// <summary>
        /// Label on the left and amount on the right, in bold. The amount ends 1 column before the
        /// edge on narrow printers and 2 columns before on others. With 24 expanded and 48 normal
        /// columns, `"Total"` with 123.45 becomes `"TOTAL"` plus 11 spaces plus `"123.45"`: 22
        /// characters, centered. The narrow test always uses the normal width, even for expanded
        /// lines.
        /// </summary>
        protected void montaTotalExpandido(string texto, decimal valor, bool expandido)
        {
            string vlr = valor.ToString("0.00");
            var c = expandido ? colunasExpandido : colunas;
            var f = expandido ? Formato.EXPANDIDO : Formato.NORMAL;
            texto = texto.ToUpper().PadRight(c - (colunas <= 32 ? 1 : 2) - vlr.Length) + vlr;
            addLinha(texto, f, Alinhamento.Centralizado, true);
        }
        /// <summary>
        /// One product row, with the product code in front of the name when configured. Unit-price
        /// mode prints the name, then a right-aligned quantity × unit − discount = total line.
        /// Otherwise the name is cut to leave 16 columns for quantity and value, and one
        /// `addLinha_7_X_9` row is printed.
        /// </summary>
        protected void montaProdutoItem(item objItem)
        {
            string texto = objItem.Desc_prod;
            if (Configuracao.imprime_codigo_produto)
                texto = objItem.Cod_prod.ToString() + " - " + texto;

            if (Configuracao.caixa_imprime_valor_unitario)
            {
                addLinha(texto);
                addLinha(objItem.getQtdUnitDescTotal(), Formato.NORMAL, Alinhamento.Direita);
            }
            else
            {
                if (texto.Length > colunas - 16)
                    texto = texto.Substring(0, colunas - 16);
                // `"N2"` formats with the current culture's thousands and decimal separators,
                // unlike the `"0.00"` used elsewhere.
                addLinha_7_X_9(objItem.get_iItemPdv_Quantidade(), texto, objItem.getValorTotalAlterado().ToString("N2"));
            }
        }
        /// <summary>
        /// A 10-dash rule at the right edge, drawn over the value column just before a total.
        /// </summary>
        protected void montaTotalTraco()
        {
            addLinha("----------", Formato.NORMAL, Alinhamento.Direita);
        }
        /// <summary>
        /// Payments for external orders. If any integrator order has no `Order` or no payments, the
        /// `?.` makes the test false and the cashier's payments are printed instead. Otherwise each
        /// integrator's discount, payment and change lines are listed.
        /// </summary>
        protected void montaPagamentosCardapioDigital(movimento objMovimento, pedido objPedido)
        {
            if (!objPedido.PedidosIntegrador.All(pi => pi.Order?.payments.Count() > 0))
            {
                montaPagamentos(objMovimento);
                return;
            }

            foreach (var pi in objPedido.PedidosIntegrador)
            {
                foreach (var pagamento in pi.GetDescontosPagamentosTroco())
                    montaPagamento(pagamento.Item1, pagamento.Item2);
            }

            // Nothing more is printed when every payment is prepaid, or when the order is already
            // marked `Impresso_cdp`. In the remaining case, the cashier's payments follow under
            // their own heading.
            if (objPedido.PedidosIntegrador.All(pi => pi.Order.payments.All(p => p.prepaid)))
                return;

            if (objPedido.Impresso_cdp)
                return;

            addLineFeed(1);
            addLinha("PAGAMENTO SELECIONADO NO CAIXA  ", Formato.NORMAL, Alinhamento.Direita);
            montaPagamentos(objMovimento);
            addLineFeed(1);
        }

        /// <summary>
        /// Cashier payments. Movement types 2 and 13 first print `"MARCADO"` with the movement
        /// value. Each currency that is not an account-holder currency prints one line. An amount
        /// still owed is added under a total rule.
        /// </summary>
        protected void montaPagamentos(movimento objMovimento)
        {
            if (objMovimento.Cod_tipo_mov == 2 ||
                objMovimento.Cod_tipo_mov == 13)
                montaPagamento("MARCADO", objMovimento.Valor_movimento.ToString("0.00"));
            foreach (movimento_moeda m in objMovimento.ObjListMovimentoMoeda)
                if (!m.ObjMoeda.Correntista())
                    montaPagamento(m.ObjMoeda.Desc_moeda, m.Valor.ToString("0.00"));
            // `FALTA` appears only when the movement is not a return, not an account-holder
            // movement, has at least one payment, and still owes more than zero.
            if (!objMovimento.isDevolucao() && !objMovimento.isCorrentista() && objMovimento.existePagamento() && objMovimento.getTotalFalta() > 0)
            {
                montaTotalTraco();
                montaPagamento("FALTA", objMovimento.getTotalFalta().ToString("0.00"));
            }
        }
        /// <summary>
        /// Adds an amount line and a QR code from `qr_data` for each PIX payment that has a `Pix`
        /// object not yet paid. Paid or absent ones print nothing.
        /// </summary>
        protected void montaPagamentosPIX(movimento objMovimento)
        {
            foreach (movimento_moeda mm in objMovimento.ObjListMovimentoMoeda)
            {
                if (mm.ObjMoeda.PIX &&
                    mm.Pix != null &&
                    !mm.Pix.isPaid())
                {
                    addLineFeed(1);
                    addLinha("PIX R$ " + mm.Valor.ToString("0.00"), Formato.EXPANDIDO, Alinhamento.Centralizado);
                    addLinha(mm.Pix.qr_data, Formato.QRCODE, Alinhamento.Esquerda);
                    addLineFeed(1);
                }
            }
        }
        /// <summary>
        /// Right-aligned `"DESCRIPTION = value"` line, with the value padded to 9 characters and
        /// two trailing spaces. For example, `"Dinheiro"` and `"50.00"` give `"DINHEIRO =     50.00
        /// "`, so values line up one above the other.
        /// </summary>
        protected void montaPagamento(string descricao, string valor)
        {
            addLinha(descricao.ToUpper() + " = " + valor.PadLeft(9) + "  ", Formato.NORMAL, Alinhamento.Direita);
        }
        /// <summary>
        /// Only for installment-payment movements: a singular or plural heading, the installment
        /// rows, a rule and their total.
        /// </summary>
        protected void montaTituloPago(movimento objMovimento)
        {
            if (objMovimento.isCrediarioPagamento())
            {
                addLinha((objMovimento.ObjTitulosPagos.Count == 1 ? "Parcela Paga" : "Parcelas Pagas"), Formato.EXPANDIDO, Alinhamento.Centralizado);
                montaTitlos(objMovimento.ObjTitulosPagos, true);
                montaTotalTraco();
                montaPagamento("Total Parcelas", objMovimento.getTotalParcelasPagas().ToString("0.00"));
            }
        }
        /// <summary>
        /// Installment rows in three columns: description, due date and gross value. Late fees are
        /// added when positive and discounts when negative, since discount values arrive as
        /// negatives.
        /// </summary>
        protected void montaTitlos(List<titulo> objTitulos, bool detalhes)
        {
            //PARCELA   DATA VENC.  VALOR
            addLinha_X_10_10("PARCELA", "DATA VENC.", "VALOR");
            foreach (titulo t in objTitulos)
            {
                addLinha_X_10_10(t.Descricao_t, t.Dt_vencimento_t.ToString("dd/MM/yyyy"), t.Vlr_bruto_t.ToString("0.00"));
                if (t.obterMultaJuros() > 0)
                    addLinha_X_10_10(string.Empty, "MULTA".PadLeft(10), t.obterMultaJuros().ToString("0.00"));
                if (t.obterDesconto() < 0)
                    addLinha_X_10_10(string.Empty, "DESCONTO".PadLeft(10), t.obterDesconto().ToString("0.00"));
            }
        }
        /// <summary>
        /// The note section, framed by full-width rules, appears only when `Observacao` differs
        /// from the empty string.
        /// </summary>
        protected void montaObservacao(pedido objPedido)
        {
            if (objPedido.Observacao != string.Empty)
            {
                addLineFeed(1);
                addLinha("OBSERVACAO", Formato.EXPANDIDO, Alinhamento.Centralizado, true);
                addLinha(RepeteCaracter('-'), Formato.NORMAL, Alinhamento.Esquerda);
                addLinha(objPedido.Observacao, Formato.NORMAL, Alinhamento.Esquerda);
                addLinha(RepeteCaracter('-'), Formato.NORMAL, Alinhamento.Esquerda);
            }
        }
        /// <summary>
        /// Customer section, starting with two blank lines. With a movement, there is an account
        /// balance block, an installment block, or a signature line for type 8. After that comes
        /// the customer address, or only the order identifier when there is no customer.
        /// </summary>
        protected void montaCliente(movimento objMovimento, cliente objCliente, pedido objPedido, bool reimpressao)
        {
            addLineFeed(2);
            if (objMovimento != null)
            {
                if (objMovimento.isCorrentista() && !Configuracao.caixa_nao_imprime_saldo)
                {
                    // The balance is read from the customer. On a reprint it is replaced by the
                    // movement's `Valor1` instead.
                    decimal saldo = objMovimento.ObjCliente.Saldo;
                    if (reimpressao)
                        saldo = objMovimento.Valor1;
                    // The formatted text `"01/01/01"` is shown as `"Nao Existe"`.
                    string data = util.FormtaDataTela(objMovimento.ObjCliente.Ultimo_pagamento);
                    if (data == "01/01/01")
                        data = "Nao Existe";
                    addLineFeed(1);
                    addLinha("SALDO: " + saldo.ToString("0.00 "), Formato.EXPANDIDO, Alinhamento.Direita);
                    addLineFeed(1);
                    addLinha("ULTIMO PAGAMENTO: " + data, Formato.NORMAL, Alinhamento.Esquerda);
                    montaClienteAssinatura(objMovimento);
                }
                else if (objMovimento.isCrediario())
                {
                    // Type 10 movements first show the customer's total in installments. The open
                    // installments are listed only when this movement paid none.
                    if (objMovimento.Cod_tipo_mov == 10)
                        montaPagamento("TOTAL PARCELADO", objCliente.getTotalTitulos().ToString("0.00"));
                    addLineFeed(1);
                    if (objMovimento.ObjTitulosPagos == null || objMovimento.ObjTitulosPagos.Count == 0)
                        montaTitlos(objCliente.ObjTitulos, false);
                    montaClienteAssinatura(objMovimento);
                }
                else if (objMovimento.Cod_tipo_mov == 8)
                    montaClienteAssinatura(objMovimento);
            }
            if (objCliente == null)
            {
                if (objPedido.Identificador_ped != string.Empty)
                {
                    addLineFeed(1);
                    addLinha(objPedido.Identificador_ped, Formato.NORMAL, Alinhamento.Esquerda);
                }
            }
            else
            {
                // External orders take the name and address from the integrator data, not from the
                // registered customer.
                if (objPedido.PedidoExterno)
                    montaCliente(objPedido.PedidoIntegrador);
                else
                    montaCliente(objCliente);
            }
        }
        /// <summary>
        /// Two blank lines, a rule to sign on, and the movement description under it.
        /// </summary>
        private void montaClienteAssinatura(movimento objMovimento)
        {
            addLineFeed(2);
            addLinha(RepeteCaracter('-'), Formato.NORMAL, Alinhamento.Esquerda);
            addLinha(objMovimento.Desc_mov, Formato.NORMAL, Alinhamento.Esquerda);
        }
        /// <summary>
        /// Registered customer: code, name, phone, street with number, complement, neighbourhood in
        /// expanded text, and city.
        /// </summary>
        private void montaCliente(cliente objCliente)
        {
            addLinha("CLI.: " + objCliente.Cod_cli.ToString(), Formato.NORMAL, Alinhamento.Esquerda);
            addLinha("NOME: " + objCliente.Nome_cli, Formato.NORMAL, Alinhamento.Esquerda);
            addLinha("FONE: " + util.FormataTelefone(objCliente.Tel_cli), Formato.NORMAL, Alinhamento.Esquerda);
            addLinha(objCliente.Endereco_cli + ", Nº " + objCliente.Num_end_cli, Formato.NORMAL, Alinhamento.Esquerda);
            addLinha(objCliente.Comp_cli, Formato.NORMAL, Alinhamento.Esquerda);
            addLinha(objCliente.Bairro_cli, Formato.EXPANDIDO, Alinhamento.Esquerda);
            addLinha(objCliente.Cidade_cli, Formato.NORMAL, Alinhamento.Esquerda);
        }
        /// <summary>
        /// Same layout from the integrator data. `"CLI.: "` is left blank because there is no
        /// customer code.
        /// </summary>
        private void montaCliente(pedidoIntegrador p)
        {
            addLinha("CLI.: ", Formato.NORMAL, Alinhamento.Esquerda);
            addLinha("NOME: " + p.nome, Formato.NORMAL, Alinhamento.Esquerda);
            addLinha("FONE: " + util.FormataTelefone(p.telefone), Formato.NORMAL, Alinhamento.Esquerda);
            addLinha(p.endereco + ", Nº " + p.numero, Formato.NORMAL, Alinhamento.Esquerda);
            addLinha(p.complemento, Formato.NORMAL, Alinhamento.Esquerda);
            addLinha(p.bairro, Formato.EXPANDIDO, Alinhamento.Esquerda);
            addLinha(p.cidade, Formato.NORMAL, Alinhamento.Esquerda);
        }
        /// <summary>
        /// Extra check information, only when the order has items and either a service charge
        /// applies or more than one person is seated: head count, per-person total and time at the
        /// table.
        /// </summary>
        protected void montaInformacoesAdicionais(movimento objMovimento, pedido objPedido)
        {
            if (objPedido.possuiItens())
                if (Configuracao.cobra_porcentagem || objPedido.Numero_pessoas_ped > 1)
                {
                    TimeSpan tempoPermanencia = DateTime.Now.Subtract(objPedido.getDataHora());
                    // The parts are joined without zero padding, so 1 h 5 min 9 s shows as
                    // `1:5:9`.
                    string tempo = tempoPermanencia.Hours.ToString() + ":" + tempoPermanencia.Minutes.ToString() + ":" + tempoPermanencia.Seconds.ToString();
                    addLineFeed(2);
                    addLinha(RepeteCaracter('-'), Formato.NORMAL, Alinhamento.Esquerda);
                    addLinha("NUMERO DE PESSOAS: " + objPedido.Numero_pessoas_ped.ToString(), Formato.NORMAL, Alinhamento.Esquerda);
                    // With no movement, the per-person total comes from the order; otherwise it
                    // comes from the movement.
                    if (objMovimento == null)
                        addLinha("TOTAL POR PESSOA: " + objPedido.getTotalContaPorPessoa().ToString(), Formato.NORMAL, Alinhamento.Esquerda);
                    else
                        addLinha("TOTAL POR PESSOA: " + objMovimento.getTotalContaPorPessoa().ToString(), Formato.NORMAL, Alinhamento.Esquerda);
                    addLinha("TEMPO DE PERMANENCIA: " + tempo, Formato.NORMAL, Alinhamento.Esquerda);
                }
        }
        #endregion

        #region Fiscal

        #region SAT

        /// <summary>
        /// Turns a two-digit payment-method code into its label. An unknown code gives an empty
        /// label, and its line then shows only the amount. Both the SAT and NFC-e extracts use it.
        /// </summary>
        private string SAT_MeioPagamento(string codigo)
        {
            switch (codigo)
            {
                case "01": return "Dinheiro";
                case "02": return "Cheque";
                case "03": return "Cartão de Crédito";
                case "04": return "Cartão de Débito";
                case "05": return "Crédito Loja";
                case "10": return "Vale Alimentação";
                case "11": return "Vale Refeição";
                case "12": return "Vale Presente";
                case "13": return "Vale Combustível";
                case "15": return "Boleto Bancário";
                case "16": return "Depósito Bancário";
                case "17": return "PIX";
                case "18": return "Transferência";
                case "19": return "Fidelidade";
                case "90": return "Sem pagamento";
                case "99": return "Outros";
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// SAT extract header built from the issuer data in the CF-e XML. Paths are prefixed with
        /// `getPathTag()`. The trade name is optional, but the name, address parts, CNPJ and IE
        /// must exist, because `.InnerText` on a missing node throws `NullReferenceException`.
        /// </summary>
        private void SAT_Cabecalho(sat_cfe objCFe)
        {
            string tag = objCFe.getPathTag();
            string txtFantasia, txtNomeEmpresa, txtEndereco, txtCNPJ, txtIE;
            txtFantasia = util.getNodeText(objCFe.ObjXmlCFe, tag + "infCFe/emit/xFant", null);
            txtNomeEmpresa = objCFe.ObjXmlCFe.SelectSingleNode(tag + "infCFe/emit/xNome").InnerText;
            // The address is built from street, number, district and city, then a fixed `" - SP"`
            // is added at the end.
            txtEndereco = objCFe.ObjXmlCFe.SelectSingleNode(tag + "infCFe/emit/enderEmit/xLgr").InnerText +
                ", " + objCFe.ObjXmlCFe.SelectSingleNode(tag + "infCFe/emit/enderEmit/nro").InnerText +
                " - " + objCFe.ObjXmlCFe.SelectSingleNode(tag + "infCFe/emit/enderEmit/xBairro").InnerText +
                ", " + objCFe.ObjXmlCFe.SelectSingleNode(tag + "infCFe/emit/enderEmit/xMun").InnerText +
                " - SP";
            txtCNPJ = objCFe.ObjXmlCFe.SelectSingleNode(tag + "infCFe/emit/CNPJ").InnerText;
            txtIE = objCFe.ObjXmlCFe.SelectSingleNode(tag + "infCFe/emit/IE").InnerText;

            addLogo();
            SAT_addLinhaNormal(txtFantasia, Alinhamento.Centralizado);
            SAT_addLinhaNormal(txtNomeEmpresa, Alinhamento.Centralizado);
            SAT_addLinhaNormal(txtEndereco, Alinhamento.Centralizado);
            SAT_addLinhaNormal("CNPJ: " + txtCNPJ + " IE: " + txtIE, Alinhamento.Centralizado);
            SAT_addLinhaNormal(linhaTracoCondensado, Alinhamento.Centralizado);
        }
        /// <summary>
        /// Extract number and title in bold condensed text, a `CANCELAMENTO` line for cancellation
        /// documents, then a rule.
        /// </summary>
        private void SAT_IdeCFe(sat_cfe objCFe)
        {
            SAT_addLinhaExpandido("Extrato No." + objCFe.Cfe_numero.ToString(), Alinhamento.Centralizado);
            SAT_addLinhaExpandido("CUPOM FISCAL ELETRONICO - SAT", Alinhamento.Centralizado);
            if (objCFe.Cancelamento)
                SAT_addLinhaExpandido("CANCELAMENTO", Alinhamento.Centralizado);
            SAT_addLinhaNormal(linhaTracoCondensado, Alinhamento.Esquerda);
        }
        /// <summary>
        /// Extract footer. It prints an optional rule and an optional title followed by two printer
        /// line breaks, then the SAT number, emission time, formatted access key, barcode(s) and QR
        /// code. The first 3 characters of `ChaveConsulta` are skipped everywhere.
        /// </summary>
        private void SAT_Rodape(bool traco, string titulo, sat_cfe objCFe)
        {
            if (traco)
                SAT_addLinhaNormal(linhaTracoCondensado, Alinhamento.Esquerda);
            string txt = string.Empty;
            if (!string.IsNullOrEmpty(titulo))
                txt += titulo + tagPulaLinha + tagPulaLinha;
            txt += "SAT No." + objCFe.Sat_numero.ToString();
            SAT_addLinhaExpandido(txt, Alinhamento.Centralizado);
            SAT_addLinhaNormal(objCFe.Data_emissao.ToString("dd/MM/yyyy - HH:mm:ss"), Alinhamento.Centralizado);
            SAT_addLinhaNormal(util.formataChaveConsulta(objCFe.ChaveConsulta.Substring(3)), Alinhamento.Centralizado);
            // Narrow printers split the key into two barcodes: 22 characters from index 3, then
            // the rest from index 25. For a 47-character key each half is 22 characters. Wider
            // printers print one barcode.
            if (pequena)
            {
                SAT_Code128(objCFe.ChaveConsulta.Substring(3, 22));
                SAT_Code128(objCFe.ChaveConsulta.Substring(25));
            }
            else
                SAT_Code128(objCFe.ChaveConsulta.Substring(3));
            SAT_QRCode(objCFe.Qr_code);
        }
        /// <summary>
        /// "Normal" fiscal text is the printer's condensed format.
        /// </summary>
        protected void SAT_addLinhaNormal(string texto, Alinhamento alinha)
        {
            addLinha(texto, Formato.CONDENSADO, alinha);
        }
        /// <summary>
        /// "Expanded" fiscal text is also condensed, only in bold, so it keeps the condensed width.
        /// </summary>
        protected void SAT_addLinhaExpandido(string texto, Alinhamento alinha)
        {
            addLinha(texto, Formato.CONDENSADO, alinha, true);
        }
        protected void SAT_Code128(string code128)
        {
            addLinha(code128, Formato.CODE128, Alinhamento.Centralizado);
        }
        protected void SAT_QRCode(string QRCode)
        {
            addLinha(QRCode, Formato.QRCODE, Alinhamento.Centralizado);
        }
        /// <summary>
        /// SAT sale extract. It prints the header and identification, the consumer document, the
        /// item rows, totals, payments, change, tax-authority note, delivery address, complementary
        /// info and footer. The item, total and payment paths start at `/CFe` and do not use the
        /// prefix from `getPathTag`.
        /// </summary>
        public void SAT_imprimirVenda(sat_cfe objCFe)
        {
            SAT_Cabecalho(objCFe);
            SAT_IdeCFe(objCFe);
            XmlDocument cfeXml = objCFe.ObjXmlCFe;

            if (objCFe.CPFCNPJValue != string.Empty)
            {
                SAT_addLinhaNormal($"CPF / CNPJ Consumidor: {objCFe.CPFCNPJValue}", Alinhamento.Esquerda);
                SAT_addLinhaNormal(linhaTracoCondensado, Alinhamento.Esquerda);
            }
            // The header is padded so that `"R$.ITEM"` (7 characters) ends exactly at the
            // condensed edge.
            SAT_addLinhaNormal("#  COD  QTD  UN  R$.UN  DESC".PadRight(colunasCondensado - 7, ' ') + "R$.ITEM", Alinhamento.Esquerda);
            SAT_addLinhaNormal(linhaTracoCondensado, Alinhamento.Esquerda);
            XmlNodeList list_det = cfeXml.SelectNodes("/CFe/infCFe/det");
            foreach (XmlNode det in list_det)
            {
                string det_nItem = det.Attributes["nItem"].Value;
                string det_prod_cProd = det.SelectSingleNode("prod/cProd").InnerText;
                // Trailing zeros and then the dot are trimmed, so `"2.0000"` becomes `"2"` and
                // `"1.5000"` becomes `"1.5"`.
                string det_prod_qCom = det.SelectSingleNode("prod/qCom").InnerText.TrimEnd('0').TrimEnd('.');
                string det_prod_uCom = det.SelectSingleNode("prod/uCom").InnerText;
                string det_prod_vUnCom = det.SelectSingleNode("prod/vUnCom").InnerText;
                string det_prod_xProd = det.SelectSingleNode("prod/xProd").InnerText;
                string det_prod_vProd = det.SelectSingleNode("prod/vProd").InnerText;
                string det_prod_vDesc = util.getNodeText(det, "prod/vDesc");

                string descProduto = det_nItem + " " + det_prod_cProd + " " + det_prod_qCom + " " + det_prod_uCom + "x" + det_prod_vUnCom + " " + det_prod_xProd;
                // Pads the value so it ends exactly at a line boundary once the text wraps. With
                // 64 columns, a 30-character description and `"12.50"`: (30+5) % 64 = 35, so the
                // value is padded to 5+64−35 = 34 characters, for 64 in all. If the sum is already
                // a multiple, a whole blank line's width is added and the value ends one line
                // further down.
                int PaddingVProdCell = (descProduto.Length + det_prod_vProd.Length) % colunasCondensado;
                descProduto += det_prod_vProd.PadLeft(det_prod_vProd.Length + colunasCondensado - PaddingVProdCell);
                // Each discount and net-value segment is exactly one condensed line wide and is
                // appended after a string already aligned to the line width. Each one therefore
                // starts on its own wrapped line.
                if ((det_prod_vDesc != string.Empty) && (det_prod_vDesc != "0.00"))
                {
                    descProduto += "desconto".PadRight(colunasCondensado - det_prod_vDesc.Length - 1) + "-" + det_prod_vDesc;
                    string det_prod_vDescLiq = util.SAT_convertString(util.SAT_convertDecimal(det_prod_vProd) - util.SAT_convertDecimal(det_prod_vDesc));
                    descProduto += "valor liquido".PadRight(colunasCondensado - det_prod_vDescLiq.Length) + det_prod_vDescLiq;
                }
                SAT_addLinhaNormal(descProduto, Alinhamento.Esquerda);
            }
            string vProd = cfeXml.SelectSingleNode("/CFe/infCFe/total/ICMSTot/vProd").InnerText;
            string vDesc = cfeXml.SelectSingleNode("/CFe/infCFe/total/ICMSTot/vDesc").InnerText;
            string vDescSubtot = util.getNodeText(cfeXml, "/CFe/infCFe/total/DescAcrEntr/vDescSubtot");
            string vAcresSubtot = util.getNodeText(cfeXml, "/CFe/infCFe/total/DescAcrEntr/vAcresSubtot");
            string vCFe = cfeXml.SelectSingleNode("/CFe/infCFe/total/vCFe").InnerText;
            // The total discount adds item discounts and any subtotal discount. The string form is
            // compared to `"0.00"` to decide which lines appear.
            string vDescTotal = util.SAT_convertString(util.SAT_convertDecimal(vDesc) + util.SAT_convertDecimal(vDescSubtot));
            // A subtotal is shown only when there is something between it and the total: a
            // discount, or a total that differs from the product sum.
            if ((vProd != vCFe) || (vDescTotal != "0.00"))
            {
                string PaddingVProd = "Subtotal".PadRight(colunasCondensado - vProd.Length) + vProd;
                SAT_addLinhaNormal(PaddingVProd, Alinhamento.Esquerda);
            }
            if (vDescTotal != "0.00")
            {
                string PaddingVProd = "Descontos".PadRight(colunasCondensado - vDescTotal.Length - 1) + "-" + vDescTotal;
                SAT_addLinhaNormal(PaddingVProd, Alinhamento.Esquerda);
            }
            if ((vAcresSubtot != string.Empty) && (vAcresSubtot != "0.00"))
            {
                string PaddingVCFe = "Acrescimos".PadRight(colunasCondensado - vAcresSubtot.Length - 1) + "+" + vAcresSubtot;
                SAT_addLinhaNormal(PaddingVCFe, Alinhamento.Esquerda);
            }
            // The total uses bold condensed text and keeps the label-left, value-right layout.
            string PaddingVCFe1 = "Total R$".PadRight(colunasCondensado - vCFe.Length) + vCFe;
            SAT_addLinhaExpandido(PaddingVCFe1, Alinhamento.Esquerda);
            XmlNodeList det_pag = cfeXml.SelectNodes("/CFe/infCFe/pgto/MP");
            foreach (XmlNode node in det_pag)
            {
                string cMP = node.SelectSingleNode("cMP").InnerText;
                string vMP = node.SelectSingleNode("vMP").InnerText;
                string MPPadding = SAT_MeioPagamento(cMP).PadRight(colunasCondensado - vMP.Length) + vMP;
                SAT_addLinhaNormal(MPPadding, Alinhamento.Esquerda);
            }
            // The `vTroco` node is required and printed even when zero. The NFC-e extract, by
            // contrast, skips a zero change.
            string vTroco = cfeXml.SelectSingleNode("/CFe/infCFe/pgto/vTroco").InnerText;
            string vTrocoPadding = "Troco R$".PadRight(colunasCondensado - vTroco.Length) + vTroco;
            SAT_addLinhaNormal(vTrocoPadding, Alinhamento.Esquerda);
            // Complementary info is split on `'\n'` and each trimmed part is printed on its own
            // line after the delivery block. The untouched text is also searched later for a
            // service number.
            string infCpl = util.getNodeText(cfeXml, "/CFe/infCFe/infAdic/infCpl", null);
            string[] partsInfCpl = infCpl.Split('\n');
            string entrega_xLgr = util.getNodeText(cfeXml, "/CFe/infCFe/entrega/xLgr", null);
            XmlNode obsFisco = cfeXml.SelectSingleNode("/CFe/infCFe/obsFisco");
            if (obsFisco != null)
            {
                string obsFisco_xTexto = util.getNodeText(cfeXml, "/CFe/infCFe/obsFisco/xTexto", null);
                string obsFisco_xCampo = string.Empty;
                if (obsFisco.Attributes["xCampo"] != null)
                    obsFisco_xCampo = obsFisco.Attributes["xCampo"].Value;
                // The tax-authority note prints only when its `xCampo` attribute is not empty, as
                // `"campo - texto"`.
                if ((obsFisco_xCampo != string.Empty) || (obsFisco_xTexto != string.Empty))
                {
                    if (obsFisco_xCampo != string.Empty)
                        SAT_addLinhaNormal(obsFisco_xCampo + " - " + obsFisco_xTexto, Alinhamento.Esquerda);
                }
            }
            // The delivery block appears only when a delivery street exists: street with number,
            // complement, and district, city and state.
            if (entrega_xLgr != string.Empty)
            {
                entrega_xLgr = entrega_xLgr + ", " + util.getNodeText(cfeXml, "/CFe/infCFe/entrega/nro", null);
                SAT_addLinhaNormal(linhaTracoCondensado, Alinhamento.Esquerda);
                SAT_addLinhaNormal(entrega_xLgr, Alinhamento.Esquerda);
                SAT_addLinhaNormal(util.getNodeText(cfeXml, "/CFe/infCFe/entrega/xCpl", null), Alinhamento.Esquerda);
                SAT_addLinhaNormal(util.getNodeText(cfeXml, "/CFe/infCFe/entrega/xBairro", null) + ", " + util.getNodeText(cfeXml, "/CFe/infCFe/entrega/xMun", null) + " - " + util.getNodeText(cfeXml, "/CFe/infCFe/entrega/UF", null), Alinhamento.Esquerda);
            }
            SAT_addLinhaNormal(linhaTracoCondensado, Alinhamento.Esquerda);
            for (int index = 0; index < partsInfCpl.Length; index++)
                SAT_addLinhaNormal(partsInfCpl[index].Trim(), Alinhamento.Esquerda);
            SAT_Rodape(true, string.Empty, objCFe);
            // The service number comes after the footer, so it appears under the QR code.
            SAT_NFCe_Atendimento(infCpl);
        }
        /// <summary>
        /// SAT cancellation extract: header and identification of the cancellation document, its
        /// consumer and total, the footer of the original sale without a rule, then the
        /// cancellation footer with its title.
        /// </summary>
        public virtual void SAT_imprimirCancelamento(sat_cfe objCFeCancelamento, sat_cfe objCFeVenda)
        {
            SAT_Cabecalho(objCFeCancelamento);
            SAT_IdeCFe(objCFeCancelamento);
            SAT_addLinhaExpandido("DADOS DO CUPOM FISCAL ELETRÔNICO CANCELADO", Alinhamento.Centralizado);
            if (objCFeCancelamento.CPFCNPJValue != string.Empty)
                SAT_addLinhaNormal(
                    "CPF / CNPJ Consumidor: " +
                    objCFeCancelamento.CPFCNPJValue,
                    Alinhamento.Esquerda);
            SAT_addLinhaExpandido("TOTAL R$ " + objCFeCancelamento.ValorTotalCFe, Alinhamento.Esquerda);
            SAT_Rodape(false, string.Empty, objCFeVenda);
            SAT_Rodape(true, "DADOS DO CUPOM FISCAL ELETRÔNICO DE CANCELAMENTO", objCFeCancelamento);
        }
        /// <summary>
        /// Looks for `"No: "` followed by digits in the complementary info and prints the whole
        /// match in bold expanded text, with two blank lines before and after. `"Pedido No: 123"`
        /// prints `"No: 123"`. Nothing is printed when there is no match or the option is off.
        /// </summary>
        public virtual void SAT_NFCe_Atendimento(string infCpl)
        {
            if (Configuracao.imprime_codigo_atendimento)
            {
                // The `\b` after the space requires a digit right after it, so `"No: "` followed
                // by a non-digit does not match.
                Regex rg = new Regex(@"\bNo: \b[0-9]*");
                Match match = rg.Match(infCpl);
                if (match.Success)
                {
                    addLineFeed(2);
                    addLinha(match.Value, Formato.EXPANDIDO, Alinhamento.Centralizado, true);
                    addLineFeed(2);
                }
            }
        }

        #endregion

        #region NFC-e

        /// <summary>
        /// Bold normal-width line with the title on the left and the value ending at the right
        /// edge.
        /// </summary>
        protected void NFCe_addLinhaTotal(string titulo, string valor)
        {
            addLinha(titulo.PadRight(colunas - valor.Length) + valor, Formato.NORMAL, Alinhamento.Esquerda, true);
        }
        /// <summary>
        /// NFC-e receipt read from the NF-e XML, using the `"ns"` prefix for the document's
        /// namespace. When the root has no `nfeProc` wrapper, the document counts as contingency:
        /// paths start at `/ns:NFe`, warnings are printed, and the authorization block is skipped.
        /// </summary>
        public void NFCe_imprimirVenda(XmlDocument xml)
        {
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xml.NameTable);
            nsmgr.AddNamespace("ns", "http://www.portalfiscal.inf.br/nfe");
            string path_nfeProc = "/ns:nfeProc";
            bool isContingencia = xml.SelectSingleNode(path_nfeProc, nsmgr) == null;
            if (isContingencia)
                path_nfeProc = string.Empty;
            string det_NFe_emit_CNPJ = xml.SelectSingleNode(path_nfeProc + "/ns:NFe/ns:infNFe/ns:emit/ns:CNPJ", nsmgr).InnerText;
            string det_NFe_emit_IE = xml.SelectSingleNode(path_nfeProc + "/ns:NFe/ns:infNFe/ns:emit/ns:IE", nsmgr).InnerText;
            string txtNomeEmpresa = xml.SelectSingleNode(path_nfeProc + "/ns:NFe/ns:infNFe/ns:emit/ns:xNome", nsmgr).InnerText;
            string txtEndereco = xml.SelectSingleNode(path_nfeProc + "/ns:NFe/ns:infNFe/ns:emit/ns:enderEmit/ns:xLgr", nsmgr).InnerText +
                ", " + xml.SelectSingleNode(path_nfeProc + "/ns:NFe/ns:infNFe/ns:emit/ns:enderEmit/ns:nro", nsmgr).InnerText +
                " - " + xml.SelectSingleNode(path_nfeProc + "/ns:NFe/ns:infNFe/ns:emit/ns:enderEmit/ns:xBairro", nsmgr).InnerText +
                ", " + xml.SelectSingleNode(path_nfeProc + "/ns:NFe/ns:infNFe/ns:emit/ns:enderEmit/ns:xMun", nsmgr).InnerText +
                " - " + xml.SelectSingleNode(path_nfeProc + "/ns:NFe/ns:infNFe/ns:emit/ns:enderEmit/ns:UF", nsmgr).InnerText;
            addLogo();
            SAT_addLinhaNormal(txtNomeEmpresa, Alinhamento.Centralizado);
            SAT_addLinhaNormal(txtEndereco, Alinhamento.Centralizado);
            SAT_addLinhaNormal("CNPJ: " + det_NFe_emit_CNPJ + " IE: " + det_NFe_emit_IE, Alinhamento.Centralizado);
            SAT_addLinhaNormal(linhaTracoCondensado, Alinhamento.Centralizado);
            SAT_addLinhaNormal("DOCUMENTO AUXILIAR DA NOTA FISCAL DE CONSUMIDOR ELETRONICA", Alinhamento.Centralizado);
            if (isContingencia)
            {
                SAT_addLinhaNormal(linhaTracoCondensado, Alinhamento.Centralizado);
                SAT_addLinhaExpandido("EMITIDA EM CONTINGENCIA", Alinhamento.Centralizado);
                SAT_addLinhaExpandido("PENDENTE DE AUTORIZACAO", Alinhamento.Centralizado);
            }
            // The item table is printed only in full mode. Totals, payments and access data are
            // always printed.
            if (Configuracao.nfceCompleta)
            {
                SAT_addLinhaNormal(linhaTracoCondensado, Alinhamento.Centralizado);
                SAT_addLinhaNormal("COD  QTD  UN  R$.UN  DESC".PadRight(colunasCondensado - 7, ' ') + "R$.ITEM", Alinhamento.Esquerda);
                SAT_addLinhaNormal(linhaTracoCondensado, Alinhamento.Esquerda);
            }
            XmlNodeList list_det = xml.SelectNodes(path_nfeProc + "/ns:NFe/ns:infNFe/ns:det", nsmgr);
            // Declared outside the loop so that after the loop it holds the last item's `nItem`.
            // That value is then printed as the item count, and it is empty when there are no
            // items.
            string det_nItem = string.Empty;
            foreach (XmlNode det in list_det)
            {
                det_nItem = det.Attributes["nItem"].Value;
                string det_prod_cProd = det.SelectSingleNode("ns:prod/ns:cProd", nsmgr).InnerText;
                string det_prod_qCom = det.SelectSingleNode("ns:prod/ns:qCom", nsmgr).InnerText.TrimEnd('0').TrimEnd('.');
                string det_prod_uCom = det.SelectSingleNode("ns:prod/ns:uCom", nsmgr).InnerText;
                string det_prod_vUnCom = det.SelectSingleNode("ns:prod/ns:vUnCom", nsmgr).InnerText;
                string det_prod_xProd = det.SelectSingleNode("ns:prod/ns:xProd", nsmgr).InnerText;
                string det_prod_vProd = det.SelectSingleNode("ns:prod/ns:vProd", nsmgr).InnerText;
                string descProduto = det_prod_cProd + " " + det_prod_qCom + " " + det_prod_uCom + "x" + det_prod_vUnCom + " " + det_prod_xProd;
                // Same end-of-line padding as the SAT item rows (see `SAT_imprimirVenda`).
                int PaddingVProdCell = (descProduto.Length + det_prod_vProd.Length) % colunasCondensado;
                descProduto += det_prod_vProd.PadLeft(det_prod_vProd.Length + colunasCondensado - PaddingVProdCell);
                // The loop runs even in short mode, because it is needed to capture the last item
                // number.
                if (Configuracao.nfceCompleta)
                    SAT_addLinhaNormal(descProduto, Alinhamento.Esquerda);
            }
            string vProd = xml.SelectSingleNode(path_nfeProc + "/ns:NFe/ns:infNFe/ns:total/ns:ICMSTot/ns:vProd", nsmgr).InnerText;
            string vDesc = xml.SelectSingleNode(path_nfeProc + "/ns:NFe/ns:infNFe/ns:total/ns:ICMSTot/ns:vDesc", nsmgr).InnerText;
            string vNF = xml.SelectSingleNode(path_nfeProc + "/ns:NFe/ns:infNFe/ns:total/ns:ICMSTot/ns:vNF", nsmgr).InnerText;
            string txtvDescTotal = util.getNodeText(xml, path_nfeProc + "/ns:NFe/ns:infNFe/ns:total/ns:ICMSTot/ns:vDesc", nsmgr);
            string txtvOutro = util.getNodeText(xml, path_nfeProc + "/ns:NFe/ns:infNFe/ns:total/ns:ICMSTot/ns:vOutro", nsmgr);
            SAT_addLinhaNormal(linhaTracoCondensado, Alinhamento.Esquerda);
            NFCe_addLinhaTotal("QTD. TOTAL DE ITENS", det_nItem);
            NFCe_addLinhaTotal("TOTAL R$", vProd);
            // Discount and other charges print only when the node exists and is not `"0.00"`. The
            // amount to pay prints only when it differs from the product total.
            if ((txtvDescTotal != string.Empty) && (txtvDescTotal != "0.00"))
                NFCe_addLinhaTotal("DESCONTO R$", txtvDescTotal);
            if ((txtvOutro != string.Empty) && (txtvOutro != "0.00"))
                NFCe_addLinhaTotal("OUTRO R$", txtvOutro);
            if (vProd != vNF)
                NFCe_addLinhaTotal("VALOR A PAGAR R$", vNF);
            addLineFeed(1);
            // `"VALOR PAGO R$"` is 13 characters, so the padding puts it flush with the right
            // edge.
            SAT_addLinhaNormal("FORMA DE PAGAMENTO".PadRight(colunasCondensado - 13) + "VALOR PAGO R$", Alinhamento.Esquerda);
            XmlNodeList list_detPag = xml.SelectNodes(path_nfeProc + "/ns:NFe/ns:infNFe/ns:pag/ns:detPag", nsmgr);
            foreach (XmlNode det_pag in list_detPag)
            {
                string det_pag_tPag = det_pag.SelectSingleNode("ns:tPag", nsmgr).InnerText;
                string det_pag_vPag = det_pag.SelectSingleNode("ns:vPag", nsmgr).InnerText;
                string MPPadding = SAT_MeioPagamento(det_pag_tPag).PadRight(colunasCondensado - det_pag_vPag.Length) + det_pag_vPag;
                SAT_addLinhaNormal(MPPadding, Alinhamento.Esquerda);
            }
            string pag_vTroco = util.getNodeText(xml, path_nfeProc + "/ns:NFe/ns:infNFe/ns:pag/ns:vTroco", nsmgr);
            if ((pag_vTroco != string.Empty) && (pag_vTroco != "0.00"))
            {
                string vTrocoPadding = "Troco R$".PadRight(colunasCondensado - pag_vTroco.Length) + pag_vTroco;
                SAT_addLinhaNormal(vTrocoPadding, Alinhamento.Esquerda);
            }
            // The key is the `Id` attribute of `infNFe` without its first 3 characters, formatted
            // for reading.
            string infNFe_Id = xml.SelectSingleNode(path_nfeProc + "/ns:NFe/ns:infNFe", nsmgr).Attributes["Id"].Value;
            string qrCode = xml.SelectSingleNode(path_nfeProc + "/ns:NFe/ns:infNFeSupl/ns:qrCode", nsmgr).InnerText;
            string urlChave = xml.SelectSingleNode(path_nfeProc + "/ns:NFe/ns:infNFeSupl/ns:urlChave", nsmgr).InnerText;
            string ide_nNF = xml.SelectSingleNode(path_nfeProc + "/ns:NFe/ns:infNFe/ns:ide/ns:nNF", nsmgr).InnerText;
            string ide_serie = xml.SelectSingleNode(path_nfeProc + "/ns:NFe/ns:infNFe/ns:ide/ns:serie", nsmgr).InnerText;
            string ide_dhEmi = util.SAT_convertDatetime(xml.SelectSingleNode(path_nfeProc + "/ns:NFe/ns:infNFe/ns:ide/ns:dhEmi", nsmgr).InnerText);
            SAT_addLinhaNormal(linhaTracoCondensado, Alinhamento.Esquerda);
            SAT_addLinhaNormal("Consulte pela chave de acesso em " + urlChave, Alinhamento.Centralizado);
            SAT_addLinhaNormal(util.formataChaveConsulta(infNFe_Id.Substring(3)), Alinhamento.Centralizado);
            SAT_addLinhaNormal("NFCe no " + ide_nNF + " Serie " + ide_serie + " " + ide_dhEmi, Alinhamento.Centralizado);
            if (!isContingencia)
            {
                string cStat = xml.SelectSingleNode(path_nfeProc + "/ns:protNFe/ns:infProt/ns:cStat", nsmgr).InnerText;
                string xMotivo = xml.SelectSingleNode(path_nfeProc + "/ns:protNFe/ns:infProt/ns:xMotivo", nsmgr).InnerText;
                // Status `"301"` throws with the authority's message. Lines already added stay in
                // `objLinhas`.
                if (cStat == "301")
                    throw new Exception(xMotivo);
                string nProt = xml.SelectSingleNode(path_nfeProc + "/ns:protNFe/ns:infProt/ns:nProt", nsmgr).InnerText;
                string dhRecbto = util.SAT_convertDatetime(xml.SelectSingleNode(path_nfeProc + "/ns:protNFe/ns:infProt/ns:dhRecbto", nsmgr).InnerText);
                SAT_addLinhaNormal("Protocolo de autorizacao " + nProt, Alinhamento.Centralizado);
                SAT_addLinhaNormal("Data de autorizacao " + dhRecbto, Alinhamento.Centralizado);
            }
            // The consumer is looked up by CPF first and then by CNPJ. When neither exists, an
            // unidentified-consumer line is printed.
            XmlNode dest_CPFCNPJValue = xml.SelectSingleNode(path_nfeProc + "/ns:NFe/ns:infNFe/ns:dest/ns:CPF", nsmgr);
            if (dest_CPFCNPJValue == null)
                dest_CPFCNPJValue = xml.SelectSingleNode(path_nfeProc + "/ns:NFe/ns:infNFe/ns:dest/ns:CNPJ", nsmgr);
            SAT_addLinhaNormal(linhaTracoCondensado, Alinhamento.Esquerda);
            if (dest_CPFCNPJValue == null)
                SAT_addLinhaNormal("CONSUMIDOR NAO IDENTIFICADO", Alinhamento.Centralizado);
            else
            {
                string dest_xNome = util.getNodeText(xml, path_nfeProc + "/ns:NFe/ns:infNFe/ns:dest/ns:xNome", nsmgr);
                string dest_xLgr = util.getNodeText(xml, path_nfeProc + "/ns:NFe/ns:infNFe/ns:dest/ns:enderDest/ns:xLgr", nsmgr);
                string dest_xEnd = util.getNodeText(xml, path_nfeProc + "/ns:NFe/ns:infNFe/ns:dest/ns:enderDest/ns:nro", nsmgr) + " - " + util.getNodeText(xml, path_nfeProc + "/ns:NFe/ns:infNFe/ns:dest/ns:enderDest/ns:xBairro", nsmgr) + ", " + util.getNodeText(xml, path_nfeProc + "/ns:NFe/ns:infNFe/ns:dest/ns:enderDest/ns:xMun", nsmgr) +
                    " - " + util.getNodeText(xml, path_nfeProc + "/ns:NFe/ns:infNFe/ns:dest/ns:enderDest/ns:UF", nsmgr);
                SAT_addLinhaNormal("CONSUMIDOR " + dest_CPFCNPJValue.Value + " " + dest_CPFCNPJValue.InnerText, Alinhamento.Esquerda);
                if (dest_xNome != string.Empty)
                    SAT_addLinhaNormal(dest_xNome, Alinhamento.Esquerda);
                if (dest_xLgr != string.Empty)
                    SAT_addLinhaNormal(dest_xLgr + ", " + dest_xEnd, Alinhamento.Esquerda);
            }
            SAT_addLinhaNormal(linhaTracoCondensado, Alinhamento.Esquerda);
            // The contingency warning is repeated just above the QR code.
            if (isContingencia)
            {
                SAT_addLinhaExpandido("EMITIDA EM CONTINGENCIA", Alinhamento.Centralizado);
                SAT_addLinhaExpandido("PENDENTE DE AUTORIZACAO", Alinhamento.Centralizado);
            }
            SAT_QRCode(qrCode);
            string infAdFisco = util.getNodeText(xml, path_nfeProc + "/ns:NFe/ns:infNFe/ns:infAdic/ns:infAdFisco", nsmgr);
            string infCpl = util.getNodeText(xml, path_nfeProc + "/ns:NFe/ns:infNFe/ns:infAdic/ns:infCpl", nsmgr);
            // Complementary info and tax-authority info go in as single texts, so any line breaks
            // in them follow `addLinha`'s `'\r'` splitting. The service-number search then runs on
            // the complementary info.
            SAT_addLinhaNormal(infCpl, Alinhamento.Esquerda);
            SAT_addLinhaNormal(infAdFisco, Alinhamento.Esquerda);
            SAT_NFCe_Atendimento(infCpl);
        }

        #endregion

        #endregion

        /// <summary>
        /// Account-holder statement. Rows are grouped by `int1` and must come sorted so that each
        /// group is contiguous. A heading with `str2`, `str3` and the group number starts each
        /// group, and a balance taken from `flt4` of its last row closes it.
        /// </summary>
        public void extratoCorrentista(cliente objCliente, List<dadosRelat1> list)
        {
            addLinha("EXTRATO CORRENTISTA", Formato.EXPANDIDO, Alinhamento.Centralizado);
            addLineFeed(1);
            montaCliente(objCliente);
            addLineFeed(1);
            // Starting at 0 means a first group whose `int1` is 0 gets no heading.
            int mov = 0;
            for (int i = 0; i < list.Count; i++)
            {
                var l = list[i];
                if (mov != l.int1)
                {
                    mov = l.int1;
                    addLinha(string.Format("{0} {1} MOV: {2}", l.str2, l.str3, mov));
                }
                if (l.flt1 == 0)
                    addLinha3Colunas(string.Empty, l.str4, l.flt3.ToString("0.00"), 1, 0, 9, false);
                else
                    addLinha_7_X_9(l.flt1.ToString("0.###"), l.str4, l.flt3.ToString("0.00"));
                // Looks ahead to the next row, or stops at the end of the list, to know whether
                // this row closes its group.
                if (i == list.Count - 1 || mov != list[i + 1].int1)
                {
                    addLinha("SALDO: " + l.flt4.ToString("0.00"), Formato.NORMAL, Alinhamento.Direita);
                    addLineFeed(1);
                }
            }
        }

        /// <summary>
        /// Open-command totals from the columns `Comanda`, `Cliente`, `Mesa` and `Total`. The
        /// command number is padded to 5 so the names line up, and the total goes on the right.
        /// </summary>
        public void pdvTotaisComandas(DataTable result)
        {
            addLinha("Totais das Comandas", Formato.EXPANDIDO, Alinhamento.Centralizado);
            addLinha(DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss"), Formato.EXPANDIDO, Alinhamento.Centralizado);
            addLineFeed(2);
            foreach (DataRow item in result.Rows)
                addLinha_X_Y(item["Comanda"].ToString().PadRight(5) + "  " + item["Cliente"].ToString() + " " + item["Mesa"].ToString(), item["Total"].ToString());
        }
        /// <summary>
        /// Slip for the change left for the next cash session: company, register, opening number,
        /// closing time, then the amount in expanded text.
        /// </summary>
        public void trocoCaixa(int num_cx, int abertura, DateTime fechamento, decimal valor)
        {
            addLinha(Configuracao.objUser.Nome_cli, Formato.NORMAL, Alinhamento.Esquerda);
            addLinha("Caixa: " + num_cx.ToString(), Formato.NORMAL, Alinhamento.Esquerda);
            addLinha("Abertura: " + abertura.ToString(), Formato.NORMAL, Alinhamento.Esquerda);
            addLinha("Data Fechamento: " + util.FormtaDataHoraTela(fechamento), Formato.NORMAL, Alinhamento.Esquerda);
            addLineFeed(1);
            addLinha("Troco Prox. CX", Formato.EXPANDIDO, Alinhamento.Centralizado);
            addLinha(util.FormataDecimal(valor), Formato.EXPANDIDO, Alinhamento.Centralizado);
        }
        /// <summary>
        /// Register closing report: header, grouped results, a currency section, and the difference
        /// table when the register asks for it.
        /// </summary>
        public void relatCaixa(caixa objCaixa, DataTable resultado, DataTable moedas)
        {
            relatCaixaCabecalho(objCaixa);
            relatGrupos4Colunas(resultado);
            relatTituloGrupo("MOEDAS");
            relatGrupos4Colunas(moedas);
            if (objCaixa.getImprimeDiferenca())
                relatCaixaDiferenca(objCaixa);
        }
        /// <summary>
        /// Reprint of the difference table, with a reprint title and the current time under the
        /// header.
        /// </summary>
        public void relatDiferenca(caixa objCaixa)
        {
            relatCaixaCabecalho(objCaixa);
            relatTituloGrupo("REIMPRESSAO");
            addLinha(DateTime.Now.ToString(), Formato.NORMAL, Alinhamento.Centralizado);

            addLineFeed(1);
            relatCaixaDiferenca(objCaixa);
        }
        /// <summary>
        /// Grouped report from the first four columns by position: group, label, middle value and
        /// value. A centered dashed heading starts each new group. The row type depends on which
        /// columns are empty.
        /// </summary>
        public void relatGrupos4Colunas(DataTable tabela)
        {
            if (tabela.Rows.Count == 0)
                return;
            string g1, c1, c2, c3;
            string g1Nome = string.Empty;
            for (int i = 0; i < tabela.Rows.Count; i++)
            {
                DataRow dr = tabela.Rows[i];
                g1 = dr[0].ToString();
                c1 = dr[1].ToString();
                c2 = dr[2].ToString();
                c3 = dr[3].ToString();
                // The heading text is padded with two spaces on each side and centered between
                // dashes. `"VENDAS"` at 48 columns gives 19 dashes, `"  VENDAS  "`, 19 dashes. A
                // first row with an empty group matches the initial empty name and gets no
                // heading.
                if (g1 != g1Nome)
                {
                    addLineFeed(1);
                    g1Nome = g1;
                    addLinha(CompletaTexto(Alinhamento.Centralizado, "  " + g1Nome + "  ", '-'));
                }
                // An empty group means a grand total in expanded text. An empty label means a
                // group total, an empty middle value gives two columns, and otherwise the row uses
                // three columns.
                if (string.IsNullOrEmpty(g1))
                    addLinha("Total " + c3, Formato.EXPANDIDO, Alinhamento.Direita);
                else if (string.IsNullOrEmpty(c1))
                    addLinha("Total " + g1 + " " + c3, Formato.NORMAL, Alinhamento.Direita);
                else if (string.IsNullOrEmpty(c2))
                    addLinha_X_Y(c1, c3);
                else
                    addLinha_X_5_10(c1, c2, c3);
            }
        }
        private void relatCaixaCabecalho(caixa objCaixa)
        {
            addLinha(Configuracao.objUser.Nome_cli, Formato.NORMAL, Alinhamento.Centralizado);
            addLinha("Fechamento do Caixa " + objCaixa.Num_cx.ToString(), Formato.NORMAL, Alinhamento.Centralizado);
            addLinha(objCaixa.Dt_ini_cx.ToString() + " até " + objCaixa.Dt_fim_cx.ToString(), Formato.NORMAL, Alinhamento.Centralizado);
            addLinha("Func    :" + objCaixa.ObjFunc.Nome_cli, Formato.NORMAL, Alinhamento.Esquerda);
            addLinha("Abertura: " + objCaixa.Num_abt_cx, Formato.NORMAL, Alinhamento.Esquerda);
        }
        /// <summary>
        /// Difference table: a description column of `colunas`−27 characters, then informed, system
        /// and difference values in 9 characters each. Printers narrower than 30 columns throw. At
        /// 48 columns the values end at columns 30, 39 and 48.
        /// </summary>
        private void relatCaixaDiferenca(caixa objCaixa)
        {
            relatTituloGrupo("DIFERENCA");
            // The first header cell is padded to `colunas`−18, so `"INFO."` ends where the
            // informed-value column ends.
            addLinha(
                "INFO.".PadLeftWeltalor(colunas - 18) +
                "SIST.".PadLeftWeltalor(9) +
                "DIFE.".PadLeftWeltalor(9),
                Formato.NORMAL, Alinhamento.Esquerda);
            if (colunas < 30)
                throw new Exception("Relatório de diferença do caixa requer largura mínima da impressora de 30 colunas.");
            foreach (caixaInfo obj in objCaixa.ObjValoresInformados)
            {
                var linha =
                    obj.ObjMoeda.Desc_moeda.PadRightWeltalor(colunas - 27) +
                    obj.ValorInformado.ToString("0.00").PadLeftWeltalor(9) +
                    obj.ValorSistema.ToString("0.00").PadLeftWeltalor(9) +
                    obj.Diferenca.ToString("0.00").PadLeftWeltalor(9);
                addLinha(linha, Formato.NORMAL, Alinhamento.Esquerda);
            }
            // The totals row uses the same widths as the header, so each sum sits under its
            // column.
            addLinha(
                objCaixa.getTotalInformado().ToString("0.00").PadLeftWeltalor(colunas - 18) +
                objCaixa.getTotalSistema().ToString("0.00").PadLeftWeltalor(9) +
                objCaixa.getTotalDiferenca().ToString("0.00").PadLeftWeltalor(9),
                Formato.NORMAL,
                Alinhamento.Esquerda);

            addLineFeed(1);
            // The justification line appears only when the register note is not empty.
            if (objCaixa.Obs_cx != string.Empty)
                addLinha("JUST: " + objCaixa.Obs_cx, Formato.NORMAL, Alinhamento.Esquerda);
        }
        /// <summary>
        /// Section title: a blank line, a full-width `=` rule, and the title in expanded text.
        /// </summary>
        public void relatTituloGrupo(string titulo)
        {
            addLineFeed(1);
            addLinha(string.Empty.PadLeft(colunas, '='), Formato.NORMAL, Alinhamento.Centralizado);
            addLinha(titulo, Formato.EXPANDIDO, Alinhamento.Centralizado);
        }

        /// <summary>
        /// Generic table for a list of column names. A null result prints nothing. Numeric columns
        /// get a fixed 10-character right-aligned width, and text columns share the rest equally.
        /// It prints a header row of the names, then one line per row.
        /// </summary>
        public void montaRelatGenerico(string nome_relatorio, string periodo, List<string> c, DataTable result)
        {
            if (result == null)
                return;

            addLinha(nome_relatorio, Formato.EXPANDIDO, Alinhamento.Centralizado);
            addLinha(periodo, Formato.EXPANDIDO, Alinhamento.Centralizado);
            addLineFeed(2);
            addLinha(RepeteCaracter('-'), Formato.NORMAL, Alinhamento.Esquerda);
            decimal valor;
            decimal[] total = new decimal[c.Count];
            int[] cLadoLado = new int[c.Count];
            int largura = 10;
            int largura2 = 20;
            // Only up to the first four rows are probed to classify the columns. With no rows,
            // every column is treated as text.
            int max = Math.Min(result.Rows.Count, 4);

            for (int i = 0; i < c.Count; i++)
            {
                bool numero = false;

                for (int j = 0; j < max; j++)
                {
                    object obj = result.Rows[j][c[i]];
                    // `numero` is overwritten on each probed row, so the last probed row decides
                    // whether the column counts as numeric.
                    numero = obj != null && decimal.TryParse(obj.ToString(), out valor);
                }

                if (numero)
                    cLadoLado[i] = 0;
                else
                    cLadoLado[i] = 1;
            }
            int lados = cLadoLado.Where(n => n == 0).Count();
            int inteiros = cLadoLado.Where(n => n == 1).Count();
            // At 48 columns with 2 numeric columns and 1 text column, the text column gets
            // (48−20)/1 = 28. With no text columns, the numeric columns split the whole width
            // instead.
            if (inteiros > 0)
                largura2 = (colunas - largura * lados) / inteiros;
            else
                largura = colunas / lados;

            string p2 = string.Empty;
            string s4 = string.Empty;

            for (int i = 0; i < c.Count; i++)
                if (cLadoLado[i] == 0)
                    s4 += ColunaGenerica(c[i].ToString(), Alinhamento.Direita, largura, i == c.Count - 1);
                else
                    s4 += ColunaGenerica(c[i].ToString(), Alinhamento.Esquerda, largura2, i == c.Count - 1);

            addLinha(s4);

            foreach (DataRow dr in result.Rows)
            {

                p2 = s4 = string.Empty;
                for (int i = 0; i < c.Count; i++)
                {
                    p2 = dr[c[i]].ToString();
                    if (cLadoLado[i] == 0)
                    {
                        // A value that does not parse leaves `valor` at 0 for the running total,
                        // and the cell still prints the original text.
                        decimal.TryParse(p2, out valor);
                        total[i] += valor;
                        s4 += ColunaGenerica(p2, Alinhamento.Direita, largura, i == c.Count - 1);
                    }
                    else
                        s4 += ColunaGenerica(p2, Alinhamento.Esquerda, largura2, i == c.Count - 1);
                }
                addLinha(s4);
            }
        }

        /// <summary>
        /// Fits one cell to its width. Left-aligned text is cut to the width for the last column,
        /// or to width−1 otherwise to leave a gap. Right-aligned cells that are not last get a
        /// trailing space first, so width 10 with `"123.45"` becomes `"   123.45 "`.
        /// `CompletaTexto` then cuts or pads to exactly the width.
        /// </summary>
        private string ColunaGenerica(string texto, Alinhamento alinhamento, int tamanho, bool ultimo)
        {
            if (alinhamento == Alinhamento.Esquerda)
            {
                if (ultimo && texto.Length >= tamanho)
                    texto = texto.Substring(0, tamanho);
                else if (!ultimo && texto.Length >= tamanho)
                    texto = texto.Substring(0, tamanho - 1);
            }
            else if (!ultimo)
            {
                texto += ' ';
            }
            return CompletaTexto(alinhamento, texto, ' ', tamanho);
        }
    }
}
