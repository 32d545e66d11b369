/*
 * A Windows Forms screen that gathers customers and their slips, lets the user prune them, and
 * passes them to a ControlerBoletoNet that writes PDFs and the remittance file and sends e-mails.
 * Customers come from the single-customer constructor or from searches on the Dados tab, which
 * merge into objClientes. ExibeClientes rebuilds the controller from the selected issuer,
 * registers every customer again, and redraws the customer list and totals. objClientes and the
 * lstClientes rows are kept aligned by position. The output buttons call travaCedente first, which
 * freezes the issuer and search until Limpar.
 */
using BLL;
using CTRL;
using CustomControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using static BLL.titulo;

namespace Telas
{
	public class frmTituloEmitir : FormCustom
	{
		/// <summary>
		/// Stays null until an issuer is selected; it is written through ObjBoleto so the output
		/// buttons follow it.
		/// </summary>
		private ControlerBoletoNet objBoleto;

		/// <summary>
		/// Holds the customers shown; index i here is row i of lstClientes, and handlers rely on
		/// that.
		/// </summary>
		private List<cliente> objClientes = new List<cliente>();

		/// <summary>
		/// Loaded once in the constructor and bound to cbCedente in the same order, so
		/// cbCedente.SelectedIndex indexes straight into this list.
		/// </summary>
		private List<cedente> objCedentes = new List<cedente>();

		private IContainer components;

		private ToolStrip tlsMenu;

		private ToolStripButton btnSair;

		private ToolStripSeparator toolStripSeparator1;

		private ToolStripLabel lblStt;

		private TextBox txtInfoCaixa;

		private SplitContainer splitContainer1;

		private Label lblTotal;

		private ComboBoxCustom cbCedente;

		private Label label3;

		private CheckBox ckbCarne;

		private ComboBoxCustom cbModo;

		private Label label4;

		private ToolStripButton btnRemessa;

		private ToolStripButton btnGerarPDF;

		private ToolStripButton btnEnviarEmail;

		private Label label5;

		private Label label6;

		private TextBox txtCorpoEmail;

		private TabControl tabControl1;

		private TabPage tabPage1;

		private Label label1;

		private Label label2;

		private DateTimePicker dtInicial;

		private DateTimePicker dtFinal;

		private TabPage tabEmitir;

		private Button btnPesquisar;

		private ComboBoxCustom cbStatus;

		private Label lblStatus;

		private ComboBoxCustom cbClassificacao;

		private Label lblClass;

		private SplitContainer splitContainer2;

		private ListView lstClientes;

		private ColumnHeader colNome;

		private ColumnHeader colEmail;

		private ColumnHeader colErro;

		private Button btnLimpar;

		private ColumnHeader colQtd;

		private ListView lstTitulos;

		private ColumnHeader colDataVenc;

		private ColumnHeader colTitulo;

		private ColumnHeader colTituloVinc;

		private ColumnHeader colClassificao;

		private ColumnHeader colSituacao;

		private ColumnHeader colVlrBruto;

		private ColumnHeader colDesconto;

		private ColumnHeader colValorAlt;

		private ColumnHeader colValorRec;

		private ColumnHeader colDataPag;

		private ColumnHeader colDataCred;

		private ColumnHeader colFormaPag;

		private ColumnHeader colDataEmiss;

		private ColumnHeader colEmitidoPara;

		private ColumnHeader colDescricao;

		private ColumnHeader colDataBaixa;

		private ColumnHeader colMotivoBaixa;

		private ColumnHeader colTipoDoc;

		private ColumnHeader colDocumento;

		private ColumnHeader colTipoPag;

		private ColumnHeader colPagamento;

		private ColumnHeader colStatus;

		private ColumnHeader colNossoNumero;

		private ToolStripButton btnAbrirPasta;

		public ControlerBoletoNet ObjBoleto
		{
			get
			{
				return objBoleto;
			}
			set
			{
				objBoleto = value;
				// The PDF, remittance and e-mail buttons are enabled exactly when a controller
				// exists.
				ToolStripButton toolStripButton = btnEnviarEmail;
				bool enabled = (btnGerarPDF.Enabled = (btnRemessa.Enabled = objBoleto != null));
				toolStripButton.Enabled = enabled;
			}
		}

		/// <summary>
		/// Opens the screen for a single given customer with the search controls hidden, so the
		/// list cannot be extended or cleared here.
		/// </summary>
		public frmTituloEmitir(cliente objCliente)
			: this()
		{
			objClientes.Add(objCliente);
			Label label = label1;
			Label label2 = this.label2;
			DateTimePicker dtInicial = this.dtInicial;
			DateTimePicker dtFinal = this.dtFinal;
			Label lblClass = this.lblClass;
			ComboBoxCustom cbClassificacao = this.cbClassificacao;
			Label lblStatus = this.lblStatus;
			ComboBoxCustom cbStatus = this.cbStatus;
			// The chained assignments carry false through every search label, picker, combo and
			// button, hiding them all in one statement.
			bool flag2 = (btnLimpar.Visible = (btnPesquisar.Visible = false));
			bool visible = (cbStatus.Visible = flag2);
			bool visible10 = (lblStatus.Visible = visible);
			bool visible9 = (cbClassificacao.Visible = visible10);
			bool visible8 = (lblClass.Visible = visible9);
			bool visible7 = (dtFinal.Visible = visible8);
			bool flag = (dtInicial.Visible = visible7);
			bool visible6 = (label2.Visible = flag);
			label.Visible = visible6;
			// The parameterless constructor ran before the customer was added, so this call builds
			// the controller and registers the given customer.
			ExibeClientes();
		}

