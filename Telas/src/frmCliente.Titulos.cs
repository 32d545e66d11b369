/*
 * Handles the events of the client form: phone masks as text changes, uniqueness checks on leaving
 * the user and card fields, per-tab loading, and the financial titles grid. PesquisaExibeTitulos
 * fetches titles into objCliente.ObjTitulos and ExibeTitulos draws them into lstTitulos in the
 * same order, so a row index is also a list position; every title action reads the selection
 * through that mapping, writes through AcessoBD.tituloDAO and then reloads. Unimed consultations
 * page through the shared unimed_contador field. One set of address text boxes is moved between
 * address tabs, backed by objCliente.Enderecos and the current index idxTabEndereco.
 */
using CustomControls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telas
{
    public partial class frmCliente : FormCustom
    {
        /// <summary>
        /// Each of the four phone boxes reapplies the phone mask on every text change, so typed and
        /// pasted text both get formatted.
        /// </summary>
        private void txtTel1_TextChanged(object sender, EventArgs e)
        {
            txtTel1.setMascaraTelefone();
        }

        private void txtTel2_TextChanged(object sender, EventArgs e)
        {
            txtTel2.setMascaraTelefone();
        }

        private void txtTel3_TextChanged(object sender, EventArgs e)
        {
            txtTel3.setMascaraTelefone();
        }

        private void txtTel4_TextChanged(object sender, EventArgs e)
        {
            txtTel4.setMascaraTelefone();
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The first two branches compare the tab caption text, so renaming those captions
            // stops their loading without error; the third compares the page object itself.
            if (tabControl1.SelectedTab.Text == "Ficha Financeira")
                PesquisaExibeTitulos();
            else if (tabControl1.SelectedTab.Text == "NFe")
                carregaCertificadoDigital();
            else if (tabControl1.SelectedTab == tabPageMaisInfo)
            {
                // Passing true lets the consultation grid load only while it is still unbound,
                // while the dependents grid is reloaded on every visit to this tab.
                unimedCarregaConsultas(true);
                carregaDependentes();
            }
        }

        /// <summary>
        /// An empty user clears the error. Otherwise UniqueUsuario gets the typed user and the
        /// current client code, and any non-empty result is shown as the client already using it,
        /// both as a field error and as a message box.
        /// </summary>
        private void txtFuncUsuario_Leave(object sender, EventArgs e)
        {
            if (txtFuncUsuario.Text == string.Empty)
                errorProvider.SetError(txtFuncUsuario, string.Empty);
            else
            {
                string szCodCli = AcessoBD.clienteDAO.UniqueUsuario(txtFuncUsuario.Text, txtCod.Text);
                if (string.IsNullOrEmpty(szCodCli))
                    errorProvider.SetError(txtFuncUsuario, string.Empty);
                else
                {
                    errorProvider.SetError(txtFuncUsuario, "Usuario já está em uso pelo cliente " + szCodCli);
                    MessageBox.Show(errorProvider.GetError(txtFuncUsuario), "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// The consultation runs only when errorProvider holds no error for txtCpf; a pending error
        /// is shown as a notice instead. A null result shows nothing, and any exception from the
        /// query is reported with its message.
        /// </summary>
        private void btnConsultarCNPJ_Click(object sender, EventArgs e)
        {
            try
            {
                if (errorProvider.GetError(txtCpf) == string.Empty)
                {
                    BLL.cliente c = new CTRL.ControlerNFe().ConsultaCadastro(txtCpf.Text);
                    if (c != null)
                    {
                        ExibeConsultaNFe(c);
                    }
                }
                else
                    MessageBox.Show(errorProvider.GetError(txtCpf), "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same rule as the user field: UniqueCarteira gets the card number and the current client
        /// code, and a non-empty result is the client code shown in the error.
        /// </summary>
        private void txtNumeroCarteira_Leave(object sender, EventArgs e)
        {
            if (txtNumeroCarteira.Text == string.Empty)
                errorProvider.SetError(txtNumeroCarteira, string.Empty);
            else
            {
                string szCodCli = AcessoBD.clienteDAO.UniqueCarteira(txtNumeroCarteira.Text, txtCod.Text);
                if (string.IsNullOrEmpty(szCodCli))
                    errorProvider.SetError(txtNumeroCarteira, string.Empty);
                else
                {
                    errorProvider.SetError(txtNumeroCarteira, "Numero Carteira cadastrado no cliete: " + szCodCli);
                    MessageBox.Show(errorProvider.GetError(txtNumeroCarteira), "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        //titulos
        private void btnGerarTitulos_Click(object sender, EventArgs e)
        {
            // The dialogs are disposed here: left to the finalizer, Mono disposes them on another
            // thread and the program dies in GDI+.
            using (frmTitulos frm = new frmTitulos(objCliente.Cod_cli, txtValorMensalidade.Text))
                frm.ShowDialog();
            // Reloads after the dialog closes, whatever it did, so newly generated titles appear
            // in the grid.
            PesquisaExibeTitulos();
        }

        /// <summary>
        /// Nothing is loaded while txtCod is empty. The filter checkbox and the two date pickers
        /// are passed to retornaTitulos, and the result replaces ObjTitulos, which every other
        /// handler indexes by grid position.
        /// </summary>
        private void PesquisaExibeTitulos()
        {
            if (txtCod.Text != string.Empty)
            {
                objCliente.ObjTitulos = AcessoBD.tituloDAO.retornaTitulos(txtCod.Text, ckbFiltrar.Checked, dtInicial.Value, dtFinal.Value);
                ExibeTitulos();
            }
        }

        /// <summary>
        /// Builds one row per title in ObjTitulos order, so a row's index matches the title's
        /// position in the list; tituloSelecionado, titulosSelecionados and emitirTitulo rely on
        /// this.
        /// </summary>
        private void ExibeTitulos()
        {
            lstTitulos.Items.Clear();
            foreach (BLL.titulo t in objCliente.ObjTitulos)
            {
                ListViewItem item = new ListViewItem(new string[]{
                    BLL.util.FormtaDataTela(t.Dt_vencimento_t),
                    t.Cod_t.ToString(),
                    t.Titulo_vinculado_t.ToString(),
                    t.ObjContaClassificacao == null ? string.Empty : t.ObjContaClassificacao.Desc_cc,
                    t.Situacao.ToString(),
                    t.Vlr_bruto_t.ToString(),
                    t.obterDesconto().ToString(),
                    t.Vlr_alterado_t.ToString(),
                    t.Vlr_recebido_t.ToString(),
                    BLL.util.FormtaDataTela(t.Dt_pagamento_t),
                    BLL.util.FormtaDataTela(t.Dt_credito_t),
                    t.ObjMoeda.Desc_moeda.ToString(),
                    BLL.util.FormtaDataTela(t.Dt_emissao_t),
                    t.ObjCedente.Nome_c,
                    t.Descricao_t,
                    BLL.util.FormtaDataTela(t.Dt_baixa_t),
                    t.Motivo_baixa_t,
                    t.Tipo_documento_t,
                    t.Documento_t.ToString(),
                    t.Tipo_pagamento_t,
                    t.Pagamento_t.ToString(),
                    t.SitTitulo.ToString(),
                    t.NossoNumero
                });
                // The count is read before the Add below, so rows alternate starting with the
                // first: row 0 gets SystemColors.Info, row 1 white, row 2 Info again.
                if (lstTitulos.Items.Count % 2 == 0)
                    item.BackColor = SystemColors.Info;
                else
                    item.BackColor = Color.White;

                // Only Emitido titles are drawn in red; every other situation is drawn in green.
                if (t.Situacao == BLL.titulo.situacaoFinanceira.Emitido)
                    item.ForeColor = Color.Red;
                else
                    item.ForeColor = Color.Green;

                lstTitulos.Items.Add(item);
                // The form field codTitulo re-selects the row with that title code after each
                // reload; if no title matches, nothing is selected.
                if (codTitulo == t.Cod_t)
                    item.Selected = true;
            }
        }

        /// <summary>
        /// Returns the title behind the first selected row. Every caller checks SelectedItems.Count
        /// &gt; 0 first, because SelectedIndices[0] on an empty selection throws.
        /// </summary>
        private BLL.titulo tituloSelecionado()
        {
            return objCliente.ObjTitulos[lstTitulos.SelectedIndices[0]];
        }

        /// <summary>
        /// Maps each selected index to its title in selection order; an empty selection gives an
        /// empty list, so the delete and cancel-emission loops then do nothing.
        /// </summary>
        private List<BLL.titulo> titulosSelecionados()
        {
            List<BLL.titulo> lista = new List<BLL.titulo>();
            for (int i = 0; i < lstTitulos.SelectedIndices.Count; i++)
                lista.Add(objCliente.ObjTitulos[lstTitulos.SelectedIndices[i]]);
            return lista;
        }

        private void ckbFiltrar_CheckedChanged(object sender, EventArgs e)
        {
            PesquisaExibeTitulos();
        }

        private void btnEditarTitulos_Click(object sender, EventArgs e)
        {
            // The && short-circuits, so tituloSelecionado is only called once a row is selected; a
            // title that cannot be changed is skipped without a message.
            if (lstTitulos.SelectedItems.Count > 0 && tituloSelecionado().podeAlterar())
            {
                frmTituloAlterar titulo = new frmTituloAlterar(tituloSelecionado());
                titulo.ShowDialog();
                PesquisaExibeTitulos();
            }
        }

        private void btnExcluirTitulo_Click(object sender, EventArgs e)
        {
            bool deletado = false;
            // Each selected title is handled on its own. For example, with three selected and one
            // not deletable, two are deleted, one error box appears, and then the single success
            // message and reload follow.
            foreach (BLL.titulo t in titulosSelecionados())
            {
                if (t.podeExcluir())
                {
                    AcessoBD.tituloDAO.Delete(t);
                    deletado = true;
                }
                else
                    MessageBox.Show("Título " + t.Cod_t.ToString() + " emitido, pago ou baixado!\r\nExclusão não permitida!", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // The success message and reload happen only if at least one title was deleted; if all
            // were refused, the grid is left as it was.
            if (deletado)
            {
                MessageBox.Show("Título excluido com Sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                PesquisaExibeTitulos();
            }
        }

        private void btnBaixar_Click(object sender, EventArgs e)
        {
            if (lstTitulos.SelectedItems.Count > 0)
            {
                // Only a title whose podeBaixar is true opens the settle dialog; otherwise the
                // fixed message below is shown.
                if (tituloSelecionado().podeBaixar())
                {
                    using (frmTituloBaixar titulo = new frmTituloBaixar(tituloSelecionado()))
                        titulo.ShowDialog();
                    PesquisaExibeTitulos();
                }
                else
                    MessageBox.Show("Título está pago!\r\nBaixa não realizada!", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancelarBaixa_Click(object sender, EventArgs e)
        {
            if (lstTitulos.SelectedItems.Count > 0)
            {
                // The cancellation is written directly by the DAO with no dialog, and the grid is
                // reloaded to show the new state.
                if (tituloSelecionado().podeCancelarBaixa())
                {
                    AcessoBD.tituloDAO.CancelarBaixar(tituloSelecionado());
                    MessageBox.Show("Cancelamento da Baixa realizado com Sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    PesquisaExibeTitulos();
                }
                else
                    MessageBox.Show("Título não está baixado!\r\nCancelamento da Baixa não realizada!", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void tituloReceber()
        {
            // Receiving needs the logged-in user's CX_rec_crediario privilege. Without it,
            // the button and the double click do nothing, with no message.
            if (frmLogin.ObjCliente.getPrivilegio(BLL.privilegios.privilegiosIndex.CX_rec_crediario) && lstTitulos.SelectedItems.Count > 0)
            {
                // The receive dialog gets the client name as well as the title.
                using (frmTituloReceber titulo = new frmTituloReceber(tituloSelecionado(), objCliente.Nome_cli))
                    titulo.ShowDialog();
                PesquisaExibeTitulos();
            }
        }

        private void btnReceber_Click(object sender, EventArgs e)
        {
            tituloReceber();
        }

        /// <summary>
        /// A double click on a row behaves exactly like the Receive button, including the privilege
        /// check.
        /// </summary>
        private void lstTitulos_DoubleClick(object sender, EventArgs e)
        {
            tituloReceber();
        }

        private void btnCancelarRecebimento_Click(object sender, EventArgs e)
        {
            if (lstTitulos.SelectedItems.Count > 0)
            {
                if (tituloSelecionado().podeCancelarRecebimento())
                {
                    // Unlike cancelling a settlement, cancelling a receipt also passes the whole
                    // client object to the DAO.
                    AcessoBD.tituloDAO.CancelarRecebimento(tituloSelecionado(), objCliente);
                    MessageBox.Show("Cancelamento do Recebimento realizado com Sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    PesquisaExibeTitulos();
                }
                else
                    MessageBox.Show("Título não está recebido!\r\nCancelamento do recebimento não realizado!", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnGerarPDF_Click(object sender, EventArgs e)
        {
            emitirTitulo(false);
        }

        private void btnEmitir_Click(object sender, EventArgs e)
        {
            emitirTitulo(true);
        }

        /// <summary>
        /// formEmitir true opens the issue dialog, false writes a PDF through ControlerBoletoNet.
        /// From the selection, only titles whose podeEmitir is true are kept; if none remain, an
        /// error is shown and nothing runs.
        /// </summary>
        private void emitirTitulo(bool formEmitir)
        {
            try
            {
                if (lstTitulos.SelectedItems.Count > 0)
                {
                    List<BLL.titulo> ltEmitir = new List<BLL.titulo>();

                    foreach (ListViewItem item in lstTitulos.SelectedItems)
                    {
                        // item.Index relies on the grid rows having the same order as ObjTitulos.
                        if (objCliente.ObjTitulos[item.Index].podeEmitir())
                            ltEmitir.Add(objCliente.ObjTitulos[item.Index]);
                    }

                    if (ltEmitir.Count > 0)
                    {
                        // Replaces the client's title list with only the titles that can be
                        // issued, because frmTituloEmitir and ControlerBoletoNet read
                        // objCliente.ObjTitulos. PesquisaExibeTitulos below reloads the full list
                        // afterward, also when issuing fails.
                        objCliente.ObjTitulos = ltEmitir;
                        try
                        {
                            if (formEmitir)
                            {
                                frmTituloEmitir frm = new frmTituloEmitir(objCliente);
                                frm.ShowDialog();
                            }
                            else
                            {
                                // The PDF is built with the cedente returned by
                                // cedenteDAO.getFirst, and the client is added with its title list
                                // already cut down to the titles being issued.
                                CTRL.ControlerBoletoNet c = new CTRL.ControlerBoletoNet(AcessoBD.cedenteDAO.getFirst());
                                c.addCliente(objCliente);
                                c.SavePDF(false);
                            }
                        }
                        finally
                        {
                            PesquisaExibeTitulos();
                        }
                    }
                    else
                        MessageBox.Show("Todos os Títulos selecionados já estão emitidos!", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception e)
            {
                // Catches failures from the whole path, including the reload in the finally block,
                // and shows them through MessageBoxHelper.
                MessageBoxHelper.Show(e);
            }
        }

        private void btnCancelaEmissao_Click(object sender, EventArgs e)
        {
            bool atualiza = false;
            // Same pattern as deleting: titles that cannot be cancelled get a message each, and
            // the success message and reload need at least one cancellation.
            foreach (BLL.titulo tit in titulosSelecionados())
            {
                if (tit.podeCancelarEmissao())
                {
                    AcessoBD.tituloDAO.CancelarEmissao(tit);
                    atualiza = true;
                }
                else
                    MessageBox.Show("Título " + tit.Cod_t.ToString() + " não está emitido!\r\nCancelamento da Emissão não realizado!", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (atualiza)
            {
                MessageBox.Show("Cancelamento da Emissão realizado com Sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                PesquisaExibeTitulos();
            }
        }

        private void btnRecibo_Click(object sender, EventArgs e)
        {
            if (lstTitulos.SelectedItems.Count > 0)
            {
                // Only the first selected title's status decides. For example, selecting a paid
                // title and then an emitted one opens the receipt with only the paid one, while
                // selecting the emitted one first shows the error even though a paid title is
                // selected.
                if (tituloSelecionado().Situacao == BLL.titulo.situacaoFinanceira.Pago)
                    new frmRelatorio(objCliente, titulosSelecionados().Where(t => t.Situacao == BLL.titulo.situacaoFinanceira.Pago).ToList()).Show();
                else
                    MessageBox.Show("Título não está pago!", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //Unimed
        private void unimedCarregaConsultas(bool carregaContador)
        {
            // The tab loads the grid once, while it is visible and unbound; the page buttons
            // (carregaContador false) reload it with the new counter.
            if (dtgUnimedConsultas.Visible && (dtgUnimedConsultas.DataSource == null || !carregaContador) && objCliente != null)
            {
                // With carregaContador true the counter is reset from the DAO; the page buttons
                // pass false and keep their changed counter.
                if (carregaContador)
                    unimed_contador = AcessoBD.consultaUnimedDAO.getContador();

                dtgUnimedConsultas.DataSource = AcessoBD.consultaUnimedDAO.getConsultas(objCliente.Cod_cli, unimed_contador);
                // Column sizing uses indices 0 to 3, so the returned data source needs at least
                // four columns or this throws.
                dtgUnimedConsultas.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
                dtgUnimedConsultas.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
                dtgUnimedConsultas.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dtgUnimedConsultas.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
        }

        private void btnUnimedAnterior_Click(object sender, EventArgs e)
        {
            // The counter stops at zero going back, while Next below has no upper limit and can
            // move past the last page.
            if (unimed_contador > 0)
                unimed_contador--;
            unimedCarregaConsultas(false);
        }

        private void btnUnimedProximo_Click(object sender, EventArgs e)
        {
            unimed_contador++;
            unimedCarregaConsultas(false);
        }

        //dependentes
        private void carregaDependentes()
        {
            // Reloads the grid each time it is called; load and column sizing errors are caught
            // and shown instead of escaping the tab event.
            if (objCliente != null)
            {
                try
                {
                    dtgDependentes.DataSource = AcessoBD.clienteDAO.retornaDependentesDT(objCliente);

                    dtgDependentes.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
                    dtgDependentes.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    dtgDependentes.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
                    dtgDependentes.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
                }
                catch (Exception e1)
                {
                    MessageBoxHelper.Show(e1);
                }
            }
        }

        private void btnDependenteAdd_Click(object sender, EventArgs e)
        {
            // Sets the shared search mode to Cliente and closes this form; this handler adds no
            // dependent itself.
            clsParametros.Efetuando_psq = clsParametros.Pesquisando.Cliente;
            Close();
        }

        private void btnDependenteDel_Click(object sender, EventArgs e)
        {
            if (dtgDependentes.SelectedRows.Count > 0)
            {
                // Passes the first cell of the first selected row and the literal text "null" to
                // dependentesUpdate, then reloads the grid so the change shows.
                AcessoBD.clienteDAO.dependentesUpdate(dtgDependentes.SelectedRows[0].Cells[0].Value.ToString(), "null");
                carregaDependentes();
            }
            else
                MessageBox.Show("Selecione um dependente!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        //PrivTeste
        private void btnPrivTeste_Click(object sender, EventArgs e)
        {
            string erroMsg = string.Empty;
            // Runs three diagnostic reports on privileges: duplicate enum values, checkboxes
            // sharing a TabIndex, and a list pairing each checkbox with an enum value.
            Array values = Enum.GetValues(typeof(BLL.privilegios.privilegiosIndex));

            //checa duplicados Enum
            for (int i = 1; i < values.Length; i++)
            {
                BLL.privilegios.privilegiosIndex e1 = (BLL.privilegios.privilegiosIndex)values.GetValue(i);
                for (int j = 1; j < values.Length; j++)
                {
                    if (i != j)
                    {
                        BLL.privilegios.privilegiosIndex e2 = (BLL.privilegios.privilegiosIndex)values.GetValue(j);
                        if ((int)e1 == (int)e2)
                            erroMsg += e1.ToString() + " - " + ((int)e1).ToString("00") + " - Duplicados" + "\r\n";
                    }
                }
            }
            if (erroMsg != string.Empty)
                MessageBox.Show(erroMsg);

            erroMsg = string.Empty;
            //checa controles tabIndex repetidos
            List<CheckBox> ckbLt = getCheckboxList(tabPagePrivilegios);
            // Every pair is checked in both orders, so two checkboxes with the same TabIndex are
            // listed twice, once with each name first.
            foreach (CheckBox c1 in ckbLt)
            {
                foreach (CheckBox c2 in ckbLt)
                {
                    if (c1 != c2 && c1.TabIndex == c2.TabIndex)
                        erroMsg += c1.TabIndex.ToString("00") + " - " + c1.Name + " - " + c2.Name + " Duplicados" + "\r\n";
                }
            }
            if (erroMsg != string.Empty)
                MessageBox.Show(erroMsg);

            erroMsg = string.Empty;
            //tabCorreto
            for (int i = 0; i < ckbLt.Count; i++)
            {
                // Pairs checkbox i of getCheckboxList with enum value i + 1, so the list order
                // decides the pairing. A value with no enum name prints as its number, and this
                // report is shown every time, even when it is empty.
                BLL.privilegios.privilegiosIndex e1 = (BLL.privilegios.privilegiosIndex)Enum.ToObject(typeof(BLL.privilegios.privilegiosIndex), i + 1);
                erroMsg += ckbLt[i].TabIndex.ToString("00") + " - " + ckbLt[i].Name + " - " + e1.ToString() + "\r\n";
            }

            MessageBox.Show(erroMsg);
        }

        /// <summary>
        /// These three properties only expose the matching private fields.
        /// </summary>
        public bool Ckb_cliente { get => ckb_cliente; set => ckb_cliente = value; }
        public bool Ckb_funcionario { get => ckb_funcionario; set => ckb_funcionario = value; }
        public bool Ckb_fornecedor { get => ckb_fornecedor; set => ckb_fornecedor = value; }

        private void tabEnd_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Moves the single set of address controls from the page of the previous address
            // (idxTabEndereco) to the newly selected page, one at a time from index 0, so every
            // address tab shares the same text boxes.
            while (tabEnd.TabPages[idxTabEndereco].Controls.Count > 0)
            {
                Control c = tabEnd.TabPages[idxTabEndereco].Controls[0];
                tabEnd.TabPages[idxTabEndereco].Controls.RemoveAt(0);
                tabEnd.TabPages[tabEnd.SelectedIndex].Controls.Add(c);
            }

            if (objCliente.Enderecos == null)
            {
                // Addresses are loaded on the first switch only. The loop adds tabs named from i +
                // 2, so three stored addresses add "Endereço 3" and "Endereço 4".
                AcessoBD.clienteDAO.CarregaEnderecos(objCliente, 1);
                for (int i = 1; i < objCliente.Enderecos.Count; i++)
                    tabEnd.TabPages.Add("Endereço " + (i + 2).ToString());
            }

            // Saves the boxes into the address being left; this has to come before idxTabEndereco
            // changes below, or the edits would be written to the new address.
            objCliente.Enderecos[idxTabEndereco].Cep_cli = txtCep.Text;
            objCliente.Enderecos[idxTabEndereco].Endereco_cli = txtEnde.Text;
            objCliente.Enderecos[idxTabEndereco].Bairro_cli = txtBairro.Text;
            objCliente.Enderecos[idxTabEndereco].Comp_cli = txtComplemento.Text;
            objCliente.Enderecos[idxTabEndereco].Num_end_cli = txtNumero.Text;
            objCliente.Enderecos[idxTabEndereco].Cidade_cli = txtCid.Text;
            objCliente.Enderecos[idxTabEndereco].Estado_cli = txtUf.Text;
            objCliente.Enderecos[idxTabEndereco].Cod_municipio_cli = txtCodMunicipio.Text;

            idxTabEndereco = tabEnd.SelectedIndex;

            // A tab exactly one past the last stored address gets a new empty address, so the
            // reads below stay in range.
            if (objCliente.Enderecos.Count == idxTabEndereco)
                objCliente.Enderecos.Add(new BLL.endereco());

            // A new address has null fields; Mono's MaskedTextBox fails on a null Text.
            txtCep.Text = objCliente.Enderecos[idxTabEndereco].Cep_cli ?? string.Empty;
            txtEnde.Text = objCliente.Enderecos[idxTabEndereco].Endereco_cli;
            txtBairro.Text = objCliente.Enderecos[idxTabEndereco].Bairro_cli;
            txtComplemento.Text = objCliente.Enderecos[idxTabEndereco].Comp_cli;
            // The number field also gets an empty string in place of null, like the CEP field
            // above.
            txtNumero.Text = objCliente.Enderecos[idxTabEndereco].Num_end_cli ?? string.Empty;
            txtCid.Text = objCliente.Enderecos[idxTabEndereco].Cidade_cli;
            txtUf.Text = objCliente.Enderecos[idxTabEndereco].Estado_cli;
            txtCodMunicipio.Text = objCliente.Enderecos[idxTabEndereco].Cod_municipio_cli;

            // Selecting the last tab appends another one, named from the count before adding
            // (three tabs gives "Endereço 4"), so there is always a spare tab for a new address.
            if (tabEnd.SelectedIndex == (tabEnd.TabCount - 1))
                tabEnd.TabPages.Add("Endereço " + (tabEnd.TabCount + 1).ToString());
        }

        private void btnPrivMarcarTodos_Click(object sender, EventArgs e)
        {
            // The button caption holds the toggle state, so changing these caption strings changes
            // which branch runs.
            if (btnPrivMarcarTodos.Text == "Marcar todos")
            {
                PrivMarcarTodos(tabPagePrivilegios, true);
                btnPrivMarcarTodos.Text = "Desmarcar todos";
            }
            else
            {
                PrivMarcarTodos(tabPagePrivilegios, false);
                btnPrivMarcarTodos.Text = "Marcar todos";
            }
        }

        /// <summary>
        /// Recurses through child controls; a disabled checkbox is always left unchecked, even when
        /// marking all, and a checkbox's own children are not visited.
        /// </summary>
        private void PrivMarcarTodos(Control c, bool marcar)
        {
            if (c is CheckBox)
            {
                CheckBox ckb = (CheckBox)c;
                ckb.Checked = ckb.Enabled && marcar;
            }
            else if (c.HasChildren)
                foreach (Control c1 in c.Controls)
                    PrivMarcarTodos(c1, marcar);
        }

        //endereco
        private void btnCep_Click(object sender, EventArgs e)
        {
            txtCep.Focus();
            txtCep.SelectAll();
        }

        private void tabEnd_KeyDown(object sender, KeyEventArgs e)
        {
            // Return while the tab strip itself has focus moves focus forward in tab order,
            // wrapping at the end.
            if (tabEnd.Focused && e.KeyCode == Keys.Return)
                tabEnd.SelectNextControl(this, true, true, true, true);
        }

        private void btnVerCampos_Click(object sender, EventArgs e)
        {
            verCampos(true);
        }

        private void verCampos(bool ver)
        {
            // One chained assignment sets all of these controls to the same visibility, so a
            // control added here follows the same flag.
            txtCod.Visible =
            lblCodigo.Visible =
            ckbCadastroAtivo.Visible =
            btnConsultarCNPJ.Visible =
            gbPessoa.Visible =
            gbCredito.Visible =
            lblEmail1.Visible =
            txtEmail.Visible =
            lblEmail2.Visible =
            txtEmail2.Visible =
            lblNomeResponsavel.Visible =
            txtNomeResponsavel.Visible =
            lblRazaoSocial.Visible =
            txtRazaoSocial.Visible =
            lblEstadoCivil.Visible =
            cbEstadoCivil.Visible =
            lblDataNascimento.Visible =
            txtDataNascimento.Visible =
            lblRG.Visible =
            txtRg.Visible =
            gbSexo.Visible =
            lblIM.Visible =
            txtIM.Visible =
            lblCNAE.Visible =
            txtCNAE.Visible =
            lblSuframa.Visible =
            txtSuframa.Visible =
            ckbCliente.Visible =
            ckbFornecedor.Visible =
            ckbFuncionario.Visible =
            lblObservacao.Visible =
            txtObs.Visible =
            btnFoto.Visible =
            btnFotoArq.Visible =
            pictureFoto.Visible =
            btnCancela.Visible =
            btnCam.Visible = ver;

            if (ver)
            {
                // Showing all fields moves the CPF label back and places the text box next to it
                // through ControlPointRef.
                lblCPF.Location = new Point(160, 163);
                txtCpf.Location = ControlPointRef(lblCPF);
                rdBtnPessoaFisica.Checked = true;
                rdBtnPessoaJuridica.Checked = true;
            }
            else
            {
                // Hiding fields keeps btnVerCampos visible as the way back, relabels the field to
                // accept either document, and moves it up near the top.
                btnVerCampos.Visible = true;
                lblCPF.Text = "CPF / CNPJ:";
                lblCPF.Location = new Point(12, 91);
                txtCpf.Location = ControlPointRef(lblCPF);
            }
        }

        //observacao
        private void btnObservacao_Click(object sender, EventArgs e)
        {
            // Saves only the two observation fields, and only when status is 1, then reinitializes
            // the form through Inicializar(true, true).
            if (status == 1)
            {
                objCliente.Observacao1 = txtObservacao1.Text;
                objCliente.Observacao2 = txtObservacao2.Text;
                AcessoBD.clienteDAO.UpdateObservacoes(objCliente);
                MessageBox.Show("Cliente Alterado com Sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Inicializar(true, true);
            }
        }
    }
}
