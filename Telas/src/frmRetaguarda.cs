/*
 * Builds the back-office main window: a tree of sections on the left and, on the right, a news
 * page, a chart panel, a calendar or a data grid, with one of them visible at a time. Selecting a
 * tree node (treeMenu_AfterSelect) sets up the section: its data object in Negocios, the columns
 * to search, its fixed SQL condition and the entries of the options box. SelectFiltro then
 * assembles a WHERE clause and SelectExecutar loads the grid. Opening, creating and deleting
 * records go through InstanciaForm and AbreTela, which pass the record id and mode to the opened
 * form through the static clsParametros. A form that starts a lookup is parked in objSegundoForm
 * or objTerceiroForm while the tree switches to the target list, and it is reopened once
 * SelecionaItemList sees a row picked. The chart and calendar views query on a worker thread and
 * marshal their results back with Invoke.
 */
using AcessoBD;
using BLL;
using static BLL.privilegios;
using CTRL;
using CustomControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.Calendar;
using TelasComuns;

namespace Telas
{
	/// <summary>
	/// Per-section state lives in instance fields that every tree selection overwrites. Only
	/// filtro_add is public static, so code outside this form can set it, and it lasts until a tree
	/// click or an unknown section clears it.
	/// </summary>
	public class frmRetaguarda : FormCustom
	{
        /// <summary>
        /// Being a const lets the same value serve as the node text in createSubDivision and as a
        /// case label in treeMenu_AfterSelect, so the two always agree.
        /// </summary>
        private const string CONSULTAS_UNIMED = "Consultas";

        /// <summary>
        /// Holds the cell value captured in dtgrdLista_CellBeginEdit. It starts empty, so an edit
        /// that ends without a recorded begin is compared against the empty string.
        /// </summary>
        private string descricao_anterior = string.Empty;

		/// <summary>
		/// The splash call comes before InitializeComponent, so it is on screen while the controls
		/// are built. The news page source is set last, once the WebView control exists.
		/// </summary>
		public frmRetaguarda()
		{
			if (!Configuracao.WELTALOR_FACIL)
			{
				frmSplash.Splash();
			}
			InitializeComponent();
			// If both images are set, the back-office image wins and also turns on the two
			// reseller labels.
			if (Configuracao.revendaMenu != null)
			{
				this.pbRevenda.Image = Configuracao.revendaMenu;
			}
			if (Configuracao.revendaRetaguarda != null)
			{
				this.pbRevenda.Image = Configuracao.revendaRetaguarda;
				// The chained assignment shows both labels at once. splitContainer1_SplitterMoved
				// checks lblWeltalor1.Visible to decide whether the logo panel needs room for
				// them.
				this.lblWeltalor1.Visible = (this.lblWeltalor2.Visible = true);
			}
			// All five views fill the same area. treeMenu_AfterSelect decides which one is
			// visible.
			this.splitContainerDTG.Dock = (this.splitContainerGrafico.Dock = (this.panelEstatisticas.Dock = (this.calendar.Dock = (this.panelNovidades.Dock = DockStyle.Fill))));
			webViewNovidades.Source = new Uri("https://novidades.example/retaguarda-novidades.html");
		}
        /// <summary>
        /// Hooked to the news panel's Resize event in InitializeComponent. Its body is empty, so
        /// the page follows the panel only through the WebView's Fill docking.
        /// </summary>
        private void panelNovidades_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Adds one child under node for each configured client subdivision. Each child copies the
        /// parent's font so it looks like the other section nodes.
        /// </summary>
        private void createSubDivision(TreeNode node, string[] sub)
		{
			// A null list adds no subdivisions, and the consultations node neither: it is added
			// only when "Unimed" is among them (isVELRANOR).
			if (sub == null)
			{
				return;
			}
			foreach (string text in sub)
			{
				// Empty names are skipped, but the index used in treeMenuSelectedSubdivision is
				// still counted over the full array.
				if (!string.IsNullOrEmpty(text))
				{
					node.Nodes.Add(new TreeNode(text)
					{
						NodeFont = node.NodeFont
					});
				}
			}
			// Appends the consultations node under Clientes. treeMenu_AfterSelect matches it by
			// the CONSULTAS_UNIMED text.
			if (Configuracao.isVELRANOR())
			{
				node.Nodes.Add(new TreeNode(frmRetaguarda.CONSULTAS_UNIMED)
				{
					NodeFont = node.NodeFont
				});
			}
		}

		/// <summary>
		/// Fills the client number and the license end date in the status bar, then builds the
		/// client subdivisions under the ndCliente node. Find searches every level, and [0] throws
		/// IndexOutOfRangeException if no node has that name.
		/// </summary>
		private void frmMenu_Load(object sender, EventArgs e)
		{
			this.lblNumCli.Text = Configuracao.usuarioCodigo.ToString();
			this.lblDataLicenca.Text = Configuracao.usuarioDataTermino.ToString("dd/MM/yyyy");
			// Changing the distance raises SplitterMoved, which sizes the logo panel, tree and
			// status items for the current width.
			this.splitContainer1.SplitterDistance++;
			TreeNode[] array = this.treeMenu.Nodes.Find("ndCliente", true);
			this.createSubDivision(array[0], Configuracao.clienteSubdivisao);
		}