		public frmTituloEmitir()
		{
			// Must run first, because every following line uses controls it creates.
			InitializeComponent();
			ToolStripButton toolStripButton = btnEnviarEmail;
			// The output buttons start disabled; the ObjBoleto setter turns them on once a
			// controller exists.
			bool enabled = (btnGerarPDF.Enabled = (btnRemessa.Enabled = false));
			toolStripButton.Enabled = enabled;
			// The combo lists the emission modes, and its Text (the mode's name) is what
			// btnGerarPDF_Click passes to SavePDF.
			cbModo.DataSource = Enum.GetValues(typeof(ControlerBoletoNet.ModoEmissao));
			// Restores the body saved by the last e-mail send.
			txtCorpoEmail.Text = Configuracao.getConfigLocal(Configuracao.Local.EMAIL_BOLETO);
			objCedentes = AcessoBD.cedenteDAO.getAllList();
			TelasComuns.UtilData.setComboBoxDataSource_Cedente(cbCedente, objCedentes);
			DataTable all = AcessoBD.contaClassificacaoDAO.getAll();
			// Blank first row lets the user pick no classification.
			all.Rows.InsertAt(all.NewRow(), 0);
			cbClassificacao.DataSource = all;
			cbClassificacao.DisplayMember = "desc_cc";
			cbClassificacao.ValueMember = "cod_cc";
			// One entry a state, so the entry's position is the state's value.
			List<string> list = (from i in Enum.GetValues(typeof(situacaoTitulo)).Cast<situacaoTitulo>().Distinct()
				select i.ToString()).ToList();
			list.Insert(0, string.Empty);
			cbStatus.DataSource = list;
		}

