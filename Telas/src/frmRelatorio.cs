/*
 * Fills RDLC local reports in a ReportViewer and either shows them on screen or renders them
 * straight to PDF files without showing the form. Every constructor chains to the parameterless
 * one, which sets today's date range and prepares the PDF folder. The report type number picks the
 * window title and decides whether the date filter is shown, while selecionaRelatorio maps that
 * same number to an embedded layout, its data sets and its parameters. setRelat and addDataSet
 * bind data under the names DataSet1 to DataSet6, executaRelatorio refreshes the viewer, and
 * geraPDF writes the current report to pathArq. The quote constructor also reveals a side column
 * of print, email and receipt buttons, and the static helpers hand the form out as an iCommand for
 * background report, email and backup jobs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using CustomControls;
using Perifericos;
using BLL;
using AcessoBD;
using CTRL;
using TelasComuns;

namespace Telas
{
    public partial class frmRelatorio : FormCustom, iCommand
    {
        /// <summary>
        /// Holds the cliente for the quote and email path or the nfe for the correction letter;
        /// btnEmail_Click and case 6 cast it back, so the object stored must match the path that
        /// later reads it.
        /// </summary>
        object obj;
        /// <summary>
        /// pathDir is the PDF folder under Configuracao.pathData; pathArq is the full output file
        /// for geraPDF and stays null unless a file name was given to a constructor, the quote
        /// constructor ran, or setCorrentistaExtrato set it.
        /// </summary>
        string pathDir, pathArq;
        /// <summary>
        /// Printer, movement, order, client and reprint flag are kept only by the quote constructor
        /// so that btnCupomControle_Click can print the control receipt later.
        /// </summary>
        Impressora objImp;
        movimento objMov;
        pedido objPed;
        cliente objCli;
        bool reimpressao;
        /// <summary>
        /// With the default of -1, selecionaRelatorio falls through to its default case and changes
        /// nothing, so constructors that bind data themselves with setRelat still get a plain
        /// refresh from executaRelatorio.
        /// </summary>
        int tipo = -1;

        /// <summary>
        /// Base constructor shared by every other constructor; it runs the designer layout first so
        /// the controls exist before they are adjusted.
        /// </summary>
        frmRelatorio()
        {
            InitializeComponent();

            // Replaces the fixed designer values with the whole current day, from 00:00:00 to
            // 23:59:59, so a search with untouched pickers covers exactly today.
            dtInicial.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
            dtFinal.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
            // The button column stays hidden until setOpcoesVisible opens it, which only the quote
            // constructor does.
            splitContainer2.Panel2Collapsed = true;

            // The folder is prepared here, before anything can call geraPDF and write a file into
            // it.
            pathDir = Configuracao.pathData + "\\Relatorio PDF\\";
            Util.DiretorioCria(pathDir);
        }

        /// <summary>
        /// Core constructor for numbered reports. An empty filter leaves whatever is already stored
        /// in clsParametros.Condicao_selecionados, and a file name becomes pathDir plus name plus
        /// ".pdf", e.g. "Abertura12" gives pathDir + "Abertura12.pdf".
        /// </summary>
        frmRelatorio(int tipo, string condicaoFiltro, string fileName) : this()
        {
            this.tipo = tipo;
            if (!string.IsNullOrEmpty(condicaoFiltro))
            {
                clsParametros.Condicao_selecionados = condicaoFiltro;
            }
            if (!string.IsNullOrEmpty(fileName))
            {
                pathArq = pathDir + fileName + ".pdf";
            }

            // Sets the title for each type. Types whose queries use no date range (9, 47, 14, 19,
            // 20, 21, 22) also hide the filter bar, which runs the report at once inside this
            // constructor, because no search button is left for the user to press.
            switch (tipo)
            {
                case 0:
                    this.Text = "Relatório Histórico por Cliente - Weltalor";
                    break;
                case 1:
                case 4:
                    this.Text = "Relatório Produtos por Cliente - Weltalor";
                    break;
                case 2:
                    this.Text = "Relatório Extrato Reserva - Weltalor";
                    break;
                case 3:
                    this.Text = "Relatório Entrada de Notas - Weltalor";
                    break;
                case 5:
                    this.Text = "Relatório de Resultados - Weltalor";
                    break;
                case 6:
                    this.Text = "CCe - Weltalor";
                    break;
                case 7:
                    this.Text = "Relatório de SAT - Weltalor";
                    break;
                case 8:
                    this.Text = "Extrato de Correntista - Weltalor";
                    break;
                case 9:
                // Types 9 and 47 share this title; selecionaRelatorio tells them apart through its
                // admin flag.
                case 47:
                    this.Text = "Relatório Fechamento de Caixa - Weltalor";
                    setFiltroVisible(false);
                    break;
                case 10:
                case 11:
                case 12:
                case 13:
                    this.Text = "Relatório de Contas - Weltalor";
                    break;
                case 14:
                    this.Text = "Relatório de Contas - Weltalor";
                    setFiltroVisible(false);
                    break;
                case 15:
                case 16:
                case 17:
                case 18:
                case 24:
                    this.Text = "Relatório Títulos - Weltalor";
                    break;
                case 19:
                    this.Text = "Relatório Títulos - Weltalor";
                    setFiltroVisible(false);
                    break;
                case 20:
                    this.Text = "Relatório Lista de Produtos - Weltalor";
                    setFiltroVisible(false);
                    break;
                case 21:
                case 22:
                    this.Text = "Relatório Estoque - Weltalor";
                    setFiltroVisible(false);
                    break;
                case 23:
                    this.Text = "Relatório Vendas - Weltalor";
                    break;
                case 25:
                    this.Text = "Relatório Vendas por grupo - Weltalor";
                    break;
                case 26:
                    this.Text = "Relatório Comissão - Weltalor";
                    break;
                case 27:
                    this.Text = "Relatório Serviço Garçom - Weltalor";
                    break;
                // The types listed here keep the designer title and leave the filter bar visible.
                case 28:
                case 29:
                case 30:
                case 31:
                case 32:
                case 33:
                case 34:
                case 35:
                case 36:
                case 37:
                case 38:
                case 39:
                case 40:
                case 41:
                case 42:
                case 44:
                case 45:
                case 46:
                    break;
                case 43:
                    this.Text = "Relatório de Inventário - Weltalor";
                    // The inventory query reads only the starting date, so only the final date
                    // picker is hidden and the search button stays available.
                    setDataFinalVisable(false);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Shows a numbered report with today's range and no stored filter change and no file name.
        /// </summary>
        public frmRelatorio(int tipo) : this(tipo, null, null)
        {
        }
        /// <summary>
        /// The dates are assigned after the chained constructor has run. Types that ran their
        /// report there did so with today's range, but none of those types read the dates; types
        /// with a visible filter run later and pick up these values.
        /// </summary>
        public frmRelatorio(int tipo, DateTime inicio, DateTime fim, string condicaoFiltro, string fileName) : this(tipo, condicaoFiltro, fileName)
        {
            dtInicial.Value = inicio;
            dtFinal.Value = fim;
        }
        /// <summary>
        /// Same as the previous overload without a filter or PDF file name.
        /// </summary>
        public frmRelatorio(int tipo, DateTime inicio, DateTime fim) : this(tipo, inicio, fim, null, null)
        {
        }
        /// <summary>
        /// Label printing. The tipo argument chooses one of three label layouts and is not stored,
        /// so the tipo field stays -1 and only the data bound here is shown.
        /// </summary>
        public frmRelatorio(List<produto> objListProd, int tipo) : this()
        {
            this.Text = "Etiquetas - Weltalor";
            // Hiding the filter already triggers a refresh of the designer report; the real label
            // layout is bound below and refreshed again at the end of this constructor.
            setFiltroVisible(false);

            switch (tipo)
            {
                case 0:
                    List<dadosRelat1> lstEtiqueta = new List<dadosRelat1>();
                    foreach (produto p in objListProd)
                    {
                        dadosRelat1 d = new dadosRelat1();
                        d.str1 = p.Desc_final_prod.ToUpper();
                        d.str2 = "CÓDIGO: " + p.Cod_prod.ToString();
                        d.str3 = "R$ " + p.Preco_vnd_prod.ToString("0.00") + " " + p.Uni_prod.ToUpper();

                        // Each product is repeated Qtd_min_prod times, one label per copy; a value
                        // of 0 or less produces no labels for that product.
                        for (int i = 0; i < p.Qtd_min_prod; i++)
                        {
                            lstEtiqueta.Add(d);
                        }
                    }
                    setRelat("Telas.relatEtiquetaGrande.rdlc", lstEtiqueta);
                    break;
                case 1:
                    // Shelf labels are split over two data sets, one per column of the layout.
                    List<dadosRelat> lstEtiquetaGondola1 = new List<dadosRelat>();
                    List<dadosRelat> lstEtiquetaGondola2 = new List<dadosRelat>();
                    int count = 0;
                    foreach (produto p in objListProd)
                    {
                        dadosRelat d = new dadosRelat();
                        d.descritivo = p.Desc_final_prod;
                        d.inteiro = p.Cod_prod;
                        d.valor = Convert.ToDouble(p.Preco_vnd_prod);

                        // The counter runs across all products, so copies alternate between lists.
                        // For product A with 3 copies and B with 2, counts 0 to 4 put A, A, B in
                        // the first list and A, B in the second.
                        for (int i = 0; i < p.Qtd_min_prod; i++)
                        {
                            if (count % 2 == 0) lstEtiquetaGondola1.Add(d);
                            else lstEtiquetaGondola2.Add(d);
                            count++;
                        }
                    }
                    setRelat("Telas.relatEtiquetaGondola.rdlc", lstEtiquetaGondola1, lstEtiquetaGondola2);
                    break;
                case 2:
                    List<dadosRelat1> lstEtiqueta70 = new List<dadosRelat1>();
                    foreach (produto p in objListProd)
                    {
                        dadosRelat1 d = new dadosRelat1();
                        d.str1 = p.Desc_final_prod.ToUpper();

                        // The barcode image is turned into a Base64 BMP string in str6 so the
                        // layout can read it as a field value.
                        Image code = Util.getBarCode(p, 40, 90);
                        d.str6 = ImageToBase64(code);

                        // Splits the formatted price into whole and cents parts and expects a
                        // comma as the decimal separator of the current culture: 12.5 becomes
                        // "12,50", giving str3 "12" and str2 ",50".
                        string[] strValor = p.Preco_vnd_prod.ToString("0.00").Split(',');

                        d.str3 = strValor[0];
                        d.str2 = "," + strValor[1];
                        d.str4 = DateTime.Now.ToString("dd/MM/yyyy");
                        d.str5 = "R$ / " + p.Uni_prod.ToUpper();

                        for (int i = 0; i < p.Qtd_min_prod; i++)
                        {
                            lstEtiqueta70.Add(d);
                        }
                    }
                    setRelat("Telas.relatEtiqueta70mm.rdlc", lstEtiqueta70);
                    break;
            }

            // Allows the layout to load images by path before the final refresh that shows the
            // labels.
            reportViewer1.LocalReport.EnableExternalImages = true;
            reportViewer1.RefreshReport();
        }
        /// <summary>
        /// Recipe sheet built from the recipe's own items; the numbered report switch is not used
        /// here.
        /// </summary>
        public frmRelatorio(receita objReceita) : this()
        {
            // Hiding the filter refreshes before any data is bound; the recipe layout is bound
            // below and the call at the end of this constructor shows it.
            setFiltroVisible(false);

            this.Text = "Relatório de Receita - Weltalor";

            List<dadosRelat1> lstReceita = new List<dadosRelat1>();
            foreach (receita r in objReceita.ObjItens)
            {
                dadosRelat1 d = new dadosRelat1();
                // Each row holds the used yield quantity as converted text, the ingredient
                // description, its unit cost and its yield cost.
                d.str1 = r.getQuantidadeConvertida(r.Qtd_rende_usa);
                d.str2 = r.ObjProd.Desc_final_prod;
                d.flt1 = r.getCustoUnitario();
                d.flt2 = r.getRendimentoCusto();
                lstReceita.Add(d);
            }

            // The "nome" parameter stacks a heading, the product name and the yield, separated by
            // blank lines.
            setRelat("Telas.relatReceita.rdlc", lstReceita, new List<ReportParameter>()
            {
                new ReportParameter("nome", "Receita" +
                                            "\r\n\r\n" + objReceita.ObjProd.Desc_final_prod +
                                            "\r\n\r\nRendimento: " + objReceita.getQuantidadeConvertida(objReceita.Qtd_rende_usa)),
                new ReportParameter("modoFazer", objReceita.Modo_fazer)
            });

            executaRelatorio();
        }
        /// <summary>
        /// Payment receipt: the titles become DataSet1, the company data comes from
        /// Configuracao.objUser and the client data from cli.
        /// </summary>
        public frmRelatorio(cliente cli, List<titulo> titulos) : this()
        {
            this.Text = "Comprovante de pagamento - Weltalor";
            setFiltroVisible(false);
            setRelat("Telas.relatTitulosComprovante.rdlc", titulos, new List<ReportParameter>()
            {
                new ReportParameter("empNome", Configuracao.objUser.Nome_cli),
                new ReportParameter("empCNPJ", Configuracao.objUser.Razao_social_cli + " CNPJ: " + util.formataCNPJ_CPF(Configuracao.objUser.Cpf_cli)),
                new ReportParameter("empEnd", Configuracao.objUser.EnderecoCompletoEnter),
                new ReportParameter("cliNome", cli.Nome_cli),
                new ReportParameter("cliCNPJ", util.formataCNPJ_CPF(cli.Cpf_cli))
            });

            executaRelatorio();
        }

        /// <summary>
        /// Encodes the image as BMP bytes and returns them as Base64 text; the stream is disposed
        /// on return.
        /// </summary>
        string ImageToBase64(Image image)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // Convert Image to byte[]
                image.Save(ms, ImageFormat.Bmp);
                // Convert byte[] to Base64 String
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// Widens the form by 180 pixels to make room for the 160-pixel button column, shows that
        /// column, then hides the filter bar, which also runs and refreshes the report.
        /// </summary>
        void setOpcoesVisible()
        {
            Size = new Size(Size.Width + 180, Size.Height);
            splitContainer2.Panel2Collapsed = false;

            setFiltroVisible(false);
        }

        /// <summary>
        /// Collapsing Panel1 gives the viewer the full height. Hiding the filter runs the report
        /// right away, since the user can no longer press search; showing it does not run anything.
        /// </summary>
        void setFiltroVisible(bool visible)
        {
            setDataInicialVisable(visible);
            setDataFinalVisable(visible);
            btnBuscar.Visible = visible;

            splitContainer1.Panel1Collapsed = !visible;

            if (!visible)
            {
                executaRelatorio();
            }
        }
        void setDataInicialVisable(bool visible)
        {
            lblDataInicial.Visible = visible;
            dtInicial.Visible = visible;
        }
        void setDataFinalVisable(bool visible)
        {
            lblDataFinal.Visible = visible;
            dtFinal.Visible = visible;
        }

        /// <summary>
        /// Quote or order conference view with print, email and receipt buttons. The receipt button
        /// is visible only when a printer is passed, and obj receives the client so that email can
        /// address it.
        /// </summary>
        public frmRelatorio(movimento objMov, pedido objPed, cliente objCli, Impressora objImp = null, bool reimpressao = false) : this()
        {
            this.Text = "Orçamento - Weltalor";

            obj = objCli;

            this.btnCupomControle.Visible = objImp != null;
            this.objImp = objImp;

            this.objMov = objMov;
            this.objPed = objPed;
            this.objCli = objCli;
            this.reimpressao = reimpressao;

            string barcodeBase64 = null;
            string cod_mov, desc_mov, data, data_validade;
            // A saved movement (code above zero) drives the heading; its code is padded to six
            // digits for the barcode, e.g. 123 becomes "000123".
            if (objMov != null && objMov.Cod_mov > 0)
            {
                Image code = Util.getBarCode(objMov.Cod_mov.ToString().PadLeft(6, '0'), 30);
                barcodeBase64 = ImageToBase64(code);

                cod_mov = objMov.Cod_mov.ToString();
                desc_mov = objMov.getDescricaoMovimento() + " MOV";
                data = "Data: " + util.FormtaDataTela(objMov.Dt_hr_rec);
                // A validity date appears only for movement type 14 when the configured days are
                // positive: the receipt date plus that many days, e.g. receipt date plus 15 days.
                data_validade = objMov.Cod_tipo_mov == 14 && Configuracao.caixaOrcamentoDiasValidade > 0 ?
                    "Validade: " + util.FormtaDataTela(objMov.Dt_hr_rec.AddDays(Configuracao.caixaOrcamentoDiasValidade)) : null;

                // The PDF is named after the movement description and code so that email can
                // attach it under that name.
                pathArq = pathDir + objMov.getDescricaoMovimento() + " " + objMov.Cod_mov.ToString() + ".pdf";
            }
            else
            {
                // Without a saved movement the heading comes from the order's sequence number, so
                // objPed must be set on this path.
                cod_mov = objPed.Num_seq_ped.ToString();
                desc_mov = "Conferência NSP";
                data = "Data: " + util.FormtaDataTela(DateTime.Now);
                data_validade = null;

                pathArq = pathDir + "Pedido " + objPed.Num_seq_ped.ToString() + ".pdf";
            }

            string observacao = string.Empty;
            // The seller line is added only when configured, the order has a number and at least
            // one item; the name is taken from the first item.
            if (Configuracao.pdvImprimeVendedor && objPed.Num_seq_ped > 0 && objPed.ObjItens.Count > 0)
            {
                observacao = string.Format("Vendedor: {0}\r\n", objPed.ObjItens[0].Vendedor_nome);
            }

            reportViewer1.LocalReport.EnableExternalImages = true;
            // Items become DataSet1 and payments DataSet2; the parameter list sits in the third
            // slot and is applied by addDataSet as parameters rather than bound as data.
            setRelat("Telas.relatOrcamento.rdlc", getOrcamento_Itens(objPed), getOrcamento_Pagamentos(objMov),
                new List<ReportParameter>()
                {
                    new ReportParameter("logoPath", string.IsNullOrEmpty(Configuracao.pdfLogo) ? null : "file://" + Configuracao.pdfLogo),
                    new ReportParameter("nome", Configuracao.objUser.Nome_cli),
                    new ReportParameter("endereco_contato", Configuracao.objUser.getPDFContato()),
                    new ReportParameter("cliente", objCli == null ? "não identificado" : objCli.Cod_cli + " - " + objCli.Nome_cli),
                    new ReportParameter("cliente_endereco_contato", objCli == null ? string.Empty : objCli.getPDFContato()),
                    new ReportParameter("servico", objPed.getServico().ToString()),
                    new ReportParameter("desconto", objPed.Valor_alt_ped.ToString()),
                    new ReportParameter("rodape", Configuracao.pdfRodape),
                    new ReportParameter("observacao", observacao + objPed.Observacao),
                    new ReportParameter("desc_mov", desc_mov),
                    new ReportParameter("cod_mov", cod_mov),
                    new ReportParameter("data", data),
                    new ReportParameter("data_validade", data_validade),
                    new ReportParameter("barcodeBase64", barcodeBase64),
                });
            // Opening the button column also hides the filter, and that call is what refreshes the
            // viewer with the quote bound above.
            setOpcoesVisible();
        }
        /// <summary>
        /// Returns an empty list for an order without a sequence number, so the layout still binds
        /// and shows no items.
        /// </summary>
        List<dadosRelat1> getOrcamento_Itens(pedido objPed)
        {
            List<dadosRelat1> lstItens = new List<dadosRelat1>();
            if (objPed.Num_seq_ped > 0)
            {
                foreach (item it in objPed.getItensAll())
                {
                    dadosRelat1 d = new dadosRelat1();
                    d.lng1 = it.Cod_prod;
                    d.str1 = it.Desc_prod;
                    d.flt1 = it.Qtd_it;
                    d.flt2 = it.Valor_venda_it;
                    d.flt3 = it.Total_bruto_it;
                    d.flt4 = it.Valor_alt_it;
                    lstItens.Add(d);
                }
            }
            return lstItens;
        }
        /// <summary>
        /// One row per payment method with its description and amount; an empty list when there is
        /// no movement.
        /// </summary>
        List<dadosRelat1> getOrcamento_Pagamentos(movimento objMov)
        {
            List<dadosRelat1> lstPag = new List<dadosRelat1>();
            if (objMov != null)
            {
                foreach (movimento_moeda moeda in objMov.ObjListMovimentoMoeda)
                {
                    dadosRelat1 d = new dadosRelat1();
                    d.str1 = moeda.get_iItemPdv_Descricao();
                    d.flt1 = moeda.Valor;
                    lstPag.Add(d);
                }
            }

            return lstPag;
        }

        /// <summary>
        /// Type 6 keeps the filter bar visible, so the chained constructor does not run the report
        /// and obj is set before selecionaRelatorio casts it; the file becomes pathDir + "CCe.pdf".
        /// </summary>
        public frmRelatorio(nfe objNFe) : this(6, null, "CCe")
        {
            this.obj = objNFe;
        }

        /// <summary>
        /// Reads the picker values and clsParametros at call time, so a later search uses whatever
        /// the user has changed since.
        /// </summary>
        private void selecionaRelatorio()
        {
            List<dadosRelat> lst = new List<dadosRelat>();
            List<dadosRelat1> lst0, lst1, lst2;
            DataTable result;
            List<ReportParameter> par;
            switch (tipo)
            {
                case 0: // HistoricoPorCliente
                    // The four-argument setRelat overload wraps the single heading in a parameter
                    // list.
                    setRelat("Telas.relatHistoricoPorCliente.rdlc", clienteDAO.Historico(dtInicial.Value, dtFinal.Value, clsParametros.Condicao_selecionados), "periodo", "Histórico de cliente a partir de " + dtInicial.Value.ToString("dd/MM/yyyy"));
                    break;
                case 1: // Produtos
                    setRelat("Telas.relatProdutos.rdlc",
                        clienteDAO.Produtos(dtInicial.Value, dtFinal.Value, clsParametros.Condicao_selecionados),
                        new List<ReportParameter>()
                        {
                            new ReportParameter("nome", "Produtos por cliente\r\nA partir de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy")),
                            new ReportParameter("colStr2", "Data"),
                            new ReportParameter("colFlt1", "Quantidade"),
                            new ReportParameter("colFlt2", "R$ Unitário"),
                            new ReportParameter("colFlt3", "R$ Total")
                        });
                    break;
                case 2: // Extrato Reserva
                    // Reserve statement: each database row becomes one dadosRelat row.
                    result = ReservaMovimento.Historico(clsParametros.Codigo_pesquisado, dtInicial.Value, dtFinal.Value);
                    foreach (DataRow row in result.Rows)
                    {
                        dadosRelat d = new dadosRelat();
                        d.inteiro = Convert.ToInt32(row["cod_mr"].ToString());
                        d.descritivo = row["desc_mr"].ToString();
                        // Date and time are cut by fixed positions from the text of data_mr,
                        // characters 0 to 9 and 11 to 18, which matches text such as "dd/MM/yyyy
                        // HH:mm:ss".
                        d.moeda = row["data_mr"].ToString().Substring(0, 10);
                        d.tipoMovimento = row["data_mr"].ToString().Substring(11, 8);
                        double valor = Convert.ToDouble(row["valor_mr"].ToString());
                        // Positive amounts go to lucro and zero or negative ones to quantidade, so
                        // each row fills only one of the two fields; saldo_mr is the running
                        // balance.
                        if (valor > 0)
                            d.lucro = valor;
                        else d.quantidade = valor;
                        d.valor = Convert.ToDouble(row["saldo_mr"].ToString());
                        lst.Add(d);
                    }

                    string desc_reserva;
                    // The heading comes from the first row's desc_reserva; with no rows a fixed
                    // message is shown instead.
                    if (result.Rows.Count > 0)
                    {
                        desc_reserva = result.Rows[0]["desc_reserva"].ToString();
                    }
                    else desc_reserva = "Não existem registros para a data informada";

                    setRelat("Telas.relatExtrato.rdlc", lst, "nome", desc_reserva);
                    break;
                case 3: // Relatório de Entradas
                    lst0 = new List<dadosRelat1>();
                    // Dates are formatted for the database with util.FormtaDataBD before the query
                    // runs.
                    result = new clsPesquisaPadrao().EntradaNotas(util.FormtaDataBD(dtInicial.Value), util.FormtaDataBD(dtFinal.Value));
                    foreach (DataRow row in result.Rows)
                    {
                        dadosRelat1 d = new dadosRelat1();
                        d.str1 = row["Forn"].ToString();
                        d.str2 = row["Cod"].ToString() + " " + row["Prod"].ToString();
                        decimal money;
                        // The previous cost and sale values go through TryParse, so blank or
                        // invalid text becomes 0; the remaining columns use Convert.ToDecimal and
                        // must hold numbers.
                        decimal.TryParse(row["CustoA"].ToString(), out money);
                        d.flt1 = money;
                        decimal.TryParse(row["VendaA"].ToString(), out money);
                        d.flt2 = money;
                        d.flt3 = Convert.ToDecimal(row["Qtd"].ToString());
                        d.flt4 = Convert.ToDecimal(row["CustoN"].ToString());
                        d.flt5 = Convert.ToDecimal(row["VendaN"].ToString());
                        d.flt6 = Convert.ToDecimal(row["Margem"].ToString());
                        d.flt7 = Convert.ToDecimal(row["CustoT"].ToString());
                        d.flt8 = Convert.ToDecimal(row["VendaT"].ToString());
                        lst0.Add(d);
                    }

                    setRelat("Telas.relatEntradaNotas.rdlc", lst0, new List<ReportParameter>()
                    {
                        new ReportParameter("dataInicio", util.FormtaDataTela(dtInicial.Value)),
                        new ReportParameter("dataFim", util.FormtaDataTela(dtFinal.Value))
                    });
                    break;
                case 4: // ProdutosAgrupados
                    setRelat("Telas.relatProdutos.rdlc",
                        clienteDAO.ProdutosAgrupados(dtInicial.Value, dtFinal.Value, clsParametros.Condicao_selecionados),
                        new List<ReportParameter>()
                        {
                            new ReportParameter("nome", "Produtos por cliente\r\nA partir de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy")),
                            new ReportParameter("colStr2", "Movimento"),
                            new ReportParameter("colFlt1", "Quantidade"),
                            new ReportParameter("colFlt2", "R$ Unit.Médio"),
                            new ReportParameter("colFlt3", "R$ Total")
                        });
                    break;
                case 5: // Balanco de Financeiro
                    // Two versions of the financial balance. When the configuration check is true,
                    // a different layout and a different entries query are used and the stock,
                    // account-holder and order statistics are not added.
                    if (Configuracao.isVELRANOR())
                    {
                        List<dadosRelat1> entradas = pesquisaDAO.balancoEntradasADMAP(dtInicial.Value, dtFinal.Value);
                        List<dadosRelat1> saidas = pesquisaDAO.balancoSaidas(dtInicial.Value, dtFinal.Value);
                        List<dadosRelat1> contasAReceber = pesquisaDAO.balancoContasAReceber(dtInicial.Value, dtFinal.Value);
                        List<dadosRelat1> contasAPagar = pesquisaDAO.balancoContasAPagar(dtInicial.Value, dtFinal.Value);
                        
                        // A single placeholder row keeps the payables table from printing empty.
                        if (contasAPagar.Count == 0)
                        {
                            contasAPagar.Add(new dadosRelat1()
                            {
                                str1 = "nenhuma conta vencida"
                            });
                        }

                        // The layout and data sources are set directly rather than through
                        // setRelat because these data set names differ from DataSet1 to DataSet6.
                        reportViewer1.LocalReport.ReportEmbeddedResource = "Telas.relatBalancoVELRANOR.rdlc";
                        reportViewer1.LocalReport.DataSources.Clear();
                        addDataSet("entradas", entradas);
                        addDataSet("saidas", saidas);
                        addDataSet("contasAReceber", contasAReceber);
                        addDataSet("contasAPagar", contasAPagar);
                        par = new List<ReportParameter>();
                        par.Add(new ReportParameter("cabecalho", Configuracao.objUser.Nome_cli + "\r\n" + Configuracao.objUser.Razao_social_cli + "\r\nPeriodo: " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy")));

                        reportViewer1.LocalReport.SetParameters(par);
                    }
                    else
                    {
                        List<dadosRelat1> entradas = pesquisaDAO.balancoEntradas(dtInicial.Value, dtFinal.Value);
                        List<dadosRelat1> saidas = pesquisaDAO.balancoSaidas(dtInicial.Value, dtFinal.Value);
                        List<dadosRelat1> contasAReceber = pesquisaDAO.balancoContasAReceber(dtInicial.Value, dtFinal.Value);
                        List<dadosRelat1> contasAPagar = pesquisaDAO.balancoContasAPagar(dtInicial.Value, dtFinal.Value);
                        decimal estoqueCusto, estoqueValor, estoqueMargem;
                        // Stock totals, account-holder totals and order statistics come back
                        // through out parameters and are passed as text parameters.
                        pesquisaDAO.balancoEstoque(out estoqueCusto, out estoqueValor, out estoqueMargem);
                        decimal corrMarcado, corrQuitado, corrPositivo, corrNegativo;
                        pesquisaDAO.balancoCorrentista(dtInicial.Value, dtFinal.Value, out corrMarcado, out corrQuitado, out corrNegativo, out corrPositivo);
                        decimal pedidos_qtd, pontos_qtd, itens_qtd;
                        string pedidos_tempo;
                        pesquisaDAO.balancoInformacoes(dtInicial.Value, dtFinal.Value, out pedidos_qtd, out pontos_qtd, out itens_qtd, out pedidos_tempo);
                        // "N2" gives two decimals with group separators in the current culture;
                        // the counts below use "0.##", so 12 prints "12" and 12.345 prints
                        // "12.35".
                        string formato = "N2";

                        reportViewer1.LocalReport.ReportEmbeddedResource = "Telas.relatBalanco.rdlc";
                        reportViewer1.LocalReport.DataSources.Clear();
                        addDataSet("entradas", entradas);
                        addDataSet("saidas", saidas);
                        addDataSet("contasAReceber", contasAReceber);
                        addDataSet("contasAPagar", contasAPagar);
                        par = new List<ReportParameter>();
                        par.Add(new ReportParameter("cabecalho", Configuracao.objUser.Nome_cli + "\r\n\r\nPeriodo: " + dtInicial.Value.ToString("dd/MM/yyyy HH:mm:ss") + " até " + dtFinal.Value.ToString("dd/MM/yyyy HH:mm:ss")));
                        par.Add(new ReportParameter("estoqueCusto", estoqueCusto.ToString(formato)));
                        par.Add(new ReportParameter("estoqueValor", estoqueValor.ToString(formato)));
                        par.Add(new ReportParameter("estoqueMargem", estoqueMargem.ToString(formato) + "%"));
                        par.Add(new ReportParameter("correntistaMarcado", corrMarcado.ToString(formato)));
                        par.Add(new ReportParameter("correntistaQuitado", corrQuitado.ToString(formato)));
                        par.Add(new ReportParameter("correntistaNegativo", corrNegativo.ToString(formato)));
                        par.Add(new ReportParameter("correntistaPositivo", corrPositivo.ToString(formato)));
                        par.Add(new ReportParameter("numeroPedido", pedidos_qtd.ToString("0.##")));
                        par.Add(new ReportParameter("ticketMedio", pontos_qtd.ToString("0.##")));
                        par.Add(new ReportParameter("itensMedio", itens_qtd.ToString("0.##")));
                        par.Add(new ReportParameter("tempoMedio", pedidos_tempo));

                        reportViewer1.LocalReport.SetParameters(par);
                    }
                    break;
                case 6: // CCe
                    // obj must hold an nfe here, as stored by the nfe constructor; the access key
                    // becomes a Code 128 barcode image in Base64 form.
                    nfe objNFe = (nfe)obj;
                    Image code = Util.getCode128(objNFe.ObjIdent.ChaveAcesso, 30);
                    string barcode = ImageToBase64(code);
                    reportViewer1.LocalReport.EnableExternalImages = true;
                    setRelat("Telas.relatCCe.rdlc", new List<ReportParameter>()
                    {
                        new ReportParameter("logo", string.IsNullOrEmpty(Configuracao.nfePathLogo) ? null : "file://" + Configuracao.nfePathLogo),
                        new ReportParameter("barcode", barcode),
                        new ReportParameter("chaveAcesso", util.formataChaveConsulta(objNFe.ObjIdent.ChaveAcesso)),
                        new ReportParameter("cnpj", util.formataCNPJ_CPF(objNFe.ObjForn.Cpf_cli)),
                        new ReportParameter("inscricaoEstadual", objNFe.ObjForn.Rg_cli),
                        new ReportParameter("correcao", objNFe.Carta_correcao_nfe),
                        new ReportParameter("emitente", objNFe.ObjForn.getNFeEmitente()),
                        new ReportParameter("sequencia", objNFe.Sequencia_cc_nfe.ToString()),
                        new ReportParameter("razaoSocial", objNFe.ObjForn.Razao_social_cli),
                        new ReportParameter("destRazaoSocial", objNFe.ObjDest.getNFeNome()),
                        new ReportParameter("destCNPJ", util.formataCNPJ_CPF(objNFe.ObjDest.Cpf_cli)),
                        new ReportParameter("numeroSerie", "Nº " + objNFe.ObjIdent.NNF + "\r\nSÉRIE: " + objNFe.ObjIdent.Serie)
                    });
                    break;
                // Cases 29, 30 and 31 share one fiscal layout and differ only in the grouping
                // asked of the NFC-e, SAT and NF-e queries, bound as DataSet1 to DataSet3.
                case 29:
                    setRelat("Telas.relatFiscal.rdlc",
                        Extension.DataTableToList<dadosRelat1>(pesquisaDAO.NFCe_ICMS(dtInicial.Value, dtFinal.Value)),
                        Extension.DataTableToList<dadosRelat1>(pesquisaDAO.SAT_ICMS(dtInicial.Value, dtFinal.Value)),
                        Extension.DataTableToList<dadosRelat1>(pesquisaDAO.NFe_ICMS(dtInicial.Value, dtFinal.Value)),
                        new List<ReportParameter>()
                        {
                            new ReportParameter("periodo", " de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy"))
                        });
                    break;
                case 30:
                    setRelat("Telas.relatFiscal.rdlc",
                        Extension.DataTableToList<dadosRelat1>(pesquisaDAO.NFCe_CFOP(dtInicial.Value, dtFinal.Value)),
                        Extension.DataTableToList<dadosRelat1>(pesquisaDAO.SAT_CFOP(dtInicial.Value, dtFinal.Value)),
                        Extension.DataTableToList<dadosRelat1>(pesquisaDAO.NFe_CFOP(dtInicial.Value, dtFinal.Value)),
                        new List<ReportParameter>()
                        {
                            new ReportParameter("periodo", " de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy"))
                        });
                    break;
                case 31:
                    setRelat("Telas.relatFiscal.rdlc",
                        Extension.DataTableToList<dadosRelat1>(pesquisaDAO.NFCe_Moeda(dtInicial.Value, dtFinal.Value)),
                        Extension.DataTableToList<dadosRelat1>(pesquisaDAO.SAT_Moeda(dtInicial.Value, dtFinal.Value)),
                        Extension.DataTableToList<dadosRelat1>(pesquisaDAO.NFe_Moeda(dtInicial.Value, dtFinal.Value)),
                        new List<ReportParameter>()
                        {
                            new ReportParameter("periodo", " de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy"))
                        });
                    break;
                case 8: // Correntista Extrato
                    setRelat("Telas.relatCorrentistaExtrato.rdlc", clienteDAO.CorrentistaExtrato(dtInicial.Value, dtFinal.Value, clsParametros.Condicao_selecionados),
                        "periodo", "Extrato de correntista a partir de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy"));
                    break;
                case 9: // CaixaFechamento
                case 47: // CaixaFechamentoAdm
                    // admin is true only for type 9; it forces the complete cash listing, the
                    // product list and the info section regardless of configuration.
                    bool admin = tipo == 9;
                    lst0 = new List<dadosRelat1>();
                    lst1 = new List<dadosRelat1>();
                    lst2 = new List<dadosRelat1>();
                    List<dadosRelat1> lstResult = new List<dadosRelat1>();

                    // The filter selects the cash openings; objCaixa supplies the heading
                    // parameters and its entered values become DataSet4.
                    caixa objCaixa = caixaDAO.getCaixas(clsParametros.Condicao_selecionados);
                    result = caixaDAO.relatResultado(clsParametros.Condicao_selecionados);
                    // The result summary becomes DataSet5, after the three lists and the entered
                    // values.
                    addTable(result, lstResult);

                    result = caixaDAO.relatCaixaMoedas(clsParametros.Condicao_selecionados);
                    addTable(result, lst0);
                    // Complete rows are appended after the payment-method rows in the same first
                    // data set.
                    if (Configuracao.modo_relatorio == "Completo" || admin)
                    {
                        result = caixaDAO.relatCaixaCompleto(clsParametros.Condicao_selecionados);
                        addTable(result, lst0);
                    }
                    // The sales-by-employee setting takes precedence; only when it is absent does
                    // admin or the "Produtos" setting bring the plain product list.
                    if (Configuracao.caixaRelatProdutos == "VendasXFuncionarios")
                    {
                        result = caixaDAO.relatCaixaProdutosXFuncionarios(clsParametros.Condicao_selecionados);
                        addTable(result, lst1);
                    }
                    else if (Configuracao.caixaRelatProdutos == "Produtos" || admin)
                    {
                        result = caixaDAO.relatCaixaProdutos(clsParametros.Condicao_selecionados);
                        addTable(result, lst1);
                    }
                    
                    if (Configuracao.caixaRelatInfo || admin)
                    {

                        // Deletions and, when a service percentage is charged, waiter service rows
                        // are merged into the channel table. Merge matches columns by name, while
                        // addTable reads only positions 0 to 3.
                        result = caixaDAO.relatCaixaPedidosPorCanal(clsParametros.Condicao_selecionados);
                        DataTable result1 = caixaDAO.relatCaixaDelecao(clsParametros.Condicao_selecionados);
                        result.Merge(result1);

                        if(Configuracao.cobra_porcentagem)
                        {
                            DataTable result2 = caixaDAO.relatCaixaServicoGarcon(clsParametros.Condicao_selecionados);
                            result.Merge(result2);
                        }

                        addTable(result, lst2);
                    }


                    // DataSets in order: cash lines, products, info, entered values, summary, then
                    // the heading parameters.
                    setRelat("Telas.relatFechamentoCaixa.rdlc", lst0, lst1, lst2, objCaixa.ObjValoresInformados, lstResult,
                        new List<ReportParameter>()
                        {
                            new ReportParameter("abertura", objCaixa.Num_abt_cx),
                            new ReportParameter("func", objCaixa.ObjFunc.Nome_cli),
                            new ReportParameter("periodo", objCaixa.Dt_ini_cx.ToString() + " até " + objCaixa.Dt_fim_cx.ToString()),
                            new ReportParameter("obs", objCaixa.Obs_cx)
                        });
                    break;
                case 10: // Contas por Emissão
                    setRelat("Telas.relatContas.rdlc", contaDAO.TodasPorEmissao(dtInicial.Value, dtFinal.Value),
                        "periodo", "Contas por vencimento a partir de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy"));
                    break;
                case 11: // Contas por Vencimento
                    setRelat("Telas.relatContas.rdlc", contaDAO.TodasPorVencimento(dtInicial.Value, dtFinal.Value),
                        "periodo", "Contas por vencimento a partir de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy"));
                    break;
                case 12: // Contas Pagas
                    setRelat("Telas.relatContas.rdlc", contaDAO.Pagas(dtInicial.Value, dtFinal.Value),
                        "periodo", "Contas pagas a partir de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy"));
                    break;
                case 13: // Contas Não Pagas
                    setRelat("Telas.relatContas.rdlc", contaDAO.NaoPagas(dtInicial.Value, dtFinal.Value),
                        "periodo", "Contas não pagas a partir de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy"));
                    break;
                case 14: // Contas Vencidas
                    // Overdue accounts take no dates, which is why this type hides the filter bar.
                    setRelat("Telas.relatContas.rdlc", contaDAO.Vencidas(), "periodo", "Contas vencidas");
                    break;
                case 15: // Titulos por Emissão
                    setRelat("Telas.relatTitulos.rdlc",
                        tituloDAO.TodosPorEmissao(dtInicial.Value, dtFinal.Value, clsParametros.Condicao_selecionados),
                        new List<ReportParameter>()
                        {
                            new ReportParameter("periodo", "Títulos emitidos a partir de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy")),
                            new ReportParameter("colData", "Emissão")
                        });
                    break;
                case 16: // Titulos por Vencimento
                    setRelat("Telas.relatTitulos.rdlc",
                        tituloDAO.TodosPorVencimento(dtInicial.Value, dtFinal.Value, clsParametros.Condicao_selecionados),
                        new List<ReportParameter>()
                        {
                            new ReportParameter("periodo", "Títulos com vencimento a partir de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy")),
                            new ReportParameter("colData", "Emissão")
                        });
                    break;
                case 17: // Titulos Pagos
                    setRelat("Telas.relatTitulos.rdlc",
                        tituloDAO.Pagos(dtInicial.Value, dtFinal.Value, clsParametros.Condicao_selecionados),
                        new List<ReportParameter>()
                        {
                            new ReportParameter("periodo", "Títulos pagos a partir de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy")),
                            new ReportParameter("colData", "Pagamento")
                        });
                    break;
                case 24: // Titulos Creditos
                    setRelat("Telas.relatTitulos.rdlc",
                        tituloDAO.Creditos(dtInicial.Value, dtFinal.Value, clsParametros.Condicao_selecionados),
                        new List<ReportParameter>()
                        {
                            new ReportParameter("periodo", "Créditos dos títulos a partir de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy")),
                            new ReportParameter("colData", "Crédito")
                        });
                    break;
                case 18: // Titulos Não Pagos
                    setRelat("Telas.relatTitulos.rdlc",
                        tituloDAO.NaoPagos(dtInicial.Value, dtFinal.Value, clsParametros.Condicao_selecionados),
                        new List<ReportParameter>()
                        {
                            new ReportParameter("periodo", "Títulos não pagos a partir de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy")),
                            new ReportParameter("colData", "Emissão")
                        });
                    break;
                case 19: // Titulos Vencidos
                    // Overdue titles use only the filter; the heading shows today's date.
                    setRelat("Telas.relatTitulos.rdlc",
                        tituloDAO.Vencidos(clsParametros.Condicao_selecionados),
                        new List<ReportParameter>()
                        {
                            new ReportParameter("periodo", "Títulos vencidos emitido em " + DateTime.Now.ToString("dd/MM/yyyy")),
                            new ReportParameter("colData", "Emissão")
                        });
                    break;
                case 20: // Lista de Produtos por Grupo
                    // The first price table is labelled "Principal" when its configured name is
                    // empty.
                    setRelat("Telas.relatListaProdutos.rdlc",
                        grupoDAO.ListaProdutos(clsParametros.Condicao_selecionados), new List<ReportParameter>()
                        {
                            new ReportParameter("nome", "Produtos por grupo " + DateTime.Now.ToString("dd/MM/yyyy")),
                            new ReportParameter("tabela1", string.IsNullOrEmpty(Configuracao.tabela1) ? "Principal" : Configuracao.tabela1),
                            new ReportParameter("tabela2", Configuracao.tabela2),
                            new ReportParameter("tabela3", Configuracao.tabela3),
                            new ReportParameter("tabela4", Configuracao.tabela4)
                        });
                    break;
                case 21: // Relatorio de Estoque
                    setRelat("Telas.relatProdutos.rdlc", grupoDAO.Estoque(clsParametros.Condicao_selecionados),
                        new List<ReportParameter>()
                        {
                            new ReportParameter("nome", "Relatório de estoque por grupo " + DateTime.Now.ToString("dd/MM/yyyy")),
                            new ReportParameter("colStr2", "Código"),
                            new ReportParameter("colFlt1", "Quantidade"),
                            new ReportParameter("colFlt2", "R$ Custo"),
                            new ReportParameter("colFlt3", "R$ Total")
                        });
                    break;
                case 22: // Relatorio de Estoque Minimo
                    setRelat("Telas.relatProdutos.rdlc",
                        grupoDAO.EstoqueMinimo(clsParametros.Condicao_selecionados),
                        new List<ReportParameter>()
                        {
                            new ReportParameter("nome", "Relatório de estoque por grupo " + DateTime.Now.ToString("dd/MM/yyyy")),
                            new ReportParameter("colStr2", "Código"),
                            new ReportParameter("colFlt1", "Quantidade"),
                            new ReportParameter("colFlt2", "R$ Custo"),
                            new ReportParameter("colFlt3", "R$ Total")
                        });
                    break;
                case 23: // Relatorio de Vendas
                    setRelat("Telas.relatProdutos.rdlc",
                        produtoDAO.VendasPorMovimento(dtInicial.Value, dtFinal.Value, clsParametros.Condicao_selecionados),
                        new List<ReportParameter>()
                        {
                            new ReportParameter("nome", "Relatório de vendas por movimento\r\nA partir de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy")),
                            new ReportParameter("colStr2", "Código"),
                            new ReportParameter("colFlt1", "Quantidade"),
                            new ReportParameter("colFlt2", "R$ Unit.Médio"),
                            new ReportParameter("colFlt3", "R$ Total")
                        });
                    break;
                case 42: // Relatorio de Vendas sem Serviço, Retirar, Consumir no local
                    setRelat("Telas.relatProdutos.rdlc",
                        produtoDAO.VendasPorGrupoSemServico(dtInicial.Value, dtFinal.Value, clsParametros.Condicao_selecionados),
                        new List<ReportParameter>()
                        {
                            new ReportParameter("nome", "Relatório de vendas sem serviço por grupo\r\nA partir de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy")),
                            new ReportParameter("colStr2", "Código"),
                            new ReportParameter("colFlt1", "Quantidade"),
                            new ReportParameter("colFlt2", "R$ Unit.Médio"),
                            new ReportParameter("colFlt3", "R$ Total")
                        });
                    break;
                case 25: // Relatorio de Vendas por Grupo
                    setRelat("Telas.relatProdutos.rdlc",
                        produtoDAO.VendasPorGrupo(dtInicial.Value, dtFinal.Value, clsParametros.Condicao_selecionados),
                        new List<ReportParameter>()
                        {
                            new ReportParameter("nome", "Relatório de vendas por grupo\r\nA partir de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy")),
                            new ReportParameter("colStr2", "Código"),
                            new ReportParameter("colFlt1", "Quantidade"),
                            new ReportParameter("colFlt2", "R$ Unit.Médio"),
                            new ReportParameter("colFlt3", "R$ Total")
                        });
                    break;
                case 26: // Relatorio de Comissão
                    setRelat("Telas.relatComissao.rdlc",
                        produtoDAO.VendasPorFuncionario(dtInicial.Value, dtFinal.Value, clsParametros.Condicao_selecionados),
                        new List<ReportParameter>()
                        {
                            new ReportParameter("nome", "Relatório de comissão por funcionário\r\nA partir de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy"))
                        });
                    break;
                case 27: // Relatorio de Serviço Garçom
                    setRelat("Telas.relatComissao.rdlc",
                        produtoDAO.VendasServicoGarcom(dtInicial.Value, dtFinal.Value, Configuracao.porcentagem, clsParametros.Condicao_selecionados),
                        new List<ReportParameter>()
                        {
                            new ReportParameter("nome", "Relatório de serviço do garçom\r\nA partir de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy"))
                        });
                    break;
                case 28: // Contas Pagas por Centro de Custo
                    setRelat("Telas.relatContasData.rdlc", contaDAO.PagasDataCentroCusto(dtInicial.Value, dtFinal.Value, clsParametros.ListaSelecionados),
                        "periodo", "Contas pagas a partir de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy"));
                    break;
                case 32: // Contas Pagas por Classificação
                    setRelat("Telas.relatContasData.rdlc", contaDAO.PagasDataClassificacao(dtInicial.Value, dtFinal.Value, clsParametros.ListaSelecionados),
                        "periodo", "Contas pagas a partir de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy"));
                    break;
                case 34: // NF-es por Data
                    setRelat("Telas.relatNFeData.rdlc", Extension.DataTableToList<dadosRelat1>(pesquisaDAO.NFe_Data(dtInicial.Value, dtFinal.Value)),
                        new List<ReportParameter>()
                        {
                            new ReportParameter("periodo", "NFe emitidas de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy"))
                        });
                    break;
                case 40: // Entradas e saídas do estoque
                    setRelat("Telas.relatEstoque.rdlc",
                        Extension.DataTableToList<dadosRelat1>(grupoDAO.EntradasSaidas(dtInicial.Value, dtFinal.Value, clsParametros.Condicao_selecionados)),
                        "nome", "Entradas e saídas de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy"));
                    break;
                // Uses the same query as case 40; only the heading differs.
                case 41: // Entradas por fornecedor do estoque
                    setRelat("Telas.relatEstoque.rdlc",
                        Extension.DataTableToList<dadosRelat1>(grupoDAO.EntradasSaidas(dtInicial.Value, dtFinal.Value, clsParametros.Condicao_selecionados)),
                        "nome", "Entradas por fornecedor de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy"));
                    break;
                case 33: // Títulos Recebidos por Classificação
                    setRelat("Telas.relatRecebimentossData.rdlc", tituloDAO.PagosClassificacao(dtInicial.Value, dtFinal.Value, clsParametros.ListaSelecionados),
                        new List<ReportParameter>() {
                            new ReportParameter("periodo", "Títulos recebidos a partir de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy")),
                            new ReportParameter("nomeData", "Títulos recebidos em ")
                        });
                    break;
                case 45: // Títulos a receber Por Data de Vencimento PorClassificacao
                    setRelat("Telas.relatRecebimentossData.rdlc", tituloDAO.TodosPorVencimentoClassificacao(dtInicial.Value, dtFinal.Value, clsParametros.ListaSelecionados),
                        new List<ReportParameter>() {
                            new ReportParameter("periodo", "Títulos com vencimento a partir de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy")),
                            new ReportParameter("nomeData", "Títulos com vencimento em ")
                        });
                    break;
                case 43: // Inventário
                    // Only the starting date is used. Rows are kept when flt1 - flt2 + flt3 is
                    // above zero, e.g. 10 - 4 + 1 = 7 is kept and 2 - 5 + 3 = 0 is dropped.
                    setRelat("Telas.relatInventario.rdlc", Extension.DataTableToList<dadosRelat1>(grupoDAO.Inventario(dtInicial.Value, clsParametros.Condicao_selecionados)).Where(d => d.flt1 - d.flt2 + d.flt3 > 0), "nome", "Inventário em " + dtInicial.Value.ToString("dd/MM/yyyy HH:mm:ss"));
                    break;
                case 44:
                    // The partner value is also written into the heading before the date range.
                    setRelat("Telas.relatExtratoIntegrador.rdlc", pedidoIntegradorDAO.ExtratoComissaoIntegrador(pedidoIntegrador.Parceiro.IFOOD, dtInicial.Value, dtFinal.Value), "nome", pedidoIntegrador.Parceiro.IFOOD + " Comissão de " + dtInicial.Value.ToString("dd/MM/yyyy HH:mm:ss") + " até " + dtFinal.Value.ToString("dd/MM/yyyy HH:mm:ss"));
                    break;
                case 46:
                    setRelat("Telas.relatExtratoWeltalor.rdlc", pedidoIntegradorDAO.ExtratoPallas(pedidoIntegrador.Parceiro.WELTALOR, dtInicial.Value, dtFinal.Value), "nome", pedidoIntegrador.Parceiro.WELTALOR + "\r\nExtrato de " + dtInicial.Value.ToString("dd/MM/yyyy HH:mm:ss") + " até " + dtFinal.Value.ToString("dd/MM/yyyy HH:mm:ss"));
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Binding must happen before the refresh, otherwise the viewer would draw the previous
        /// layout and data.
        /// </summary>
        void executaRelatorio()
        {
            selecionaRelatorio();
            reportViewer1.RefreshReport();
        }

        /// <summary>
        /// Shorthand for a report that takes one data set and one named parameter.
        /// </summary>
        void setRelat(string relatName, object dataSet1, string paramNome, string paramValor)
        {
            setRelat(relatName, dataSet1,
                new List<ReportParameter>()
                {
                    new ReportParameter(paramNome, paramValor)
                });
        }
        /// <summary>
        /// Sets the layout, clears the old sources so data from an earlier report does not remain,
        /// then binds each slot by position. Null slots are skipped, and a
        /// List&lt;ReportParameter&gt; in any slot is applied as parameters to the layout set just
        /// before.
        /// </summary>
        void setRelat(string relatName, object dataSet1, object dataSet2 = null, object dataSet3 = null, object dataSet4 = null, object dataSet5 = null, object dataSet6 = null)
        {
            reportViewer1.LocalReport.ReportEmbeddedResource = relatName;
            reportViewer1.LocalReport.DataSources.Clear();

            addDataSet("DataSet1", dataSet1);
            addDataSet("DataSet2", dataSet2);
            addDataSet("DataSet3", dataSet3);
            addDataSet("DataSet4", dataSet4);
            addDataSet("DataSet5", dataSet5);
            addDataSet("DataSet6", dataSet6);
        }
        /// <summary>
        /// Copies the first four columns of every row, by position, into str1 to str4 and appends
        /// to the given list; the table needs at least four columns.
        /// </summary>
        static void addTable(DataTable result, List<dadosRelat1> dados)
        {
            foreach (DataRow row in result.Rows)
            {
                dadosRelat1 d = new dadosRelat1();
                d.str1 = row[0].ToString();
                d.str2 = row[1].ToString();
                d.str3 = row[2].ToString();
                d.str4 = row[3].ToString();
                dados.Add(d);
            }
        }
        /// <summary>
        /// Errors from binding or from setting parameters are shown in a message box and swallowed,
        /// so the rest of setRelat still runs.
        /// </summary>
        void addDataSet(string nome, object dataSet)
        {
            try
            {
                if (dataSet != null)
                {
                    if (dataSet is List<ReportParameter>)
                    {
                        reportViewer1.LocalReport.SetParameters((List<ReportParameter>)dataSet);
                    }
                    else
                    {
                        ReportDataSource rds = new ReportDataSource(nome, dataSet);
                        reportViewer1.LocalReport.DataSources.Add(rds);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// Re-runs the current type with the dates now in the pickers.
        /// </summary>
        private void btnBuscar_Click(object sender, EventArgs e)
        {
            executaRelatorio();
        }

        /// <summary>
        /// Binds a statement list built by the caller and writes it to pathFile without refreshing
        /// the viewer; the heading uses the dates currently in the pickers.
        /// </summary>
        public void setCorrentistaExtrato(List<dadosRelat1> listExtrato, string pathFile)
        {
            setRelat("Telas.relatCorrentistaExtrato.rdlc", listExtrato,
                    "periodo", "Extrato de correntista a partir de " + dtInicial.Value.ToString("dd/MM/yyyy") + " até " + dtFinal.Value.ToString("dd/MM/yyyy"));

            pathArq = pathFile;
            geraPDF();
        }

        /// <summary>
        /// Queues the post-closing jobs for one or more cash openings. "(12,15)" is trimmed to
        /// "12,15", used as the filter "(12,15)" and the file name "Aberturas12,15"; a single "7"
        /// gives "Abertura7".
        /// </summary>
        public static void CaixaFechamentoAcoes(string aberturas, bool backup = false)
        {
            if (string.IsNullOrEmpty(aberturas)){throw new Exception("Parâmetro aberturas está vazio.");}

            aberturas = aberturas.TrimStart('(').TrimEnd(')');
            List<iCommand> ltsCommands = new List<iCommand>();
            
            // A backup is queued only when asked for, enabled in configuration and the configured
            // backup time has already passed.
            bool fazBackup = backup && Configuracao.faz_backup && Configuracao.hora_backup < DateTime.Now;

            if (!string.IsNullOrEmpty(Configuracao.caixaEmailRelat))
            {
                // Building a type 9 command hides the filter and so runs the report inside the
                // constructor; the email command receives the report's path and is queued after
                // it, so the PDF exists before it is sent.
                iCommand ctrlRel = getCommand(9, "(" + aberturas + ")", (aberturas.Contains(",") ? "Aberturas" : "Abertura") + aberturas);
                iCommand ctrlEmail = new ControlerEmail(aberturas, ctrlRel.get_iCommand_FilePath());

                ltsCommands.Add(ctrlRel);
                ltsCommands.Add(ctrlEmail);
            }

            if (fazBackup)
            {
                iCommand ctrlBkp = new ControlerBackup(string.Empty);
                ltsCommands.Add(ctrlBkp);
            }

            // Nothing runs when neither email nor backup applies.
            if (ltsCommands.Count > 0)
            {
                ReportaUsuario.ShowRunBackGroundWork(ltsCommands);
            }
        }

        /// <summary>
        /// Returns an unshown form as a command; the report is filled and written to PDF only when
        /// set_iCommand_Execute runs.
        /// </summary>
        public static iCommand getCommand(int tipo, DateTime inicio, DateTime fim, string fileName)
        {
            return new frmRelatorio(tipo, inicio, fim, null, fileName);
        }

        /// <summary>
        /// Same as the previous factory, but with a filter stored in clsParametros instead of
        /// dates.
        /// </summary>
        public static iCommand getCommand(int tipo, string filtro, string fileName)
        {
            return new frmRelatorio(tipo, filtro, fileName);
        }

        #region iCommand Members
        /// <summary>
        /// Tells the background runner to wait for this command to finish.
        /// </summary>
        public bool get_iCommand_Wait()
        {
            return true;
        }

        public string get_iCommand_Mensagem()
        {
            return "Enviando arquivos para contabilidade" + "\n\n" + "Gerando relatório PDF...";
        }

        public string get_iCommand_Resultado()
        {
            return "Relatório gerado com sucesso!";
        }

        public string get_iCommand_FilePath()
        {
            return pathArq;
        }

        /// <summary>
        /// Fills the report for the stored type and writes the PDF; the viewer is not refreshed
        /// because nothing is shown on screen.
        /// </summary>
        public void set_iCommand_Execute()
        {
            selecionaRelatorio();
            geraPDF();
        }
        #endregion
        /// <summary>
        /// Renders the current LocalReport as PDF with default device settings and writes the bytes
        /// to pathArq, replacing any file already there.
        /// </summary>
        void geraPDF()
        {
            Warning[] warnings;
            string[] streamIds;
            string mimeType = string.Empty;
            string encoding = string.Empty;
            string filenameExtension = string.Empty;

            byte[] bytes = reportViewer1.LocalReport.Render(
               "PDF", null, out mimeType, out encoding, out filenameExtension, out streamIds, out warnings);

            FileStream fs = new FileStream(pathArq, FileMode.Create);
            fs.Write(bytes, 0, bytes.Length);
            fs.Close();
        }

        #region Eventos
        /// <summary>
        /// The form closes only when the print dialog is confirmed.
        /// </summary>
        private void btnImprimir_Click(object sender, EventArgs e)
        {
            if (reportViewer1.PrintDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Close();
            }
        }
        /// <summary>
        /// Writes the PDF first so the mail form can attach it; obj must hold a cliente, and the
        /// form closes after the mail dialog returns.
        /// </summary>
        private void btnEmail_Click(object sender, EventArgs e)
        {
            geraPDF();

            frmMalaDireta frm = new frmMalaDireta((cliente)obj, this.pathArq);
            frm.ShowDialog();
            Close();
        }
        /// <summary>
        /// Prints whatever the dialog returns, then runs the email flow, which also closes the
        /// form.
        /// </summary>
        private void btnImprimirEmail_Click(object sender, EventArgs e)
        {
            reportViewer1.PrintDialog();
            btnEmail.PerformClick();
        }
        /// <summary>
        /// Checking visibility as well keeps F8 from printing when no printer was passed. Without a
        /// movement the order conference is printed, otherwise the movement receipts; errors are
        /// reported to the user.
        /// </summary>
        private void btnCupomControle_Click(object sender, EventArgs e)
        {
            if (btnCupomControle.Visible && objImp != null)
            {
                try
                {
                    if (objMov == null)
                    {
                        objImp.pdvImprimeConferencia(objPed, objCli, false);
                    }
                    else
                    {
                        objImp.caixaImprimeComprovantes(objMov, false, reimpressao);
                    }
                }
                catch (Exception ex)
                {
                    TelasComuns.ReportaUsuario.Show(ex);
                }
            }
        }
        /// <summary>
        /// Also reached through Escape by way of the key handler.
        /// </summary>
        private void btnSair_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// KeyPreview is set in the designer, so the form sees these keys before the focused
        /// control; each key clicks the button whose shortcut matches it.
        /// </summary>
        private void frmRelatorio_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F5:
                    btnImprimir.PerformClick();
                    break;
                case Keys.F6:
                    btnEmail.PerformClick();
                    break;
                case Keys.F7:
                    btnImprimirEmail.PerformClick();
                    break;
                case Keys.F8:
                    btnCupomControle.PerformClick();
                    break;
                case Keys.Escape:
                    btnSair.PerformClick();
                    break;
            }
        }
        #endregion
    }
}