		/// <summary>
		/// Shown is raised the first time the form is displayed, so the accountant mail, the login
		/// prompt and any warning appear over the main window and not before it.
		/// </summary>
		private void frmMenu_Shown(object sender, EventArgs e)
		{
			CultureInfo cultureInfo = new CultureInfo("pt-BR");
			DateTimeFormatInfo dateTimeFormat = cultureInfo.DateTimeFormat;
			// Title-cases the pt-BR day name. For example, "segunda-feira" becomes
			// "Segunda-Feira", followed by the current date and time.
			this.lblData.Text = cultureInfo.TextInfo.ToTitleCase(dateTimeFormat.GetDayName(DateTime.Now.DayOfWeek)) + " " + DateTime.Now.ToString();
			// EnviaEmailContador decides whether the automatic mail is due. A failure is only
			// shown in a message, and the rest of startup continues.
			if (Configuracao.EnviaEmailContador())
			{
				try
				{
					// Sends the previous month, taking DateTime.Now minus one month as the
					// reference.
					Retaguarda.EnviaArquivoContador.Envia(true, false, false, true, Configuracao.contadorEmail, string.Empty, DateTime.Now.AddMonths(-1));
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			// Find(...)[0] throws if a node is renamed, so these names must match those set in
			// InitializeComponent.
			TreeNode treeNode = this.treeMenu.Nodes.Find("ndContas", true)[0];
			TreeNode treeNode2 = this.treeMenu.Nodes.Find("ndContasAPagar", true)[0];
			TreeNode treeNode3 = this.treeMenu.Nodes.Find("ndEstatistica", true)[0];
			TreeNode treeNode4 = this.treeMenu.Nodes.Find("ndCalendario", true)[0];
			TreeNode treeNode5 = this.treeMenu.Nodes.Find("ndNotasFiscais", true)[0];
			TreeNode treeNode6 = this.treeMenu.Nodes.Find("ndOutros", true)[0];
			// Two nodes are named ndMovimento: the Movimento parent and the Movimentos child under
			// Outros. The searches further down that run only under Outros reach the child.
			TreeNode treeNode7 = this.treeMenu.Nodes.Find("ndMovimento", true)[0];
			// The WELTALOR_FACIL mode strips the fiscal, accounts, recipe and packaging sections
			// and hides several toolbar buttons. It returns before login, so privilege trimming
			// never runs in that mode.
			if (Configuracao.WELTALOR_FACIL)
			{
				treeNode4.Remove();
				treeNode.Remove();
				treeNode2.Remove();
				treeNode5.Remove();
				this.treeMenu.Nodes.Find("ndReceita", true)[0].Remove();
				this.treeMenu.Nodes.Find("ndEmbalagem", true)[0].Remove();
				this.treeMenu.Nodes.Find("ndEmbComp", true)[0].Remove();
				this.treeMenu.Nodes.Find("nodeUnidadeEmbalagem", true)[0].Remove();
				this.treeMenu.Nodes.Find("nodeUnidadeVenda", true)[0].Remove();
				treeNode6.Nodes.Find("ndCentroCusto", true)[0].Remove();
				treeNode6.Nodes.Find("ndClassif", true)[0].Remove();
				treeNode6.Nodes.Find("ndCedente", true)[0].Remove();
				treeNode6.Nodes.Find("ndReserva", true)[0].Remove();
				treeNode6.Nodes.Find("ndEstados", true)[0].Remove();
				// Because this search runs only under Outros, it removes the Movimentos child and
				// leaves the top-level Movimento parent, which has the same name.
				treeNode6.Nodes.Find("ndMovimento", true)[0].Remove();
				this.btnFiltro.Visible = (this.ckbFiltrado.Visible = (this.btnEmitirBoletos.Visible = (this.btnLicenca.Visible = (this.btnPesquisas.Visible = false))));
				return;
			}
			// Nodes are removed only when the login for AcessarRetaguarda succeeds. Each removal
			// depends on one privilege of the logged-in user.
			if (CustomControls.frmLogin.logout(privilegiosIndex.AcessarRetaguarda))
			{
				// verificaDadosUsuario runs only after the login succeeds. The rest of this block
				// reads the logged-in user from frmLogin.ObjCliente.
				frmCliente.verificaDadosUsuario();
				this.lblFunc.Text = string.Concat(new string[]
				{
					"Func: ",
					CustomControls.frmLogin.ObjCliente.Cod_cli.ToString(),
					" - ",
					CustomControls.frmLogin.ObjCliente.Nome_cli
				});
				if (!CustomControls.frmLogin.ObjCliente.getPrivilegio(privilegiosIndex.RelatCalendario))
				{
					treeNode4.Remove();
				}
				if (!CustomControls.frmLogin.ObjCliente.getPrivilegio(privilegiosIndex.RelatEstatisticas))
				{
					treeNode3.Remove();
				}
				// RelatContas governs both account lists, so Contas and Contas a Pagar are removed
				// together.
				if (!CustomControls.frmLogin.ObjCliente.getPrivilegio(privilegiosIndex.RelatContas))
				{
					treeNode.Remove();
					treeNode2.Remove();
				}
				// treeNode7 and treeNode5 are parent nodes, so removing them also takes their
				// children: the cash registers and account lists, and every invoice list.
				if (!CustomControls.frmLogin.ObjCliente.getPrivilegio(privilegiosIndex.EntradaNFe))
				{
					treeNode7.Remove();
					treeNode5.Remove();
				}
				// The warning text comes from Configuracao.adminUser.message_pdv and is shown only
				// after a successful login.
				if (Configuracao.showMessagePDV())
				{
					ReportaUsuario.ShowAviso("Aviso", Configuracao.adminUser.message_pdv);
				}
			}
		}

		/// <summary>
		/// tlsMenu is not docked, so its width follows the form here. The statistics charts are
		/// resized in the same pass.
		/// </summary>
		private void frmMenu_SizeChanged(object sender, EventArgs e)
		{
			this.tlsMenu.Size = new Size(base.Width, this.tlsMenu.Height);
			this.setChartSize();
		}

		/// <summary>
		/// Returns what verificarPrivilegio decides for one privilege. The report cases in
		/// btnExe_Click break without opening anything when it is false.
		/// </summary>
		private bool Permisao(privilegiosIndex privilegio)
		{
			return CustomControls.frmLogin.verificarPrivilegio(privilegio);
		}

		private void btnSair_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show("Tem certeza que deseja sair?", "Aviso", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				base.Close();
			}
		}

		/// <summary>
		/// Refreshes the shared selection in clsParametros before opening, so the edit form sees
		/// the rows that are selected now and not those of an earlier action.
		/// </summary>
		private void btnAbrir_Click(object sender, EventArgs e)
		{
			this.MontaCondicaoSelecionados();
			this.AbreAlteracao();
		}

		/// <summary>
		/// Opens a blank record form for the current section under the section's privilege.
		/// </summary>
		private void btnIncluir_Click(object sender, EventArgs e)
		{
			this.AbreCadastro(null, this.privilegio);
		}

		/// <summary>
		/// Deletes through the section's data object, using the id in column 0. Afterwards
		/// treeMenu_AfterSelect is called with null arguments, which works because it reads only
		/// treeMenu.SelectedNode. That call rebuilds the section, clearing the search text and the
		/// options.
		/// </summary>
		private void btnExcluir_Click(object sender, EventArgs e)
		{
			if (CustomControls.frmLogin.verificarPrivilegio(this.privilegio))
			{
				// A single row is deleted after confirmation and any error is shown. With several
				// rows, each failure is ignored and only the success count is reported.
				if (this.dtgrdLista.SelectedRows.Count == 1)
				{
					if (MessageBox.Show("Deseja excluir o " + this.lblAtual.Text + " selecionado?!", "Aviso", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						try
						{
							// Column 0 holds the record id, and Delete receives it as text without
							// conversion.
							this.Negocios.Delete(this.dtgrdLista.SelectedRows[0].Cells[0].Value.ToString());
							MessageBox.Show(this.lblAtual.Text + " excluído com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							this.treeMenu_AfterSelect(null, null);
							return;
						}
						catch (Exception ex)
						{
							MessageBoxHelper.Show(ex);
							return;
						}
					}
				}
				else if (MessageBox.Show("Deseja excluir todos os " + this.lblAtual.Text + " selecionados?!", "Aviso", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					int num = 0;
					for (int i = 0; i <= this.dtgrdLista.SelectedRows.Count - 1; i++)
					{
						// Rows with an empty id, such as the placeholder row, are skipped.
						if (this.dtgrdLista.SelectedRows[i].Cells[0].Value != null && this.dtgrdLista.SelectedRows[i].Cells[0].Value.ToString() != string.Empty)
						{
							try
							{
								// Only a true result from Delete counts as a deletion. Exceptions
								// are swallowed so one failed row does not stop the others.
								if (this.Negocios.Delete(this.dtgrdLista.SelectedRows[i].Cells[0].Value.ToString()))
								{
									num++;
								}
							}
							catch
							{
							}
						}
					}
					// Reports the selected count next to the number actually deleted, so failures
					// show up as the difference.
					MessageBox.Show(string.Concat(new string[]
					{
						this.lblRegSelect.Text,
						" registros \r\nExcluidos: ",
						num.ToString()
					}), "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					this.treeMenu_AfterSelect(null, null);
				}
			}
		}

		/// <summary>
		/// The filter form is reused and not recreated, so its fields keep whatever the user typed
		/// last time. AbreTela leaves it undisposed for that reason.
		/// </summary>
		private void btnFiltro_Click(object sender, EventArgs e)
		{
			if (this.objFormFiltro != null)
			{
				this.AbreCadastro(this.objFormFiltro, this.privilegio);
			}
		}

		/// <summary>
		/// Opens the selected record in edit mode (1).
		/// </summary>
		private void AbreAlteracao()
		{
			this.AbreAlteracao(1);
		}

		/// <summary>
		/// Stt tells the opened form the mode. 1 opens an existing record, 2 clones it (the
		/// "Clonar" option) and AbreCadastro uses 0 for a new record.
		/// </summary>
		private void AbreAlteracao(int status)
		{
			if (this.SelecionouLista())
			{
				// The record id is passed to the form through clsParametros and not through the
				// constructor.
				clsParametros.Codigo_pesquisado = this.dtgrdLista.SelectedRows[0].Cells[0].Value.ToString();
				clsParametros.Stt = status;
				// InstanciaForm picks the form class from the section text. If it leaves objForm
				// null, nothing opens and no message is shown.
				this.InstanciaForm();
				if (this.objForm != null)
				{
					this.AbreTela(this.privilegio);
					return;
				}
			}
			else
			{
				MessageBox.Show("Nenhum Item selecionado!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// With frmTemp null, the section's own record form is created; otherwise the given form is
		/// used. Stt 0 tells the form to start a new record, but Codigo_pesquisado keeps its
		/// previous value.
		/// </summary>
		private void AbreCadastro(Form frmTemp, privilegiosIndex privilegio)
		{
			if (frmTemp == null)
			{
				this.InstanciaForm();
			}
			else
			{
				// The given form replaces objForm, so AbreTela shows it and disposes it after it
				// closes, unless it is the section's filter form.
				this.objForm = frmTemp;
			}
			if (this.objForm != null)
			{
				clsParametros.Stt = 0;
				this.AbreTela(privilegio);
			}
		}

		/// <summary>
		/// Opens the given form as an edit of id. Callers passing 0 use it as a screen without a
		/// record.
		/// </summary>
		private void AbreTela(int id, Form objForm, privilegiosIndex privilegio)
		{
			clsParametros.Codigo_pesquisado = id.ToString();
			clsParametros.Stt = 1;
			this.objForm = objForm;
			this.AbreTela(privilegio);
		}

		/// <summary>
		/// Shows objForm modally. After it closes, this method either continues a pending lookup or
		/// clears the shared state and reloads the list.
		/// </summary>
		private void AbreTela(privilegiosIndex privilegio)
		{
			// The form is not shown without the privilege, and objForm keeps the instance created
			// for this call.
			if (!CustomControls.frmLogin.verificarPrivilegio(privilegio))
			{
				return;
			}
			// Remembers the section the user came from, so SelecionaItemTree can return to it
			// after a lookup.
			if (this.treeNode == null)
			{
				this.treeNode = this.treeMenu.SelectedNode;
			}
			// ShowDialog blocks until the form closes, so everything below reacts to what the form
			// left in clsParametros.
			this.objForm.ShowDialog();
            // If the closed form started a lookup in another section, it is kept so it can be
            // reopened after a row is picked. A nested product lookup moves the outer form to
            // objTerceiroForm, giving a chain of up to two waiting forms.
            if (clsParametros.Efetuando_psq != clsParametros.Pesquisando.Nada || clsParametros.Pesquisando_produto_especifico)
            {
                // If objSegundoForm is already set and this is not a nested product lookup,
                // neither slot changes, and the earlier waiting form is the one reopened.
                if (this.objSegundoForm == null)
                {
                    this.objSegundoForm = this.objForm;
                }
                else if (clsParametros.Pesquisando_produto_especifico && this.objTerceiroForm == null)
                {
                    this.objTerceiroForm = this.objSegundoForm;
                    this.objSegundoForm = this.objForm;
                }
                // Switches the tree to the section the lookup needs and refreshes its grid.
                this.SelecionaItemTree();
                this.SelectFiltro(null);
                return;
            }
            // No lookup is pending, so the shared parameters are cleared and the current list is
            // reloaded with its selection kept. The closed form is disposed here: left to the
            // finalizer, Mono disposes it on another thread and the program dies in GDI+. The
            // filter form stays for the next filter.
            if (this.objForm != this.objFormFiltro)
                this.objForm.Dispose();
            Inicializa();
            // true keeps the grid selection and also skips the Contas period condition. That
            // condition does not need to be added again, because filtro_final still holds the
            // clause built by the last SelectFiltro.
            SelectExecutar(true);
        }

		/// <summary>
		/// Clears the shared parameters and both waiting-form slots. objForm and treeNode are left
		/// as they are.
		/// </summary>
		private void Inicializa()
		{
			clsParametros.Initialize();
			this.objSegundoForm = null;
			this.objTerceiroForm = null;
		}

		/// <summary>
		/// Maps the selected section's text to a new form instance in objForm. If a form's
		/// constructor throws, the exception is shown and objForm keeps its previous value, because
		/// the assignment never runs.
		/// </summary>
		public void InstanciaForm()
		{
			try
			{
				string text = this.selecionado;
                // Case labels must match the node texts set in InitializeComponent exactly,
                // accents included, because selecionado is copied from the node's Text.
                switch (text)
                {
                    case "Embalagem Compra":
                        this.objForm = new frmEmbalagemCompra();
                        break;
                    case "Grupo":
                        this.objForm = new frmGrupo();
                        break;
                    case "Moedas":
                        this.objForm = new frmMoeda();
                        break;
                    case "Comandas":
                        this.objForm = new frmComandas();
                        break;
                    case "Embalagens":
                        this.objForm = new frmEmbalagem();
                        break;
                    // Funcionários and Fornecedores reuse the client form, with its check boxes
                    // preset to the other role.
                    case "Funcionários":
                        {
                            frmCliente frmCliente = new frmCliente()
                            {
                                Ckb_cliente = false,
                                Ckb_funcionario = true
                            };
                            this.objForm = frmCliente;
                            break;
                        }
                    case "Clientes":
                        this.objForm = new frmCliente();
                        break;
                    case "Fornecedores":
                        {
                            frmCliente frmCliente2 = new frmCliente()
                            {
                                Ckb_cliente = false,
                                Ckb_fornecedor = true
                            };
                            this.objForm = frmCliente2;
                            break;
                        }
                    case "Produtos Específicos":
                        this.objForm = new frmProduto();
                        break;
                    case "Perguntas":
                        this.objForm = new frmPergunta();
                        break;
                    case "Receitas":
                        this.objForm = new frmReceita();
                        break;
                    case "Entrada NFe":
                        this.objForm = new frmEntradaNotaFiscal();
                        break;
                    case "NFe":
                        this.objForm = new frmNotaFiscalEletronica(false);
                        break;
                    case "Inutilização NFe":
                        this.objForm = new frmNotaFiscalEletronicaInut(false);
                        break;
                    // Pending invoices open in the same NFCe form as authorized ones, and only
                    // their list filter differs.
                    case "Pendentes":
                    case "NFCe":
                        this.objForm = new frmNotaFiscalEletronica(true);
                        break;
                    case "Inutilização NFCe":
                        this.objForm = new frmNotaFiscalEletronicaInut(true);
                        break;
                    // Both account lists share frmConta. What differs between them is the data
                    // object set in treeMenu_AfterSelect.
                    case "Contas":
                    case "Contas a Pagar":
                        this.objForm = new frmConta();
                        break;
                    case "Cedente":
                        this.objForm = new frmCedente();
                        break;
                    // Both cash-register lists open the same conference form. Only their list
                    // condition differs.
                    case "Caixas":
                    case "Caixas não conferidos":
                        this.objForm = new frmConferenciaCaixa();
                        break;
                    case "Estados":
                        this.objForm = new frmEstado();
                        break;
                    default:
                        // Subdivision nodes under Clientes open the client form. Any other unknown
                        // text leaves objForm null, so nothing opens.
                        if (!treeMenuSelectedSubdivision(true)) this.objForm = null;
                        break;
                }
			}
			catch (Exception ex)
			{
				MessageBoxHelper.Show(ex);
			}
		}

		/// <summary>
		/// Runs Exportar through MessageBoxHelper.Aguarde, passing a callback that receives null on
		/// success or the exception on failure.
		/// </summary>
		private void SiteMercado()
		{
			CTRL.SiteMercado site = new CTRL.SiteMercado();
			MessageBoxHelper.Aguarde(site, () => site.Exportar(), delegate(Exception ex)
			{
				if (ex == null)
				{
					MessageBoxHelper.ShowAviso("Arquivo exportado com sucesso!");
					return;
				}
				MessageBoxHelper.Show(ex);
			});
			MessageBoxHelper.ShowAviso("Arquivo criado com sucesso!");
		}

		/// <summary>
		/// Runs the entry chosen in cbOpcoes. MontaCondicaoSelecionados runs first, so each case
		/// can read the current selection from clsParametros: Condicao_selecionados,
		/// ListaSelecionados, Codigo_pesquisado and Descricao_pesquisada.
		/// </summary>
		private void btnExe_Click(object sender, EventArgs e)
		{
			this.MontaCondicaoSelecionados();
			// TrimStart with an empty array trims leading white space, so indented entries such as
			// "   NCM" match "NCM". Trailing spaces are kept, so "Extrato " and "Extrato", or
			// "Pagas " and "Pagas", are different options with different reports.
			string text = this.cbOpcoes.Text.TrimStart(new char[0]);
			switch (text)
			{
			case "Exportar Site Mercado":
				this.SiteMercado();
				break;
			case "Importar clientes CSV":
				// The argument to frmFromExcel.Show picks what is imported: 0 for the client
				// entry, 1 for the product entry.
				frmFromExcel.Show(0);
				break;
			case "Importar produtos CSV":
				frmFromExcel.Show(1);
				break;
			case "Analise de custo":
				// Forms handed to AbreCadastro open in mode 0 under the named privilege and are
				// disposed when they close.
				this.AbreCadastro(new frmAnaliseReceita(), privilegiosIndex.Receita);
				break;
			case "Baixa estoque":
				// This case checks Receita itself, because it calls the data layer directly
				// instead of opening a form. It reports either success or the exception.
				if (!CustomControls.frmLogin.verificarPrivilegio(privilegiosIndex.Receita)) break;
				try
				{
					receitaDAO.baixaReceitaVendaCancelamento();
					MessageBoxHelper.ShowAviso("Estoque baixado com sucesso!");
				}
				catch (Exception ex)
				{
					MessageBoxHelper.Show(ex);
				}
				break;
			case "Comissões":
				if (!Permisao(privilegiosIndex.RelatResultado)) break;
				// Each frmRelatorio number picks one report. The case text only decides which
				// number is passed.
				new frmRelatorio(26).ShowDialog();
				break;
			case "Serviço garçom":
				if (!Permisao(privilegiosIndex.RelatResultado)) break;
				new frmRelatorio(27).ShowDialog();
				break;
			case "Entradas por fornecedor":
				if (!Permisao(privilegiosIndex.RelatResultado)) break;
				new frmRelatorio(41).ShowDialog();
				break;
			case "Importar Arquivo Unimed":
				{
					OpenFileDialog openFileDialog = new OpenFileDialog();
					// Cancelling the file dialog leaves without importing anything.
					if (openFileDialog.ShowDialog() != DialogResult.OK) break;
					try
					{
						// The import gets the chosen file and Configuracao.tituloFatorModerador.
						// Afterwards the consultations with no linked client are counted for the
						// success message.
						consultaUnimedDAO.import(openFileDialog.FileName, Configuracao.tituloFatorModerador);
						DataTable consultasSemClientes = consultaUnimedDAO.getConsultasSemClientes();
						if (consultasSemClientes.Rows.Count == 0)
							ReportaUsuario.ShowAviso(string.Empty, "Importação realizada com sucesso!");
						else
							ReportaUsuario.ShowAviso(string.Empty, "Importação realizada com sucesso!\r\n\r\nExistem " + consultasSemClientes.Rows.Count + " consultas sem vinculo aos clientes!");
					}
					catch (Exception ex)
					{
						ReportaUsuario.Show(ex);
					}
					break;
				}
			case "Aniversáriantes":
				{
					frmCapturaInfo frmCapturaInfo = new frmCapturaInfo("Mês de Aniversário");
					frmCapturaInfo.ShowDialog();
					int mes;
					// A month that does not parse is ignored. The number is appended to the query
					// as typed.
					if (frmCapturaInfo.Confirma && int.TryParse(frmCapturaInfo.Texto, out mes))
					{
						// SelectFiltro appends this after the section's own conditions. For
						// example, in Clientes with no search text and month 3 the clause becomes
						// " WHERE cliente_cli = 1 AND MONTH(dt_nasci_cli) = 3".
						this.SelectFiltro("MONTH(dt_nasci_cli) = " + mes);
					}
					break;
				}
			case "Etiquetas Clientes":
				this.AbreCadastro(new frmEtiquetaCliente(), privilegiosIndex.CLIENTE_ver);
				break;
			case "Enviar email":
				this.AbreCadastro(new frmMalaDireta(), privilegiosIndex.CLIENTE_ver);
				break;
			case "Valor entrega X bairro":
				{
					frmBairrosAdm frmBairrosAdm = new frmBairrosAdm();
					frmBairrosAdm.ShowDialog();
					break;
				}
			case "Histórico":
				if (!Permisao(privilegiosIndex.RelatCorrentista)) break;
				new frmRelatorio(0).ShowDialog();
				break;
			case "Extrato":
				if (!Permisao(privilegiosIndex.RelatCorrentista)) break;
				new frmRelatorio(8).ShowDialog();
				break;
			case "Produtos":
				if (!Permisao(privilegiosIndex.RelatCorrentista)) break;
				new frmRelatorio(1).ShowDialog();
				break;
			case "Produtos agrupados":
				if (!Permisao(privilegiosIndex.RelatCorrentista)) break;
				new frmRelatorio(4).ShowDialog();
				break;
			case "Reimprimir fechamentos":
				if (!SelecionouLista()) break;
				// Condicao_selecionados is the parenthesized id list built at the start of this
				// method.
				ControlerImpressao.imprimeFechamentoCaixa(clsParametros.Condicao_selecionados);
				break;
			case "Enviar email dos fechamentos":
				if (!SelecionouLista()) break;
				frmRelatorio.CaixaFechamentoAcoes(clsParametros.Condicao_selecionados, false);
				break;
			case "Exportar para excel":
				ExportaParaExcel();
				break;
			case "Liberar":
				if (!SelecionouLista()) break;
				((comandaDAO)this.Negocios).liberar(clsParametros.Condicao_selecionados);
				// The query is rerun so the freed comandas show their new state.
				SelectFiltro(null);
				break;
			case "Liberar Catraca":
				{
					frmCapturaInfo frmCapturaInfo = new frmCapturaInfo("Comanda");
					frmCapturaInfo.ShowDialog();
					// Only a non-empty comanda number is sent to the turnstile.
					if (frmCapturaInfo.Texto != string.Empty)
						Perifericos.Catraca.xmlCatraca(frmCapturaInfo.Texto, "L");
					break;
				}
			case "Lista de produtos":
				new frmRelatorio(20).ShowDialog();
				break;
			case "Estoque":
				new frmRelatorio(21).ShowDialog();
				break;
			case "Estoque <= Mínimo":
				new frmRelatorio(22).ShowDialog();
				break;
			case "Estoque entradas e saídas":
				new frmRelatorio(40).ShowDialog();
				break;
			case "Inventário":
				new frmRelatorio(43).ShowDialog();
				break;
			case "Alterações em massa":
				// AbreTela with id 0 sets mode 1 and code "0", so the bulk-change form opens
				// without a record, under the Produto privilege.
				this.AbreTela(0, new frmProdutoAltMassa(), privilegiosIndex.Produto);
				break;
			case "Vendas por movimento":
				new frmRelatorio(23).ShowDialog();
				break;
			case "Vendas por grupo":
				new frmRelatorio(25).ShowDialog();
				break;
			case "Vendas sem serviço":
				new frmRelatorio(42).ShowDialog();
				break;
			case "Clonar":
				// Mode 2 opens the selected product in the form as a copy.
				this.AbreAlteracao(2);
				break;
			case "Etiquetas":
				this.AbreCadastro(new frmEtiquetaUnidade(), privilegiosIndex.Funcionario);
				break;
			case "NCM":
				{
					// The NCM, ST and Grupo bulk changes need a selection, the Produtos privilege
					// and a confirmation before asking for the new value. An empty answer changes
					// nothing.
					if (!SelecionouLista() || !Permisao(privilegiosIndex.Produto) || MessageBox.Show("Tem certeza que deseja alterar o NCM de todos os produtos selecionados?", "Aviso", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
						break;
					frmCapturaInfo frmCapturaInfo = new frmCapturaInfo("NCM");
					frmCapturaInfo.ShowDialog();
					if (frmCapturaInfo.Texto != string.Empty)
					{
						// AlteraNCM receives the typed value and the IN list of the selected ids.
						// The list is reloaded afterwards to show the change.
						produtoDAO.AlteraNCM(frmCapturaInfo.Texto, clsParametros.Condicao_selecionados);
						SelectFiltro(null);
					}
					break;
				}
			case "ST ECF":
				{
					if (!SelecionouLista() || !Permisao(privilegiosIndex.Produto) || MessageBox.Show("Tem certeza que deseja alterar a Situação Tributária de todos os produtos selecionados?", "Aviso", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
						break;
					frmCapturaInfo frmCapturaInfo = new frmCapturaInfo("ST");
					frmCapturaInfo.ShowDialog();
					if (frmCapturaInfo.Texto != string.Empty)
					{
						produtoDAO.AlteraST(frmCapturaInfo.Texto, clsParametros.Condicao_selecionados);
						SelectFiltro(null);
					}
					break;
				}
			case "Grupo":
				{
					if (!SelecionouLista() || !Permisao(privilegiosIndex.Produto) || MessageBox.Show("Tem certeza que deseja alterar o Grupo de todos os produtos selecionados?", "Aviso", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
						break;
					frmCapturaInfo frmCapturaInfo = new frmCapturaInfo("Código Grupo");
					frmCapturaInfo.ShowDialog();
					if (frmCapturaInfo.Texto != string.Empty)
					{
						produtoDAO.AlteraGrupos(frmCapturaInfo.Texto, clsParametros.Condicao_selecionados);
						SelectFiltro(null);
					}
					break;
				}
			case "Impostos itens lançados":
				if (!SelecionouLista() || !Permisao(privilegiosIndex.Produto) || MessageBox.Show("Tem certeza que deseja alterar os IMPOSTOS de todos os itens lançados?", "Aviso", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					break;
				// Unlike the three cases above, this one asks for no value and acts on the
				// selected ids alone.
				produtoDAO.AlteraImpostosItens(clsParametros.Condicao_selecionados);
				SelectFiltro(null);
				break;
			case "Gerar Lançamento":
				{
					frmMovimentoReserva movimentoReserva = new frmMovimentoReserva();
					movimentoReserva.ShowDialog();
					break;
				}
			case "Extrato ":
				if (!SelecionouLista()) break;
				// Only the first selected row is used. Its id goes into clsParametros, where the
				// report reads it.
				clsParametros.Codigo_pesquisado = this.dtgrdLista.SelectedRows[0].Cells[0].Value.ToString();
				// Code "1" needs OperarContas and every other code needs OperaOutrasReservas. Both open the
				// same report.
				if (clsParametros.Codigo_pesquisado == "1" && Permisao(privilegiosIndex.OperarContas))
				{
					new frmRelatorio(2).ShowDialog();
				}
				else if (clsParametros.Codigo_pesquisado != "1" && Permisao(privilegiosIndex.OperaOutrasReservas))
				{
					new frmRelatorio(2).ShowDialog();
				}
				break;
			case "Notas por Data":
				new frmRelatorio(3).ShowDialog();
				break;
			case "Duplicar Nota":
				if (!SelecionouLista()) break;
				// DuplicarNota takes the Codigo_pesquisado left by MontaCondicaoSelecionados,
				// which is the id of the first selected row.
				new nfeDAO().DuplicarNota(clsParametros.Codigo_pesquisado);
				SelectFiltro(null);
				break;
			case "NFe por data":
				if (!Permisao(privilegiosIndex.RelatFiscal)) break;
				// This report and the account and title reports down to Pagamento Rápido open with
				// Show instead of ShowDialog, so this window stays usable while they are open.
				new frmRelatorio(34).Show();
				break;
			case "Pagas ":
				if (!Permisao(privilegiosIndex.RelatContas)) break;
				new frmRelatorio(32).Show();
				break;
			case "Recebidos ":
				if (!Permisao(privilegiosIndex.RelatTitulos)) break;
				new frmRelatorio(33).Show();
				break;
			case "Todos por vencimento ":
				if (!Permisao(privilegiosIndex.RelatTitulos)) break;
				new frmRelatorio(45).Show();
				break;
			case "Contas pagas":
				if (!Permisao(privilegiosIndex.RelatContas)) break;
				new frmRelatorio(28).Show();
				break;
			case "Todas por emissão":
				if (!Permisao(privilegiosIndex.RelatContas)) break;
				new frmRelatorio(10).Show();
				break;
			case "Todas por vencimento":
				if (!Permisao(privilegiosIndex.RelatContas)) break;
				new frmRelatorio(11).Show();
				break;
			case "Pagas":
				if (!Permisao(privilegiosIndex.RelatContas)) break;
				new frmRelatorio(12).Show();
				break;
			case "Não pagas":
				if (!Permisao(privilegiosIndex.RelatContas)) break;
				new frmRelatorio(13).Show();
				break;
			case "Vencidas":
				if (!Permisao(privilegiosIndex.RelatContas)) break;
				new frmRelatorio(14).Show();
				break;
			case "Pagamento Rápido":
				// Pays every selected installment through ListaSelecionados and then reloads so
				// the list reflects the payment.
				if (!SelecionouLista() || !Permisao(privilegiosIndex.OperarContas) || MessageBox.Show("Confirma o pagamento das parcelas selecionadas?", "Confirma", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes)
					break;
				// baixaItens receives the id and description list built by
				// MontaCondicaoSelecionados. It holds only rows with a non-empty id.
				contaDAO.baixaItens(clsParametros.ListaSelecionados);
				MessageBox.Show("Contas pagas com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				SelectFiltro(null);
				break;
			case "Todos por emissão":
				if (!Permisao(privilegiosIndex.RelatTitulos)) break;
				// The title reports from here on open with ShowDialog and block this window until
				// they close.
				new frmRelatorio(15).ShowDialog();
				break;
			case "Todos por vencimento":
				if (!Permisao(privilegiosIndex.RelatTitulos)) break;
				new frmRelatorio(16).ShowDialog();
				break;
			case "Recebidos":
				if (!Permisao(privilegiosIndex.RelatTitulos)) break;
				new frmRelatorio(17).ShowDialog();
				break;
			case "Não recebidos":
				if (!Permisao(privilegiosIndex.RelatTitulos)) break;
				new frmRelatorio(18).ShowDialog();
				break;
			case "Vencidos":
				if (!Permisao(privilegiosIndex.RelatTitulos)) break;
				new frmRelatorio(19).ShowDialog();
				break;
			case "Créditos":
				if (!Permisao(privilegiosIndex.RelatTitulos)) break;
				new frmRelatorio(24).ShowDialog();
				break;
			}
		}

		/// <summary>
		/// Only mouse clicks reset this state. A selection changed by code, as in
		/// SelecionaItemTree, keeps the lookup chain alive.
		/// </summary>
		private void treeMenu_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// A mouse click on the tree breaks any pending lookup chain and drops the external
			// filter.
			this.treeNode = null;
			this.objSegundoForm = null;
			this.objTerceiroForm = null;
			frmRetaguarda.filtro_add = "";
		}

		/// <summary>
		/// Configures the grid for the section named by the selected node's text and runs its first
		/// query. Both arguments go unused, which lets other methods call it with null to rebuild
		/// the current section.
		/// </summary>
		private void treeMenu_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Per-section state is cleared first so no condition, column list, option or flag
			// carries over from the previous section.
			this.filtro_menu_add = (this.colunas_add = string.Empty);
			// The section is keyed by the node's visible text, not its Name, so changing a node's
			// text changes which case runs.
			this.selecionado = this.treeMenu.SelectedNode.Text;
			this.lblAtual.Text = this.selecionado;
			this.txtFiltro.Clear();
			this.cbOpcoes.Items.Clear();
			this.cbOpcoes.Items.Add("Exportar para excel");
			this.cbOpcoes.Text = "Opções";
			this.menuFiltros = new string[0];
			// INICIO and CADASTRA_DGV are set again by the section case below. Filtrado is
			// unchecked, so the row limit applies.
			this.ckbMarcarTodos.Checked = (this.ckbCalculos.Checked = (this.CADASTRA_DGV = (this.INICIO = (this.ckbFiltrado.Checked = false))));
			this.dtgrdLista.EditMode = DataGridViewEditMode.EditProgrammatically;
			string text = this.selecionado;
			switch (text)
			{
			// News returns early and leaves the grid and charts hidden without running a query.
			case "Novidades":
				this.objFormFiltro = null;
				this.Negocios = null;
				this.panelNovidades.Visible = true;
				this.splitContainerDTG.Visible = (this.splitContainerGrafico.Visible = false);
				this.ckbCalculos.Visible = (this.ckbMarcarTodos.Visible = false);
				return;
			case "Estatísticas":
				// INICIO true sends this section to the chart and calendar view. Negocios is
				// cleared, so SelectFiltro and SelectExecutar return early for it.
				this.INICIO = true;
				this.objFormFiltro = null;
				this.Negocios = null;
				this.panelNovidades.Visible = false;
				this.calendar.Visible = false;
				this.panelEstatisticas.Visible = true;
				break;
			case "Calendário":
				this.INICIO = true;
				this.objFormFiltro = null;
				this.Negocios = null;
				this.panelNovidades.Visible = false;
				this.calendar.Visible = true;
				this.panelEstatisticas.Visible = false;
				break;
			// The consultations list is searched by nome_dependente only and offers no entries
			// beyond the Excel export.
			case frmRetaguarda.CONSULTAS_UNIMED:
				this.objFormFiltro = null;
				this.Negocios = new consultaUnimedDAO();
				this.menuFiltros = new string[]
				{
					"nome_dependente"
				};
				break;
			case "Estados":
				this.objFormFiltro = null;
				this.Negocios = new estadoDAO();
				this.menuFiltros = new string[]
				{
					"uf"
				};
				this.privilegio = privilegiosIndex.Produto;
				break;
			case "Grupo":
				this.objFormFiltro = null;
				this.Negocios = new grupoDAO();
				this.menuFiltros = new string[]
				{
					"nome"
				};
				this.opcoesAddGrupo("Relatórios");
				this.cbOpcoes.Items.Add("   Lista de produtos");
				this.cbOpcoes.Items.Add("   Estoque");
				this.cbOpcoes.Items.Add("   Estoque <= Mínimo");
				this.cbOpcoes.Items.Add("   Estoque entradas e saídas");
				this.cbOpcoes.Items.Add("   Inventário");
				this.privilegio = privilegiosIndex.Produto;
				break;
			case "Moedas":
				this.objFormFiltro = null;
				this.Negocios = new moedaDAO();
				this.privilegio = privilegiosIndex.Moeda;
				break;
			case "Comandas":
				this.objFormFiltro = null;
				this.Negocios = new comandaDAO();
				this.cbOpcoes.Items.Add("Liberar");
				if (Configuracao.catraca_possui)
				{
					this.cbOpcoes.Items.Add("Liberar Catraca");
				}
				this.privilegio = privilegiosIndex.Comanda;
				break;
			case "Embalagens":
				this.objFormFiltro = null;
				this.Negocios = new embalagemDAO();
				this.menuFiltros = new string[]
				{
					"desc_emb"
				};
				this.privilegio = privilegiosIndex.Produto;
				break;
			// CADASTRA_DGV together with EditOnEnter makes this a list edited in the grid itself.
			// A blank record row is added and column 1 is saved in CellEndEdit.
			case "Reserva":
				this.objFormFiltro = null;
				this.Negocios = new Reserva();
				this.cbOpcoes.Items.Add("Gerar Lançamento");
				this.cbOpcoes.Items.Add("Extrato ");
				this.CADASTRA_DGV = true;
				this.dtgrdLista.EditMode = DataGridViewEditMode.EditOnEnter;
				this.privilegio = privilegiosIndex.OperarContas;
				break;
			case "Embalagem Compra":
				this.objFormFiltro = null;
				this.Negocios = new embalagemCompraDAO();
				this.menuFiltros = new string[]
				{
					"e.desc_emb_comp",
					"e.ean_emb_comp",
					"e.cod_prod"
				};
				this.privilegio = privilegiosIndex.Produto;
				break;
			// fornecedor = 1 limits the rows to suppliers. colunas_add from Configuracao is passed
			// to Select as its column argument.
			case "Fornecedores":
				this.menuFiltros = new string[]
				{
					"cod_cli",
					"nome_cli",
					"razao_social_cli",
					"cpf_cli"
				};
				this.filtro_menu_add = "fornecedor = 1";
				this.Negocios = new fornecedorDAO();
				this.cbOpcoes.Items.Add("Entradas por fornecedor");
				this.objFormFiltro = null;
				this.colunas_add = Configuracao.colunas_fornecedor;
				this.privilegio = privilegiosIndex.Fornecedor;
				break;
			// Clientes delegates to treeMenuCliente, which the client subdivision nodes also use.
			case "Clientes":
				this.treeMenuCliente();
				break;
			case "Funcionários":
				this.menuFiltros = new string[]
				{
					"cod_cli",
					"nome_cli",
					"razao_social_cli",
					"cpf_cli"
				};
				this.filtro_menu_add = "funcionario = 1";
				this.Negocios = new funcionarioDAO();
				this.treeMenuCliFunc(true);
				this.objFormFiltro = null;
				this.colunas_add = Configuracao.colunas_funcioanrio;
				this.privilegio = privilegiosIndex.Funcionario;
				break;
			case "Produtos Específicos":
				this.treeMenuProduto();
				break;
			case "Perguntas":
				this.objFormFiltro = null;
				this.Negocios = new perguntasDAO();
				this.menuFiltros = new string[]
				{
					"descricao"
				};
				this.privilegio = privilegiosIndex.Produto;
				break;
			case "Receitas":
				this.objFormFiltro = null;
				this.Negocios = new receitaDAO();
				this.menuFiltros = new string[]
				{
					"desc_final_prod"
				};
				this.cbOpcoes.Items.Add("Analise de custo");
				this.cbOpcoes.Items.Add("Baixa estoque");
				this.privilegio = privilegiosIndex.Receita;
				break;
			case "Entrada NFe":
				this.objFormFiltro = null;
				this.Negocios = new NotaFiscal();
				this.menuFiltros = new string[]
				{
					"f.nome_cli"
				};
				this.cbOpcoes.Items.Add("Notas por Data");
				this.privilegio = privilegiosIndex.EntradaNFe;
				break;
			case "NFe":
				this.objFormFiltro = null;
				this.Negocios = new nfeDAO();
				this.cbOpcoes.Items.Add("Duplicar Nota");
				this.cbOpcoes.Items.Add("NFe por data");
				this.menuFiltros = new string[]
				{
					"c.nome_cli"
				};
				this.privilegio = privilegiosIndex.GeraNFe;
				break;
			case "Inutilização NFe":
				this.objFormFiltro = null;
				this.Negocios = new NFeInut();
				this.privilegio = privilegiosIndex.GeraNFe;
				break;
			case "NFCe":
				this.objFormFiltro = null;
				this.Negocios = new nfceDAO();
				this.menuFiltros = new string[]
				{
					"nf.numero"
				};
				// NFCe and Pendentes share the data object and search column. Their opposite
				// status conditions split the notes between the two lists.
				this.filtro_menu_add = "nf.status in ('Autorizada', 'Cancelada', 'Inutilizada')";
				this.privilegio = privilegiosIndex.GeraNFe;
				break;
			case "Pendentes":
				this.objFormFiltro = null;
				this.Negocios = new nfceDAO();
				this.menuFiltros = new string[]
				{
					"nf.numero"
				};
				this.filtro_menu_add = "nf.status not in ('Autorizada', 'Cancelada', 'Inutilizada')";
				this.privilegio = privilegiosIndex.GeraNFe;
				break;
			case "Inutilização NFCe":
				this.objFormFiltro = null;
				this.Negocios = new NFCeInut();
				this.privilegio = privilegiosIndex.GeraNFe;
				break;
			case "Movimentos":
				this.objFormFiltro = null;
				this.Negocios = new clsNegMovimento();
				this.menuFiltros = new string[]
				{
					"desc_tipo_mov"
				};
				this.privilegio = privilegiosIndex.MOV_movimentos;
				break;
			case "Centro de Custo":
				this.objFormFiltro = null;
				this.Negocios = new centroCustoDAO();
				this.cbOpcoes.Items.Add("Contas pagas");
				this.CADASTRA_DGV = true;
				this.dtgrdLista.EditMode = DataGridViewEditMode.EditOnEnter;
				this.privilegio = privilegiosIndex.OperarContas;
				break;
			case "Classificação":
				this.objFormFiltro = null;
				this.Negocios = new contaClassificacaoDAO();
				this.opcoesAddGrupo("Relatório Contas");
				this.cbOpcoes.Items.Add("   Pagas ");
				this.opcoesAddGrupo("Relatório Títulos");
				this.cbOpcoes.Items.Add("   Todos por vencimento ");
				this.cbOpcoes.Items.Add("   Recebidos ");
				this.CADASTRA_DGV = true;
				this.dtgrdLista.EditMode = DataGridViewEditMode.EditOnEnter;
				this.privilegio = privilegiosIndex.OperarContas;
				break;
			case "Caixas":
				// A new filter form is created each time Caixas is selected, so its fields start
				// empty for each selection of the section.
				this.objFormFiltro = new frmFiltroCaixas();
				this.Negocios = new caixaDAO();
				this.menuFiltros = new string[]
				{
					"cli.nome_cli"
				};
				this.cbOpcoes.Items.Add("Reimprimir fechamentos");
				this.cbOpcoes.Items.Add("Enviar email dos fechamentos");
				this.privilegio = privilegiosIndex.RelatCaixa;
				break;
			case "Caixas não conferidos":
				this.Negocios = new caixaDAO();
				this.menuFiltros = new string[]
				{
					"cli.nome_cli"
				};
				this.filtro_menu_add = "c.stt_cx = 1";
				this.cbOpcoes.Items.Add("Fechamento do Caixa");
				this.cbOpcoes.Items.Add("Reimprimir Fechamento");
				this.privilegio = privilegiosIndex.RelatCaixa;
				break;
			// Contas and Contas a Pagar differ only in the data object. treeMenuContas sets the
			// rest, including the 30-day default.
			case "Contas":
				this.Negocios = new contaDAO();
				this.treeMenuContas();
				break;
			case "Contas a Pagar":
				this.Negocios = new contaAPagarDAO();
				this.treeMenuContas();
				break;
			case "Cedente":
				this.objFormFiltro = null;
				this.Negocios = new cedenteDAO();
				this.privilegio = privilegiosIndex.CentroCusto;
				break;
			case "Distâncias":
				this.objFormFiltro = null;
				this.Negocios = new distanciaDAO();
				this.privilegio = privilegiosIndex.CentroCusto;
				break;
			case "Unidade Venda":
				this.objFormFiltro = null;
				this.Negocios = new unidadeVendaDAO();
				this.CADASTRA_DGV = true;
				this.dtgrdLista.EditMode = DataGridViewEditMode.EditOnEnter;
				this.privilegio = privilegiosIndex.Produto;
				break;
			case "Unidade Embalagem":
				this.objFormFiltro = null;
				this.Negocios = new unidadeEmbalagemDAO();
				this.CADASTRA_DGV = true;
				this.dtgrdLista.EditMode = DataGridViewEditMode.EditOnEnter;
				this.privilegio = privilegiosIndex.Produto;
				break;
			// An unknown parent node clears the list, the pending forms and the external filter so
			// no stale data stays on screen.
			default:
				if (!this.treeMenuSelectedSubdivision(false))
				{
					this.cbOpcoes.Items.Clear();
					this.Negocios = null;
					frmRetaguarda.filtro_add = "";
					this.objForm = null;
					this.objSegundoForm = null;
					this.objTerceiroForm = null;
					this.treeNode = null;
					this.objFormFiltro = null;
					this.dtgrdLista.DataSource = null;
					this.lblNumReg.Text = "Nº de Registros: ---";
					this.lblRegSelect.Text = "Selecionados: ---";
				}
				break;
			}
			this.panelNovidades.Visible = false;
			// INICIO switches between the chart and calendar view and the grid view.
			this.splitContainerGrafico.Visible = this.INICIO;
			this.splitContainerDTG.Visible = !this.INICIO;
			if (this.INICIO)
			{
				this.setInicio();
				return;
			}
			// The calculation labels start hidden for each grid section, matching ckbCalculos
			// being unchecked above.
			this.setStatusVisible(false);
			// Sections without a data object, such as group nodes, run no query.
			if (this.Negocios != null)
			{
				this.SelectFiltro(null);
			}
		}
        /// <summary>
        /// Appends a blank line and a dashed header to cbOpcoes. A group name of 40 or more
        /// characters makes the dash count negative, and new string then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void opcoesAddGrupo(string grupo)
        {
            // Blank separator entry placed before each group header.
            this.cbOpcoes.Items.Add(string.Empty);
            // Pads a group header with dashes to 40 characters. For example, "Relatórios" (10
            // characters) plus a space plus 29 dashes gives 40. Headers and the blank spacer match
            // no case in btnExe_Click, so picking them does nothing.
            this.cbOpcoes.Items.Add(grupo + " " + new string('-', 40 - grupo.Length - 1));
        }
		/// <summary>
		/// Sets up the product list. It runs both when the tree node is chosen and when a lookup
		/// switches the tree to that node.
		/// </summary>
		private void treeMenuProduto()
		{
            // A product list opened outside a lookup forgets any form waiting to be reopened.
            if (clsParametros.Efetuando_psq == clsParametros.Pesquisando.Nada)
            {
                objSegundoForm = null;
            }
            this.colunas_add = Configuracao.colunas_produto_especifico;
            // Like Caixas, the product filter form is recreated on each selection and reused only
            // until the section changes.
            this.objFormFiltro = new frmFiltroProdutoEspecifico();
            // The cast gives both branches a common type for the conditional operator.
            this.Negocios = (Configuracao.WELTALOR_FACIL ? (AcessoBD.clsNegocios)new produtoFacilDAO() : new produtoDAO());
            this.menuFiltros = new string[]
            {
				"p.cod_prod",
				"p.cod_aux",
				"p.desc_final_prod"
            };
            this.cbOpcoes.Items.Add("Alterações em massa");
            this.cbOpcoes.Items.Add("Clonar");
            this.cbOpcoes.Items.Add("Etiquetas");
            this.cbOpcoes.Items.Add("Importar produtos CSV");
            // The Site Mercado export is offered only when adminUser is loaded and its ifood flag
            // is set.
            if (Configuracao.adminUser != null && Configuracao.adminUser.ifood)
                this.cbOpcoes.Items.Add("Exportar Site Mercado");
            this.opcoesAddGrupo("Alterar");
            this.cbOpcoes.Items.Add("   NCM");
            this.cbOpcoes.Items.Add("   ST ECF");
            this.cbOpcoes.Items.Add("   Impostos itens lançados");
            this.opcoesAddGrupo("Relatórios");
            this.cbOpcoes.Items.Add("   Vendas por movimento");
            this.cbOpcoes.Items.Add("   Vendas por grupo");
            this.cbOpcoes.Items.Add("   Vendas sem serviço");
            this.privilegio = privilegiosIndex.Produto;
        }

		/// <summary>
		/// Sets up the client list. treeMenuSelectedSubdivision also calls it and then narrows
		/// filtro_menu_add to one subdivision.
		/// </summary>
		private void treeMenuCliente()
		{
			this.menuFiltros = new string[]
			{
				"cod_cli",
				"nome_cli",
				"razao_social_cli",
				"cpf_cli",
				"nome_responsavel"
			};
			this.filtro_menu_add = "cliente_cli = 1";
			this.Negocios = new clienteDAO();
			this.objFormFiltro = null;
			this.colunas_add = Configuracao.colunas_cliente;
			if (Configuracao.isVELRANOR())
			{
				this.cbOpcoes.Items.Add("Importar Arquivo Unimed");
			}
			this.treeMenuCliFunc(false);
			this.privilegio = privilegiosIndex.CLIENTE_ver;
		}

		/// <summary>
		/// With func true, used by Funcionários, the sales reports group is added. Clients get only
		/// the shared entries and report groups.
		/// </summary>
		private void treeMenuCliFunc(bool func)
		{
			this.cbOpcoes.Items.Add("Etiquetas Clientes");
			this.cbOpcoes.Items.Add("Aniversáriantes");
			this.cbOpcoes.Items.Add("Enviar email");
			this.cbOpcoes.Items.Add("Valor entrega X bairro");
			this.cbOpcoes.Items.Add("Importar clientes CSV");
			if (func)
			{
				this.opcoesAddGrupo("Relatório Venda");
				this.cbOpcoes.Items.Add("   Comissões");
				this.cbOpcoes.Items.Add("   Serviço garçom");
			}
			this.opcoesAddGrupo("Relatório Correntista");
			this.cbOpcoes.Items.Add("   Extrato");
			this.cbOpcoes.Items.Add("   Histórico");
			this.cbOpcoes.Items.Add("   Produtos");
			this.cbOpcoes.Items.Add("   Produtos agrupados");
			this.opcoesAddGrupo("Relatório Títulos");
			this.cbOpcoes.Items.Add("   Todos por emissão");
			this.cbOpcoes.Items.Add("   Todos por vencimento");
			this.cbOpcoes.Items.Add("   Recebidos");
			this.cbOpcoes.Items.Add("   Créditos");
			this.cbOpcoes.Items.Add("   Não recebidos");
			this.cbOpcoes.Items.Add("   Vencidos");
		}

		/// <summary>
		/// Callers set Negocios before this runs. Everything else for both account lists is set
		/// here.
		/// </summary>
		private void treeMenuContas()
		{
			this.objFormFiltro = null;
			this.menuFiltros = new string[]
			{
				"f.nome_cli"
			};
			// The text is set before the items so the first query of this section runs with the
			// 30-day condition from SelectCondicaoEspecial.
			this.cbOpcoes.Text = "30 Dias";
			this.cbOpcoes.Items.Add("Pagamento Rápido");
			this.cbOpcoes.Items.Add("30 Dias");
			this.cbOpcoes.Items.Add("60 Dias");
			this.cbOpcoes.Items.Add("90 Dias");
			this.cbOpcoes.Items.Add("Todas");
			this.opcoesAddGrupo("Relatórios");
			this.cbOpcoes.Items.Add("   Todas por emissão");
			this.cbOpcoes.Items.Add("   Todas por vencimento");
			this.cbOpcoes.Items.Add("   Pagas");
			this.cbOpcoes.Items.Add("   Não pagas");
			this.cbOpcoes.Items.Add("   Vencidas");
			this.privilegio = privilegiosIndex.OperarContas;
		}

		/// <summary>
		/// Handles nodes under Clientes that no case in the callers' switches names. With
		/// instanciaForm true it only creates the client form. Otherwise it sets up the client list
		/// narrowed to that subdivision. It returns false for root nodes, for children of other
		/// parents and for names not found in the configuration.
		/// </summary>
		private bool treeMenuSelectedSubdivision(bool instanciaForm)
		{
			if (this.treeMenu.SelectedNode.Parent == null)
			{
				return false;
			}
			if (this.treeMenu.SelectedNode.Parent.Text == "Clientes")
			{
				if (instanciaForm)
				{
					this.objForm = new frmCliente();
					return true;
				}
				// Node text is matched against the configured names. If a name is repeated, the
				// first index wins.
				for (int i = 0; i < Configuracao.clienteSubdivisao.Length; i++)
				{
					if (this.treeMenu.SelectedNode.Text == Configuracao.clienteSubdivisao[i])
					{
						this.treeMenuCliente();
						// The subdivision's position in Configuracao.clienteSubdivisao picks the
						// column. For example, the third entry (i = 2) adds " AND bool2 = 1" to
						// "cliente_cli = 1".
						this.filtro_menu_add = this.filtro_menu_add + " AND bool" + i + " = 1";
						return true;
					}
				}
			}
			return false;
		}

		private void cbOpcoes_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only Contas and Contas a Pagar re-query when the period changes. Other entries run
			// only through btnExe.
			if (this.treeMenu.SelectedNode.Text == "Contas" || this.treeMenu.SelectedNode.Text == "Contas a Pagar")
			{
				string text = this.cbOpcoes.Text;
				if (text == "30 Dias" || text == "60 Dias" || text == "90 Dias" || text == "Todas")
				{
					this.SelectFiltro(null);
				}
			}
		}
		/// <summary>
		/// An empty filter behaves like null, because SelectFiltro skips both.
		/// </summary>
		private void SelectFiltro()
		{
			this.SelectFiltro(string.Empty);
		}

		/// <summary>
		/// Builds filtro_final in a fixed order (text search, section condition, external filter,
		/// caller's condition) and then runs the query. It returns at once when the section has no
		/// data object.
		/// </summary>
		private void SelectFiltro(string filtro)
		{
			if (this.Negocios == null)
			{
				return;
			}
			// Rebuilt from scratch on every query. Without this reset, SelectAdicionaFiltro would
			// keep appending to the previous query's conditions.
			this.filtro_final = string.Empty;
			// The search runs only when text was typed and the section lists searchable columns.
			// Sections with an empty menuFiltros ignore the box.
			if (this.txtFiltro.Text != null && this.txtFiltro.Text != string.Empty && this.menuFiltros.Length > 0)
			{
				// Doubles backslashes first and then single quotes, so the term stays inside the
				// quoted LIKE literal. For example, D'Ávila becomes D''Ávila. Reversing the order
				// would not change quotes, but backslashes must be doubled before anything else
				// adds characters.
				string termo = this.txtFiltro.Text.Replace("\\", "\\\\").Replace("'", "''");
				string[] array = this.menuFiltros;
				for (int i = 0; i < array.Length; i++)
				{
					string text = array[i];
					if (this.filtro_final == string.Empty)
					{
						// Every column in menuFiltros gets one LIKE test on the same term, and the
						// tests are ORed together. For example, {"nome"} with the term "ab" gives
						// " WHERE (nome like '%ab%'". The closing parenthesis is added after the
						// loop.
						this.filtro_final = " WHERE (" + text + " like '%" + termo + "%'";
					}
					else
					{
						this.filtro_final = this.filtro_final + " OR " + text + " like '%" + termo + "%'";
					}
				}
				// The parenthesis keeps the OR group together, so conditions that
				// SelectAdicionaFiltro later joins with AND apply to the whole group and not only
				// to its last column.
				this.filtro_final += ")";
			}
			if (!string.IsNullOrEmpty(this.filtro_menu_add))
			{
				this.SelectAdicionaFiltro(this.filtro_menu_add);
			}
			// The external filter from the filter form applies only while Filtrado is checked and
			// the section has a filter form.
			if (this.ckbFiltrado.Checked && !string.IsNullOrEmpty(frmRetaguarda.filtro_add) && this.objFormFiltro != null)
			{
				this.SelectAdicionaFiltro(frmRetaguarda.filtro_add);
			}
			// The extra condition from a caller, such as the birthday month, is appended last.
			if (!string.IsNullOrEmpty(filtro))
			{
				this.SelectAdicionaFiltro(filtro);
			}
			// false adds the Contas period condition and does not restore any saved selection.
			this.SelectExecutar(false);
		}

		/// <summary>
		/// Loads the grid from Negocios.Select with filtro_final, then sets column widths and
		/// alignment, restores the selection if asked, updates the counters and colors the rows.
		/// Any exception is shown in a message box.
		/// </summary>
		private void SelectExecutar(bool queryIdentica = false)
		{
			if (this.Negocios == null)
			{
				return;
			}
			try
			{
				// On a reload after a form closes, the current selection is saved and then
				// restored at 1311. On a normal query, the Contas period condition is added
				// instead.
				if (queryIdentica)
					dtgrdLista.SaveSelectedRows();
				else
					SelectCondicaoEspecial();

				// A zero or negative configured limit falls back to 1000 rows.
				int limite = Configuracao.retaguardaLimite <= 0 ? 1000 : Configuracao.retaguardaLimite;

				// Mono's grid adds a record for its empty new row as soon as that row is entered,
				// and in a list of one row that add breaks the grid's rows: the lists edited inline
				// get an empty record of their own to type into instead.
				// Once entered, that add outlives every new DataSource, which then shows no new row
				// and takes the last record for it: while the list holds the add (a record pending
				// or added), it is ended from the new row, under a new binding context.
				DataTable anterior = this.dtgrdLista.DataSource as DataTable;
				if (this.dtgrdLista.NewRowIndex >= 0 && anterior != null && (anterior.GetChanges(DataRowState.Added) != null
					|| (anterior.DefaultView.Count > 0 && anterior.DefaultView[anterior.DefaultView.Count - 1].IsNew)))
				{
					if (this.dtgrdLista.CurrentCell == null || this.dtgrdLista.CurrentCell.RowIndex != this.dtgrdLista.NewRowIndex)
						this.dtgrdLista.CurrentCell = this.dtgrdLista[0, this.dtgrdLista.NewRowIndex];
					this.dtgrdLista.BindingContext = new BindingContext();
				}
				// Lists edited inline turn off the grid's own new row, because a blank record is
				// added to the table below instead.
				this.dtgrdLista.AllowUserToAddRows = !this.CADASTRA_DGV;
				this.dtgrdLista.DataSource = null;
				// When the Filtrado box is checked, the query runs with no row limit. Otherwise it
				// is capped with " limit n".
				if (this.ckbFiltrado.Checked)
				{
					// An empty third argument means no limit clause. The limit text starts with a
					// space so it can follow the WHERE clause directly.
					this.dtgrdLista.DataSource = this.Negocios.Select(this.filtro_final, this.colunas_add, string.Empty);
				}
				else
				{
					this.dtgrdLista.DataSource = this.Negocios.Select(this.filtro_final, this.colunas_add, " limit " + limite);
				}
				if (this.CADASTRA_DGV)
					((DataTable)this.dtgrdLista.DataSource).Rows.Add();
				dtgrdLista.setColumnDescW();
				dtgrdLista.setColumnsAlign();
				if (queryIdentica)
					dtgrdLista.LoadSelectedRows();

				// Assumes the result has at least two columns. Column 1 is the one named in the
				// filter label, and column 0 is the record id everywhere in this form.
				this.lblFiltro.Text = this.dtgrdLista.Columns[1].HeaderText + ":";
				// The splitter follows the label width, so the search box starts right after the
				// column name.
				this.splitContainer4.SplitterDistance = this.lblFiltro.Width;
				// Subtracts one for the grid's blank new-row placeholder, which Rows.Count
				// includes.
				this.lblNumReg.Text = "Nº de Registros: " + (this.dtgrdLista.Rows.Count - 1);
				this.SelectColorir();
				// Lists that are edited inline keep the id column locked and only the description
				// in column 1 editable. dtgrdLista_CellEndEdit saves that column.
				if (this.CADASTRA_DGV)
				{
					this.dtgrdLista.ReadOnly = false;
					this.dtgrdLista.Columns[0].ReadOnly = true;
					this.dtgrdLista.Columns[1].ReadOnly = false;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		/// <summary>
		/// Only the Contas period entries add a condition. Any other combo text leaves the query
		/// unchanged.
		/// </summary>
		private void SelectCondicaoEspecial()
		{
			string text = this.cbOpcoes.Text;
			if (text != null)
			{
				if (!(text == "30 Dias"))
				{
					if (!(text == "60 Dias"))
					{
						if (!(text == "90 Dias"))
						{
							if (text != "Todas")
							{
								return;
							}
							// "Todas" is also a date window, just a wide one: 1080 days ahead.
							this.SelectCondicaoEspecial_ContasAPagar(1080);
						}
						else
						{
							this.SelectCondicaoEspecial_ContasAPagar(90);
						}
					}
					else
					{
						// For example, "60 Dias" adds "ci.data_vencimento_ci <
						// ADDDATE(DATE(NOW()), 60)", joined with AND to any search condition.
						this.SelectCondicaoEspecial_ContasAPagar(60);
					}
				}
				else
				{
					this.SelectCondicaoEspecial_ContasAPagar(30);
				}
			}
		}

		private void SelectCondicaoEspecial_ContasAPagar(int dias)
		{
			// Keeps installments due before today plus dias, so overdue ones are always included.
			// For example, with 30 the cutoff is today + 30 days.
			this.SelectAdicionaFiltro("ci.data_vencimento_ci < ADDDATE(DATE(NOW()), " + dias + ")");
		}
		/// <summary>
		/// Runs after each load but colors only the two account lists. Rows in other sections keep
		/// the default style.
		/// </summary>
		private void SelectColorir()
		{
			string text = this.treeMenu.SelectedNode.Text;
			if (text == "Contas" || text == "Contas a Pagar")
			{
				// The grid's new row has null cells, so the null check on column 3 skips it.
				foreach (DataGridViewRow dataGridViewRow in this.dtgrdLista.Rows)
				{
					// Column 3 is the due date and column 5 the payment date. Only unpaid rows,
					// where column 5 is empty, are colored: past due in salmon and due today in
					// green.
					if (dataGridViewRow.Cells[3].Value != null && (dataGridViewRow.Cells[5].Value == null || dataGridViewRow.Cells[5].Value.ToString() == string.Empty))
					{
						// If the date does not parse, valideData becomes DateTime.MinValue, so the
						// row is colored as past due.
						DateTime.TryParse(dataGridViewRow.Cells[3].Value.ToString(), out this.valideData);
						// For example, an unpaid row due yesterday turns salmon, one due today
						// green, and one due tomorrow keeps the default color.
						if (this.valideData < DateTime.Now.Date)
						{
							dataGridViewRow.DefaultCellStyle.BackColor = Color.LightSalmon;
						}
						else if (this.valideData == DateTime.Now.Date)
						{
							dataGridViewRow.DefaultCellStyle.BackColor = Color.LightGreen;
						}
					}
				}
			}
		}

		/// <summary>
		/// Callers pass a bare condition with no WHERE or AND; this method adds the joining word.
		/// </summary>
		public void SelectAdicionaFiltro(string filtro)
		{
			// The first condition opens the WHERE clause and every later one is joined with AND.
			// This relies on filtro_final having been reset to string.Empty at the start of
			// SelectFiltro.
			if (this.filtro_final == string.Empty)
			{
				this.filtro_final = " WHERE " + filtro;
				return;
			}
			// For example, Contas with the search "ab" and 30 Dias gives " WHERE (f.nome_cli like
			// '%ab%') AND ci.data_vencimento_ci < ADDDATE(DATE(NOW()), 30)".
			this.filtro_final = this.filtro_final + " AND " + filtro;
		}

		/// <summary>
		/// Runs on a double click and on Enter in the grid. It decides between finishing a pending
		/// lookup, opening a blank form and opening the selected record.
		/// </summary>
		private void SelecionaItemList()
		{
			if (this.dtgrdLista.SelectedRows.Count > 0)
			{
				this.MontaCondicaoSelecionados();
                // A lookup is pending only while Pesquisando(false) has disabled the tree. Picking
                // a row then re-enables the controls and reopens the waiting form with the
                // selection stored by MontaCondicaoSelecionados.
                if (clsParametros.Efetuando_psq != clsParametros.Pesquisando.Nada && treeMenu.Enabled == false)
				{
					this.txtFiltro.Text = string.Empty;
					this.Pesquisando(true);
                    // Once the inner product lookup finishes, the outer form becomes the one to
                    // reopen and the stack moves back down one level.
                    if (clsParametros.Reabrir_terceiro_form)
                    {
                        clsParametros.Reabrir_terceiro_form = false;
                        clsParametros.Pesquisando_produto_especifico = false;
                        this.objSegundoForm = this.objTerceiroForm;
                        this.objTerceiroForm = null;
                    }
                    // ShowDialog blocks until the waiting form closes. SelecionaItemTree then
                    // either moves on to the next lookup or returns the user to where the chain
                    // started.
                    objSegundoForm.ShowDialog();
					this.SelecionaItemTree();
					return;
				}
				// A row with an empty id is the grid's placeholder row, so activating it opens a
				// blank record form instead of an edit form.
				if (Convert.ToString(this.dtgrdLista.SelectedRows[0].Cells[0].Value) == string.Empty)
				{
					this.AbreCadastro(null, this.privilegio);
					return;
				}
				this.AbreAlteracao();
				return;
			}
			else
			{
				MessageBox.Show("Nenhum Item selecionado!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Publishes the grid selection to clsParametros. The first selected row supplies
		/// Codigo_pesquisado and Descricao_pesquisada, and each selected row with a non-empty id
		/// goes into ListaSelecionados and the IN list. With no valid selection, the condition is
		/// cleared and the code is set to "0".
		/// </summary>
		private void MontaCondicaoSelecionados()
		{
			// A new list replaces the old one on every call, even when nothing is selected.
			clsParametros.ListaSelecionados = new List<selecionado>();
			if (this.SelecionouLista())
			{
				if (this.dtgrdLista.SelectedRows[0].Cells[0].Value != null && this.dtgrdLista.SelectedRows[0].Cells[0].Value.ToString() != string.Empty)
				{
					clsParametros.Codigo_pesquisado = this.dtgrdLista.SelectedRows[0].Cells[0].Value.ToString();
					clsParametros.Descricao_pesquisada = this.dtgrdLista.SelectedRows[0].Cells[1].Value.ToString();
				}
				else
				{
					// A placeholder row in first place gives code "0" and an empty description,
					// the same as no selection.
					clsParametros.Codigo_pesquisado = "0";
					clsParametros.Descricao_pesquisada = "";
				}
				// Condicao_selecionados, ListaSelecionados, Codigo_pesquisado and
				// Descricao_pesquisada are shared through clsParametros, so reports and bulk
				// actions in btnExe_Click read whatever this method left there.
				clsParametros.Condicao_selecionados = "(";
				for (int i = 0; i < this.dtgrdLista.SelectedRows.Count; i++)
				{
					if (this.dtgrdLista.SelectedRows[i].Cells[0].Value != null && this.dtgrdLista.SelectedRows[i].Cells[0].Value.ToString() != string.Empty)
					{
						// Convert.ToInt64 requires column 0 to hold a numeric id for every
						// selected row that isn't empty.
						clsParametros.ListaSelecionados.Add(new selecionado(Convert.ToInt64(this.dtgrdLista.SelectedRows[i].Cells[0].Value.ToString()), this.dtgrdLista.SelectedRows[i].Cells[1].Value.ToString().Trim()));
						clsParametros.Condicao_selecionados = clsParametros.Condicao_selecionados + this.dtgrdLista.SelectedRows[i].Cells[0].Value.ToString() + ", ";
					}
				}
				// Drops the trailing ", " and closes the list. For example, ids 5 and 9 give "(5,
				// 9)". Later callers use this string as an SQL IN list.
				clsParametros.Condicao_selecionados = clsParametros.Condicao_selecionados.Remove(clsParametros.Condicao_selecionados.Length - 2) + ")";
				return;
			}
			clsParametros.Condicao_selecionados = string.Empty;
			clsParametros.Codigo_pesquisado = "0";
			clsParametros.Descricao_pesquisada = "";
		}

		/// <summary>
		/// e false locks the tree, the filter button and the execute button while a lookup waits
		/// for a row. true unlocks them.
		/// </summary>
		public void Pesquisando(bool e)
		{
			this.btnFiltro.Enabled = e;
			this.treeMenu.Enabled = e;
			this.btnExe.Enabled = e;
		}

		/// <summary>
		/// Moves the tree to the list that the pending lookup needs, chosen by
		/// clsParametros.Efetuando_psq. Setting SelectedNode raises AfterSelect, which loads that
		/// list.
		/// </summary>
		public void SelecionaItemTree()
		{
			switch (clsParametros.Efetuando_psq)
			{
			case clsParametros.Pesquisando.Nada:
                // No section lookup is pending, but a nested product lookup still has an outer
                // form waiting, so the product list is selected and flagged to reopen that form.
                if (clsParametros.Pesquisando_produto_especifico && this.objTerceiroForm != null)
                {
                    clsParametros.Reabrir_terceiro_form = true;
                    clsParametros.Efetuando_psq = clsParametros.Pesquisando.ProdutoEspecifico;
                    // Reabrir_terceiro_form tells SelecionaItemList to restore the outer form
                    // after the product is picked.
                    this.treeMenu.SelectedNode = this.treeMenu.Nodes["ndProdutos"].Nodes["ndProdEspc"];
                }
                else
                {
                    // The shared parameters are cleared only when no nested lookup is left.
                    if (!clsParametros.Pesquisando_produto_especifico && this.objTerceiroForm == null)
                    {
                        this.Inicializa();
                    }
                    // Starting from the Produtos or Movimento parent nodes returns to the product
                    // list, because those parent nodes have no list of their own.
                    if (treeNode.Name == "ndProdutos" || treeNode.Name == "ndMovimento")
                    {
                        this.treeNode = this.treeMenu.Nodes["ndProdutos"].Nodes["ndProdEspc"];
                    }
                    // Returning to the starting node raises AfterSelect, so that list is reloaded
                    // with its section settings.
                    this.treeMenu.SelectedNode = this.treeNode;
                    this.treeMenu.Focus();
                    this.dtgrdLista.Focus();
                    return;
                }
				break;
			case clsParametros.Pesquisando.Secao:
				// Each lookup kind maps to one fixed node. The indexers take Name keys, so these
				// names must match those set in InitializeComponent.
				this.treeMenu.SelectedNode = this.treeMenu.Nodes["ndProdutos"].Nodes["ndGrupo"];
				break;
			case clsParametros.Pesquisando.ProdutoEspecifico:
				this.treeMenu.SelectedNode = this.treeMenu.Nodes["ndProdutos"].Nodes["ndProdEspc"];
				break;
			case clsParametros.Pesquisando.Pergunta:
				this.treeMenu.SelectedNode = this.treeMenu.Nodes["ndProdutos"].Nodes["ndPerguntas"];
				break;
			case clsParametros.Pesquisando.Embalagem:
				this.treeMenu.SelectedNode = this.treeMenu.Nodes["ndProdutos"].Nodes["ndEmbalagem"];
				break;
			case clsParametros.Pesquisando.Fornecedor:
				this.treeMenu.SelectedNode = this.treeMenu.Nodes["ndParceiros"].Nodes["ndFornecedor"];
				break;
			case clsParametros.Pesquisando.Funcionario:
				this.treeMenu.SelectedNode = this.treeMenu.Nodes["ndParceiros"].Nodes["ndFucnionario"];
				break;
			case clsParametros.Pesquisando.Cliente:
				this.treeMenu.SelectedNode = this.treeMenu.Nodes["ndParceiros"].Nodes["ndCliente"];
				break;
			case clsParametros.Pesquisando.Comanda:
				this.treeMenu.SelectedNode = this.treeMenu.Nodes["ndOutros"].Nodes["ndComandas"];
				break;
			case clsParametros.Pesquisando.CentroCusto:
				this.treeMenu.SelectedNode = this.treeMenu.Nodes["ndOutros"].Nodes["ndCentroCusto"];
				break;
			case clsParametros.Pesquisando.Movimento:
				this.treeMenu.SelectedNode = this.treeMenu.Nodes["ndOutros"].Nodes["ndMovimento"];
				break;
			case clsParametros.Pesquisando.ContaClassificacao:
				this.treeMenu.SelectedNode = this.treeMenu.Nodes["ndOutros"].Nodes["ndClassif"];
				break;
			case clsParametros.Pesquisando.Moeda:
				this.treeMenu.SelectedNode = this.treeMenu.Nodes["ndOutros"].Nodes["ndFormaPgto"];
				break;
			case clsParametros.Pesquisando.Caixa:
				// Nodes["ndMovimento"] on the root collection can only be the Movimento parent,
				// whose Caixas child holds the cash registers.
				this.treeMenu.SelectedNode = this.treeMenu.Nodes["ndMovimento"].Nodes["ndCaixas"];
				break;
			}
			// Leaves the user in the target list with the tree, filter and execute buttons
			// disabled until a row is picked. SelecionaItemList re-enables them.
			this.txtFiltro.Focus();
			this.Pesquisando(false);
		}

		/// <summary>
		/// Enter runs the search. Other keys only edit the text, and no query runs as the user
		/// types.
		/// </summary>
		private void txtFiltro_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				this.SelectFiltro(null);
			}
		}

		/// <summary>
		/// Enter on the grid does the same as a double click.
		/// </summary>
		private void dtgrdLista_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				this.SelecionaItemList();
			}
		}

		/// <summary>
		/// Saves edits to column 1 of lists edited inline. An empty id inserts and any other id
		/// updates, then the list is reloaded.
		/// </summary>
		private void dtgrdLista_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			if (this.dtgrdLista.CurrentCell == null || this.dtgrdLista.CurrentCell.ColumnIndex != 1)
			{
				return;
			}
			// The row's values are read from its record: Mono's grid reads the cells of the row
			// being added as empty until the edit has ended.
			DataRowView registro = this.dtgrdLista.CurrentRow.DataBoundItem as DataRowView;
			this.descricao_atual = Convert.ToString(registro != null ? registro[1] : this.dtgrdLista.CurrentCell.Value);
			// Nothing is saved when the description is empty or unchanged.
			if (this.descricao_atual == string.Empty || this.descricao_anterior == this.descricao_atual)
			{
				return;
			}
			// An empty id means the placeholder row, so the text is inserted as a new record.
			// Otherwise the row's id is updated.
			if (Convert.ToString(registro != null ? registro[0] : this.dtgrdLista.CurrentRow.Cells[0].Value) == string.Empty)
			{
				// Insert receives only the typed description.
				this.Negocios.Insert(this.descricao_atual);
			}
			else
			{
				this.Negocios.Update(Convert.ToInt32(this.dtgrdLista.CurrentRow.Cells[0].Value.ToString()), this.descricao_atual);
			}
			// Reloading after each save replaces the grid's table, so an inserted record shows
			// with the id the database gave it.
			this.SelectFiltro(null);
		}

		private void dtgrdLista_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			// Mono's grid begins an edit on a typed key whatever its EditMode: the lists not edited
			// inline (EditProgrammatically) refuse it, as on Windows, so typing saves nothing there.
			e.Cancel = !this.CADASTRA_DGV;
			// Keeps the value before editing, so CellEndEdit can skip saves that change nothing.
			this.descricao_anterior = Convert.ToString(this.dtgrdLista.CurrentCell.Value);
		}

		private void dtgrdLista_DoubleClick(object sender, EventArgs e)
		{
			this.SelecionaItemList();
		}

		/// <summary>
		/// The count includes every selected row, the placeholder row among them if it is selected.
		/// </summary>
		private void dtgrdLista_SelectionChanged(object sender, EventArgs e)
		{
			this.lblRegSelect.Text = "Selecionados: " + this.dtgrdLista.SelectedRows.Count;
		}
		/// <summary>
		/// Raised by DataGridViewCustom when its calculated values change.
		/// </summary>
		private void dtgrdLista_CalculationsChange(object sender, EventArgs e)
		{
			// Reflects the grid's calculation mode and formats sum and average with two decimals.
			this.lblQuantidade.Text = "Quantidade: " + dtgrdLista.getCount().ToString();
			// "#,##0.00" follows the current culture; under pt-BR, 1234.5 shows as 1.234,50.
			this.lblSoma.Text = "    Soma: " + dtgrdLista.getSum().ToString("#,##0.00");
			this.lblMedia.Text = "    Média: " + dtgrdLista.getAVG().ToString("#,##0.00");
		}

		/// <summary>
		/// Raised when the left splitter moves, and once from frmMenu_Load, which nudges the
		/// distance.
		/// </summary>
		private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
		{
			// Makes the three left status items span the menu panel, so the counters line up with
			// the start of the list area.
			this.sttMenu.Items[2].Width = this.splitContainer1.SplitterDistance - this.sttMenu.Items[0].Width - this.sttMenu.Items[1].Width + this.splitContainer1.SplitterWidth;
			// The logo keeps a fixed aspect ratio. For example, a 228-pixel width gives ceil(228 ×
			// 0.4812) = 110 pixels of height.
			this.pbRevenda.Size = new Size(this.splitContainer1.Panel1.Width, (int)Math.Ceiling(this.splitContainer1.Panel1.Width * 0.4812));
			// 70 pixels is the two reseller labels together (30 + 40), and it is added only when
			// they are shown.
			this.panelRevenda.Height = this.pbRevenda.Height + (this.lblWeltalor1.Visible ? 70 : 0);
			// The tree takes whatever height the logo panel leaves.
			this.treeMenu.Size = new Size(this.splitContainer1.Panel1.Width, this.splitContainer1.Panel1.Height - this.panelRevenda.Height);
			this.setChartSize();
		}
		private void cbFiltro_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.SelectFiltro(null);
		}

		private void txtFiltro_Enter(object sender, EventArgs e)
		{
			this.txtFiltro.BackColor = Configuracao.cor_enter;
		}

		private void txtFiltro_Leave(object sender, EventArgs e)
		{
			this.txtFiltro.BackColor = Configuracao.cor_leave;
		}

		/// <summary>
		/// Toggling reruns the query. This switches between the limited and the unlimited query and
		/// applies or drops filtro_add.
		/// </summary>
		private void ckbFiltrado_CheckedChanged(object sender, EventArgs e)
		{
			this.SelectFiltro(null);
		}

		private bool SelecionouLista()
		{
			// More than one selected row counts as a selection without checking ids. A single row
			// must have a non-empty id.
			return this.dtgrdLista.SelectedRows.Count > 0 && (this.dtgrdLista.SelectedRows.Count != 1 || (this.dtgrdLista.SelectedRows[0].Cells[0].Value != null && this.dtgrdLista.SelectedRows[0].Cells[0].Value.ToString() != string.Empty));
		}

		/// <summary>
		/// Exports what the grid holds now, so the row limit and the filters in effect apply to the
		/// file.
		/// </summary>
		private void ExportaParaExcel()
		{
			ExportToExcel.saveExcel(this.dtgrdLista);
		}

		/// <summary>
		/// The license is refreshed first, so the status bar shows the new end date.
		/// </summary>
		private void btnLicenca_Click(object sender, EventArgs e)
		{
			Configuracao.atualizaLicenca();
			this.lblDataLicenca.Text = Configuracao.usuarioDataTermino.ToString("dd/MM/yyyy");
		}

		private void btnRealizaBackup_Click(object sender, EventArgs e)
		{
			UtilWinForms.RealizaBackup();
		}

		private void btnParametros_Click(object sender, EventArgs e)
		{
			this.AbreCadastro(new frmParametros(), privilegiosIndex.Parametros);
		}

		private void cbOpcoes_Leave(object sender, EventArgs e)
		{
			// Puts the placeholder text back when the user leaves the box without choosing an
			// entry.
			if (this.cbOpcoes.SelectedIndex < 0)
			{
				this.cbOpcoes.Text = "Opções";
			}
		}

		private void btnSuporteRemoto_Click(object sender, EventArgs e)
		{
			// Starts every TeamViewer.exe found one folder level below the program files path.
			string text = Configuracao.PathProgramFiles() + "\\TeamViewer";
			if (!Directory.Exists(text))
			{
				return;
			}
			using (IEnumerator<string> enumerator = Directory.GetDirectories(text).AsEnumerable<string>().GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					string fileName = enumerator.Current + "\\TeamViewer.exe";
					if (File.Exists(fileName))
					{
						System.Diagnostics.Process.Start(fileName);
					}
				}
			}
		}

		private void btnResultados_Click(object sender, EventArgs e)
		{
			this.AbreCadastro(new frmRelatorio(5), privilegiosIndex.RelatResultado);
		}

		private void btnEnviarContabilidade_Click(object sender, EventArgs e)
		{
			this.AbreCadastro(new frmEnviarContabilidade(), privilegiosIndex.RelatFiscal);
		}

		/// <summary>
		/// Turns the grid's calculation mode on or off and shows or hides the quantity, sum and
		/// average labels to match.
		/// </summary>
		private void ckbCalculos_CheckedChanged(object sender, EventArgs e)
		{
			this.dtgrdLista.setModeCalculo(this.ckbCalculos.Checked);
			this.setStatusVisible(this.ckbCalculos.Checked);
		}

		/// <summary>
		/// Checking selects every row and unchecking clears the selection. SelectionChanged then
		/// updates the count label.
		/// </summary>
		private void ckbMarcarTodos_CheckedChanged(object sender, EventArgs e)
		{
			if (this.ckbMarcarTodos.Checked)
			{
				this.dtgrdLista.SelectAll();
				return;
			}
			this.dtgrdLista.ClearSelection();
		}

		private void setStatusVisible(bool visible)
		{
			// The mark-all and calculation boxes are hidden on the chart and calendar views.
			this.ckbMarcarTodos.Visible = (this.ckbCalculos.Visible = !this.INICIO);
			this.lblQuantidade.Visible = (this.lblSoma.Visible = (this.lblMedia.Visible = visible));
		}

		/// <summary>
		/// Called when the chart or calendar section is selected. It sets the default date range,
		/// then calls btnCalendarRefresh_Click with a null sender so whichever view is visible
		/// refreshes automatically.
		/// </summary>
		private void setInicio()
		{
			// The default window is three days on each side of today, 6 days in all, well under
			// the calendar's limit.
			this.dtCalendarStart.Value = DateTime.Now.AddDays(-3.0);
			this.dtCalendarEnd.Value = DateTime.Now.AddDays(3.0);
			this.btnCalendarRefresh_Click(null, null);
			this.setStatusVisible(false);
			this.lblInicioReceita.BackColor = CalendarItemCuston.ColorReceita();
			this.lblInicioDespesa.BackColor = CalendarItemCuston.ColorDespesa();
			this.lblInicioPago.BackColor = CalendarItemCuston.ColorPago();
		}

		/// <summary>
		/// Sets the calendar's view range and loads its events from inicioDAO in the background.
		/// </summary>
		private void setCalendarRefresh(DateTime start, DateTime end, bool auto)
		{
			// An automatic refresh is skipped when items are already loaded, so returning to the
			// calendar does not re-query. No refresh runs without a logged-in user.
			if ((auto && this.calendar.Items.Count != 0) || !CustomControls.frmLogin.isLoged)
			{
				return;
			}
			try
			{
				// A failure to set the start is ignored. The end assignment below decides whether
				// the range is accepted.
				this.calendar.ViewStart = start;
			}
			catch
			{
			}
			// The calendar rejects a range that is too long. The message gives the 35-day maximum,
			// and the old items are kept.
			try
			{
				this.calendar.ViewEnd = end;
			}
			catch
			{
				MessageBox.Show("Intervalo de datas inválido. Máximo de 35 dias.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			// The items are cleared before the worker starts, so the calendar stays empty until
			// the query returns.
			this.calendar.Items.Clear();
			// The query runs off the UI thread. Items and labels are filled through Invoke because
			// controls may only be touched on the thread that created them.
			Task.Run(delegate
			{
				DataTable eventos = inicioDAO.getEventos(start, end);
				Invoke(new MethodInvoker(() =>
				{
					// When the range is longer than the calendar can show as full days, getItens
					// receives true.
					this.calendar.Items.AddRange(CalendarItemCuston.getItens(this.calendar, eventos, (end.Subtract(start).TotalDays > this.calendar.MaximumFullDays)));
					this.lblNumReg.Text = "Nº de Registros: " + CalendarItemCuston.Count;
					// "0.00" follows the current culture; under pt-BR a balance of 12.5 shows as
					// 12,50.
					this.lblRegSelect.Text = "Saldo: " + CalendarItemCuston.Saldo.ToString("0.00");
					this.inicioLabels();
				}));
			});
		}

		private void setEstatisticasRefresh(DateTime start, DateTime end, bool auto)
		{
			// An automatic refresh is skipped once the ticket chart has data. It is also skipped
			// when nobody is logged in.
			if ((auto && this.chartTicketMedio.DataSource != null) || !CustomControls.frmLogin.isLoged)
			{
				return;
			}
			// The four queries run in sequence on a worker thread. Each setChart call marshals
			// onto the UI thread before binding.
			Task.Run(delegate
			{
				// The four panels fill one after another. A query that throws stops the panels
				// after it from being filled.
				this.setChart1Series(this.chartTicketMedio, pesquisaDAO.painelTicketMedio(start, end), "Dia", "Valor", true);
				this.setChart1Series(this.chartProdutosMaisVendidos, pesquisaDAO.painelProdutos8MaisVendidos(start, end), "Produto", "Quantidade", false);
				this.setChart1Series(this.chartVendasDelFunc, pesquisaDAO.painelVendasPorFunc(start, end), "Funcionario", "Venda", true);
				this.setChart2Series(this.chartEntradaSaida, pesquisaDAO.painelEntradaSaida(start, end), "Data", "Entrada", true, "Saida", true);
			});
		}

		/// <summary>
		/// Binds one series to dt, with x and y taken from the named columns. formatC2 picks
		/// currency labels.
		/// </summary>
		private void setChart1Series(System.Windows.Forms.DataVisualization.Charting.Chart chart, DataTable dt, string xValue, string yValue, bool formatC2)
		{
			// Invoke is required here because this method is called from Task.Run.
			base.Invoke(new MethodInvoker(delegate
			{
				this.setChartSeriesConfig(chart.Series[0], xValue, yValue, formatC2);
				this.setChartConfig(chart, dt);
			}));
		}

		/// <summary>
		/// The two-series variant: both series share the x column and the single data table.
		/// </summary>
		private void setChart2Series(System.Windows.Forms.DataVisualization.Charting.Chart chart, DataTable dt, string xValue, string yValue1, bool formatC21, string yValue2, bool formatC22)
		{
			base.Invoke(new MethodInvoker(delegate
			{
				this.setChartSeriesConfig(chart.Series[0], xValue, yValue1, formatC21);
				this.setChartSeriesConfig(chart.Series[1], xValue, yValue2, formatC22);
				this.setChartConfig(chart, dt);
			}));
		}

		private void setChartSeriesConfig(System.Windows.Forms.DataVisualization.Charting.Series series, string xValue, string yValue, bool formatC2)
		{
			series.XValueMember = xValue;
			series.YValueMembers = yValue;
			// "C2" shows the labels as currency with two decimals. Other series show raw values.
			series.LabelFormat = (formatC2 ? "C2" : string.Empty);
			series.IsValueShownAsLabel = true;
		}

		private void btnGerarLoteCorrentista_Click(object sender, EventArgs e)
		{
			this.AbreTela(0, new frmEnviaCorrentistaCobranca(), privilegiosIndex.RelatCorrentista);
		}

		private void setChartConfig(System.Windows.Forms.DataVisualization.Charting.Chart chart, DataTable dt)
		{
			// Grid lines are turned off again before every bind.
			chart.ChartAreas[0].AxisX.MajorGrid.Enabled = (chart.ChartAreas[0].AxisY.MajorGrid.Enabled = false);
			chart.DataSource = dt;
			chart.DataBind();
		}

		private void btnFiscalICMS_Click(object sender, EventArgs e)
		{
			this.AbreCadastro(new frmRelatorio(29), privilegiosIndex.RelatFiscal);
		}

		private void btnFiscalCFOP_Click(object sender, EventArgs e)
		{
			this.AbreCadastro(new frmRelatorio(30), privilegiosIndex.RelatFiscal);
		}

		private void btnFiscalMoeda_Click(object sender, EventArgs e)
		{
			this.AbreCadastro(new frmRelatorio(31), privilegiosIndex.RelatFiscal);
		}

		/// <summary>
		/// Offers only .csv files, and RestoreDirectory puts the current folder back when the
		/// dialog closes.
		/// </summary>
		private void btnCarregarTabelaDeNCM_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.InitialDirectory = "c:\\";
			openFileDialog.Filter = "Planilhas|*.csv";
			openFileDialog.FilterIndex = 1;
			openFileDialog.RestoreDirectory = true;
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// The CSV is read into a table that replaces the NCM table, and any failure is
					// reported to the user.
					DataTable tabela = ExportToExcel.ConvertCSVToDataTable(openFileDialog.FileName);
					new ncmDAO().atualizaTabela(tabela);
					MessageBoxHelper.ShowAviso("Tabela de NCM atualizada com sucesso!");
				}
				catch (Exception ex)
				{
					MessageBoxHelper.Show(ex);
				}
			}
		}
		private void setChartSize()
		{
			// Leaves 36 pixels for margins and splits the panel into two rows: the first row holds
			// a one-third and a two-thirds chart, the second row two halves. For example, width
			// 761 becomes 725, giving 241, 482 and 362 + 362.
			int num = this.panelEstatisticas.Width - 36;
			int num2 = (this.panelEstatisticas.Height - 36) / 2;
			this.chartTicketMedio.Size = new Size(num / 3, num2);
			this.chartProdutosMaisVendidos.Size = new Size(num / 3 * 2, num2);
			this.chartVendasDelFunc.Size = new Size(num / 2, num2);
			this.chartEntradaSaida.Size = new Size(num / 2, num2);
		}

		private void BtnAbrirPasta_Click(object sender, EventArgs e)
		{
			CustomControls.Util.Abre(Configuracao.pathData);
		}

		private void btnIntegradorWeltalor_Click(object sender, EventArgs e)
		{
			this.AbreCadastro(new frmRelatorio(46), privilegiosIndex.RelatResultado);
		}

		private void btnIntegradorIFood_Click(object sender, EventArgs e)
		{
			this.AbreCadastro(new frmRelatorio(44), privilegiosIndex.RelatResultado);
		}

		/// <summary>
		/// Opens the record behind a calendar item: clients in frmCliente and accounts in frmConta,
		/// each given the item's Id and SubId. Other item types open nothing.
		/// </summary>
		private void calendar_ItemDoubleClick(object sender, CalendarItemEventArgs e)
		{
			try
			{
				CalendarItemCuston calendarItemCuston = (CalendarItemCuston)e.Item;
				// Items with Id 0 open nothing. Any exception raised by the cast or by the opened
				// form is ignored.
				if (calendarItemCuston.Id == 0)
				{
					return;
				}
				CalendarItemCuston.TipoItem tipo = calendarItemCuston.Tipo;
				if (tipo != CalendarItemCuston.TipoItem.Cliente)
				{
					if (tipo == CalendarItemCuston.TipoItem.Conta)
					{
						// AbreTela stores Id as Codigo_pesquisado with mode 1. Its reload after
						// closing does nothing here, because Negocios is null in the calendar
						// section.
						this.AbreTela(calendarItemCuston.Id, new frmConta(calendarItemCuston.Id, calendarItemCuston.SubId), privilegiosIndex.OperarContas);
					}
				}
				else
				{
					// Client items open under the X3Administracao_Fidelidade privilege, not the
					// client list's privilege.
					this.AbreTela(calendarItemCuston.Id, new frmCliente(calendarItemCuston.Id, calendarItemCuston.SubId), privilegiosIndex.X3Administracao_Fidelidade);
				}
			}
			catch
			{
			}
		}

		private void btnCalendarRefresh_Click(object sender, EventArgs e)
		{
			if (this.calendar.Visible)
			{
				// A null sender means the call came from setInicio, which asks for an automatic
				// refresh that does not repeat existing data.
				this.setCalendarRefresh(this.dtCalendarStart.Value, this.dtCalendarEnd.Value, sender == null);
				return;
			}
			if (this.panelEstatisticas.Visible)
			{
				// The statistics refresh uses the same two date pickers as the calendar.
				this.setEstatisticasRefresh(this.dtCalendarStart.Value, this.dtCalendarEnd.Value, sender == null);
			}
		}

		private void calendar_Resize(object sender, EventArgs e)
		{
			this.inicioLabels();
		}

		/// <summary>
		/// For example, a calendar 300 pixels high whose day body starts at y = 30 gives three
		/// labels 90 pixels high, placed at y = 30, 120 and 210.
		/// </summary>
		private void inicioLabels()
		{
			Point location = this.calendar.DaysBodyRectangle.Location;
			// The three legend labels share the height below the calendar header equally and are
			// as wide as the hour column on the left.
			this.lblInicioDespesa.Size = (this.lblInicioPago.Size = (this.lblInicioReceita.Size = new Size(location.X, (this.calendar.Height - location.Y) / 3)));
			this.lblInicioReceita.Location = new Point(0, location.Y);
			this.lblInicioPago.Location = new Point(0, this.lblInicioReceita.Height + location.Y);
			this.lblInicioDespesa.Location = new Point(0, this.lblInicioReceita.Height * 2 + location.Y);
		}

		private void btnBoletoEmitir_Click(object sender, EventArgs e)
		{
			// Both boleto entries require OperarBoletos and open through AbreCadastro in mode 0.
			this.AbreCadastro(new frmTituloEmitir(), privilegiosIndex.OperarBoletos);
		}

		private void bntBoletoRetorno_Click(object sender, EventArgs e)
		{
			this.AbreCadastro(new frmTitulosRetorno(), privilegiosIndex.OperarBoletos);
		}

		/// <summary>
		/// Opens without a privilege check, unlike the other entries of this menu.
		/// </summary>
		private void btnOrcamento_Click(object sender, EventArgs e)
		{
			new frmOrcamentosPendentes().ShowDialog();
		}

		private void btnListagem_Click(object sender, EventArgs e)
		{
			this.AbreCadastro(new frmListagem(), privilegiosIndex.RelatResultado);
		}

		/// <summary>
		/// Disposing components also disposes the image list and the binding source, which were
		/// created inside that container.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls and the fixed section tree. The node Names set here are the keys
		/// used by Find and the Nodes indexers elsewhere, and the node Texts are the labels matched
		/// in treeMenu_AfterSelect and InstanciaForm. The five views share Panel2 of
		/// splitContainer1 and are docked to fill it by the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(frmRetaguarda));
			TreeNode treeNode = new TreeNode("Novidades", 13, 13);
			TreeNode treeNode2 = new TreeNode("Estatísticas");
			TreeNode treeNode3 = new TreeNode("Calendário");
			TreeNode treeNode4 = new TreeNode("Produtos Específicos");
			TreeNode treeNode5 = new TreeNode("Grupo");
			TreeNode treeNode6 = new TreeNode("Perguntas");
			TreeNode treeNode7 = new TreeNode("Receitas");
			TreeNode treeNode8 = new TreeNode("Embalagens");
			TreeNode treeNode9 = new TreeNode("Embalagem Compra");
			TreeNode treeNode10 = new TreeNode("Unidade Embalagem");
			TreeNode treeNode11 = new TreeNode("Unidade Venda");
			TreeNode node = new TreeNode("Produtos", new TreeNode[]
			{
				treeNode4,
				treeNode5,
				treeNode6,
				treeNode7,
				treeNode8,
				treeNode9,
				treeNode10,
				treeNode11
			});
			TreeNode treeNode12 = new TreeNode("Clientes");
			TreeNode treeNode13 = new TreeNode("Fornecedores");
			TreeNode treeNode14 = new TreeNode("Funcionários");
			TreeNode node2 = new TreeNode("Parceiros", new TreeNode[]
			{
				treeNode12,
				treeNode13,
				treeNode14
			});
			TreeNode treeNode15 = new TreeNode("Comandas");
			TreeNode treeNode16 = new TreeNode("Centro de Custo");
			TreeNode treeNode17 = new TreeNode("Classificação");
			TreeNode treeNode18 = new TreeNode("Cedente");
			TreeNode treeNode19 = new TreeNode("Reserva");
			TreeNode treeNode20 = new TreeNode("Estados");
			TreeNode treeNode21 = new TreeNode("Moedas");
			TreeNode treeNode22 = new TreeNode("Movimentos");
			TreeNode treeNode23 = new TreeNode("Distâncias");
			TreeNode node3 = new TreeNode("Outros", new TreeNode[]
			{
				treeNode15,
				treeNode16,
				treeNode17,
				treeNode18,
				treeNode19,
				treeNode20,
				treeNode21,
				treeNode22,
				treeNode23
			});
			TreeNode treeNode24 = new TreeNode("Caixas");
			TreeNode treeNode25 = new TreeNode("Caixas não conferidos");
			TreeNode treeNode26 = new TreeNode("Contas");
			TreeNode treeNode27 = new TreeNode("Contas a Pagar");
			TreeNode node4 = new TreeNode("Movimento", new TreeNode[]
			{
				treeNode24,
				treeNode25,
				treeNode26,
				treeNode27
			});
			TreeNode treeNode28 = new TreeNode("Entrada NFe");
			TreeNode treeNode29 = new TreeNode("Inutilização NFe");
			TreeNode node5 = new TreeNode("NFe", new TreeNode[]
			{
				treeNode29
			});
			TreeNode treeNode30 = new TreeNode("Inutilização NFCe");
			TreeNode treeNode31 = new TreeNode("Pendentes");
			TreeNode node6 = new TreeNode("NFCe", new TreeNode[]
			{
				treeNode30,
				treeNode31
			});
			TreeNode node7 = new TreeNode("Notas Fiscais", new TreeNode[]
			{
				treeNode28,
				node5,
				node6
			});
			System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
			System.Windows.Forms.DataVisualization.Charting.Series series = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Title title = new System.Windows.Forms.DataVisualization.Charting.Title();
			System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
			System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Title title2 = new System.Windows.Forms.DataVisualization.Charting.Title();
			System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea3 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
			System.Windows.Forms.DataVisualization.Charting.Legend legend = new System.Windows.Forms.DataVisualization.Charting.Legend();
			System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Title title3 = new System.Windows.Forms.DataVisualization.Charting.Title();
			System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea4 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
			System.Windows.Forms.DataVisualization.Charting.Series series4 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Series series5 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Title title4 = new System.Windows.Forms.DataVisualization.Charting.Title();
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
			this.tlsMenu = new ToolStrip();
			this.btnSair = new ToolStripButton();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.btnAbrir = new ToolStripButton();
			this.btnIncluir = new ToolStripButton();
			this.btnExcluir = new ToolStripButton();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.btnFiltro = new ToolStripButton();
			this.ckbFiltrado = new ToolStripCheckBoxCustom();
			this.toolStripSeparator5 = new ToolStripSeparator();
			this.cbOpcoes = new ToolStripComboBox();
			this.btnExe = new ToolStripButton();
			this.toolStripSeparator4 = new ToolStripSeparator();
			this.btnPesquisas = new ToolStripDropDownButton();
			this.btnListagem = new ToolStripMenuItem();
			this.btnOrcamento = new ToolStripMenuItem();
			this.btnResultados = new ToolStripMenuItem();
			this.toolStripMenuItem1 = new ToolStripMenuItem();
			this.btnFiscalICMS = new ToolStripMenuItem();
			this.btnFiscalCFOP = new ToolStripMenuItem();
			this.btnFiscalMoeda = new ToolStripMenuItem();
			this.btnEnviarContabilidade = new ToolStripMenuItem();
			this.pedidosIntegradorToolStripMenuItem = new ToolStripMenuItem();
			this.btnIntegradorWeltalor = new ToolStripMenuItem();
			this.btnIntegradorIFood = new ToolStripMenuItem();
			this.toolStripSeparator7 = new ToolStripSeparator();
			this.btnEmitirBoletos = new ToolStripDropDownButton();
			this.btnBoletoEmitir = new ToolStripMenuItem();
			this.bntBoletoRetorno = new ToolStripMenuItem();
			this.toolStripSeparator8 = new ToolStripSeparator();
			this.btnGerarLoteCorrentista = new ToolStripMenuItem();
			this.toolStripSeparator6 = new ToolStripSeparator();
			this.btnUtilitarios = new ToolStripDropDownButton();
			this.btnAbrirPasta = new ToolStripMenuItem();
			this.btnCarregarTabelaDeNCM = new ToolStripMenuItem();
			this.btnLicenca = new ToolStripMenuItem();
			this.btnRealizaBackup = new ToolStripMenuItem();
			this.btnSuporteRemoto = new ToolStripMenuItem();
			this.toolStripSeparator3 = new ToolStripSeparator();
			this.btnParametros = new ToolStripMenuItem();
			this.sttMenu = new StatusStrip();
			this.label1 = new ToolStripStatusLabel();
			this.lblNumCli = new ToolStripStatusLabel();
			this.lblDataLicenca = new ToolStripStatusLabel();
			this.lblNumReg = new ToolStripStatusLabel();
			this.lblRegSelect = new ToolStripStatusLabel();
			this.lblFunc = new ToolStripStatusLabel();
			this.lblData = new ToolStripStatusLabel();
			this.toolStripStatusLabel1 = new ToolStripStatusLabel();
			this.lblQuantidade = new ToolStripStatusLabel();
			this.lblSoma = new ToolStripStatusLabel();
			this.lblMedia = new ToolStripStatusLabel();
			this.toolStripContainer1 = new ToolStripContainer();
			this.splitContainer1 = new SplitContainer();
			this.panelRevenda = new Panel();
			this.lblWeltalor1 = new Label();
			this.pbRevenda = new CustomControls.Controls.PictureBoxWeltalor();
			this.lblWeltalor2 = new Label();
			this.treeMenu = new TreeView();
			this.imageList1 = new ImageList(this.components);
			this.panelNovidades = new Panel();
			this.splitContainerGrafico = new SplitContainer();
			this.btnCalendarRefresh = new Button();
			this.label3 = new Label();
			this.dtCalendarEnd = new DateTimePicker();
			this.label2 = new Label();
			this.dtCalendarStart = new DateTimePicker();
			this.panelEstatisticas = new FlowLayoutPanel();
			this.chartTicketMedio = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.chartProdutosMaisVendidos = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.chartVendasDelFunc = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.chartEntradaSaida = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.calendar = new System.Windows.Forms.Calendar.Calendar();
			this.lblInicioPago = new Label();
			this.lblInicioDespesa = new Label();
			this.lblInicioReceita = new Label();
			this.ckbMarcarTodos = new CheckBox();
			this.ckbCalculos = new CheckBox();
			this.splitContainerDTG = new SplitContainer();
			this.splitContainer4 = new SplitContainer();
			this.lblFiltro = new Label();
			this.txtFiltro = new TextBox();
			this.dtgrdLista = new DataGridViewCustom();
			this.lblAtual = new Label();
			this.toolStripContainer2 = new ToolStripContainer();
			this.toolStripContainer3 = new ToolStripContainer();
			this.dadosRelatBindingSource = new BindingSource(this.components);
			this.webViewNovidades = new Microsoft.Web.WebView2.WinForms.WebView2();
			this.tlsMenu.SuspendLayout();
			this.sttMenu.SuspendLayout();
			this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
			this.toolStripContainer1.ContentPanel.SuspendLayout();
			this.toolStripContainer1.SuspendLayout();
			((ISupportInitialize)this.splitContainer1).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.panelRevenda.SuspendLayout();
			((ISupportInitialize)this.pbRevenda).BeginInit();
			this.panelNovidades.SuspendLayout();
			((ISupportInitialize)this.splitContainerGrafico).BeginInit();
			this.splitContainerGrafico.Panel1.SuspendLayout();
			this.splitContainerGrafico.Panel2.SuspendLayout();
			this.splitContainerGrafico.SuspendLayout();
			this.panelEstatisticas.SuspendLayout();
			((ISupportInitialize)this.chartTicketMedio).BeginInit();
			((ISupportInitialize)this.chartProdutosMaisVendidos).BeginInit();
			((ISupportInitialize)this.chartVendasDelFunc).BeginInit();
			((ISupportInitialize)this.chartEntradaSaida).BeginInit();
			this.calendar.SuspendLayout();
			((ISupportInitialize)this.splitContainerDTG).BeginInit();
			this.splitContainerDTG.Panel1.SuspendLayout();
			this.splitContainerDTG.Panel2.SuspendLayout();
			this.splitContainerDTG.SuspendLayout();
			((ISupportInitialize)this.splitContainer4).BeginInit();
			this.splitContainer4.Panel1.SuspendLayout();
			this.splitContainer4.Panel2.SuspendLayout();
			this.splitContainer4.SuspendLayout();
			((ISupportInitialize)this.dtgrdLista).BeginInit();
			this.toolStripContainer2.ContentPanel.SuspendLayout();
			this.toolStripContainer2.SuspendLayout();
			this.toolStripContainer3.ContentPanel.SuspendLayout();
			this.toolStripContainer3.TopToolStripPanel.SuspendLayout();
			this.toolStripContainer3.SuspendLayout();
			((ISupportInitialize)this.dadosRelatBindingSource).BeginInit();
			((ISupportInitialize)this.webViewNovidades).BeginInit();
			base.SuspendLayout();
			this.tlsMenu.BackColor = Color.Transparent;
			this.tlsMenu.Dock = DockStyle.None;
			this.tlsMenu.GripMargin = new Padding(0);
			this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
			this.tlsMenu.ImeMode = ImeMode.NoControl;
			this.tlsMenu.Items.AddRange(new ToolStripItem[]
			{
				this.btnSair,
				this.toolStripSeparator1,
				this.btnAbrir,
				this.btnIncluir,
				this.btnExcluir,
				this.toolStripSeparator2,
				this.btnFiltro,
				this.ckbFiltrado,
				this.toolStripSeparator5,
				this.cbOpcoes,
				this.btnExe,
				this.toolStripSeparator4,
				this.btnPesquisas,
				this.toolStripSeparator7,
				this.btnEmitirBoletos,
				this.toolStripSeparator6,
				this.btnUtilitarios
			});
			this.tlsMenu.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.tlsMenu.Location = new Point(3, 0);
			this.tlsMenu.Name = "tlsMenu";
			this.tlsMenu.RenderMode = ToolStripRenderMode.Professional;
			this.tlsMenu.Size = new Size(907, 73);
			this.tlsMenu.TabIndex = 0;
			this.btnSair.AutoSize = false;
			this.btnSair.Image = (Image)componentResourceManager.GetObject("btnSair.Image");
			this.btnSair.ImageScaling = ToolStripItemImageScaling.None;
			this.btnSair.ImageTransparentColor = Color.Magenta;
			this.btnSair.Name = "btnSair";
			this.btnSair.Overflow = ToolStripItemOverflow.Never;
			this.btnSair.Size = new Size(60, 70);
			this.btnSair.Text = "&Sair";
			this.btnSair.TextAlign = ContentAlignment.BottomCenter;
			this.btnSair.TextImageRelation = TextImageRelation.ImageAboveText;
			this.btnSair.Click += new EventHandler(this.btnSair_Click);
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new Size(6, 73);
			this.btnAbrir.AutoSize = false;
			this.btnAbrir.Image = (Image)componentResourceManager.GetObject("btnAbrir.Image");
			this.btnAbrir.ImageScaling = ToolStripItemImageScaling.None;
			this.btnAbrir.ImageTransparentColor = Color.Magenta;
			this.btnAbrir.Name = "btnAbrir";
			this.btnAbrir.Size = new Size(60, 70);
			this.btnAbrir.Text = "&Abrir";
			this.btnAbrir.TextImageRelation = TextImageRelation.ImageAboveText;
			this.btnAbrir.Click += new EventHandler(this.btnAbrir_Click);
			this.btnIncluir.AutoSize = false;
			this.btnIncluir.Image = (Image)componentResourceManager.GetObject("btnIncluir.Image");
			this.btnIncluir.ImageScaling = ToolStripItemImageScaling.None;
			this.btnIncluir.ImageTransparentColor = Color.Magenta;
			this.btnIncluir.Name = "btnIncluir";
			this.btnIncluir.Size = new Size(60, 70);
			this.btnIncluir.Text = "&Incluir";
			this.btnIncluir.TextImageRelation = TextImageRelation.ImageAboveText;
			this.btnIncluir.Click += new EventHandler(this.btnIncluir_Click);
			this.btnExcluir.AutoSize = false;
			this.btnExcluir.Image = (Image)componentResourceManager.GetObject("btnExcluir.Image");
			this.btnExcluir.ImageScaling = ToolStripItemImageScaling.None;
			this.btnExcluir.ImageTransparentColor = Color.Magenta;
			this.btnExcluir.Name = "btnExcluir";
			this.btnExcluir.Size = new Size(60, 70);
			this.btnExcluir.Text = "&Excluir";
			this.btnExcluir.TextImageRelation = TextImageRelation.ImageAboveText;
			this.btnExcluir.Click += new EventHandler(this.btnExcluir_Click);
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new Size(6, 73);
			this.btnFiltro.AutoSize = false;
			this.btnFiltro.BackColor = Color.Transparent;
			this.btnFiltro.Image = (Image)componentResourceManager.GetObject("btnFiltro.Image");
			this.btnFiltro.ImageScaling = ToolStripItemImageScaling.None;
			this.btnFiltro.ImageTransparentColor = Color.Magenta;
			this.btnFiltro.Name = "btnFiltro";
			this.btnFiltro.Size = new Size(60, 70);
			this.btnFiltro.Text = "&Filtrar";
			this.btnFiltro.TextImageRelation = TextImageRelation.ImageAboveText;
			this.btnFiltro.Click += new EventHandler(this.btnFiltro_Click);
			this.ckbFiltrado.BackColor = Color.Transparent;
			this.ckbFiltrado.Checked = false;
			this.ckbFiltrado.Name = "ckbFiltrado";
			this.ckbFiltrado.Size = new Size(66, 70);
			this.ckbFiltrado.Text = "Filtrado";
			this.ckbFiltrado.CheckedChanged += new EventHandler(this.ckbFiltrado_CheckedChanged);
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new Size(6, 73);
			this.cbOpcoes.DropDownWidth = 200;
			this.cbOpcoes.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.cbOpcoes.Name = "cbOpcoes";
			this.cbOpcoes.Size = new Size(200, 73);
			this.cbOpcoes.SelectedIndexChanged += new EventHandler(this.cbOpcoes_SelectedIndexChanged);
			this.cbOpcoes.Leave += new EventHandler(this.cbOpcoes_Leave);
			this.btnExe.AutoSize = false;
			this.btnExe.BackColor = Color.Transparent;
			this.btnExe.Image = (Image)componentResourceManager.GetObject("btnExe.Image");
			this.btnExe.ImageScaling = ToolStripItemImageScaling.None;
			this.btnExe.ImageTransparentColor = Color.Magenta;
			this.btnExe.Name = "btnExe";
			this.btnExe.Size = new Size(60, 70);
			this.btnExe.Text = "&Executar";
			this.btnExe.TextImageRelation = TextImageRelation.ImageAboveText;
			this.btnExe.Click += new EventHandler(this.btnExe_Click);
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new Size(6, 73);
			this.btnPesquisas.AutoSize = false;
			this.btnPesquisas.BackColor = Color.Transparent;
			this.btnPesquisas.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.btnListagem,
				this.btnOrcamento,
				this.btnResultados,
				this.toolStripMenuItem1,
				this.btnEnviarContabilidade,
				this.pedidosIntegradorToolStripMenuItem
			});
			this.btnPesquisas.ForeColor = Color.Black;
			this.btnPesquisas.Image = (Image)componentResourceManager.GetObject("btnPesquisas.Image");
			this.btnPesquisas.ImageScaling = ToolStripItemImageScaling.None;
			this.btnPesquisas.ImageTransparentColor = Color.Magenta;
			this.btnPesquisas.Name = "btnPesquisas";
			this.btnPesquisas.Size = new Size(80, 70);
			this.btnPesquisas.Text = "&Pesquisas";
			this.btnPesquisas.TextImageRelation = TextImageRelation.ImageAboveText;
			this.btnListagem.Image = (Image)componentResourceManager.GetObject("btnListagem.Image");
			this.btnListagem.Name = "btnListagem";
			this.btnListagem.Size = new Size(178, 22);
			this.btnListagem.Text = "Listagem";
			this.btnListagem.Click += new EventHandler(this.btnListagem_Click);
			this.btnOrcamento.Image = (Image)componentResourceManager.GetObject("btnOrcamento.Image");
			this.btnOrcamento.Name = "btnOrcamento";
			this.btnOrcamento.Size = new Size(178, 22);
			this.btnOrcamento.Text = "Orçamentos";
			this.btnOrcamento.Click += new EventHandler(this.btnOrcamento_Click);
			this.btnResultados.Image = (Image)componentResourceManager.GetObject("btnResultados.Image");
			this.btnResultados.Name = "btnResultados";
			this.btnResultados.Size = new Size(178, 22);
			this.btnResultados.Text = "Resultados";
			this.btnResultados.Click += new EventHandler(this.btnResultados_Click);
			this.toolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.btnFiscalICMS,
				this.btnFiscalCFOP,
				this.btnFiscalMoeda
			});
			this.toolStripMenuItem1.Image = (Image)componentResourceManager.GetObject("toolStripMenuItem1.Image");
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new Size(178, 22);
			this.toolStripMenuItem1.Text = "Fiscal";
			this.btnFiscalICMS.Name = "btnFiscalICMS";
			this.btnFiscalICMS.Size = new Size(111, 22);
			this.btnFiscalICMS.Text = "ICMS";
			this.btnFiscalICMS.Click += new EventHandler(this.btnFiscalICMS_Click);
			this.btnFiscalCFOP.Name = "btnFiscalCFOP";
			this.btnFiscalCFOP.Size = new Size(111, 22);
			this.btnFiscalCFOP.Text = "CFOP";
			this.btnFiscalCFOP.Click += new EventHandler(this.btnFiscalCFOP_Click);
			this.btnFiscalMoeda.Name = "btnFiscalMoeda";
			this.btnFiscalMoeda.Size = new Size(111, 22);
			this.btnFiscalMoeda.Text = "Moeda";
			this.btnFiscalMoeda.Click += new EventHandler(this.btnFiscalMoeda_Click);
			this.btnEnviarContabilidade.Image = (Image)componentResourceManager.GetObject("btnEnviarContabilidade.Image");
			this.btnEnviarContabilidade.Name = "btnEnviarContabilidade";
			this.btnEnviarContabilidade.Size = new Size(178, 22);
			this.btnEnviarContabilidade.Text = "Reunir dados fiscais";
			this.btnEnviarContabilidade.Click += new EventHandler(this.btnEnviarContabilidade_Click);
			this.pedidosIntegradorToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.btnIntegradorWeltalor,
				this.btnIntegradorIFood
			});
			this.pedidosIntegradorToolStripMenuItem.Name = "pedidosIntegradorToolStripMenuItem";
			this.pedidosIntegradorToolStripMenuItem.Size = new Size(178, 22);
			this.pedidosIntegradorToolStripMenuItem.Text = "Pedidos integrador";
			this.btnIntegradorWeltalor.Name = "btnIntegradorWeltalor";
			this.btnIntegradorWeltalor.Size = new Size(104, 22);
			this.btnIntegradorWeltalor.Text = "Weltalor";
			this.btnIntegradorWeltalor.Click += new EventHandler(this.btnIntegradorWeltalor_Click);
			this.btnIntegradorIFood.Name = "btnIntegradorIFood";
			this.btnIntegradorIFood.Size = new Size(104, 22);
			this.btnIntegradorIFood.Text = "iFood";
			this.btnIntegradorIFood.Click += new EventHandler(this.btnIntegradorIFood_Click);
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new Size(6, 73);
			this.btnEmitirBoletos.AutoSize = false;
			this.btnEmitirBoletos.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.btnBoletoEmitir,
				this.bntBoletoRetorno,
				this.toolStripSeparator8,
				this.btnGerarLoteCorrentista
			});
			this.btnEmitirBoletos.Image = (Image)componentResourceManager.GetObject("btnEmitirBoletos.Image");
			this.btnEmitirBoletos.ImageScaling = ToolStripItemImageScaling.None;
			this.btnEmitirBoletos.ImageTransparentColor = Color.Magenta;
			this.btnEmitirBoletos.Name = "btnEmitirBoletos";
			this.btnEmitirBoletos.Size = new Size(80, 70);
			this.btnEmitirBoletos.Text = "&Boletos";
			this.btnEmitirBoletos.TextAlign = ContentAlignment.BottomCenter;
			this.btnEmitirBoletos.TextImageRelation = TextImageRelation.ImageAboveText;
			this.btnBoletoEmitir.Image = (Image)componentResourceManager.GetObject("btnBoletoEmitir.Image");
			this.btnBoletoEmitir.Name = "btnBoletoEmitir";
			this.btnBoletoEmitir.Size = new Size(184, 22);
			this.btnBoletoEmitir.Text = "Emitir";
			this.btnBoletoEmitir.Click += new EventHandler(this.btnBoletoEmitir_Click);
			this.bntBoletoRetorno.Image = (Image)componentResourceManager.GetObject("bntBoletoRetorno.Image");
			this.bntBoletoRetorno.Name = "bntBoletoRetorno";
			this.bntBoletoRetorno.Size = new Size(184, 22);
			this.bntBoletoRetorno.Text = "Retorno";
			this.bntBoletoRetorno.Click += new EventHandler(this.bntBoletoRetorno_Click);
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new Size(181, 6);
			this.btnGerarLoteCorrentista.Name = "btnGerarLoteCorrentista";
			this.btnGerarLoteCorrentista.Size = new Size(184, 22);
			this.btnGerarLoteCorrentista.Text = "Gerar lote correntista";
			this.btnGerarLoteCorrentista.Click += new EventHandler(this.btnGerarLoteCorrentista_Click);
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new Size(6, 73);
			this.btnUtilitarios.AutoSize = false;
			this.btnUtilitarios.BackColor = Color.Transparent;
			this.btnUtilitarios.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.btnAbrirPasta,
				this.btnCarregarTabelaDeNCM,
				this.btnLicenca,
				this.btnRealizaBackup,
				this.btnSuporteRemoto,
				this.toolStripSeparator3,
				this.btnParametros
			});
			this.btnUtilitarios.ForeColor = Color.Black;
			this.btnUtilitarios.Image = (Image)componentResourceManager.GetObject("btnUtilitarios.Image");
			this.btnUtilitarios.ImageScaling = ToolStripItemImageScaling.None;
			this.btnUtilitarios.ImageTransparentColor = Color.Magenta;
			this.btnUtilitarios.Name = "btnUtilitarios";
			this.btnUtilitarios.Size = new Size(80, 70);
			this.btnUtilitarios.Text = "&Utilitários";
			this.btnUtilitarios.TextImageRelation = TextImageRelation.ImageAboveText;
			this.btnAbrirPasta.Name = "btnAbrirPasta";
			this.btnAbrirPasta.Size = new Size(201, 22);
			this.btnAbrirPasta.Text = "Abrir pasta Weltalor";
			this.btnAbrirPasta.Click += new EventHandler(this.BtnAbrirPasta_Click);
			this.btnCarregarTabelaDeNCM.Image = (Image)componentResourceManager.GetObject("btnCarregarTabelaDeNCM.Image");
			this.btnCarregarTabelaDeNCM.Name = "btnCarregarTabelaDeNCM";
			this.btnCarregarTabelaDeNCM.Size = new Size(201, 22);
			this.btnCarregarTabelaDeNCM.Text = "Carregar tabela de NCM";
			this.btnCarregarTabelaDeNCM.Click += new EventHandler(this.btnCarregarTabelaDeNCM_Click);
			this.btnLicenca.Image = (Image)componentResourceManager.GetObject("btnLicenca.Image");
			this.btnLicenca.Name = "btnLicenca";
			this.btnLicenca.Size = new Size(201, 22);
			this.btnLicenca.Text = "Licença";
			this.btnLicenca.Click += new EventHandler(this.btnLicenca_Click);
			this.btnRealizaBackup.Image = (Image)componentResourceManager.GetObject("btnRealizaBackup.Image");
			this.btnRealizaBackup.Name = "btnRealizaBackup";
			this.btnRealizaBackup.Size = new Size(201, 22);
			this.btnRealizaBackup.Text = "Realizar BackUp";
			this.btnRealizaBackup.Click += new EventHandler(this.btnRealizaBackup_Click);
			this.btnSuporteRemoto.Image = (Image)componentResourceManager.GetObject("btnSuporteRemoto.Image");
			this.btnSuporteRemoto.Name = "btnSuporteRemoto";
			this.btnSuporteRemoto.Size = new Size(201, 22);
			this.btnSuporteRemoto.Text = "Suporte Remoto";
			this.btnSuporteRemoto.Click += new EventHandler(this.btnSuporteRemoto_Click);
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new Size(198, 6);
			this.btnParametros.Name = "btnParametros";
			this.btnParametros.ShortcutKeys = Keys.F12;
			this.btnParametros.Size = new Size(201, 22);
			this.btnParametros.Text = "Parametros";
			this.btnParametros.Click += new EventHandler(this.btnParametros_Click);
			this.sttMenu.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.sttMenu.AutoSize = false;
			this.sttMenu.Dock = DockStyle.Bottom;
			this.sttMenu.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.sttMenu.Items.AddRange(new ToolStripItem[]
			{
				this.label1,
				this.lblNumCli,
				this.lblDataLicenca,
				this.lblNumReg,
				this.lblRegSelect,
				this.lblFunc,
				this.lblData,
				this.toolStripStatusLabel1,
				this.lblQuantidade,
				this.lblSoma,
				this.lblMedia
			});
			this.sttMenu.Location = new Point(0, 0);
			this.sttMenu.Name = "sttMenu";
			this.sttMenu.Size = new Size(1008, 24);
			this.sttMenu.TabIndex = 3;
			this.sttMenu.Text = "statusStrip1";
			this.label1.Font = new Font("Arial", 9f);
			this.label1.Name = "label1";
			this.label1.Size = new Size(65, 19);
			this.label1.Text = "Nº Cliente:";
			this.label1.TextAlign = ContentAlignment.MiddleLeft;
			this.lblNumCli.Font = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.lblNumCli.Name = "lblNumCli";
			this.lblNumCli.Size = new Size(63, 19);
			this.lblNumCli.Text = "123456";
			this.lblDataLicenca.AutoSize = false;
			this.lblDataLicenca.Font = new Font("Arial", 12f, FontStyle.Bold);
			this.lblDataLicenca.Name = "lblDataLicenca";
			this.lblDataLicenca.Size = new Size(400, 19);
			this.lblDataLicenca.Text = "01/01/0001";
			this.lblDataLicenca.TextAlign = ContentAlignment.MiddleLeft;
			this.lblNumReg.BorderSides = ToolStripStatusLabelBorderSides.All;
			this.lblNumReg.BorderStyle = Border3DStyle.SunkenOuter;
			this.lblNumReg.Name = "lblNumReg";
			this.lblNumReg.Size = new Size(116, 19);
			this.lblNumReg.Text = "Nº de Registros: ---";
			this.lblNumReg.TextAlign = ContentAlignment.MiddleLeft;
			this.lblRegSelect.BorderSides = ToolStripStatusLabelBorderSides.All;
			this.lblRegSelect.BorderStyle = Border3DStyle.SunkenOuter;
			this.lblRegSelect.Name = "lblRegSelect";
			this.lblRegSelect.Size = new Size(105, 19);
			this.lblRegSelect.Text = "Selecionados: ---";
			this.lblRegSelect.TextAlign = ContentAlignment.MiddleLeft;
			this.lblFunc.BorderSides = ToolStripStatusLabelBorderSides.All;
			this.lblFunc.BorderStyle = Border3DStyle.SunkenOuter;
			this.lblFunc.Name = "lblFunc";
			this.lblFunc.Size = new Size(76, 19);
			this.lblFunc.Text = "Funcionário";
			this.lblData.BorderSides = ToolStripStatusLabelBorderSides.All;
			this.lblData.BorderStyle = Border3DStyle.SunkenOuter;
			this.lblData.Name = "lblData";
			this.lblData.Size = new Size(37, 19);
			this.lblData.Text = "Data";
			this.toolStripStatusLabel1.AutoSize = false;
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new Size(100, 19);
			this.lblQuantidade.BackColor = SystemColors.Control;
			this.lblQuantidade.BorderSides = ToolStripStatusLabelBorderSides.All;
			this.lblQuantidade.BorderStyle = Border3DStyle.SunkenOuter;
			this.lblQuantidade.Name = "lblQuantidade";
			this.lblQuantidade.Size = new Size(78, 19);
			this.lblQuantidade.Text = "Quantidade:";
			this.lblQuantidade.TextAlign = ContentAlignment.MiddleLeft;
			this.lblSoma.BorderSides = ToolStripStatusLabelBorderSides.All;
			this.lblSoma.BorderStyle = Border3DStyle.SunkenOuter;
			this.lblSoma.Name = "lblSoma";
			this.lblSoma.Size = new Size(47, 19);
			this.lblSoma.Text = "Soma:";
			this.lblSoma.TextAlign = ContentAlignment.MiddleLeft;
			this.lblMedia.BorderSides = ToolStripStatusLabelBorderSides.All;
			this.lblMedia.BorderStyle = Border3DStyle.SunkenOuter;
			this.lblMedia.Name = "lblMedia";
			this.lblMedia.Size = new Size(47, 19);
			this.lblMedia.Text = "Media:";
			this.lblMedia.TextAlign = ContentAlignment.MiddleLeft;
			this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.sttMenu);
			this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainer1);
			this.toolStripContainer1.ContentPanel.Margin = new Padding(3, 4, 3, 4);
			this.toolStripContainer1.ContentPanel.Size = new Size(1008, 540);
			this.toolStripContainer1.Dock = DockStyle.Fill;
			this.toolStripContainer1.LeftToolStripPanelVisible = false;
			this.toolStripContainer1.Location = new Point(0, 0);
			this.toolStripContainer1.Margin = new Padding(3, 4, 3, 4);
			this.toolStripContainer1.Name = "toolStripContainer1";
			this.toolStripContainer1.RightToolStripPanelVisible = false;
			this.toolStripContainer1.Size = new Size(1008, 564);
			this.toolStripContainer1.TabIndex = 4;
			this.toolStripContainer1.Text = "toolStripContainer1";
			this.toolStripContainer1.TopToolStripPanelVisible = false;
			this.splitContainer1.BackColor = Color.White;
			this.splitContainer1.Dock = DockStyle.Fill;
			this.splitContainer1.FixedPanel = FixedPanel.Panel1;
			this.splitContainer1.Location = new Point(0, 0);
			this.splitContainer1.Margin = new Padding(3, 4, 3, 4);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Panel1.BackColor = Color.Black;
			this.splitContainer1.Panel1.Controls.Add(this.panelRevenda);
			this.splitContainer1.Panel1.Controls.Add(this.treeMenu);
			this.splitContainer1.Panel1.Padding = new Padding(1);
			this.splitContainer1.Panel1MinSize = 0;
			this.splitContainer1.Panel2.BackColor = Color.White;
			this.splitContainer1.Panel2.Controls.Add(this.panelNovidades);
			this.splitContainer1.Panel2.Controls.Add(this.splitContainerGrafico);
			this.splitContainer1.Panel2.Controls.Add(this.ckbMarcarTodos);
			this.splitContainer1.Panel2.Controls.Add(this.ckbCalculos);
			this.splitContainer1.Panel2.Controls.Add(this.splitContainerDTG);
			this.splitContainer1.Panel2.Controls.Add(this.lblAtual);
			this.splitContainer1.Size = new Size(1008, 540);
			this.splitContainer1.SplitterDistance = 230;
			this.splitContainer1.SplitterWidth = 8;
			this.splitContainer1.TabIndex = 5;
			this.splitContainer1.TabStop = false;
			this.splitContainer1.SplitterMoved += new SplitterEventHandler(this.splitContainer1_SplitterMoved);
			this.panelRevenda.Controls.Add(this.lblWeltalor1);
			this.panelRevenda.Controls.Add(this.pbRevenda);
			this.panelRevenda.Controls.Add(this.lblWeltalor2);
			this.panelRevenda.Dock = DockStyle.Bottom;
			this.panelRevenda.Location = new Point(1, 335);
			this.panelRevenda.Name = "panelRevenda";
			this.panelRevenda.Size = new Size(228, 204);
			this.panelRevenda.TabIndex = 6;
			this.lblWeltalor1.BackColor = Color.FromArgb(37, 75, 156);
			this.lblWeltalor1.Dock = DockStyle.Bottom;
			this.lblWeltalor1.Font = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.lblWeltalor1.ForeColor = Color.White;
			this.lblWeltalor1.Location = new Point(0, 134);
			this.lblWeltalor1.Name = "lblWeltalor1";
			this.lblWeltalor1.Size = new Size(228, 30);
			this.lblWeltalor1.TabIndex = 7;
			this.lblWeltalor1.Text = "Revendedor Autorizado do";
			this.lblWeltalor1.TextAlign = ContentAlignment.MiddleCenter;
			this.lblWeltalor1.Visible = false;
			this.pbRevenda.BackColor = Color.White;
			this.pbRevenda.Dock = DockStyle.Top;
			this.pbRevenda.Image = (Image)componentResourceManager.GetObject("pbRevenda.Image");
			this.pbRevenda.Location = new Point(0, 0);
			this.pbRevenda.Name = "pbRevenda";
			this.pbRevenda.Size = new Size(228, 111);
			this.pbRevenda.SizeMode = PictureBoxSizeMode.Zoom;
			this.pbRevenda.TabIndex = 3;
			this.pbRevenda.TabStop = false;
			this.lblWeltalor2.BackColor = Color.FromArgb(37, 75, 156);
			this.lblWeltalor2.Dock = DockStyle.Bottom;
			this.lblWeltalor2.Font = new Font("Arial", 22f, FontStyle.Bold);
			this.lblWeltalor2.ForeColor = Color.White;
			this.lblWeltalor2.Location = new Point(0, 164);
			this.lblWeltalor2.Name = "lblWeltalor2";
			this.lblWeltalor2.Size = new Size(228, 40);
			this.lblWeltalor2.TabIndex = 6;
			this.lblWeltalor2.Text = "Sistema Weltalor";
			this.lblWeltalor2.TextAlign = ContentAlignment.TopCenter;
			this.lblWeltalor2.Visible = false;
			this.treeMenu.BackColor = Color.White;
			this.treeMenu.BorderStyle = BorderStyle.None;
			this.treeMenu.Dock = DockStyle.Top;
			this.treeMenu.Font = new Font("Arial", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.treeMenu.ForeColor = Color.Black;
			this.treeMenu.FullRowSelect = true;
			this.treeMenu.HotTracking = true;
			this.treeMenu.ImageIndex = 0;
			this.treeMenu.ImageList = this.imageList1;
			this.treeMenu.ImeMode = ImeMode.On;
			this.treeMenu.Indent = 20;
			this.treeMenu.ItemHeight = 25;
			this.treeMenu.Location = new Point(1, 1);
			this.treeMenu.Margin = new Padding(3, 4, 3, 4);
			this.treeMenu.Name = "treeMenu";
			treeNode.ImageIndex = 13;
			treeNode.Name = "ndNovidades";
			treeNode.SelectedImageIndex = 13;
			treeNode.Text = "Novidades";
			treeNode2.ImageKey = "Dashboard-16.png";
			treeNode2.Name = "ndEstatistica";
			treeNode2.SelectedImageIndex = 8;
			treeNode2.Text = "Estatísticas";
			treeNode3.ImageKey = "Google-Calendar-icon.png";
			treeNode3.Name = "ndCalendario";
			treeNode3.SelectedImageIndex = 9;
			treeNode3.Text = "Calendário";
			treeNode4.Name = "ndProdEspc";
			treeNode4.NodeFont = new Font("Arial", 11.25f);
			treeNode4.SelectedImageIndex = 1;
			treeNode4.Text = "Produtos Específicos";
			treeNode5.Name = "ndGrupo";
			treeNode5.NodeFont = new Font("Arial", 11.25f);
			treeNode5.Text = "Grupo";
			treeNode6.Name = "ndPerguntas";
			treeNode6.NodeFont = new Font("Arial", 11.25f);
			treeNode6.Text = "Perguntas";
			treeNode7.Name = "ndReceita";
			treeNode7.NodeFont = new Font("Arial", 11.25f);
			treeNode7.Text = "Receitas";
			treeNode8.Name = "ndEmbalagem";
			treeNode8.NodeFont = new Font("Arial", 11.25f);
			treeNode8.SelectedImageIndex = 1;
			treeNode8.Text = "Embalagens";
			treeNode9.Name = "ndEmbComp";
			treeNode9.NodeFont = new Font("Arial", 11.25f);
			treeNode9.Text = "Embalagem Compra";
			treeNode10.Name = "nodeUnidadeEmbalagem";
			treeNode10.NodeFont = new Font("Arial", 11.25f);
			treeNode10.Text = "Unidade Embalagem";
			treeNode11.Name = "nodeUnidadeVenda";
			treeNode11.NodeFont = new Font("Arial", 11.25f);
			treeNode11.Text = "Unidade Venda";
			node.ImageKey = "shopping-bag-icon.png";
			node.Name = "ndProdutos";
			node.SelectedImageKey = "shopping-bag-icon.png";
			node.Text = "Produtos";
			treeNode12.Name = "ndCliente";
			treeNode12.NodeFont = new Font("Arial", 11.25f);
			treeNode12.SelectedImageIndex = 1;
			treeNode12.Text = "Clientes";
			treeNode13.Name = "ndFornecedor";
			treeNode13.NodeFont = new Font("Arial", 11.25f);
			treeNode13.SelectedImageIndex = 1;
			treeNode13.Text = "Fornecedores";
			treeNode14.Name = "ndFucnionario";
			treeNode14.NodeFont = new Font("Arial", 11.25f);
			treeNode14.SelectedImageIndex = 1;
			treeNode14.Text = "Funcionários";
			node2.ImageKey = "User-yellow-icon.png";
			node2.Name = "ndParceiros";
			node2.SelectedImageKey = "User-yellow-icon.png";
			node2.Text = "Parceiros";
			treeNode15.Name = "ndComandas";
			treeNode15.NodeFont = new Font("Arial", 11.25f);
			treeNode15.SelectedImageIndex = 1;
			treeNode15.Text = "Comandas";
			treeNode16.Name = "ndCentroCusto";
			treeNode16.NodeFont = new Font("Arial", 11.25f);
			treeNode16.Text = "Centro de Custo";
			treeNode17.Name = "ndClassif";
			treeNode17.NodeFont = new Font("Arial", 11.25f);
			treeNode17.Text = "Classificação";
			treeNode18.Name = "ndCedente";
			treeNode18.NodeFont = new Font("Arial", 11.25f);
			treeNode18.Text = "Cedente";
			treeNode19.Name = "ndReserva";
			treeNode19.NodeFont = new Font("Arial", 11.25f);
			treeNode19.Text = "Reserva";
			treeNode20.Name = "ndEstados";
			treeNode20.NodeFont = new Font("Arial", 11.25f);
			treeNode20.Text = "Estados";
			treeNode21.Name = "ndFormaPgto";
			treeNode21.NodeFont = new Font("Arial", 11.25f);
			treeNode21.SelectedImageIndex = 1;
			treeNode21.Text = "Moedas";
			treeNode22.Name = "ndMovimento";
			treeNode22.NodeFont = new Font("Arial", 11.25f);
			treeNode22.Text = "Movimentos";
			treeNode23.Name = "ndDistancias";
			treeNode23.NodeFont = new Font("Arial", 11.25f);
			treeNode23.Text = "Distâncias";
			node3.ImageKey = "App-kcmdf-cubes-icon.png";
			node3.Name = "ndOutros";
			node3.SelectedImageKey = "App-kcmdf-cubes-icon.png";
			node3.StateImageKey = "(nenhum/a)";
			node3.Text = "Outros";
			treeNode24.Name = "ndCaixas";
			treeNode24.NodeFont = new Font("Arial", 11.25f);
			treeNode24.Text = "Caixas";
			treeNode25.Name = "ndCaixasNaoConf";
			treeNode25.NodeFont = new Font("Arial", 11.25f);
			treeNode25.Text = "Caixas não conferidos";
			treeNode26.Name = "ndContas";
			treeNode26.NodeFont = new Font("Arial", 11.25f);
			treeNode26.Text = "Contas";
			treeNode27.Name = "ndContasAPagar";
			treeNode27.NodeFont = new Font("Arial", 11.25f);
			treeNode27.Text = "Contas a Pagar";
			node4.ImageKey = "US-dollar-icon.png";
			node4.Name = "ndMovimento";
			node4.SelectedImageKey = "US-dollar-icon.png";
			node4.StateImageKey = "(none)";
			node4.Text = "Movimento";
			treeNode28.Name = "ndEntradaNF";
			treeNode28.NodeFont = new Font("Arial", 11.25f);
			treeNode28.Text = "Entrada NFe";
			treeNode29.Name = "Node0";
			treeNode29.NodeFont = new Font("Arial", 11.25f);
			treeNode29.Text = "Inutilização NFe";
			node5.Name = "ndNFE";
			node5.NodeFont = new Font("Arial", 11.25f);
			node5.Text = "NFe";
			treeNode30.Name = "Nó2";
			treeNode30.NodeFont = new Font("Arial", 11.25f);
			treeNode30.Text = "Inutilização NFCe";
			treeNode31.Name = "Nó0";
			treeNode31.NodeFont = new Font("Arial", 11.25f);
			treeNode31.Text = "Pendentes";
			node6.Name = "ndNFCE";
			node6.NodeFont = new Font("Arial", 11.25f);
			node6.Text = "NFCe";
			node7.ImageIndex = 12;
			node7.Name = "ndNotasFiscais";
			node7.SelectedImageKey = "invoice-icon.png";
			node7.Text = "Notas Fiscais";
			this.treeMenu.Nodes.AddRange(new TreeNode[]
			{
				treeNode,
				treeNode2,
				treeNode3,
				node,
				node2,
				node3,
				node4,
				node7
			});
			this.treeMenu.SelectedImageIndex = 1;
			this.treeMenu.Size = new Size(228, 239);
			this.treeMenu.StateImageList = this.imageList1;
			this.treeMenu.TabIndex = 1;
			this.treeMenu.AfterSelect += new TreeViewEventHandler(this.treeMenu_AfterSelect);
			this.treeMenu.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.treeMenu_NodeMouseClick);
			this.imageList1.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("imageList1.ImageStream");
			this.imageList1.TransparentColor = Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "folder-icon.png");
			this.imageList1.Images.SetKeyName(1, "folder-opened-icon.png");
			this.imageList1.Images.SetKeyName(2, "App-kcmdf-cubes-icon.png");
			this.imageList1.Images.SetKeyName(3, "Pause-Disabled-icon.png");
			this.imageList1.Images.SetKeyName(4, "Play-Disabled-icon.png");
			this.imageList1.Images.SetKeyName(5, "sales-report-icon.png");
			this.imageList1.Images.SetKeyName(6, "US-dollar-icon.png");
			this.imageList1.Images.SetKeyName(7, "home-icon.png");
			this.imageList1.Images.SetKeyName(8, "Dashboard-16.png");
			this.imageList1.Images.SetKeyName(9, "Google-Calendar-icon.png");
			this.imageList1.Images.SetKeyName(10, "User-yellow-icon.png");
			this.imageList1.Images.SetKeyName(11, "shopping-bag-icon.png");
			this.imageList1.Images.SetKeyName(12, "invoice-icon.png");
			this.imageList1.Images.SetKeyName(13, "rss-news-reader-icon.png");
			this.panelNovidades.AutoScroll = true;
			this.panelNovidades.Controls.Add(this.webViewNovidades);
			this.panelNovidades.Location = new Point(17, 66);
			this.panelNovidades.Margin = new Padding(0);
			this.panelNovidades.Name = "panelNovidades";
			this.panelNovidades.Padding = new Padding(3);
			this.panelNovidades.Size = new Size(662, 100);
			this.panelNovidades.TabIndex = 9;
			this.panelNovidades.Resize += panelNovidades_Resize;
			this.splitContainerGrafico.BackColor = Color.White;
			this.splitContainerGrafico.FixedPanel = FixedPanel.Panel1;
			this.splitContainerGrafico.Location = new Point(14, 95);
			this.splitContainerGrafico.Name = "splitContainerGrafico";
			this.splitContainerGrafico.Orientation = Orientation.Horizontal;
			this.splitContainerGrafico.Panel1.BackColor = Color.White;
			this.splitContainerGrafico.Panel1.Controls.Add(this.btnCalendarRefresh);
			this.splitContainerGrafico.Panel1.Controls.Add(this.label3);
			this.splitContainerGrafico.Panel1.Controls.Add(this.dtCalendarEnd);
			this.splitContainerGrafico.Panel1.Controls.Add(this.label2);
			this.splitContainerGrafico.Panel1.Controls.Add(this.dtCalendarStart);
			this.splitContainerGrafico.Panel1MinSize = 0;
			this.splitContainerGrafico.Panel2.BackColor = Color.Black;
			this.splitContainerGrafico.Panel2.Controls.Add(this.panelEstatisticas);
			this.splitContainerGrafico.Panel2.Controls.Add(this.calendar);
			this.splitContainerGrafico.Panel2.Padding = new Padding(1);
			this.splitContainerGrafico.Size = new Size(821, 510);
			this.splitContainerGrafico.SplitterDistance = 46;
			this.splitContainerGrafico.SplitterWidth = 8;
			this.splitContainerGrafico.TabIndex = 7;
			this.btnCalendarRefresh.FlatStyle = FlatStyle.Flat;
			this.btnCalendarRefresh.Image = (Image)componentResourceManager.GetObject("btnCalendarRefresh.Image");
			this.btnCalendarRefresh.Location = new Point(397, 3);
			this.btnCalendarRefresh.Name = "btnCalendarRefresh";
			this.btnCalendarRefresh.Size = new Size(113, 40);
			this.btnCalendarRefresh.TabIndex = 4;
			this.btnCalendarRefresh.Text = "Atualizar";
			this.btnCalendarRefresh.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.btnCalendarRefresh.UseVisualStyleBackColor = true;
			this.btnCalendarRefresh.Click += new EventHandler(this.btnCalendarRefresh_Click);
			this.label3.AutoSize = true;
			this.label3.Location = new Point(229, 16);
			this.label3.Name = "label3";
			this.label3.Size = new Size(31, 15);
			this.label3.TabIndex = 3;
			this.label3.Text = "Fim:";
			this.dtCalendarEnd.CustomFormat = "dd/MM/yyyy";
			this.dtCalendarEnd.Format = DateTimePickerFormat.Custom;
			this.dtCalendarEnd.Location = new Point(266, 13);
			this.dtCalendarEnd.Name = "dtCalendarEnd";
			this.dtCalendarEnd.Size = new Size(106, 21);
			this.dtCalendarEnd.TabIndex = 2;
			this.label2.AutoSize = true;
			this.label2.Location = new Point(6, 16);
			this.label2.Name = "label2";
			this.label2.Size = new Size(39, 15);
			this.label2.TabIndex = 1;
			this.label2.Text = "Inicio:";
			this.dtCalendarStart.CustomFormat = "dd/MM/yyyy";
			this.dtCalendarStart.Format = DateTimePickerFormat.Custom;
			this.dtCalendarStart.Location = new Point(51, 13);
			this.dtCalendarStart.Name = "dtCalendarStart";
			this.dtCalendarStart.Size = new Size(106, 21);
			this.dtCalendarStart.TabIndex = 0;
			this.panelEstatisticas.BackColor = Color.Gainsboro;
			this.panelEstatisticas.Controls.Add(this.chartTicketMedio);
			this.panelEstatisticas.Controls.Add(this.chartProdutosMaisVendidos);
			this.panelEstatisticas.Controls.Add(this.chartVendasDelFunc);
			this.panelEstatisticas.Controls.Add(this.chartEntradaSaida);
			this.panelEstatisticas.Location = new Point(4, 4);
			this.panelEstatisticas.Margin = new Padding(0);
			this.panelEstatisticas.Name = "panelEstatisticas";
			this.panelEstatisticas.Padding = new Padding(6);
			this.panelEstatisticas.Size = new Size(761, 337);
			this.panelEstatisticas.TabIndex = 1;
			this.chartTicketMedio.BorderlineColor = Color.Empty;
			chartArea.AxisX.MajorGrid.Enabled = false;
			chartArea.AxisY.MajorGrid.Enabled = false;
			chartArea.Name = "ChartArea1";
			this.chartTicketMedio.ChartAreas.Add(chartArea);
			this.chartTicketMedio.Location = new Point(12, 12);
			this.chartTicketMedio.Margin = new Padding(6);
			this.chartTicketMedio.Name = "chartTicketMedio";
			this.chartTicketMedio.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.SeaGreen;
			series.ChartArea = "ChartArea1";
			series.IsValueShownAsLabel = true;
			series.Name = "Series1";
			series.XValueMember = "Dia";
			series.YValueMembers = "Valor";
			this.chartTicketMedio.Series.Add(series);
			this.chartTicketMedio.Size = new Size(174, 300);
			this.chartTicketMedio.TabIndex = 0;
			this.chartTicketMedio.Text = "chart1";
			title.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			title.Name = "Title1";
			title.Text = "Ticket médio por dia da semana";
			this.chartTicketMedio.Titles.Add(title);
			this.chartProdutosMaisVendidos.BorderlineColor = Color.Empty;
			chartArea2.AxisX.IsLabelAutoFit = false;
			chartArea2.AxisX.MajorGrid.Enabled = false;
			chartArea2.AxisY.MajorGrid.Enabled = false;
			chartArea2.Name = "ChartArea1";
			this.chartProdutosMaisVendidos.ChartAreas.Add(chartArea2);
			this.chartProdutosMaisVendidos.Location = new Point(198, 12);
			this.chartProdutosMaisVendidos.Margin = new Padding(6);
			this.chartProdutosMaisVendidos.Name = "chartProdutosMaisVendidos";
			this.chartProdutosMaisVendidos.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.EarthTones;
			series2.ChartArea = "ChartArea1";
			series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Bar;
			series2.IsValueShownAsLabel = true;
			series2.Name = "Series1";
			series2.XValueMember = "Dia";
			series2.YValueMembers = "Valor";
			this.chartProdutosMaisVendidos.Series.Add(series2);
			this.chartProdutosMaisVendidos.Size = new Size(174, 300);
			this.chartProdutosMaisVendidos.TabIndex = 1;
			this.chartProdutosMaisVendidos.Text = "chart1";
			title2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			title2.Name = "Title1";
			title2.Text = "8 Produtos mais vendidos";
			this.chartProdutosMaisVendidos.Titles.Add(title2);
			this.chartVendasDelFunc.BorderlineColor = Color.Empty;
			chartArea3.AxisX.MajorGrid.Enabled = false;
			chartArea3.AxisY.MajorGrid.Enabled = false;
			chartArea3.Name = "ChartArea1";
			this.chartVendasDelFunc.ChartAreas.Add(chartArea3);
			legend.Name = "Legend1";
			this.chartVendasDelFunc.Legends.Add(legend);
			this.chartVendasDelFunc.Location = new Point(384, 12);
			this.chartVendasDelFunc.Margin = new Padding(6);
			this.chartVendasDelFunc.Name = "chartVendasDelFunc";
			series3.ChartArea = "ChartArea1";
			series3.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Doughnut;
			series3.IsValueShownAsLabel = true;
			series3.Legend = "Legend1";
			series3.Name = "Series1";
			series3.XValueMember = "Dia";
			series3.YValueMembers = "Valor";
			this.chartVendasDelFunc.Series.Add(series3);
			this.chartVendasDelFunc.Size = new Size(174, 300);
			this.chartVendasDelFunc.TabIndex = 2;
			this.chartVendasDelFunc.Text = "chart1";
			title3.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			title3.Name = "Title1";
			title3.Text = "Total de venda por funcionário";
			this.chartVendasDelFunc.Titles.Add(title3);
			this.chartEntradaSaida.BorderlineColor = Color.Empty;
			chartArea4.AxisX.MajorGrid.Enabled = false;
			chartArea4.AxisY.MajorGrid.Enabled = false;
			chartArea4.Name = "ChartArea1";
			this.chartEntradaSaida.ChartAreas.Add(chartArea4);
			this.chartEntradaSaida.Location = new Point(570, 12);
			this.chartEntradaSaida.Margin = new Padding(6);
			this.chartEntradaSaida.Name = "chartEntradaSaida";
			series4.ChartArea = "ChartArea1";
			series4.IsValueShownAsLabel = true;
			series4.Name = "Series1";
			series4.XValueMember = "Dia";
			series4.YValueMembers = "Valor";
			series5.ChartArea = "ChartArea1";
			series5.Name = "Series2";
			this.chartEntradaSaida.Series.Add(series4);
			this.chartEntradaSaida.Series.Add(series5);
			this.chartEntradaSaida.Size = new Size(174, 300);
			this.chartEntradaSaida.TabIndex = 3;
			this.chartEntradaSaida.Text = "chart1";
			title4.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			title4.Name = "Title1";
			title4.Text = "Entradas/Saídas";
			this.chartEntradaSaida.Titles.Add(title4);
			this.calendar.AccessibleRole = AccessibleRole.None;
			this.calendar.AllowItemEdit = false;
			this.calendar.AllowItemResize = false;
			this.calendar.AllowNew = false;
			this.calendar.BackColor = Color.White;
			this.calendar.CausesValidation = false;
			this.calendar.Controls.Add(this.lblInicioPago);
			this.calendar.Controls.Add(this.lblInicioDespesa);
			this.calendar.Controls.Add(this.lblInicioReceita);
			this.calendar.Font = new Font("Segoe UI", 9f);
			this.calendar.HighlightRanges = new CalendarHighlightRange[0];
			this.calendar.Location = new Point(40, 353);
			this.calendar.Margin = new Padding(0);
			this.calendar.Name = "calendar";
			this.calendar.Size = new Size(281, 271);
			this.calendar.TabIndex = 6;
			this.calendar.Text = "calendar1";
			this.calendar.TimeScale = CalendarTimeScale.SixtyMinutes;
			this.calendar.ItemDoubleClick += new System.Windows.Forms.Calendar.Calendar.CalendarItemEventHandler(this.calendar_ItemDoubleClick);
			this.calendar.Resize += new EventHandler(this.calendar_Resize);
			this.lblInicioPago.BackColor = Color.WhiteSmoke;
			this.lblInicioPago.FlatStyle = FlatStyle.Flat;
			this.lblInicioPago.Font = new Font("Tahoma", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.lblInicioPago.ForeColor = Color.Black;
			this.lblInicioPago.Location = new Point(0, 105);
			this.lblInicioPago.Name = "lblInicioPago";
			this.lblInicioPago.Size = new Size(57, 79);
			this.lblInicioPago.TabIndex = 2;
			this.lblInicioPago.Text = "P\r\nA\r\nG\r\nO";
			this.lblInicioPago.TextAlign = ContentAlignment.MiddleCenter;
			this.lblInicioDespesa.BackColor = Color.PeachPuff;
			this.lblInicioDespesa.FlatStyle = FlatStyle.Flat;
			this.lblInicioDespesa.Font = new Font("Tahoma", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.lblInicioDespesa.Location = new Point(0, 91);
			this.lblInicioDespesa.Name = "lblInicioDespesa";
			this.lblInicioDespesa.Size = new Size(57, 79);
			this.lblInicioDespesa.TabIndex = 1;
			this.lblInicioDespesa.Text = "D\r\nE\r\nS\r\nP\r\nE\r\nS\r\nA";
			this.lblInicioDespesa.TextAlign = ContentAlignment.MiddleCenter;
			this.lblInicioReceita.BackColor = Color.LightBlue;
			this.lblInicioReceita.FlatStyle = FlatStyle.Flat;
			this.lblInicioReceita.Font = new Font("Tahoma", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.lblInicioReceita.Location = new Point(0, 44);
			this.lblInicioReceita.Name = "lblInicioReceita";
			this.lblInicioReceita.Size = new Size(57, 79);
			this.lblInicioReceita.TabIndex = 0;
			this.lblInicioReceita.Text = "R\r\nE\r\nC\r\nE\r\nI\r\nT\r\nA";
			this.lblInicioReceita.TextAlign = ContentAlignment.MiddleCenter;
			this.ckbMarcarTodos.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.ckbMarcarTodos.AutoSize = true;
			this.ckbMarcarTodos.BackColor = SystemColors.ControlDarkDark;
			this.ckbMarcarTodos.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.ckbMarcarTodos.ForeColor = Color.White;
			this.ckbMarcarTodos.Location = new Point(436, 7);
			this.ckbMarcarTodos.Name = "ckbMarcarTodos";
			this.ckbMarcarTodos.Size = new Size(122, 22);
			this.ckbMarcarTodos.TabIndex = 8;
			this.ckbMarcarTodos.Text = "Marcar Todos";
			this.ckbMarcarTodos.UseVisualStyleBackColor = false;
			this.ckbMarcarTodos.CheckedChanged += new EventHandler(this.ckbMarcarTodos_CheckedChanged);
			this.ckbCalculos.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.ckbCalculos.AutoSize = true;
			this.ckbCalculos.BackColor = SystemColors.ControlDarkDark;
			this.ckbCalculos.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.ckbCalculos.ForeColor = Color.White;
			this.ckbCalculos.Location = new Point(316, 5);
			this.ckbCalculos.Name = "ckbCalculos";
			this.ckbCalculos.Size = new Size(87, 22);
			this.ckbCalculos.TabIndex = 5;
			this.ckbCalculos.Text = "Cálculos";
			this.ckbCalculos.UseVisualStyleBackColor = false;
			this.ckbCalculos.CheckedChanged += new EventHandler(this.ckbCalculos_CheckedChanged);
			this.splitContainerDTG.BackColor = Color.White;
			this.splitContainerDTG.FixedPanel = FixedPanel.Panel1;
			this.splitContainerDTG.Location = new Point(53, 35);
			this.splitContainerDTG.Name = "splitContainerDTG";
			this.splitContainerDTG.Orientation = Orientation.Horizontal;
			this.splitContainerDTG.Panel1.BackColor = Color.White;
			this.splitContainerDTG.Panel1.Controls.Add(this.splitContainer4);
			this.splitContainerDTG.Panel1MinSize = 0;
			this.splitContainerDTG.Panel2.BackColor = SystemColors.ControlLightLight;
			this.splitContainerDTG.Panel2.Controls.Add(this.dtgrdLista);
			this.splitContainerDTG.Panel2.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.splitContainerDTG.Size = new Size(821, 510);
			this.splitContainerDTG.SplitterDistance = 40;
			this.splitContainerDTG.SplitterWidth = 8;
			this.splitContainerDTG.TabIndex = 5;
			this.splitContainerDTG.TabStop = false;
			this.splitContainer4.Dock = DockStyle.Fill;
			this.splitContainer4.Location = new Point(0, 0);
			this.splitContainer4.Name = "splitContainer4";
			this.splitContainer4.Panel1.Controls.Add(this.lblFiltro);
			this.splitContainer4.Panel2.Controls.Add(this.txtFiltro);
			this.splitContainer4.Size = new Size(821, 40);
			this.splitContainer4.SplitterDistance = 45;
			this.splitContainer4.TabIndex = 0;
			this.splitContainer4.TabStop = false;
			this.lblFiltro.Anchor = AnchorStyles.Left;
			this.lblFiltro.AutoSize = true;
			this.lblFiltro.Location = new Point(-2, 13);
			this.lblFiltro.Name = "lblFiltro";
			this.lblFiltro.Size = new Size(37, 15);
			this.lblFiltro.TabIndex = 1;
			this.lblFiltro.Text = "Filtro:";
			this.txtFiltro.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
			this.txtFiltro.BackColor = Color.White;
			this.txtFiltro.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.txtFiltro.Location = new Point(3, 10);
			this.txtFiltro.Name = "txtFiltro";
			this.txtFiltro.Size = new Size(766, 21);
			this.txtFiltro.TabIndex = 2;
			this.txtFiltro.Enter += new EventHandler(this.txtFiltro_Enter);
			this.txtFiltro.KeyDown += new KeyEventHandler(this.txtFiltro_KeyDown);
			this.txtFiltro.Leave += new EventHandler(this.txtFiltro_Leave);
			this.dtgrdLista.AllowUserToDeleteRows = false;
			dataGridViewCellStyle.BackColor = Color.Gainsboro;
			dataGridViewCellStyle.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.dtgrdLista.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle;
			this.dtgrdLista.BackgroundColor = Color.White;
			this.dtgrdLista.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
			this.dtgrdLista.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = Color.Gainsboro;
			dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
			this.dtgrdLista.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.dtgrdLista.ColumnHeadersHeight = 40;
			this.dtgrdLista.Dock = DockStyle.Fill;
			this.dtgrdLista.GridColor = Color.Silver;
			this.dtgrdLista.Location = new Point(0, 0);
			this.dtgrdLista.Name = "dtgrdLista";
			this.dtgrdLista.RowHeadersVisible = false;
			dataGridViewCellStyle3.BackColor = Color.White;
			dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.dtgrdLista.RowsDefaultCellStyle = dataGridViewCellStyle3;
			this.dtgrdLista.RowTemplate.Height = 30;
			this.dtgrdLista.RowTemplate.Resizable = DataGridViewTriState.False;
			this.dtgrdLista.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dtgrdLista.Size = new Size(821, 462);
			this.dtgrdLista.TabIndex = 1;
			this.dtgrdLista.CalculationsChange += new EventHandler(this.dtgrdLista_CalculationsChange);
			this.dtgrdLista.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dtgrdLista_CellBeginEdit);
			this.dtgrdLista.CellEndEdit += new DataGridViewCellEventHandler(this.dtgrdLista_CellEndEdit);
			this.dtgrdLista.SelectionChanged += new EventHandler(this.dtgrdLista_SelectionChanged);
			this.dtgrdLista.DoubleClick += new EventHandler(this.dtgrdLista_DoubleClick);
			this.dtgrdLista.KeyUp += new KeyEventHandler(this.dtgrdLista_KeyUp);
			this.lblAtual.BackColor = SystemColors.ControlDarkDark;
			this.lblAtual.Dock = DockStyle.Top;
			this.lblAtual.Font = new Font("Arial", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.lblAtual.ForeColor = SystemColors.ControlLightLight;
			this.lblAtual.Location = new Point(0, 0);
			this.lblAtual.Name = "lblAtual";
			this.lblAtual.Size = new Size(770, 32);
			this.lblAtual.TabIndex = 0;
			this.lblAtual.Text = "Bem Vindo!";
			this.lblAtual.TextAlign = ContentAlignment.MiddleLeft;
			this.toolStripContainer2.ContentPanel.AutoScroll = true;
			this.toolStripContainer2.ContentPanel.Controls.Add(this.toolStripContainer1);
			this.toolStripContainer2.ContentPanel.Size = new Size(1008, 564);
			this.toolStripContainer2.Dock = DockStyle.Fill;
			this.toolStripContainer2.Location = new Point(0, 0);
			this.toolStripContainer2.Name = "toolStripContainer2";
			this.toolStripContainer2.Size = new Size(1008, 589);
			this.toolStripContainer2.TabIndex = 5;
			this.toolStripContainer2.Text = "toolStripContainer2";
			this.toolStripContainer3.ContentPanel.AutoScroll = true;
			this.toolStripContainer3.ContentPanel.Controls.Add(this.toolStripContainer2);
			this.toolStripContainer3.ContentPanel.Size = new Size(1008, 589);
			this.toolStripContainer3.Dock = DockStyle.Fill;
			this.toolStripContainer3.Location = new Point(0, 0);
			this.toolStripContainer3.Name = "toolStripContainer3";
			this.toolStripContainer3.Size = new Size(1008, 662);
			this.toolStripContainer3.TabIndex = 6;
			this.toolStripContainer3.Text = "toolStripContainer3";
			this.toolStripContainer3.TopToolStripPanel.BackColor = Color.White;
			this.toolStripContainer3.TopToolStripPanel.Controls.Add(this.tlsMenu);
			this.dadosRelatBindingSource.DataSource = typeof(dadosRelat);
			this.webViewNovidades.AllowExternalDrop = true;
			this.webViewNovidades.CreationProperties = null;
			this.webViewNovidades.DefaultBackgroundColor = Color.White;
			this.webViewNovidades.Dock = DockStyle.Fill;
			this.webViewNovidades.Location = new Point(3, 3);
			this.webViewNovidades.Name = "webViewNovidades";
			this.webViewNovidades.Size = new Size(656, 94);
			this.webViewNovidades.TabIndex = 0;
			this.webViewNovidades.ZoomFactor = 1.0;
			base.AutoScaleDimensions = new SizeF(96f, 96f);
			base.AutoScaleMode = AutoScaleMode.Dpi;
			base.ClientSize = new Size(1008, 662);
			base.Controls.Add(this.toolStripContainer3);
			this.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
			base.Margin = new Padding(3, 4, 3, 4);
			base.Name = "frmRetaguarda";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Menu - Weltalor";
			base.WindowState = FormWindowState.Maximized;
			base.Load += new EventHandler(this.frmMenu_Load);
			base.Shown += new EventHandler(this.frmMenu_Shown);
			base.SizeChanged += new EventHandler(this.frmMenu_SizeChanged);
			this.tlsMenu.ResumeLayout(false);
			this.tlsMenu.PerformLayout();
			this.sttMenu.ResumeLayout(false);
			this.sttMenu.PerformLayout();
			this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.ContentPanel.ResumeLayout(false);
			this.toolStripContainer1.ResumeLayout(false);
			this.toolStripContainer1.PerformLayout();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			((ISupportInitialize)this.splitContainer1).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.panelRevenda.ResumeLayout(false);
			((ISupportInitialize)this.pbRevenda).EndInit();
			this.panelNovidades.ResumeLayout(false);
			this.splitContainerGrafico.Panel1.ResumeLayout(false);
			this.splitContainerGrafico.Panel1.PerformLayout();
			this.splitContainerGrafico.Panel2.ResumeLayout(false);
			((ISupportInitialize)this.splitContainerGrafico).EndInit();
			this.splitContainerGrafico.ResumeLayout(false);
			this.panelEstatisticas.ResumeLayout(false);
			((ISupportInitialize)this.chartTicketMedio).EndInit();
			((ISupportInitialize)this.chartProdutosMaisVendidos).EndInit();
			((ISupportInitialize)this.chartVendasDelFunc).EndInit();
			((ISupportInitialize)this.chartEntradaSaida).EndInit();
			this.calendar.ResumeLayout(false);
			this.splitContainerDTG.Panel1.ResumeLayout(false);
			this.splitContainerDTG.Panel2.ResumeLayout(false);
			((ISupportInitialize)this.splitContainerDTG).EndInit();
			this.splitContainerDTG.ResumeLayout(false);
			this.splitContainer4.Panel1.ResumeLayout(false);
			this.splitContainer4.Panel1.PerformLayout();
			this.splitContainer4.Panel2.ResumeLayout(false);
			this.splitContainer4.Panel2.PerformLayout();
			((ISupportInitialize)this.splitContainer4).EndInit();
			this.splitContainer4.ResumeLayout(false);
			((ISupportInitialize)this.dtgrdLista).EndInit();
			this.toolStripContainer2.ContentPanel.ResumeLayout(false);
			this.toolStripContainer2.ResumeLayout(false);
			this.toolStripContainer2.PerformLayout();
			this.toolStripContainer3.ContentPanel.ResumeLayout(false);
			this.toolStripContainer3.TopToolStripPanel.ResumeLayout(false);
			this.toolStripContainer3.TopToolStripPanel.PerformLayout();
			this.toolStripContainer3.ResumeLayout(false);
			this.toolStripContainer3.PerformLayout();
			((ISupportInitialize)this.dadosRelatBindingSource).EndInit();
			((ISupportInitialize)this.webViewNovidades).EndInit();
			base.ResumeLayout(false);

		}

		/// <summary>
		/// Data object of the current section. It is null for group nodes, news, charts and
		/// calendar, which makes SelectFiltro and SelectExecutar return without querying.
		/// </summary>
		private AcessoBD.clsNegocios Negocios;

		/// <summary>
		/// Holds the due date that SelectColorir parses; it is overwritten for every row it checks.
		/// </summary>
		private DateTime valideData;

		/// <summary>
		/// The form last created by InstanciaForm or handed to AbreCadastro or AbreTela. AbreTela
		/// shows it.
		/// </summary>
		private Form objForm;

		/// <summary>
		/// Form waiting for a lookup result. SelecionaItemList reopens it after a row is picked.
		/// </summary>
		private Form objSegundoForm;

        /// <summary>
        /// Outer form held during a nested product lookup. It moves back into objSegundoForm when
        /// that lookup ends.
        /// </summary>
        private Form objTerceiroForm;

        /// <summary>
        /// Extra condition from outside the section switch. SelectFiltro applies it only while
        /// Filtrado is checked and the section has a filter form.
        /// </summary>
        public static string filtro_add = "";

		/// <summary>
		/// Filter form of the current section. AbreTela never disposes it, so it is reused across
		/// openings within the section.
		/// </summary>
		private Form objFormFiltro;

		/// <summary>
		/// Section where the current lookup chain started. The first AbreTela sets it, and a tree
		/// click or an unknown section clears it.
		/// </summary>
		private TreeNode treeNode;

		/// <summary>
		/// Privilege for opening, adding and deleting in the current section. Each section case
		/// sets it.
		/// </summary>
		private privilegiosIndex privilegio;

		/// <summary>
		/// True for lists edited in the grid itself. It adds a blank record, makes column 1
		/// editable and lets CellBeginEdit accept edits.
		/// </summary>
		private bool CADASTRA_DGV;

		/// <summary>
		/// True for the chart and calendar sections. It selects which view treeMenu_AfterSelect
		/// shows.
		/// </summary>
		private bool INICIO;

		/// <summary>
		/// Column 1 value read in CellEndEdit and compared with descricao_anterior before saving.
		/// </summary>
		private string descricao_atual;

		/// <summary>
		/// Text of the selected node. InstanciaForm switches on it to pick the form.
		/// </summary>
		private string selecionado;

		/// <summary>
		/// WHERE clause for the next Select, rebuilt by SelectFiltro and extended by
		/// SelectAdicionaFiltro. It starts with a space, for example " WHERE (nome like '%ab%')".
		/// </summary>
		private string filtro_final;

		/// <summary>
		/// Fixed condition of the section, such as "cliente_cli = 1". A subdivision appends " AND
		/// boolN = 1" to it.
		/// </summary>
		private string filtro_menu_add;

		/// <summary>
		/// Column list passed to Select. Only the client, supplier, employee and product lists set
		/// it.
		/// </summary>
		private string colunas_add;

		/// <summary>
		/// Columns searched with LIKE for the text box. An empty array means the box has no effect.
		/// </summary>
		private string[] menuFiltros;

		/// <summary>
		/// Container for components that need disposal. Dispose releases it.
		/// </summary>
		private IContainer components;

		private ToolStrip tlsMenu;

		private ToolStripButton btnSair;

		private ToolStripButton btnIncluir;

		private ToolStripButton btnExcluir;

		private ToolStripButton btnAbrir;

		private ToolStripSeparator toolStripSeparator1;

		private StatusStrip sttMenu;

		private ToolStripStatusLabel label1;

		private ToolStripStatusLabel lblNumReg;

		private ToolStripContainer toolStripContainer1;

		private TreeView treeMenu;

		private ToolStripStatusLabel lblRegSelect;

		private SplitContainer splitContainer1;

		private SplitContainer splitContainerDTG;

		private TextBox txtFiltro;

		private Label lblFiltro;

		private ToolStripStatusLabel lblDataLicenca;

		private Label lblAtual;

		private ToolStripContainer toolStripContainer2;

		private SplitContainer splitContainer4;

		private ImageList imageList1;

		private ToolStripSeparator toolStripSeparator2;

		private ToolStripButton btnFiltro;

		private ToolStripStatusLabel lblNumCli;

		private ToolStripContainer toolStripContainer3;

		private ToolStripSeparator toolStripSeparator5;

		private ToolStripCheckBoxCustom ckbFiltrado;

		private ToolStripComboBox cbOpcoes;

		private ToolStripButton btnExe;

		private ToolStripSeparator toolStripSeparator4;

		private ToolStripSeparator toolStripSeparator7;

		private ToolStripDropDownButton btnUtilitarios;

		private ToolStripMenuItem btnLicenca;

		private ToolStripMenuItem btnRealizaBackup;

		private ToolStripSeparator toolStripSeparator3;

		private ToolStripMenuItem btnParametros;

		private ToolStripSeparator toolStripSeparator6;

		private ToolStripMenuItem btnSuporteRemoto;

		private ToolStripDropDownButton btnPesquisas;

		private ToolStripMenuItem btnResultados;

		private ToolStripMenuItem btnEnviarContabilidade;

		private ToolStripStatusLabel lblQuantidade;

		private ToolStripStatusLabel lblSoma;

		private ToolStripStatusLabel lblMedia;

		private ToolStripStatusLabel toolStripStatusLabel1;

		private CheckBox ckbCalculos;

		private System.Windows.Forms.Calendar.Calendar calendar;

		private SplitContainer splitContainerGrafico;

		private Label label3;

		private DateTimePicker dtCalendarEnd;

		private Label label2;

		private DateTimePicker dtCalendarStart;

		private Button btnCalendarRefresh;

		private CheckBox ckbMarcarTodos;

		private Label lblInicioReceita;

		private Label lblInicioPago;

		private Label lblInicioDespesa;

		private DataGridViewCustom dtgrdLista;

		private CustomControls.Controls.PictureBoxWeltalor pbRevenda;

		private ToolStripDropDownButton btnEmitirBoletos;

		private ToolStripMenuItem btnBoletoEmitir;

		private ToolStripMenuItem bntBoletoRetorno;

		private ToolStripMenuItem btnOrcamento;

		private ToolStripMenuItem btnListagem;

		private ToolStripStatusLabel lblFunc;

		private ToolStripStatusLabel lblData;

		private System.Windows.Forms.DataVisualization.Charting.Chart chartTicketMedio;

		private BindingSource dadosRelatBindingSource;

		private FlowLayoutPanel panelEstatisticas;

		private System.Windows.Forms.DataVisualization.Charting.Chart chartProdutosMaisVendidos;

		private System.Windows.Forms.DataVisualization.Charting.Chart chartVendasDelFunc;

		private System.Windows.Forms.DataVisualization.Charting.Chart chartEntradaSaida;

		private ToolStripSeparator toolStripSeparator8;

		private ToolStripMenuItem btnGerarLoteCorrentista;

		private ToolStripMenuItem toolStripMenuItem1;

		private ToolStripMenuItem btnFiscalICMS;

		private ToolStripMenuItem btnFiscalCFOP;

		private ToolStripMenuItem btnFiscalMoeda;

		private ToolStripMenuItem btnCarregarTabelaDeNCM;

		private ToolStripMenuItem btnAbrirPasta;

		private ToolStripMenuItem pedidosIntegradorToolStripMenuItem;

		private ToolStripMenuItem btnIntegradorWeltalor;

		private ToolStripMenuItem btnIntegradorIFood;

		private Panel panelNovidades;

		private Microsoft.Web.WebView2.WinForms.WebView2 webViewNovidades;
        private Panel panelRevenda;
        private Label lblWeltalor1;
        private Label lblWeltalor2;
    }
}