		private void btnSair_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Rebuilds the controller from the selected issuer every time, so customers and slips are
		/// re-registered from objClientes on each call and earlier controller state is discarded.
		/// </summary>
		private void ExibeClientes()
		{
			// With no selection, the controller from an earlier pass, if any, is kept rather than
			// replaced.
			if (cbCedente.SelectedIndex > -1)
			{
				ObjBoleto = new ControlerBoletoNet(objCedentes[cbCedente.SelectedIndex]);
			}
			lstClientes.Items.Clear();
			lstTitulos.Items.Clear();
			// num counts addCliente failures, num2 and num3 count slips of e-mail and printed
			// customers, and num4 sums their values.
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			decimal num4 = 0m;
			foreach (cliente objCliente in objClientes)
			{
				Exception ex = null;
				try
				{
					// With no issuer selected ObjBoleto stays null; customers are still listed and
					// counted but none is registered for output.
					if (ObjBoleto != null)
					{
						ObjBoleto.addCliente(objCliente);
					}
				}
				catch (Exception ex2)
				{
					num++;
					ex = ex2;
				}
				// The four cells follow colNome, colEmail, colQtd and colErro; cell 3 holds the
				// error text that lstClientes_SelectedIndexChanged shows again.
				ListViewItem listViewItem = new ListViewItem(new string[4]
				{
					objCliente.Nome_cli,
					objCliente.Enviar_titulos_email ? "e-mail" : string.Empty,
					objCliente.ObjTitulos.Count.ToString(),
					(ex == null) ? string.Empty : ex.Message
				});
				if (ex != null)
				{
					listViewItem.BackColor = Color.LightSalmon;
				}
				if (objCliente.Enviar_titulos_email)
				{
					num2 += objCliente.ObjTitulos.Count;
				}
				else
				{
					num3 += objCliente.ObjTitulos.Count;
				}
				foreach (titulo objTitulo in objCliente.ObjTitulos)
				{
					// The total sums Vlr_alterado_t over every listed slip, whether the customer
					// gets e-mail or print.
					num4 += objTitulo.Vlr_alterado_t;
				}
				lstClientes.Items.Add(listViewItem);
			}
			// Example: one e-mail customer with 3 slips and one printed customer with 2 give
			// "Títulos e-mail: 3" and "Títulos impresso: 2". "0.00" follows the current culture's
			// separator, as in the designer text "0,00".
			lblTotal.Text = "Clientes: " + objClientes.Count + "\r\nTítulos e-mail: " + num2 + "\r\nTítulos impresso: " + num3 + "\r\nTotal: " + num4.ToString("0.00");
			// The notice comes once per rebuild, so it appears again on each tab switch or issuer
			// change while the failing customers remain.
			if (num > 0)
			{
				MessageBox.Show(num.ToString() + " erros!\r\nVerifique na aba Dados os clientes em laranja.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void lstClientes_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Cleared first so that losing the selection leaves the slip pane empty.
			lstTitulos.Items.Clear();
			if (lstClientes.SelectedIndices.Count > 0)
			{
				// Only the first selected row is shown, mapped to objClientes by position.
				ExibeTitulos(objClientes[lstClientes.SelectedIndices[0]]);
				// A non-empty error cell means addCliente failed for this customer during the last
				// rebuild.
				if (!string.IsNullOrEmpty(lstClientes.SelectedItems[0].SubItems[3].Text))
				{
					MessageBoxHelper.ShowAviso(lstClientes.SelectedItems[0].SubItems[3].Text);
				}
			}
		}

		private void lstClientes_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyData includes modifiers, so only a plain Delete with at least one customer
			// selected goes on.
			if (e.KeyData != Keys.Delete || lstClientes.SelectedIndices.Count <= 0)
			{
				return;
			}
			// Indices are removed highest first so each RemoveAt leaves the lower pending indices
			// pointing at the same rows; ascending order would shift them and delete the wrong
			// customers.
			foreach (int selectedIndex in lstClientes.SelectedIndices.Cast<int>().OrderByDescending((int i) => i).ToList())
			{
				RemoveCliente(selectedIndex);
			}
		}

		private void lstTitulos_KeyDown(object sender, KeyEventArgs e)
		{
			// The slips in lstTitulos belong to the first selected customer, so a customer
			// selection is required before deleting.
			if (e.KeyData == Keys.Delete && lstClientes.SelectedIndices.Count > 0)
			{
				// Slips are removed highest index first for the same reason, keeping
				// objClientes[...].ObjTitulos and lstTitulos rows aligned while deleting.
				foreach (int selectedIndex in lstTitulos.SelectedIndices.Cast<int>().OrderByDescending((int i) => i).ToList())
				{
					// The slip is removed from the customer's list and from its row together,
					// keeping the two the same length.
					objClientes[lstClientes.SelectedIndices[0]].ObjTitulos.RemoveAt(selectedIndex);
					lstTitulos.Items.RemoveAt(selectedIndex);
					// A customer left with zero slips is dropped from both lists; after that
					// lstClientes has no selection, so the next loop pass reads SelectedIndices[0]
					// on an empty collection.
					if (objClientes[lstClientes.SelectedIndices[0]].ObjTitulos.Count == 0)
					{
						RemoveCliente(lstClientes.SelectedIndices[0]);
					}
				}
			}
		}

		/// <summary>
		/// objClientes and lstClientes.Items must stay index-aligned, because selection handlers
		/// map a list row straight to objClientes by position.
		/// </summary>
		private void RemoveCliente(int index)
		{
			// Both removals happen together so later indices still match between the model and the
			// rows.
			objClientes.RemoveAt(index);
			lstClientes.Items.RemoveAt(index);
		}

		private void ExibeTitulos(cliente c)
		{
			// Cleared so rows from the previous customer don't remain when this one has fewer
			// slips.
			lstTitulos.Items.Clear();
			foreach (titulo objTitulo in c.ObjTitulos)
			{
				// The 23 cells follow the order of the lstTitulos column headers; the designer's
				// DisplayIndex values only change where Desc., Data Baixa and Motivo Baixa appear.
				ListViewItem listViewItem = new ListViewItem(new string[23]
				{
					util.FormtaDataTela(objTitulo.Dt_vencimento_t),
					objTitulo.Cod_t.ToString(),
					objTitulo.Titulo_vinculado_t.ToString(),
					(objTitulo.ObjContaClassificacao == null) ? string.Empty : objTitulo.ObjContaClassificacao.Desc_cc,
					objTitulo.Situacao.ToString(),
					objTitulo.Vlr_bruto_t.ToString(),
					objTitulo.obterDesconto().ToString(),
					objTitulo.Vlr_alterado_t.ToString(),
					objTitulo.Vlr_recebido_t.ToString(),
					util.FormtaDataTela(objTitulo.Dt_pagamento_t),
					util.FormtaDataTela(objTitulo.Dt_credito_t),
					objTitulo.ObjMoeda.Desc_moeda.ToString(),
					util.FormtaDataTela(objTitulo.Dt_emissao_t),
					objTitulo.ObjCedente.Nome_c,
					objTitulo.Descricao_t,
					util.FormtaDataTela(objTitulo.Dt_baixa_t),
					objTitulo.Motivo_baixa_t,
					objTitulo.Tipo_documento_t,
					objTitulo.Documento_t.ToString(),
					objTitulo.Tipo_pagamento_t,
					objTitulo.Pagamento_t.ToString(),
					objTitulo.SitTitulo.ToString(),
					objTitulo.NossoNumero
				});
				// Items.Count is read before the new row is added, so the first slip row gets the
				// Info colour and rows alternate from there.
				if (lstTitulos.Items.Count % 2 == 0)
				{
					listViewItem.BackColor = SystemColors.Info;
				}
				else
				{
					listViewItem.BackColor = Color.White;
				}
				// Paid slips are drawn in red, all others in green.
				if (objTitulo.Situacao == situacaoFinanceira.Pago)
				{
					listViewItem.ForeColor = Color.Red;
				}
				else
				{
					listViewItem.ForeColor = Color.Green;
				}
				lstTitulos.Items.Add(listViewItem);
			}
		}

		private void btnPesquisar_Click(object sender, EventArgs e)
		{
			// The classification combo starts with a blank row, whose value does not parse, so
			// result stays 0 for "no classification filter".
			int.TryParse(cbClassificacao.SelectedValue.ToString(), out int result);
			// cbStatus has an empty item inserted at index 0, so the blank choice gives -1 and
			// enum position n gives n; with the third status selected (index 3) the value passed
			// is 2.
			int ordemSituaca = cbStatus.SelectedIndex - 1;
			// Each result is a customer carrying the slips that fall in the date range and match
			// the optional classification and status filters.
			foreach (cliente c in AcessoBD.tituloDAO.emitirTitulos(dtInicial.Value, dtFinal.Value, result, ordemSituaca))
			{
				// Results are merged by customer code, so repeated searches accumulate customers
				// rather than replacing them; Limpar is the only reset.
				cliente cliente = objClientes.FirstOrDefault((cliente i) => i.Cod_cli == c.Cod_cli);
				if (cliente == null)
				{
					objClientes.Add(c);
					continue;
				}
				// The new slips are appended first; the distinct pass on the next line then drops
				// repeats.
				cliente.ObjTitulos.AddRange(c.ObjTitulos);
				// Merging can bring the same slip twice; ComparadorTitulo decides what counts as a
				// duplicate.
				cliente.ObjTitulos = cliente.ObjTitulos.Distinct(new ComparadorTitulo()).ToList();
			}
			// Rebuilds the controller so that merged customers are registered.
			ExibeClientes();
		}

		private void cbCedente_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Guards against the -1 index raised while the combo is being bound or cleared.
			if (cbCedente.SelectedIndex > -1)
			{
				ExibeClientes();
			}
		}

