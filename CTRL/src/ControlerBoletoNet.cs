using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using AcessoBD;
using BLL;
using CustomControls;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace CTRL
{
    /// <summary>
    /// Issues the bank slips (boletos) of one issuer (cedente): registers customers with their
    /// titles, draws the slips to PDF, writes the remittance file (CNAB) for the bank, e-mails the
    /// slips and reads the bank's return file. The bank settings (document type, instructions,
    /// portfolio, our-number, remittance name) come from the CTRL.Boleto class of the issuer's
    /// bank; the files are kept under getPath().
    /// </summary>
    public class ControlerBoletoNet
    {
        /// <summary>
        /// Which slips SavePDF draws. Todos: one file with every registered title. Impresso: one
        /// file with the titles of customers who do not get them by e-mail. Email: one file per
        /// customer who gets them by e-mail, kept as that customer's attachment for EnviaEmails.
        /// </summary>
        public enum ModoEmissao { Todos, Impresso, Email }

        private readonly cedente objCedente;
        private readonly Boleto.BoletoNet objBoletoNet;
        private readonly List<cliente> clientes = new List<cliente>();
        private string filePDF = string.Empty;
        private ControlerEmail objEmail;
        // Layout of the last SavePDF, reused for the attachments EnviaEmails has to draw itself.
        private bool carne;
        private string descricao = string.Empty;

        public ControlerBoletoNet(cedente objCedente)
        {
            this.objCedente = objCedente;
            objBoletoNet = Boleto.BoletoNet.getBoletoNet(objCedente);
        }

        /// <summary>
        /// The file with several customers' slips written by the last SavePDF; empty when it wrote
        /// only e-mail attachments or nothing.
        /// </summary>
        public string FilePDF
        {
            get { return filePDF; }
        }

        /// <summary>
        /// The sender of the last EnviaEmails; its Resultado tells what was sent.
        /// </summary>
        public ControlerEmail ObjEmail
        {
            get { return objEmail; }
        }

        /// <summary>
        /// Folder of the slips, remittances and returns: pathData\Boletos (created when missing).
        /// </summary>
        public static string getPath()
        {
            string path = Path.Combine(Configuracao.pathData, "Boletos");
            Directory.CreateDirectory(path);
            return path;
        }

        #region Clientes
        /// <summary>
        /// Registers the customer with its titles (ObjTitulos), giving each title its our-number
        /// and this issuer. The customer is checked first (titles that can be issued, document,
        /// address, and the e-mail when it gets the slips by e-mail); any fault throws and the
        /// customer is not registered.
        /// </summary>
        public void addCliente(cliente objCliente)
        {
            StringBuilder erros = new StringBuilder();
            if (objCliente.ObjTitulos == null || objCliente.ObjTitulos.Count == 0)
                erros.AppendLine("Cliente sem títulos");
            else
            {
                foreach (titulo t in objCliente.ObjTitulos)
                {
                    if (!t.podeEmitir())
                        erros.AppendLine("Título " + t.Cod_t + " pago ou baixado");
                    else if (t.Vlr_alterado_t <= 0)
                        erros.AppendLine("Título " + t.Cod_t + " sem valor");
                }
            }
            if (!Validar.CPF_CNPJ(util.removeFormatacao(objCliente.Cpf_cli)))
                erros.AppendLine("CPF/CNPJ inválido");
            if (string.IsNullOrWhiteSpace(objCliente.Endereco_cli) || string.IsNullOrWhiteSpace(objCliente.Cidade_cli) ||
                string.IsNullOrWhiteSpace(objCliente.Estado_cli) || string.IsNullOrWhiteSpace(objCliente.Cep_cli))
                erros.AppendLine("Endereço incompleto");
            if (objCliente.Enviar_titulos_email)
                erros.Append(new ControlerEmail(false).ValidaEmail(objCliente));
            if (erros.Length > 0)
                throw new Exception(erros.ToString().Trim());

            foreach (titulo t in objCliente.ObjTitulos)
            {
                t.NossoNumero = objBoletoNet.getNossoNumero(t);
                t.ObjCedente = objCedente;
            }
            clientes.Add(objCliente);
        }

        private List<titulo> getTitulos(IEnumerable<cliente> lista)
        {
            return lista.SelectMany(c => c.ObjTitulos).ToList();
        }
        #endregion

        #region PDF
        /// <summary>
        /// Draws every registered slip into one file (see SavePDF(bool, string, string)).
        /// </summary>
        public void SavePDF(bool carne)
        {
            SavePDF(carne, ModoEmissao.Todos.ToString(), string.Empty);
        }

        /// <summary>
        /// Draws the slips of the mode (a ModoEmissao name): carne puts three compact slips with a
        /// stub on each page, otherwise each slip takes a page with the payer's receipt above it.
        /// descricao is printed among the instructions of every slip. The titles drawn move to
        /// BOLETO_GERADO; a file with several customers becomes FilePDF and is opened.
        /// </summary>
        public void SavePDF(bool carne, string modo, string descricao)
        {
            ModoEmissao modoEmissao = (ModoEmissao)Enum.Parse(typeof(ModoEmissao), modo);
            this.carne = carne;
            this.descricao = descricao ?? string.Empty;
            filePDF = string.Empty;

            List<cliente> impressos = clientes.Where(c => modoEmissao == ModoEmissao.Todos || (modoEmissao == ModoEmissao.Impresso && !c.Enviar_titulos_email)).ToList();
            List<cliente> emails = modoEmissao == ModoEmissao.Email ? clientes.Where(c => c.Enviar_titulos_email).ToList() : new List<cliente>();
            if (impressos.Count == 0 && emails.Count == 0)
                throw new Exception("Nenhum título para o modo de emissão " + modo + "!");

            foreach (cliente c in emails)
                c.Anexos = salvaPDFCliente(c);

            if (impressos.Count > 0)
            {
                filePDF = Path.Combine(getPath(), "Boletos " + DateTime.Now.ToString("yyyyMMdd HHmmss") + ".pdf");
                salvaPDF(impressos, filePDF);
            }

            List<titulo> titulos = getTitulos(impressos.Union(emails));
            tituloDAO.UpdateStatusPDF(titulos, objCedente);
            setSituacao(titulos, titulo.situacaoTitulo.BOLETO_GERADO);

            if (!string.IsNullOrEmpty(filePDF))
                CustomControls.Util.Abre(filePDF);
        }

        private string salvaPDFCliente(cliente c)
        {
            string nome = util.getStringNoAccents(c.Nome_cli, true, true, false).Trim();
            string path = Path.Combine(getPath(), c.Cod_cli + " " + nome + " " + DateTime.Now.ToString("yyyyMMdd HHmmss") + ".pdf");
            salvaPDF(new List<cliente>() { c }, path);
            return path;
        }

        /// <summary>
        /// Only titles still PENDENTE (or, for the remittance, BOLETO_GERADO) change in the
        /// database; the objects follow the same rule.
        /// </summary>
        private void setSituacao(List<titulo> titulos, titulo.situacaoTitulo situacao)
        {
            foreach (titulo t in titulos)
            {
                if (t.SitTitulo == titulo.situacaoTitulo.PENDENTE ||
                    (situacao == titulo.situacaoTitulo.EM_ANALISE && t.SitTitulo == titulo.situacaoTitulo.BOLETO_GERADO))
                    t.SitTitulo = situacao;
            }
        }

        private void salvaPDF(List<cliente> lista, string path)
        {
            FonteBoleto.Registra();
            using (PdfDocument doc = new PdfDocument())
            {
                doc.Info.Title = "Boletos " + objCedente.Nome_c;
                List<Tuple<cliente, titulo>> slips = lista.SelectMany(c => c.ObjTitulos.Select(t => Tuple.Create(c, t))).ToList();
                int porPagina = carne ? 3 : 1;
                for (int i = 0; i < slips.Count; i += porPagina)
                {
                    PdfPage page = doc.AddPage();
                    page.Size = PageSize.A4;
                    using (XGraphics g = XGraphics.FromPdfPage(page))
                    {
                        for (int j = 0; j < porPagina && i + j < slips.Count; j++)
                        {
                            DadosBoleto b = getDados(slips[i + j].Item1, slips[i + j].Item2);
                            if (carne)
                                desenhaCarne(g, 20, 20 + j * 270, b);
                            else
                            {
                                desenhaRecibo(g, 20, 30, b);
                                desenhaCorte(g, 20, 215, 555);
                                desenhaFicha(g, 20, 230, 555, b, false);
                            }
                        }
                    }
                }
                doc.Save(path);
            }
        }
        #endregion

        #region Dados do boleto
        /// <summary>
        /// Every value printed on one slip.
        /// </summary>
        private class DadosBoleto
        {
            public string Banco, LinhaDigitavel, CodigoBarras, Beneficiario, BeneficiarioDoc, BeneficiarioEndereco,
                AgenciaCodigo, NossoNumero, NumeroDocumento, EspecieDoc, Carteira, Pagador, PagadorDoc, PagadorEndereco,
                Avalista, LocalPagamento;
            public DateTime Vencimento, DataDocumento;
            public decimal Valor;
            public List<string> Instrucoes = new List<string>();
        }

        private DadosBoleto getDados(cliente c, titulo t)
        {
            global::BoletoNet.Cedente ced = objBoletoNet.Cedente;
            global::BoletoNet.ContaBancaria conta = ced.ContaBancaria;
            string codigoBarras = getCodigoBarras(t);
            DadosBoleto b = new DadosBoleto()
            {
                Banco = objBoletoNet.Banco.Codigo.ToString("000") + "-" + getDigitoBanco(),
                CodigoBarras = codigoBarras,
                LinhaDigitavel = getLinhaDigitavel(codigoBarras),
                Beneficiario = ced.Nome,
                BeneficiarioDoc = ced.CPFCNPJ,
                BeneficiarioEndereco = getEnderecoTexto(ced.Endereco),
                AgenciaCodigo = conta.Agencia + (string.IsNullOrEmpty(conta.DigitoAgencia) ? "" : "-" + conta.DigitoAgencia) + " / " +
                    (string.IsNullOrEmpty(ced.Codigo) ? conta.Conta + (string.IsNullOrEmpty(conta.DigitoConta) ? "" : "-" + conta.DigitoConta) : ced.Codigo),
                NossoNumero = t.NossoNumero,
                NumeroDocumento = t.Cod_t.ToString(),
                EspecieDoc = objBoletoNet.EspecieDocumento == null ? string.Empty : objBoletoNet.EspecieDocumento.Codigo,
                Carteira = getCarteira(),
                Pagador = c.Razao_social_cli != null && c.Razao_social_cli.Trim() != string.Empty ? c.Razao_social_cli : c.Nome_cli,
                PagadorDoc = util.formataCNPJ_CPF(c.Cpf_cli),
                PagadorEndereco = (c.Endereco_cli + ", " + c.Num_end_cli + " " + c.Comp_cli).Trim() + " - " + c.Bairro_cli + " - " + c.Cidade_cli + "/" + c.Estado_cli + " - CEP " + c.Cep_cli,
                Avalista = objBoletoNet.Avalista == null ? string.Empty : objBoletoNet.Avalista.Nome + " - " + objBoletoNet.Avalista.CPFCNPJ,
                LocalPagamento = "Pagável em qualquer banco até o vencimento",
                Vencimento = t.Dt_vencimento_t,
                DataDocumento = t.Dt_emissao_t == DateTime.MinValue ? DateTime.Now : t.Dt_emissao_t,
                Valor = t.Vlr_alterado_t,
            };
            if (objBoletoNet.Multa > 0)
                b.Instrucoes.Add("Após o vencimento cobrar multa de " + objBoletoNet.Multa.ToString("0.00") + "%");
            if (objBoletoNet.JurosDia > 0)
                b.Instrucoes.Add("Após o vencimento cobrar juros de R$ " + util.Arredondar(t.Vlr_alterado_t * objBoletoNet.JurosDia / 100, 2).ToString("0.00") + " ao dia");
            if (objBoletoNet.DiasBaixaDevolucao > 0)
                b.Instrucoes.Add("Baixar/devolver " + objBoletoNet.DiasBaixaDevolucao + " dias após o vencimento");
            if (!string.IsNullOrEmpty(t.Descricao_t))
                b.Instrucoes.Add("Referente: " + t.Descricao_t);
            if (!string.IsNullOrEmpty(objCedente.Descricao_add_c))
                b.Instrucoes.Add(objCedente.Descricao_add_c);
            foreach (string linha in descricao.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
                b.Instrucoes.Add(linha);
            return b;
        }

        private static string getEnderecoTexto(global::BoletoNet.Endereco e)
        {
            if (e == null || string.IsNullOrWhiteSpace(e.End))
                return string.Empty;
            return (e.End + ", " + e.Numero + " " + e.Complemento).Trim() + " - " + e.Bairro + " - " + e.Cidade + "/" + e.UF + " - CEP " + e.CEP;
        }

        private string getCarteira()
        {
            if (objBoletoNet.Carteira != null)
                return objBoletoNet.Carteira.Sigla;
            return objCedente.Carteira ?? string.Empty;
        }

        /// <summary>
        /// Check digit of the bank code as printed beside it (237-2, 341-7, 104-0, 033-7, 756-0,
        /// 748-X).
        /// </summary>
        private string getDigitoBanco()
        {
            switch (objCedente.Banco)
            {
                case cedente.Bancos.Bradesco: return "2";
                case cedente.Bancos.Itau: return "7";
                case cedente.Bancos.Caixa: return "0";
                case cedente.Bancos.Santander: return "7";
                case cedente.Bancos.Sicoob: return "0";
                default: return "X";
            }
        }

        /// <summary>
        /// Digits of the text, right-aligned in n places with zeros; longer values keep their last
        /// n digits.
        /// </summary>
        private static string numero(string texto, int n)
        {
            string digitos = new string((texto ?? string.Empty).Where(char.IsDigit).ToArray());
            if (digitos.Length > n)
                return digitos.Substring(digitos.Length - n);
            return digitos.PadLeft(n, '0');
        }

        private static string numero(decimal valor, int n)
        {
            return numero(Math.Round(Math.Abs(valor) * 100).ToString("0", CultureInfo.InvariantCulture), n);
        }

        /// <summary>
        /// Days from 07/10/1997 to the due date; after 9999 the count restarts at 1000 (due date
        /// 22/02/2025 is 1000 again).
        /// </summary>
        private static string getFatorVencimento(DateTime vencimento)
        {
            int fator = (int)(vencimento.Date - new DateTime(1997, 10, 7)).TotalDays;
            if (fator > 9999)
                fator = (fator - 10000) % 9000 + 1000;
            return Math.Max(fator, 0).ToString("0000");
        }

        /// <summary>
        /// 44 digits: bank (3), currency 9, check digit, due factor (4), value (10) and the 25-digit
        /// free field. The free field is written in its plainest form for every bank: agency (4),
        /// portfolio (2), our-number (11), account (7) and 0.
        /// </summary>
        private string getCodigoBarras(titulo t)
        {
            global::BoletoNet.ContaBancaria conta = objBoletoNet.Cedente.ContaBancaria;
            string campoLivre = numero(conta.Agencia, 4) + numero(getCarteira(), 2) + numero(t.NossoNumero, 11) + numero(conta.Conta, 7) + "0";
            string semDigito = objBoletoNet.Banco.Codigo.ToString("000") + "9" + getFatorVencimento(t.Dt_vencimento_t) + numero(t.Vlr_alterado_t, 10) + campoLivre;
            return semDigito.Substring(0, 4) + modulo11Barras(semDigito) + semDigito.Substring(4);
        }

        /// <summary>
        /// Typed line: three fields of the bar code with their modulo-10 digits, the general check
        /// digit, and due factor with value.
        /// </summary>
        private static string getLinhaDigitavel(string codigoBarras)
        {
            string campoLivre = codigoBarras.Substring(19, 25);
            string c1 = codigoBarras.Substring(0, 4) + campoLivre.Substring(0, 5);
            string c2 = campoLivre.Substring(5, 10);
            string c3 = campoLivre.Substring(15, 10);
            c1 += modulo10(c1);
            c2 += modulo10(c2);
            c3 += modulo10(c3);
            return c1.Substring(0, 5) + "." + c1.Substring(5) + " " + c2.Substring(0, 5) + "." + c2.Substring(5) + " " +
                c3.Substring(0, 5) + "." + c3.Substring(5) + " " + codigoBarras.Substring(4, 1) + " " + codigoBarras.Substring(5, 14);
        }

        private static int modulo10(string numero)
        {
            int soma = 0, peso = 2;
            for (int i = numero.Length - 1; i >= 0; i--)
            {
                int p = (numero[i] - '0') * peso;
                soma += p > 9 ? p / 10 + p % 10 : p;
                peso = peso == 2 ? 1 : 2;
            }
            int resto = soma % 10;
            return resto == 0 ? 0 : 10 - resto;
        }

        /// <summary>
        /// General check digit of the bar code: weights 2 to 9 from the right; 0, 10 and 11 become
        /// 1.
        /// </summary>
        private static int modulo11Barras(string numero)
        {
            int soma = 0, peso = 2;
            for (int i = numero.Length - 1; i >= 0; i--)
            {
                soma += (numero[i] - '0') * peso;
                peso = peso == 9 ? 2 : peso + 1;
            }
            int digito = 11 - soma % 11;
            return digito == 0 || digito > 9 ? 1 : digito;
        }
        #endregion

        #region Desenho
        private XFont fonte(double tamanho, bool negrito = false)
        {
            return new XFont(FonteBoleto.Familia, tamanho, negrito ? XFontStyleEx.Bold : XFontStyleEx.Regular);
        }

        /// <summary>
        /// A box with its label in small type at the top and the value below it.
        /// </summary>
        private void campo(XGraphics g, double x, double y, double w, double h, string rotulo, string valor, bool direita = false, bool negrito = false)
        {
            g.DrawRectangle(new XPen(XColors.Black, 0.5), x, y, w, h);
            g.DrawString(rotulo, fonte(5.5), XBrushes.Black, new XRect(x + 2, y + 1, w - 4, 7), XStringFormats.TopLeft);
            g.DrawString(valor ?? string.Empty, fonte(8, negrito), XBrushes.Black, new XRect(x + 2, y + 8, w - 4, h - 9),
                direita ? XStringFormats.TopRight : XStringFormats.TopLeft);
        }

        private void desenhaCorte(XGraphics g, double x, double y, double w)
        {
            XPen pen = new XPen(XColors.Black, 0.5) { DashStyle = XDashStyle.Dash };
            g.DrawLine(pen, x, y, x + w, y);
            g.DrawString("Corte na linha pontilhada", fonte(5.5), XBrushes.Black, new XRect(x, y + 1, w, 7), XStringFormats.TopRight);
        }

        /// <summary>
        /// Bank name, bank code with its digit, and the typed line (or the receipt title) on the
        /// right; narrow forms (the booklet) use smaller type.
        /// </summary>
        private void desenhaCabecalho(XGraphics g, double x, double y, double w, DadosBoleto b, bool linhaDigitavel)
        {
            bool estreito = w < 500;
            double wNome = estreito ? 62 : 110, wCodigo = estreito ? 42 : 50;
            XPen pen = new XPen(XColors.Black, 1);
            g.DrawString(objCedente.Banco.ToString(), fonte(estreito ? 8 : 11, true), XBrushes.Black, new XRect(x, y, wNome, 16), XStringFormats.BottomLeft);
            g.DrawLine(pen, x + wNome + 2, y + 2, x + wNome + 2, y + 16);
            g.DrawString(b.Banco, fonte(estreito ? 10 : 12, true), XBrushes.Black, new XRect(x + wNome + 4, y, wCodigo, 16), XStringFormats.BottomCenter);
            g.DrawLine(pen, x + wNome + wCodigo + 6, y + 2, x + wNome + wCodigo + 6, y + 16);
            g.DrawString(linhaDigitavel ? b.LinhaDigitavel : "Recibo do Pagador", fonte(estreito ? 8 : 10, true), XBrushes.Black,
                new XRect(x + wNome + wCodigo + 8, y, w - wNome - wCodigo - 8, 16), XStringFormats.BottomRight);
            g.DrawLine(pen, x, y + 17, x + w, y + 17);
        }

        /// <summary>
        /// Payer's receipt: the upper part of a full-page slip.
        /// </summary>
        private void desenhaRecibo(XGraphics g, double x, double y, DadosBoleto b)
        {
            double w = 555, h = 22;
            desenhaCabecalho(g, x, y, w, b, false);
            y += 18;
            campo(g, x, y, 330, h, "Beneficiário", b.Beneficiario + " - " + b.BeneficiarioDoc);
            campo(g, x + 330, y, 125, h, "Agência / Código do Beneficiário", b.AgenciaCodigo);
            campo(g, x + 455, y, 100, h, "Vencimento", b.Vencimento.ToString("dd/MM/yyyy"), true, true);
            y += h;
            campo(g, x, y, 330, h, "Pagador", b.Pagador + " - " + b.PagadorDoc);
            campo(g, x + 330, y, 125, h, "Nosso Número", b.NossoNumero);
            campo(g, x + 455, y, 100, h, "(=) Valor do Documento", b.Valor.ToString("N2"), true, true);
            y += h;
            campo(g, x, y, 110, h, "Data do Documento", b.DataDocumento.ToString("dd/MM/yyyy"));
            campo(g, x + 110, y, 110, h, "Nº do Documento", b.NumeroDocumento);
            campo(g, x + 220, y, 110, h, "Carteira", b.Carteira);
            campo(g, x + 330, y, 225, h, "(=) Valor Cobrado", string.Empty);
            y += h;
            g.DrawString("Autenticação mecânica", fonte(6), XBrushes.Black, new XRect(x, y + 2, w, 8), XStringFormats.TopRight);
        }

        /// <summary>
        /// Compensation form (ficha de compensação) with the bar code. compacto narrows the
        /// instruction area for the booklet.
        /// </summary>
        private void desenhaFicha(XGraphics g, double x, double y, double w, DadosBoleto b, bool compacto)
        {
            double h = 22, dir = 120, esq = w - dir;
            desenhaCabecalho(g, x, y, w, b, true);
            y += 18;
            campo(g, x, y, esq, h, "Local de Pagamento", b.LocalPagamento);
            campo(g, x + esq, y, dir, h, "Vencimento", b.Vencimento.ToString("dd/MM/yyyy"), true, true);
            y += h;
            campo(g, x, y, esq, h, "Beneficiário", b.Beneficiario + " - " + b.BeneficiarioDoc + (compacto ? string.Empty : "  " + b.BeneficiarioEndereco));
            campo(g, x + esq, y, dir, h, "Agência / Código do Beneficiário", b.AgenciaCodigo, true);
            y += h;
            double c = esq / 5;
            campo(g, x, y, c, h, "Data do Documento", b.DataDocumento.ToString("dd/MM/yyyy"));
            campo(g, x + c, y, c, h, "Nº do Documento", b.NumeroDocumento);
            campo(g, x + 2 * c, y, c, h, "Espécie Doc.", b.EspecieDoc);
            campo(g, x + 3 * c, y, c, h, "Aceite", "N");
            campo(g, x + 4 * c, y, c, h, "Data Processamento", DateTime.Now.ToString("dd/MM/yyyy"));
            campo(g, x + esq, y, dir, h, "Nosso Número", b.NossoNumero, true);
            y += h;
            campo(g, x, y, c, h, "Uso do Banco", string.Empty);
            campo(g, x + c, y, c, h, "Carteira", b.Carteira);
            campo(g, x + 2 * c, y, c, h, "Espécie", "R$");
            campo(g, x + 3 * c, y, c, h, "Quantidade", string.Empty);
            campo(g, x + 4 * c, y, c, h, "Valor", string.Empty);
            campo(g, x + esq, y, dir, h, "(=) Valor do Documento", b.Valor.ToString("N2"), true, true);
            y += h;
            double hInstr = compacto ? 4 * h : 5 * h;
            g.DrawRectangle(new XPen(XColors.Black, 0.5), x, y, esq, hInstr);
            g.DrawString("Instruções (texto de responsabilidade do beneficiário)", fonte(5.5), XBrushes.Black, new XRect(x + 2, y + 1, esq - 4, 7), XStringFormats.TopLeft);
            double yi = y + 9;
            foreach (string linha in b.Instrucoes)
            {
                if (yi + 9 > y + hInstr)
                    break;
                g.DrawString(linha, fonte(7), XBrushes.Black, new XRect(x + 2, yi, esq - 4, 9), XStringFormats.TopLeft);
                yi += 9;
            }
            string[] rotulos = compacto
                ? new[] { "(-) Desconto / Abatimento", "(+) Mora / Multa", "(+) Outros Acréscimos", "(=) Valor Cobrado" }
                : new[] { "(-) Desconto / Abatimento", "(-) Outras Deduções", "(+) Mora / Multa", "(+) Outros Acréscimos", "(=) Valor Cobrado" };
            for (int i = 0; i < rotulos.Length; i++)
                campo(g, x + esq, y + i * h, dir, h, rotulos[i], string.Empty);
            y += hInstr;
            double hPagador = compacto ? 28 : 36;
            g.DrawRectangle(new XPen(XColors.Black, 0.5), x, y, w, hPagador);
            g.DrawString("Pagador", fonte(5.5), XBrushes.Black, new XRect(x + 2, y + 1, w - 4, 7), XStringFormats.TopLeft);
            g.DrawString(b.Pagador + " - " + b.PagadorDoc, fonte(8), XBrushes.Black, new XRect(x + 2, y + 8, w - 4, 10), XStringFormats.TopLeft);
            g.DrawString(b.PagadorEndereco, fonte(7), XBrushes.Black, new XRect(x + 2, y + 18, w - 4, 9), XStringFormats.TopLeft);
            if (!compacto && b.Avalista != string.Empty)
                g.DrawString("Sacador / Avalista: " + b.Avalista, fonte(7), XBrushes.Black, new XRect(x + 2, y + 27, w - 4, 9), XStringFormats.TopLeft);
            y += hPagador;
            desenhaCodigoBarras(g, x, y + 4, compacto ? 32 : 37, b.CodigoBarras);
            // The bar code takes 292 pt; the labels go to its right.
            g.DrawString("Ficha de Compensação", fonte(6), XBrushes.Black, new XRect(x + 300, y + 2, w - 300, 8), XStringFormats.TopRight);
            g.DrawString("Autenticação mecânica", fonte(6), XBrushes.Black, new XRect(x + 300, y + 10, w - 300, 8), XStringFormats.TopRight);
        }

        /// <summary>
        /// Booklet slip: stub for the issuer on the left, compact compensation form on the right.
        /// </summary>
        private void desenhaCarne(XGraphics g, double x, double y, DadosBoleto b)
        {
            double w = 130, h = 24;
            g.DrawString(b.Banco, fonte(10, true), XBrushes.Black, new XRect(x, y, w, 16), XStringFormats.BottomLeft);
            double yc = y + 18;
            campo(g, x, yc, w, h, "Vencimento", b.Vencimento.ToString("dd/MM/yyyy"), true, true); yc += h;
            campo(g, x, yc, w, h, "Agência / Código do Beneficiário", b.AgenciaCodigo, true); yc += h;
            campo(g, x, yc, w, h, "Nosso Número", b.NossoNumero, true); yc += h;
            campo(g, x, yc, w, h, "Nº do Documento", b.NumeroDocumento, true); yc += h;
            campo(g, x, yc, w, h, "(=) Valor do Documento", b.Valor.ToString("N2"), true, true); yc += h;
            campo(g, x, yc, w, h, "(=) Valor Cobrado", string.Empty); yc += h;
            campo(g, x, yc, w, 2 * h, "Pagador", b.Pagador);
            g.DrawLine(new XPen(XColors.Black, 0.5) { DashStyle = XDashStyle.Dash }, x + w + 6, y, x + w + 6, y + 255);
            desenhaFicha(g, x + w + 12, y, 555 - w - 12, b, true);
            desenhaCorte(g, x, y + 260, 555);
        }

        /// <summary>
        /// Interleaved 2 of 5 with narrow bars of 0.72 pt and wide bars three times that: start
        /// (narrow bar, narrow space twice), the digit pairs (bars from the first digit, spaces
        /// from the second) and stop (wide bar, narrow space, narrow bar).
        /// </summary>
        private static void desenhaCodigoBarras(XGraphics g, double x, double y, double altura, string codigo)
        {
            const double fino = 0.72, largo = fino * 3;
            string[] padroes = { "nnwwn", "wnnnw", "nwnnw", "wwnnn", "nnwnw", "wnwnn", "nwwnn", "nnnww", "wnnwn", "nwnwn" };
            List<char> sequencia = new List<char>() { 'n', 'n', 'n', 'n' };
            for (int i = 0; i + 1 < codigo.Length; i += 2)
            {
                string barras = padroes[codigo[i] - '0'], espacos = padroes[codigo[i + 1] - '0'];
                for (int k = 0; k < 5; k++)
                {
                    sequencia.Add(barras[k]);
                    sequencia.Add(espacos[k]);
                }
            }
            sequencia.AddRange(new[] { 'w', 'n', 'n' });
            bool barra = true;
            foreach (char largura in sequencia)
            {
                double l = largura == 'w' ? largo : fino;
                if (barra)
                    g.DrawRectangle(XBrushes.Black, x, y, l, altura);
                x += l;
                barra = !barra;
            }
        }

        /// <summary>
        /// TrueType faces for PDFsharp, which reads no system fonts by itself off Windows: Arial on
        /// Windows, else DejaVu Sans or Liberation Sans, else the first TrueType file under
        /// /usr/share/fonts. Every family asked for resolves to these two faces.
        /// </summary>
        private class FonteBoleto : IFontResolver
        {
            public const string Familia = "Boleto";
            private static readonly object trava = new object();
            private readonly string regular, negrito;

            private FonteBoleto(string regular, string negrito)
            {
                this.regular = regular;
                this.negrito = negrito;
            }

            public static void Registra()
            {
                lock (trava)
                {
                    if (GlobalFontSettings.FontResolver is FonteBoleto)
                        return;
                    string windows = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
                    string[][] pares =
                    {
                        new[] { Path.Combine(windows, "arial.ttf"), Path.Combine(windows, "arialbd.ttf") },
                        new[] { "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf", "/usr/share/fonts/truetype/dejavu/DejaVuSans-Bold.ttf" },
                        new[] { "/usr/share/fonts/truetype/liberation/LiberationSans-Regular.ttf", "/usr/share/fonts/truetype/liberation/LiberationSans-Bold.ttf" },
                    };
                    foreach (string[] par in pares)
                    {
                        if (File.Exists(par[0]))
                        {
                            GlobalFontSettings.FontResolver = new FonteBoleto(par[0], File.Exists(par[1]) ? par[1] : par[0]);
                            return;
                        }
                    }
                    string qualquer = Directory.Exists("/usr/share/fonts")
                        ? Directory.GetFiles("/usr/share/fonts", "*.ttf", SearchOption.AllDirectories).OrderBy(f => f).FirstOrDefault()
                        : null;
                    if (qualquer == null)
                        throw new Exception("Nenhuma fonte TrueType encontrada para gerar o PDF dos boletos!");
                    GlobalFontSettings.FontResolver = new FonteBoleto(qualquer, qualquer);
                }
            }

            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                return new FontResolverInfo(isBold ? "boleto-negrito" : "boleto-regular");
            }

            public byte[] GetFont(string faceName)
            {
                return File.ReadAllBytes(faceName == "boleto-negrito" ? negrito : regular);
            }
        }
        #endregion

        #region Remessa
        /// <summary>
        /// Writes the remittance of every registered title under getPath()\Remessa, named by the
        /// bank class from the next remittance sequence, in the issuer's layout (CNAB240 when the
        /// layout name has "240", else CNAB400). The titles move to EM_ANALISE. Returns the file.
        /// </summary>
        public string GeraArquivoRemessa()
        {
            List<titulo> titulos = getTitulos(clientes);
            if (titulos.Count == 0)
                throw new Exception("Nenhum título para gerar o arquivo remessa!");
            int sequencial = tituloDAO.remessaSequencia();
            string pasta = Path.Combine(getPath(), "Remessa");
            Directory.CreateDirectory(pasta);
            string arquivo = Path.Combine(pasta, objBoletoNet.getRemessaNome(sequencial));

            List<string> linhas = objBoletoNet.getTipoArquivo() == global::BoletoNet.TipoArquivo.CNAB240
                ? getRemessa240(sequencial)
                : getRemessa400(sequencial);
            // Remittance files are plain ASCII with CR LF line ends.
            File.WriteAllText(arquivo, string.Join("\r\n", linhas) + "\r\n", Encoding.ASCII);

            tituloDAO.UpdateStatusRemessa(titulos, objCedente);
            setSituacao(titulos, titulo.situacaoTitulo.EM_ANALISE);
            return arquivo;
        }

        /// <summary>
        /// Text field: accents removed, upper case, cut or padded with spaces to n.
        /// </summary>
        private static string alfa(string texto, int n)
        {
            string s = util.getStringNoAccents(texto ?? string.Empty, true, true, false).ToUpper();
            s = new string(s.Select(ch => ch < 32 || ch > 126 ? ' ' : ch).ToArray());
            return s.Length > n ? s.Substring(0, n) : s.PadRight(n);
        }

        private static string brancos(int n)
        {
            return new string(' ', n);
        }

        private static string tipoInscricao(string documento)
        {
            return numero(documento, 14).TrimStart('0').Length > 11 ? "2" : "1";
        }

        /// <summary>
        /// Instruction codes of the bank class, two digits each (00 when absent).
        /// </summary>
        private string getInstrucao(int i)
        {
            List<global::BoletoNet.IInstrucao> lista = objBoletoNet.Instrucoes ?? new List<global::BoletoNet.IInstrucao>();
            return i < lista.Count ? numero(lista[i].Codigo.ToString(), 2) : "00";
        }

        private decimal getJurosDia(titulo t)
        {
            return util.Arredondar(t.Vlr_alterado_t * objBoletoNet.JurosDia / 100, 2);
        }

        /// <summary>
        /// CNAB400 in the layout Bradesco publishes, used for every bank in this plain form:
        /// header (0), one detail (1) per title, trailer (9); 400 columns each, numbered in the
        /// last six.
        /// </summary>
        private List<string> getRemessa400(int sequencial)
        {
            global::BoletoNet.Cedente ced = objBoletoNet.Cedente;
            global::BoletoNet.ContaBancaria conta = ced.ContaBancaria;
            string banco = objBoletoNet.Banco.Codigo.ToString("000");
            List<string> linhas = new List<string>();
            linhas.Add("01REMESSA01" + alfa("COBRANCA", 15) + numero(ced.Codigo, 20) + alfa(ced.Nome, 30) + banco + alfa(objCedente.Banco.ToString(), 15) +
                DateTime.Now.ToString("ddMMyy") + brancos(8) + "MX" + numero(sequencial.ToString(), 7) + brancos(277) + numero("1", 6));

            foreach (cliente c in clientes)
            {
                foreach (titulo t in c.ObjTitulos)
                {
                    string identificacao = "0" + numero(getCarteira(), 3) + numero(conta.Agencia, 5) + numero(conta.Conta, 7) + numero(conta.DigitoConta, 1);
                    string endereco = (c.Endereco_cli + " " + c.Num_end_cli + " " + c.Comp_cli + " " + c.Bairro_cli).Trim();
                    string linha = "1" + "00000" + "0" + "00000" + "0000000" + "0" + identificacao + alfa(t.Cod_t.ToString(), 25) + "000" +
                        (objBoletoNet.Multa > 0 ? "2" : "0") + numero(objBoletoNet.Multa, 4) +
                        numero(t.NossoNumero, 11) + util.DigitoModulo11(numero(t.NossoNumero, 11)).ToString() +
                        numero("0", 10) + "2" + "N" + brancos(10) + " " + "2" + brancos(2) +
                        "01" + alfa(t.Cod_t.ToString(), 10) + t.Dt_vencimento_t.ToString("ddMMyy") + numero(t.Vlr_alterado_t, 13) +
                        "000" + "00000" + numero(objBoletoNet.EspecieDocumento?.Codigo ?? "01", 2) + "N" +
                        (t.Dt_emissao_t == DateTime.MinValue ? DateTime.Now : t.Dt_emissao_t).ToString("ddMMyy") +
                        getInstrucao(0) + getInstrucao(1) + numero(getJurosDia(t), 13) + "000000" + numero("0", 13) + numero("0", 13) + numero("0", 13) +
                        "0" + tipoInscricao(c.Cpf_cli) + numero(c.Cpf_cli, 14) + alfa(c.Razao_social_cli != null && c.Razao_social_cli.Trim() != string.Empty ? c.Razao_social_cli : c.Nome_cli, 40) +
                        alfa(endereco, 40) + brancos(12) + numero(c.Cep_cli, 8) +
                        alfa(objBoletoNet.Avalista == null ? string.Empty : objBoletoNet.Avalista.Nome, 60) + numero((linhas.Count + 1).ToString(), 6);
                    linhas.Add(linha);
                }
            }
            linhas.Add("9" + brancos(393) + numero((linhas.Count + 1).ToString(), 6));
            return linhas;
        }

        /// <summary>
        /// CNAB240 in the FEBRABAN layout: file header, batch header, segments P (title), Q
        /// (payer) and R (fine) per title, batch trailer and file trailer; 240 columns each.
        /// </summary>
        private List<string> getRemessa240(int sequencial)
        {
            global::BoletoNet.Cedente ced = objBoletoNet.Cedente;
            global::BoletoNet.ContaBancaria conta = ced.ContaBancaria;
            global::BoletoNet.Remessa remessa = objBoletoNet.Remessa;
            string banco = objBoletoNet.Banco.Codigo.ToString("000");
            string contaCampos = numero(conta.Agencia, 5) + numero(conta.DigitoAgencia, 1) + numero(conta.Conta, 12) + numero(conta.DigitoConta, 1) + " ";
            string empresa = tipoInscricao(ced.CPFCNPJ);
            List<string> linhas = new List<string>();

            linhas.Add(banco + "0000" + "0" + brancos(9) + empresa + numero(ced.CPFCNPJ, 14) + alfa(ced.Codigo, 20) + contaCampos +
                alfa(ced.Nome, 30) + alfa(objCedente.Banco.ToString(), 30) + brancos(10) + "1" + DateTime.Now.ToString("ddMMyyyy") +
                DateTime.Now.ToString("HHmmss") + numero(sequencial.ToString(), 6) + "087" + "00000" + brancos(20) + brancos(20) + brancos(29));
            linhas.Add(banco + "0001" + "1" + "R" + "01" + brancos(2) + "045" + " " + empresa + numero(ced.CPFCNPJ, 15) + alfa(ced.Codigo, 20) +
                contaCampos + alfa(ced.Nome, 30) + brancos(40) + brancos(40) + numero(sequencial.ToString(), 8) + DateTime.Now.ToString("ddMMyyyy") +
                "00000000" + brancos(33));

            int registro = 0;
            // Both occurrences the bank classes use (entry / registration of titles) are code 01.
            string ocorrencia = "01";
            string tipoDocumento = remessa == null || string.IsNullOrEmpty(remessa.TipoDocumento) ? "1" : remessa.TipoDocumento.Substring(0, 1);
            foreach (cliente c in clientes)
            {
                foreach (titulo t in c.ObjTitulos)
                {
                    DateTime emissao = t.Dt_emissao_t == DateTime.MinValue ? DateTime.Now : t.Dt_emissao_t;
                    decimal juros = getJurosDia(t);
                    linhas.Add(banco + "0001" + "3" + numero((++registro).ToString(), 5) + "P" + " " + ocorrencia + contaCampos +
                        numero(t.NossoNumero, 20) + numero(getCarteira(), 1) + "1" + tipoDocumento + "2" + "2" + alfa(t.Cod_t.ToString(), 15) +
                        t.Dt_vencimento_t.ToString("ddMMyyyy") + numero(t.Vlr_alterado_t, 15) + "00000" + "0" +
                        numero(objBoletoNet.EspecieDocumento?.Codigo ?? "02", 2) + "N" + emissao.ToString("ddMMyyyy") +
                        (juros > 0 ? "1" + t.Dt_vencimento_t.AddDays(1).ToString("ddMMyyyy") : "0" + "00000000") + numero(juros, 15) +
                        "0" + "00000000" + numero("0", 15) + numero("0", 15) + numero("0", 15) + alfa(t.Cod_t.ToString(), 25) + "3" + "00" +
                        (objBoletoNet.DiasBaixaDevolucao > 0 ? "1" : "2") + numero(objBoletoNet.DiasBaixaDevolucao.ToString(), 3) + "09" + numero("0", 10) + " ");

                    string cep = numero(c.Cep_cli, 8);
                    global::BoletoNet.Cedente avalista = objBoletoNet.Avalista;
                    linhas.Add(banco + "0001" + "3" + numero((++registro).ToString(), 5) + "Q" + " " + ocorrencia + tipoInscricao(c.Cpf_cli) +
                        numero(c.Cpf_cli, 15) + alfa(c.Razao_social_cli != null && c.Razao_social_cli.Trim() != string.Empty ? c.Razao_social_cli : c.Nome_cli, 40) +
                        alfa((c.Endereco_cli + " " + c.Num_end_cli + " " + c.Comp_cli).Trim(), 40) + alfa(c.Bairro_cli, 15) + cep.Substring(0, 5) + cep.Substring(5) +
                        alfa(c.Cidade_cli, 15) + alfa(c.Estado_cli, 2) +
                        (avalista == null ? "0" + numero("0", 15) + brancos(40) : tipoInscricao(avalista.CPFCNPJ) + numero(avalista.CPFCNPJ, 15) + alfa(avalista.Nome, 40)) +
                        "000" + brancos(20) + brancos(8));

                    linhas.Add(banco + "0001" + "3" + numero((++registro).ToString(), 5) + "R" + " " + ocorrencia + "0" + "00000000" + numero("0", 15) +
                        "0" + "00000000" + numero("0", 15) +
                        (objBoletoNet.Multa > 0 ? "2" + t.Dt_vencimento_t.AddDays(1).ToString("ddMMyyyy") : "0" + "00000000") + numero(objBoletoNet.Multa, 15) +
                        brancos(10) + brancos(40) + brancos(40) + brancos(20) + "00000000" + "000" + "00000" + "0" + numero("0", 12) + "0" + "0" + "0" + brancos(9));
                }
            }
            // Batch records: its header, the segments and its trailer.
            linhas.Add(banco + "0001" + "5" + brancos(9) + numero((registro + 2).ToString(), 6) + brancos(217));
            linhas.Add(banco + "9999" + "9" + brancos(9) + "000001" + numero((linhas.Count + 1).ToString(), 6) + "000000" + brancos(205));
            return linhas;
        }
        #endregion

        #region Retorno
        /// <summary>
        /// One occurrence of the bank's return file with the title it refers to (null when the
        /// our-number matches no title).
        /// </summary>
        public class TituloRetorno
        {
            public string NossoNumero { get; set; }
            public string Ocorrencia { get; set; }
            public DateTime DataOcorrencia { get; set; }
            public DateTime DataCredito { get; set; }
            public decimal ValorPago { get; set; }
            public cliente Cliente { get; set; }
            public titulo Titulo { get; set; }
            public string Resultado { get; set; }

            public string getDescricaoOcorrencia()
            {
                switch (Ocorrencia)
                {
                    case "02": return "Entrada confirmada";
                    case "03": return "Entrada rejeitada";
                    case "06": return "Liquidação";
                    case "09": return "Baixa";
                    case "17": return "Liquidação após baixa";
                    default: return "Ocorrência " + Ocorrencia;
                }
            }
        }

        private static decimal valorRetorno(string texto)
        {
            decimal v;
            decimal.TryParse(texto.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out v);
            return v / 100;
        }

        private static DateTime dataRetorno(string texto, string formato)
        {
            DateTime d;
            DateTime.TryParseExact(texto.Trim(), formato, CultureInfo.InvariantCulture, DateTimeStyles.None, out d);
            return d;
        }

        /// <summary>
        /// Reads a return file in the layout of the issuer (CNAB240 segments T and U, or CNAB400
        /// details, in the same plain layouts as the remittance) and finds each title through the
        /// bank class's getTituloRetorno.
        /// </summary>
        public List<TituloRetorno> LeArquivoRetorno(string arquivo)
        {
            List<TituloRetorno> lista = new List<TituloRetorno>();
            TituloRetorno atual = null;
            foreach (string linha in File.ReadAllLines(arquivo, Encoding.ASCII))
            {
                if (linha.Length >= 240 && linha.Length < 400 && linha[7] == '3')
                {
                    if (linha[13] == 'T')
                    {
                        atual = new TituloRetorno()
                        {
                            Ocorrencia = linha.Substring(15, 2),
                            NossoNumero = linha.Substring(37, 20).Trim().TrimStart('0'),
                            ValorPago = valorRetorno(linha.Substring(81, 15)),
                        };
                        lista.Add(atual);
                    }
                    else if (linha[13] == 'U' && atual != null)
                    {
                        decimal pago = valorRetorno(linha.Substring(77, 15));
                        if (pago > 0)
                            atual.ValorPago = pago;
                        atual.DataOcorrencia = dataRetorno(linha.Substring(137, 8), "ddMMyyyy");
                        atual.DataCredito = dataRetorno(linha.Substring(145, 8), "ddMMyyyy");
                    }
                }
                else if (linha.Length >= 400 && linha[0] == '1')
                {
                    decimal pago = valorRetorno(linha.Substring(253, 13));
                    lista.Add(new TituloRetorno()
                    {
                        NossoNumero = linha.Substring(70, 11).Trim().TrimStart('0'),
                        Ocorrencia = linha.Substring(108, 2),
                        DataOcorrencia = dataRetorno(linha.Substring(110, 6), "ddMMyy"),
                        ValorPago = pago > 0 ? pago : valorRetorno(linha.Substring(152, 13)),
                        DataCredito = dataRetorno(linha.Substring(295, 6), "ddMMyy"),
                    });
                }
            }
            foreach (TituloRetorno r in lista)
            {
                try
                {
                    r.Cliente = objBoletoNet.getTituloRetorno(r.NossoNumero);
                    r.Titulo = r.Cliente == null ? null : r.Cliente.ObjTitulos.FirstOrDefault();
                    r.Resultado = r.Titulo == null ? "Título não encontrado" : string.Empty;
                }
                catch (Exception ex)
                {
                    r.Resultado = "Nosso número inválido: " + ex.Message;
                }
            }
            return lista;
        }

        /// <summary>
        /// Applies one occurrence to its title: entry confirmed or rejected update the status;
        /// a settlement pays the title through sp_paga_titulo (bank return payment, in the
        /// issuer's currency and reserve, credited on the credit date) and marks it Liquidado.
        /// Other occurrences and titles already paid are only reported.
        /// </summary>
        public void ProcessaRetorno(TituloRetorno r)
        {
            if (r.Titulo == null)
                return;
            titulo t = r.Titulo;
            switch (r.Ocorrencia)
            {
                case "02":
                    tituloDAO.UpdateRetorno(t, titulo.situacaoTitulo.Entrada_confirmada, string.IsNullOrEmpty(t.NossoNumero) ? r.NossoNumero : t.NossoNumero);
                    t.SitTitulo = titulo.situacaoTitulo.Entrada_confirmada;
                    r.Resultado = "Entrada confirmada";
                    break;
                case "03":
                    tituloDAO.UpdateRetorno(t, titulo.situacaoTitulo.Entrada_rejeitada, string.IsNullOrEmpty(t.NossoNumero) ? r.NossoNumero : t.NossoNumero);
                    t.SitTitulo = titulo.situacaoTitulo.Entrada_rejeitada;
                    r.Resultado = "Entrada rejeitada";
                    break;
                case "06":
                case "17":
                    if (t.Situacao == titulo.situacaoFinanceira.Pago)
                    {
                        r.Resultado = "Título já pago";
                        break;
                    }
                    if (objCedente.ObjMoeda == null)
                        throw new Exception("Cedente " + objCedente.Nome_c + " sem moeda para o recebimento!");
                    t.ObjMoeda = objCedente.ObjMoeda;
                    t.ObjCedente = objCedente;
                    t.Dt_pagamento_t = r.DataOcorrencia == DateTime.MinValue ? DateTime.Now : r.DataOcorrencia;
                    t.Dt_credito_t = r.DataCredito == DateTime.MinValue ? t.Dt_pagamento_t : r.DataCredito;
                    t.Vlr_recebido_t = r.ValorPago;
                    t.Tipo_pagamento_t = titulo.tipoPagamento.RetornoBancario.ToString();
                    t.SitTitulo = titulo.situacaoTitulo.Liquidado;
                    tituloDAO.SpPaga(t, objCedente.Cod_reserva, r.Cliente.Nome_cli);
                    tituloDAO.UpdateRetorno(t, titulo.situacaoTitulo.Liquidado, string.IsNullOrEmpty(t.NossoNumero) ? r.NossoNumero : t.NossoNumero);
                    r.Resultado = "Título pago";
                    break;
                default:
                    r.Resultado = r.getDescricaoOcorrencia() + " sem alteração";
                    break;
            }
        }
        #endregion

        #region Email
        /// <summary>
        /// E-mails each registered customer who gets the slips by e-mail, with its PDF attached
        /// (drawn here when SavePDF has not drawn it); those titles move to BOLETO_GERADO. ObjEmail
        /// keeps the result. throwErroFileNotExist makes a missing attachment fail that customer.
        /// </summary>
        public void EnviaEmails(string assunto, string msg, bool throwErroFileNotExist)
        {
            List<cliente> lista = clientes.Where(c => c.Enviar_titulos_email).ToList();
            if (lista.Count == 0)
                throw new Exception("Nenhum cliente com envio de títulos por e-mail!");
            foreach (cliente c in lista)
            {
                if (string.IsNullOrEmpty(c.Anexos) || !File.Exists(c.Anexos))
                    c.Anexos = salvaPDFCliente(c);
            }
            List<titulo> titulos = getTitulos(lista);
            tituloDAO.UpdateStatusPDF(titulos, objCedente);
            setSituacao(titulos, titulo.situacaoTitulo.BOLETO_GERADO);

            objEmail = new ControlerEmail(throwErroFileNotExist);
            objEmail.Enviar(lista, assunto, msg);
        }
        #endregion
    }
}