		/// <summary>
		/// Locks the issuer and search on the first output action so the PDF, remittance and
		/// e-mails all come from the same issuer and customer set; the list is rebuilt once when
		/// locking.
		/// </summary>
		private void travaCedente()
		{
			if (cbCedente.Enabled)
			{
				// Disables both controls at once; btnLimpar_Click is the only place that enables
				// them again.
				btnPesquisar.Enabled = (cbCedente.Enabled = false);
				// The rebuild registers the current objClientes with a fresh controller, so
				// deletions made before locking reach the output.
				ExibeClientes();
			}
		}

		private void btnGerarPDF_Click(object sender, EventArgs e)
		{
			travaCedente();
			// Runs after the lock, so an empty list still leaves the issuer locked until Limpar.
			if (objClientes.Count == 0)
			{
				MessageBox.Show("Nenhum Título selecionado!", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			try
			{
				// The PDF takes the carne flag, the mode name from cbModo and the free text typed
				// for the slip description.
				ObjBoleto.SavePDF(ckbCarne.Checked, cbModo.Text, txtInfoCaixa.Text);
				// The success notice appears only when FilePDF is empty.
				if (string.IsNullOrEmpty(ObjBoleto.FilePDF))
				{
					MessageBoxHelper.ShowAviso("Boletos gerados com sucesso!");
				}
			}
			catch (Exception exception)
			{
				MessageBoxHelper.Show(exception);
			}
		}

		private void btnRemessa_Click(object sender, EventArgs e)
		{
			travaCedente();
			try
			{
				ObjBoleto.GeraArquivoRemessa();
				MessageBoxHelper.ShowAviso("Arquivo remessa gerado com sucesso!");
			}
			catch (Exception exception)
			{
				MessageBoxHelper.Show(exception);
			}
		}

		private void btnEnviarEmail_Click(object sender, EventArgs e)
		{
			travaCedente();
			// The e-mail body is saved locally before sending, so it becomes the default next time
			// the screen opens.
			Configuracao.setConfigLocal(Configuracao.Local.EMAIL_BOLETO, txtCorpoEmail.Text);
			// The wait dialog opens before the task starts and is closed in the continuation
			// whether the send succeeded or failed.
			TelasComuns.ReportaUsuario.ShowWait("Aguarde", "Enviando Emails");
			// Sending runs off the UI thread; the continuation is scheduled on the UI context
			// because it touches the wait dialog and shows the result.
			Task.Factory.StartNew(delegate
			{
				ObjBoleto.EnviaEmails("Extrato correntista", txtCorpoEmail.Text, false);
			}).ContinueWith(delegate(Task t)
			{
				TelasComuns.ReportaUsuario.CloseWait();
				if (t.IsFaulted)
				{
					// GetBaseException unwraps the AggregateException from the faulted task to the
					// exception thrown inside EnviaEmails.
					MessageBoxHelper.Show(t.Exception.GetBaseException());
					return;
				}
				// Shows the result text that the controller's e-mail object gathered during the
				// send.
				TelasComuns.ReportaUsuario.ShowAviso(ObjBoleto.ObjEmail.Resultado);
			}, TaskScheduler.FromCurrentSynchronizationContext());
		}

		private void btnLimpar_Click(object sender, EventArgs e)
		{
			// A new list replaces the old one, so only the field points to the new set.
			objClientes = new List<cliente>();
			// Rebuilds the controller with no customers and empties both lists and the totals.
			ExibeClientes();
			// Clearing unlocks the issuer and search that travaCedente locked.
			btnPesquisar.Enabled = (cbCedente.Enabled = true);
		}

		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Entering the Emitir tab rebuilds the controller so deletions made on the Dados tab
			// are reflected before output.
			if (tabControl1.SelectedTab == tabEmitir)
			{
				ExibeClientes();
			}
		}

		private void btnAbrirPasta_Click(object sender, EventArgs e)
		{
			// Opens the folder that ControlerBoletoNet.getPath returns, where the generated files
			// are placed.
			CustomControls.Util.Abre(ControlerBoletoNet.getPath());
		}

		protected override void Dispose(bool disposing)
		{
			// components holds designer-created components; disposing it with the form releases
			// them.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: the Dados tab holds the date, classification and status search with the
		/// customer and slip lists, and the Emitir tab holds the issuer, carne, mode, description
		/// and e-mail body. Every event handler is wired here, so renaming a handler means editing
		/// its += line too.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Telas.frmTituloEmitir));
			this.tlsMenu = new System.Windows.Forms.ToolStrip();
			this.btnSair = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.lblStt = new System.Windows.Forms.ToolStripLabel();
			this.btnGerarPDF = new System.Windows.Forms.ToolStripButton();
			this.btnRemessa = new System.Windows.Forms.ToolStripButton();
			this.btnEnviarEmail = new System.Windows.Forms.ToolStripButton();
			this.txtInfoCaixa = new System.Windows.Forms.TextBox();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.label6 = new System.Windows.Forms.Label();
			this.txtCorpoEmail = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.cbModo = new CustomControls.ComboBoxCustom();
			this.label4 = new System.Windows.Forms.Label();
			this.ckbCarne = new System.Windows.Forms.CheckBox();
			this.cbCedente = new CustomControls.ComboBoxCustom();
			this.label3 = new System.Windows.Forms.Label();
			this.lblTotal = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.btnLimpar = new System.Windows.Forms.Button();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.lstClientes = new System.Windows.Forms.ListView();
			this.colNome = new System.Windows.Forms.ColumnHeader();
			this.colEmail = new System.Windows.Forms.ColumnHeader();
			this.colQtd = new System.Windows.Forms.ColumnHeader();
			this.colErro = new System.Windows.Forms.ColumnHeader();
			this.lstTitulos = new System.Windows.Forms.ListView();
			this.colDataVenc = new System.Windows.Forms.ColumnHeader();
			this.colTitulo = new System.Windows.Forms.ColumnHeader();
			this.colTituloVinc = new System.Windows.Forms.ColumnHeader();
			this.colClassificao = new System.Windows.Forms.ColumnHeader();
			this.colSituacao = new System.Windows.Forms.ColumnHeader();
			this.colVlrBruto = new System.Windows.Forms.ColumnHeader();
			this.colDesconto = new System.Windows.Forms.ColumnHeader();
			this.colValorAlt = new System.Windows.Forms.ColumnHeader();
			this.colValorRec = new System.Windows.Forms.ColumnHeader();
			this.colDataPag = new System.Windows.Forms.ColumnHeader();
			this.colDataCred = new System.Windows.Forms.ColumnHeader();
			this.colFormaPag = new System.Windows.Forms.ColumnHeader();
			this.colDataEmiss = new System.Windows.Forms.ColumnHeader();
			this.colEmitidoPara = new System.Windows.Forms.ColumnHeader();
			this.colDescricao = new System.Windows.Forms.ColumnHeader();
			this.colDataBaixa = new System.Windows.Forms.ColumnHeader();
			this.colMotivoBaixa = new System.Windows.Forms.ColumnHeader();
			this.colTipoDoc = new System.Windows.Forms.ColumnHeader();
			this.colDocumento = new System.Windows.Forms.ColumnHeader();
			this.colTipoPag = new System.Windows.Forms.ColumnHeader();
			this.colPagamento = new System.Windows.Forms.ColumnHeader();
			this.colStatus = new System.Windows.Forms.ColumnHeader();
			this.colNossoNumero = new System.Windows.Forms.ColumnHeader();
			this.cbStatus = new CustomControls.ComboBoxCustom();
			this.lblStatus = new System.Windows.Forms.Label();
			this.cbClassificacao = new CustomControls.ComboBoxCustom();
			this.lblClass = new System.Windows.Forms.Label();
			this.btnPesquisar = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.dtInicial = new System.Windows.Forms.DateTimePicker();
			this.dtFinal = new System.Windows.Forms.DateTimePicker();
			this.tabEmitir = new System.Windows.Forms.TabPage();
			this.btnAbrirPasta = new System.Windows.Forms.ToolStripButton();
			this.tlsMenu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.tabEmitir.SuspendLayout();
			base.SuspendLayout();
			this.tlsMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.tlsMenu.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.tlsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[7] { this.btnSair, this.toolStripSeparator1, this.lblStt, this.btnGerarPDF, this.btnRemessa, this.btnEnviarEmail, this.btnAbrirPasta });
			this.tlsMenu.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.tlsMenu.Location = new System.Drawing.Point(0, 0);
			this.tlsMenu.Name = "tlsMenu";
			this.tlsMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.tlsMenu.Size = new System.Drawing.Size(1030, 70);
			this.tlsMenu.TabIndex = 6;
			this.btnSair.Image = (System.Drawing.Image)resources.GetObject("btnSair.Image");
			this.btnSair.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnSair.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnSair.Name = "btnSair";
			this.btnSair.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
			this.btnSair.Size = new System.Drawing.Size(52, 67);
			this.btnSair.Text = "&Sair";
			this.btnSair.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnSair.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnSair.Click += new System.EventHandler(btnSair_Click);
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 70);
			this.lblStt.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.lblStt.Font = new System.Drawing.Font("Segoe UI", 11.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lblStt.ForeColor = System.Drawing.Color.Red;
			this.lblStt.Name = "lblStt";
			this.lblStt.Size = new System.Drawing.Size(51, 67);
			this.lblStt.Text = "Emitir";
			this.btnGerarPDF.Image = (System.Drawing.Image)resources.GetObject("btnGerarPDF.Image");
			this.btnGerarPDF.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnGerarPDF.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnGerarPDF.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnGerarPDF.Margin = new System.Windows.Forms.Padding(10, 0, 10, 2);
			this.btnGerarPDF.Name = "btnGerarPDF";
			this.btnGerarPDF.Size = new System.Drawing.Size(63, 68);
			this.btnGerarPDF.Text = "Gerar &PDF";
			this.btnGerarPDF.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnGerarPDF.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.btnGerarPDF.Click += new System.EventHandler(btnGerarPDF_Click);
			this.btnRemessa.Image = (System.Drawing.Image)resources.GetObject("btnRemessa.Image");
			this.btnRemessa.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnRemessa.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnRemessa.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnRemessa.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
			this.btnRemessa.Name = "btnRemessa";
			this.btnRemessa.Size = new System.Drawing.Size(88, 68);
			this.btnRemessa.Text = "Gerar &Remessa";
			this.btnRemessa.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnRemessa.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.btnRemessa.Click += new System.EventHandler(btnRemessa_Click);
			this.btnEnviarEmail.Image = (System.Drawing.Image)resources.GetObject("btnEnviarEmail.Image");
			this.btnEnviarEmail.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnEnviarEmail.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnEnviarEmail.Margin = new System.Windows.Forms.Padding(10, 1, 10, 2);
			this.btnEnviarEmail.Name = "btnEnviarEmail";
			this.btnEnviarEmail.Size = new System.Drawing.Size(80, 67);
			this.btnEnviarEmail.Text = "&Enviar Emails";
			this.btnEnviarEmail.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnEnviarEmail.Click += new System.EventHandler(btnEnviarEmail_Click);
			this.txtInfoCaixa.Location = new System.Drawing.Point(18, 137);
			this.txtInfoCaixa.Multiline = true;
			this.txtInfoCaixa.Name = "txtInfoCaixa";
			this.txtInfoCaixa.Size = new System.Drawing.Size(459, 97);
			this.txtInfoCaixa.TabIndex = 5;
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer1.Location = new System.Drawing.Point(3, 3);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Panel1.Controls.Add(this.label6);
			this.splitContainer1.Panel1.Controls.Add(this.txtCorpoEmail);
			this.splitContainer1.Panel1.Controls.Add(this.label5);
			this.splitContainer1.Panel1.Controls.Add(this.cbModo);
			this.splitContainer1.Panel1.Controls.Add(this.label4);
			this.splitContainer1.Panel1.Controls.Add(this.ckbCarne);
			this.splitContainer1.Panel1.Controls.Add(this.cbCedente);
			this.splitContainer1.Panel1.Controls.Add(this.label3);
			this.splitContainer1.Panel1.Controls.Add(this.lblTotal);
			this.splitContainer1.Panel1.Controls.Add(this.txtInfoCaixa);
			this.splitContainer1.Size = new System.Drawing.Size(1016, 397);
			this.splitContainer1.SplitterDistance = 702;
			this.splitContainer1.TabIndex = 28;
			this.splitContainer1.TabStop = false;
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(15, 258);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(77, 13);
			this.label6.TabIndex = 39;
			this.label6.Text = "Corpo do email";
			this.txtCorpoEmail.Location = new System.Drawing.Point(18, 274);
			this.txtCorpoEmail.Multiline = true;
			this.txtCorpoEmail.Name = "txtCorpoEmail";
			this.txtCorpoEmail.Size = new System.Drawing.Size(459, 114);
			this.txtCorpoEmail.TabIndex = 38;
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(15, 121);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(105, 13);
			this.label5.TabIndex = 37;
			this.label5.Text = "Descrição do boleto:";
			this.cbModo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbModo.FormattingEnabled = true;
			this.cbModo.ItemsFromFile = false;
			this.cbModo.Location = new System.Drawing.Point(99, 73);
			this.cbModo.Name = "cbModo";
			this.cbModo.Size = new System.Drawing.Size(144, 21);
			this.cbModo.TabIndex = 4;
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(15, 76);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(78, 13);
			this.label4.TabIndex = 36;
			this.label4.Text = "Modo emissão:";
			this.ckbCarne.AutoSize = true;
			this.ckbCarne.Location = new System.Drawing.Point(269, 24);
			this.ckbCarne.Name = "ckbCarne";
			this.ckbCarne.Size = new System.Drawing.Size(54, 17);
			this.ckbCarne.TabIndex = 1;
			this.ckbCarne.Text = "Carne";
			this.ckbCarne.UseVisualStyleBackColor = true;
			this.cbCedente.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCedente.FormattingEnabled = true;
			this.cbCedente.ItemsFromFile = false;
			this.cbCedente.Location = new System.Drawing.Point(71, 22);
			this.cbCedente.Name = "cbCedente";
			this.cbCedente.Size = new System.Drawing.Size(172, 21);
			this.cbCedente.TabIndex = 0;
			this.cbCedente.SelectedIndexChanged += new System.EventHandler(cbCedente_SelectedIndexChanged);
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(15, 25);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(50, 13);
			this.label3.TabIndex = 31;
			this.label3.Text = "Cedente:";
			this.lblTotal.AutoSize = true;
			this.lblTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lblTotal.Location = new System.Drawing.Point(357, 22);
			this.lblTotal.Name = "lblTotal";
			this.lblTotal.Size = new System.Drawing.Size(120, 64);
			this.lblTotal.TabIndex = 29;
			this.lblTotal.Text = "Clientes: 0\r\nTítulos e-mail: 0\r\nTítulos impresso: 0\r\nTotal: 0,00";
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabEmitir);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 70);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(1030, 429);
			this.tabControl1.TabIndex = 29;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(tabControl1_SelectedIndexChanged);
			this.tabPage1.Controls.Add(this.btnLimpar);
			this.tabPage1.Controls.Add(this.splitContainer2);
			this.tabPage1.Controls.Add(this.cbStatus);
			this.tabPage1.Controls.Add(this.lblStatus);
			this.tabPage1.Controls.Add(this.cbClassificacao);
			this.tabPage1.Controls.Add(this.lblClass);
			this.tabPage1.Controls.Add(this.btnPesquisar);
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Controls.Add(this.label2);
			this.tabPage1.Controls.Add(this.dtInicial);
			this.tabPage1.Controls.Add(this.dtFinal);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(1022, 403);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Dados";
			this.tabPage1.UseVisualStyleBackColor = true;
			this.btnLimpar.Location = new System.Drawing.Point(619, 38);
			this.btnLimpar.Name = "btnLimpar";
			this.btnLimpar.Size = new System.Drawing.Size(75, 23);
			this.btnLimpar.TabIndex = 5;
			this.btnLimpar.Text = "Limpar";
			this.btnLimpar.UseVisualStyleBackColor = true;
			this.btnLimpar.Click += new System.EventHandler(btnLimpar_Click);
			this.splitContainer2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
			this.splitContainer2.Location = new System.Drawing.Point(28, 84);
			this.splitContainer2.Name = "splitContainer2";
			this.splitContainer2.Panel1.Controls.Add(this.lstClientes);
			this.splitContainer2.Panel2.Controls.Add(this.lstTitulos);
			this.splitContainer2.Size = new System.Drawing.Size(965, 311);
			this.splitContainer2.SplitterDistance = 363;
			this.splitContainer2.SplitterWidth = 10;
			this.splitContainer2.TabIndex = 37;
			this.splitContainer2.TabStop = false;
			this.lstClientes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[4] { this.colNome, this.colEmail, this.colQtd, this.colErro });
			this.lstClientes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstClientes.FullRowSelect = true;
			this.lstClientes.Location = new System.Drawing.Point(0, 0);
			this.lstClientes.Name = "lstClientes";
			this.lstClientes.Size = new System.Drawing.Size(363, 311);
			this.lstClientes.TabIndex = 20;
			this.lstClientes.UseCompatibleStateImageBehavior = false;
			this.lstClientes.View = System.Windows.Forms.View.Details;
			this.lstClientes.SelectedIndexChanged += new System.EventHandler(lstClientes_SelectedIndexChanged);
			this.lstClientes.KeyDown += new System.Windows.Forms.KeyEventHandler(lstClientes_KeyDown);
			this.colNome.Text = "Nome";
			this.colNome.Width = 160;
			this.colEmail.Text = "e-mail";
			this.colEmail.Width = 40;
			this.colQtd.Text = "Qtd.";
			this.colErro.Text = "Erro";
			this.lstTitulos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[23]
			{
				this.colDataVenc, this.colTitulo, this.colTituloVinc, this.colClassificao, this.colSituacao, this.colVlrBruto, this.colDesconto, this.colValorAlt, this.colValorRec, this.colDataPag,
				this.colDataCred, this.colFormaPag, this.colDataEmiss, this.colEmitidoPara, this.colDescricao, this.colDataBaixa, this.colMotivoBaixa, this.colTipoDoc, this.colDocumento, this.colTipoPag,
				this.colPagamento, this.colStatus, this.colNossoNumero
			});
			this.lstTitulos.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstTitulos.FullRowSelect = true;
			this.lstTitulos.Location = new System.Drawing.Point(0, 0);
			this.lstTitulos.Name = "lstTitulos";
			this.lstTitulos.Size = new System.Drawing.Size(592, 311);
			this.lstTitulos.TabIndex = 21;
			this.lstTitulos.UseCompatibleStateImageBehavior = false;
			this.lstTitulos.View = System.Windows.Forms.View.Details;
			this.lstTitulos.KeyDown += new System.Windows.Forms.KeyEventHandler(lstTitulos_KeyDown);
			this.colDataVenc.Text = "Data Venc.";
			this.colDataVenc.Width = 80;
			this.colTitulo.Text = "Título";
			this.colTituloVinc.Text = "Vinculado";
			this.colClassificao.Text = "Classificação";
			this.colClassificao.Width = 100;
			this.colSituacao.Text = "Situacao";
			this.colSituacao.Width = 100;
			this.colVlrBruto.Text = "Valor Bruto";
			this.colVlrBruto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.colVlrBruto.Width = 80;
			this.colDesconto.Text = "Alteração";
			this.colDesconto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.colDesconto.Width = 80;
			this.colValorAlt.Text = "Valor Alt.";
			this.colValorAlt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.colValorAlt.Width = 80;
			this.colValorRec.Text = "Valor Rec.";
			this.colValorRec.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.colValorRec.Width = 80;
			this.colDataPag.Text = "Data Rec.";
			this.colDataPag.Width = 80;
			this.colDataCred.Text = "Data Cred.";
			this.colDataCred.Width = 80;
			this.colFormaPag.Text = "Forma Pag.";
			this.colFormaPag.Width = 100;
			this.colDataEmiss.Text = "Data Emiss.";
			this.colDataEmiss.Width = 80;
			this.colEmitidoPara.Text = "Emitido Para";
			this.colEmitidoPara.Width = 100;
			this.colDescricao.DisplayIndex = 16;
			this.colDescricao.Text = "Desc.";
			this.colDescricao.Width = 100;
			this.colDataBaixa.DisplayIndex = 14;
			this.colDataBaixa.Text = "Data Baixa";
			this.colDataBaixa.Width = 80;
			this.colMotivoBaixa.DisplayIndex = 15;
			this.colMotivoBaixa.Text = "Motivo Baixa";
			this.colMotivoBaixa.Width = 100;
			this.colTipoDoc.Text = "Tipo Documento";
			this.colDocumento.Text = "Documento";
			this.colTipoPag.Text = "Tipo Pagamento";
			this.colPagamento.Text = "Pagamento";
			this.colStatus.Text = "Status";
			this.colNossoNumero.Text = "Nosso Número";
			this.cbStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbStatus.FormattingEnabled = true;
			this.cbStatus.ItemsFromFile = false;
			this.cbStatus.Location = new System.Drawing.Point(395, 40);
			this.cbStatus.Name = "cbStatus";
			this.cbStatus.Size = new System.Drawing.Size(121, 21);
			this.cbStatus.TabIndex = 3;
			this.lblStatus.AutoSize = true;
			this.lblStatus.Location = new System.Drawing.Point(392, 24);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(37, 13);
			this.lblStatus.TabIndex = 35;
			this.lblStatus.Text = "Status";
			this.cbClassificacao.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbClassificacao.FormattingEnabled = true;
			this.cbClassificacao.ItemsFromFile = false;
			this.cbClassificacao.Location = new System.Drawing.Point(251, 40);
			this.cbClassificacao.Name = "cbClassificacao";
			this.cbClassificacao.Size = new System.Drawing.Size(121, 21);
			this.cbClassificacao.TabIndex = 2;
			this.lblClass.AutoSize = true;
			this.lblClass.Location = new System.Drawing.Point(248, 24);
			this.lblClass.Name = "lblClass";
			this.lblClass.Size = new System.Drawing.Size(72, 13);
			this.lblClass.TabIndex = 33;
			this.lblClass.Text = "Classificação:";
			this.btnPesquisar.Location = new System.Drawing.Point(538, 38);
			this.btnPesquisar.Name = "btnPesquisar";
			this.btnPesquisar.Size = new System.Drawing.Size(75, 23);
			this.btnPesquisar.TabIndex = 4;
			this.btnPesquisar.Text = "Pesquisar";
			this.btnPesquisar.UseVisualStyleBackColor = true;
			this.btnPesquisar.Click += new System.EventHandler(btnPesquisar_Click);
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(25, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(151, 13);
			this.label1.TabIndex = 31;
			this.label1.Text = "Títulos com vencimento entre:";
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(121, 43);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(13, 13);
			this.label2.TabIndex = 30;
			this.label2.Text = "e";
			this.dtInicial.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtInicial.Location = new System.Drawing.Point(28, 40);
			this.dtInicial.Name = "dtInicial";
			this.dtInicial.Size = new System.Drawing.Size(88, 20);
			this.dtInicial.TabIndex = 0;
			this.dtFinal.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtFinal.Location = new System.Drawing.Point(140, 40);
			this.dtFinal.Name = "dtFinal";
			this.dtFinal.Size = new System.Drawing.Size(88, 20);
			this.dtFinal.TabIndex = 1;
			this.tabEmitir.Controls.Add(this.splitContainer1);
			this.tabEmitir.Location = new System.Drawing.Point(4, 22);
			this.tabEmitir.Name = "tabEmitir";
			this.tabEmitir.Padding = new System.Windows.Forms.Padding(3);
			this.tabEmitir.Size = new System.Drawing.Size(1022, 403);
			this.tabEmitir.TabIndex = 1;
			this.tabEmitir.Text = "Emitir";
			this.tabEmitir.UseVisualStyleBackColor = true;
			this.btnAbrirPasta.Image = (System.Drawing.Image)resources.GetObject("btnAbrirPasta.Image");
			this.btnAbrirPasta.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnAbrirPasta.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAbrirPasta.Margin = new System.Windows.Forms.Padding(10, 1, 10, 2);
			this.btnAbrirPasta.Name = "btnAbrirPasta";
			this.btnAbrirPasta.Size = new System.Drawing.Size(68, 67);
			this.btnAbrirPasta.Text = "&Abrir Pasta";
			this.btnAbrirPasta.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnAbrirPasta.Click += new System.EventHandler(btnAbrirPasta_Click);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(1030, 499);
			base.Controls.Add(this.tabControl1);
			base.Controls.Add(this.tlsMenu);
			base.Name = "frmTituloEmitir";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Emitir Boletos - Pallas";
			this.tlsMenu.ResumeLayout(false);
			this.tlsMenu.PerformLayout();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
			this.splitContainer2.ResumeLayout(false);
			this.tabEmitir.ResumeLayout(false);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
