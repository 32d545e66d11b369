/*
 * Runs the customer/employee/supplier registration screen: it resets the controls to a blank new
 * record, loads an existing record by code, and writes the controls back through clienteDAO as an
 * insert or an update. The shared status field chooses the path: Inicializar sets ADICIONAR, and
 * Alteracao sets ALTERAR once a record is found. Leave handlers record problems in errorProvider,
 * and btnGravar_Click reads those messages back to decide whether saving may go ahead. Privileges
 * travel as a string of '1'/'0' characters, one per checkbox on tabPagePrivilegios, ordered by
 * TabIndex.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AcessoBD;
using BLL;
using CustomControls;

namespace Telas
{
    public partial class frmCliente : FormCustom
    {
        /// <summary>
        /// Seleciona recursivamente os componetes do tipo CheckBox, TextBox e ListView e limpa
        /// </summary>
        /// <param name="ctrlContainer">Control de gravia???o</param>
        private void InicializaControls(Control ctrlContainer)
        {
            // Walks the tree depth-first. The else-if chain means a control's children are visited
            // only when the control matches none of the listed types, so a plain container such as
            // a Panel is descended into but a DataGridView is not.
            foreach (Control c in ctrlContainer.Controls)
            {
                if (c is CheckBox)
                    ((CheckBox)c).Checked = false;
                else if (c is TextBox)
                    ((TextBox)c).Clear();
                else if (c is MaskedTextBox)
                    ((MaskedTextBox)c).Clear();
                else if (c is ListView)
                    ((ListView)c).Items.Clear();
                else if (c is ComboBox)
                {
                    // The Items.Count guard is needed because setting SelectedIndex to 0 on an
                    // empty ComboBox throws ArgumentOutOfRangeException; an empty combo is left
                    // untouched.
                    ComboBox comboBox = (ComboBox)c;
                    if (comboBox.Items.Count > 0)
                        comboBox.SelectedIndex = 0;
                }
                else if (c is DataGridView)
                    // DataGridView com DataSource do tipo DataTable permite verificar se existe registros
                    ((DataGridView)c).DataSource = null;
                else if (c.HasChildren)
                    InicializaControls(c);
            }
        }

        /// <summary>
        /// In add mode, a null or empty code fetches the next free code from the DAO, while a typed
        /// code that matched no record is kept, so typing "57" leaves "57" in place. In any other
        /// status, the whole form is reset to a new record instead.
        /// </summary>
        private void ProximoCodigo(string codigo)
        {
            if (status == (int)Status.ADICIONAR)
            {
                if (string.IsNullOrEmpty(codigo))
                    txtCod.Text = clienteDAO.proximoCodigo();
                else
                    txtCod.Text = codigo;
            }
            else
                Inicializar(true,true);
        }

        /// <summary>
        /// Used when the typed code is not a number: add mode gets a fresh code, and edit mode
        /// restores the loaded record's code.
        /// </summary>
        private void PreencheCodigo()
        {
            if (status == (int)Status.ADICIONAR)
                txtCod.Text = clienteDAO.proximoCodigo();
            else
                txtCod.Text = objCliente.Cod_cli.ToString();
        }

        /// <summary>
        /// Returns the form to the new-record state. proximoCodigo asks the DAO for the next code,
        /// and focus moves to the data tab and puts the caret in the field the user types first.
        /// </summary>
        private void Inicializar(bool proximoCodigo, bool focus)
        {
            InicializaControls(this);
            // tabPageFuncionario is cleared explicitly as well as through the recursive pass over
            // the form.
            InicializaControls(tabPageFuncionario);
            lblStt.Text = "Inclusão";

            // When the form was opened from the PDV, the phone number passed in is restored after
            // the clear above wiped it.
            if (abertoPDV)
                txtTel1.Text = pdvTelefone;

            // The role checkboxes take the form's default flags rather than staying unchecked from
            // the clear.
            ckbCliente.Checked = Ckb_cliente;
            ckbFuncionario.Checked = Ckb_funcionario;
            ckbFornecedor.Checked = Ckb_fornecedor;

            // From here on, a save inserts instead of updating.
            status = (int)Status.ADICIONAR;
            pictureFoto.BackgroundImage = null;

            cbStt.SelectedIndex = 0;
            cbTipoAlt.SelectedIndex = 0;
            ckbCadastroAtivo.Checked = true;
            lblDataCadastro.Text = DateTime.Now.ToString("dd/MM/yyyy");
            lblNomeTopo.Text = string.Empty;
            lblDataAlteracao.Text = string.Empty;
            txtLimite.Text = "0";
            // The name field starts with an error set, so btnGravar_Click refuses to save until
            // txtNome_Leave sees a non-empty name and clears it.
            errorProvider.SetError(txtNome, "Campo Obrigatório");
            errorProvider.SetError(txtCpf, string.Empty);
            tabControl1.SelectedIndex = 0;
            // A fresh object is needed because btnGravar_Click carries objCliente.Enderecos into
            // the new record; without this, the previous record's addresses would leak into the
            // next insert.
            objCliente = new cliente();
            objCliente.Enderecos = endereco.Empty;
            tabEnd.SelectedIndex = 0;
            txtFuncComissao.Text = "0";
            txtFuncDesconto.Text = "100";


            if (proximoCodigo)
            {
                txtCod.Text = clienteDAO.proximoCodigo();
            }

            if (focus)
            {
                tabControl1.SelectedTab = tabPageDados;
                if (abertoPDV)
                    txtNome.Focus();
                else
                    txtCod.Focus();
            }
        }

        /// <summary>
        /// A numeric code that exists loads the record into every tab and switches to edit mode. A
        /// numeric code with no record goes to ProximoCodigo, and a non-numeric code goes to
        /// PreencheCodigo.
        /// </summary>
        private void Alteracao(string cod)
        {
            int dummy;
            if (Int32.TryParse(cod, out dummy))
            {
                cliente objCli = clienteDAO.retornaCliente(cod);

                if (objCli != null)
                {
                    lblStt.Text = "Alteração";
                    errorProvider.SetError(txtNome, string.Empty);
                    tabEnd.SelectedIndex = 0;

                    objCliente = objCli;
                    status = (int)Status.ALTERAR;
                    
                    ExibeCliente();
                    ExibeFuncionario();
                    ExibeNFe();

                    // When a title code was requested, the financial tab opens with the title list
                    // marked for focus. codTitulo is then zeroed so later loads don't jump there
                    // again.
                    if (codTitulo > 0)
                    {
                        tabControl1.SelectedTab = tabPageFinanceiro;
                        objControlFocus = lstTitulos;
                        codTitulo = 0;
                    }

                }
                else
                    ProximoCodigo(cod.ToString());
            }
            else
                PreencheCodigo();
        }

        private void ExibeCliente()
        {
            // A code of 0 or less is not shown, which leaves whatever txtCod already holds.
            if (objCliente.Cod_cli > 0)
                txtCod.Text = objCliente.Cod_cli.ToString();

            ckbCadastroAtivo.Checked = objCliente.Ativo_cli;
            ckbCliente.Checked = objCliente.Cliente_cli;
            ckbFuncionario.Checked = objCliente.Funcionario;
            ckbFornecedor.Checked = objCliente.Fornecedor;

            rdBtnPessoaJuridica.Checked = objCliente.Juridica_cli;
            rdBtnPessoaFisica.Checked = !objCliente.Juridica_cli;

            lblDataCadastro.Text = util.FormtaDataTela(objCliente.Dt_cad_cli);
            lblDataAlteracao.Text = util.FormtaDataTela(objCliente.Dt_alteracao_cli);
            txtDataNascimento.Text = util.FormtaDataTela(objCliente.Dt_nasci_cli);
            txtNome.Text = lblNomeTopo.Text = objCliente.Nome_cli;
            txtRazaoSocial.Text = objCliente.Razao_social_cli;
            txtIM.Text = objCliente.Im_cli;
            txtCNAE.Text = objCliente.Cnae_cli;
            txtSuframa.Text = objCliente.Suframa;
            txtCpf_setText(objCliente.Cpf_cli, false);
            txtRg.Text = objCliente.Rg_cli;
            // Spaces are removed before the phone numbers go into the masked boxes.
            txtTel1.Text = objCliente.Tel_cli.Replace(" ", string.Empty);
            txtTel2.Text = objCliente.Tel_cli1.Replace(" ", string.Empty);
            txtTel3.Text = objCliente.Tel_cli2.Replace(" ", string.Empty);
            txtTel4.Text = objCliente.Tel_cli3.Replace(" ", string.Empty);
            txtEmail.Text = objCliente.Email_cli;
            txtEmail2.Text = objCliente.Email_cli1;
            txtNomeResponsavel.Text = objCliente.Nome_responsavel;
            txtCep.Text = objCliente.Cep_cli;
            txtEnde.Text = objCliente.Endereco_cli;
            txtBairro.Text = objCliente.Bairro_cli;
            txtComplemento.Text = objCliente.Comp_cli;
            txtNumero.Text = objCliente.Num_end_cli;
            txtCid.Text = objCliente.Cidade_cli;
            txtUf.Text = objCliente.Estado_cli;
            txtCodMunicipio.Text = objCliente.Cod_municipio_cli;
            txtObs.Text = objCliente.Obs_cli;
            txtLimite.Text = objCliente.Limite_cred_cli.ToString();
            txtLimiteDia.Text = objCliente.Limite_dia.ToString("0.00");
            txtDiaPgto.Text = objCliente.Dia_pgt_cli.ToString();
            txtValorAlt.Text = objCliente.Valor_alt_cli.ToString();
            // The stored credit status and price table are used directly as combo indices, so they
            // must lie within each combo's item range.
            cbStt.SelectedIndex = objCliente.Stt_cred_cli;
            ckbEnviaTitulosEmail.Checked = objCliente.Enviar_titulos_email;
            cbTabelaPreco.SelectedIndex = objCliente.Tabela_preco_cli;

            // Exactly one of the two status buttons is visible, depending on getAdimplente.
            btnAdimplente.Visible = objCliente.getAdimplente();
            btnInadimplente.Visible = !objCliente.getAdimplente();

            pictureFoto.BackgroundImage = util.byteArrayToImage(objCliente.Foto_cli);

            // Only the exact value "D%" selects the first alteration type; any other value,
            // including empty, selects the second.
            if (objCliente.Tipo_alt_cli == "D%")
                cbTipoAlt.SelectedIndex = 0;
            else
                cbTipoAlt.SelectedIndex = 1;

            ckbBool0.Checked = objCliente.Bool0;
            ckbBool1.Checked = objCliente.Bool1;
            ckbBool2.Checked = objCliente.Bool2;
            ckbBool3.Checked = objCliente.Bool3;
            txtValorMensalidade.Text = objCliente.Valor_mensalidade.ToString("0.00");
            txtNumeroCarteira.Text = objCliente.Numero_carteira;
            rdMasculino.Checked = objCliente.Masculino;
            rdFeminino.Checked = objCliente.Feminino;
            cbEstadoCivil.Text = objCliente.Estado_civil;
            cbTermo.Text = objCliente.Termo;
            cbGrauParentesco.Text = objCliente.Grau_parentesco;
            txtNomePai.Text = objCliente.Nome_pai;
            txtNomeMae.Text = objCliente.Nome_mae;

            txtObservacaoFinanceira.Text = objCliente.Observacao_financeiro;
            txtObservacao1.Text = objCliente.Observacao1;
            txtObservacao2.Text = objCliente.Observacao2;
        }
        /// <summary>
        /// Fills only the identification and address fields from the given object, which shadows
        /// the objCliente field and leaves it unchanged. The name is overwritten only when the
        /// lookup returned one, so an empty result keeps what the user typed.
        /// </summary>
        private void ExibeConsultaNFe(cliente objCliente)
        {
            if (objCliente.Nome_cli != string.Empty)
                txtNome.Text = lblNomeTopo.Text = objCliente.Nome_cli;
            txtRazaoSocial.Text = objCliente.Razao_social_cli;
            txtCNAE.Text = objCliente.Cnae_cli;
            txtCpf_setText(objCliente.Cpf_cli, false);
            txtRg.Text = objCliente.Rg_cli;
            txtCep.Text = objCliente.Cep_cli;
            txtEnde.Text = objCliente.Endereco_cli;
            txtBairro.Text = objCliente.Bairro_cli;
            txtComplemento.Text = objCliente.Comp_cli;
            txtNumero.Text = objCliente.Num_end_cli;
            txtCid.Text = objCliente.Cidade_cli;
            txtUf.Text = objCliente.Estado_cli;
            txtCodMunicipio.Text = objCliente.Cod_municipio_cli;
        }

        private void ExibeFuncionario()
        {
            txtFuncUsuario.Text = objCliente.Usuario_cli;
            // The stored password goes into both the password box and the confirmation box, so an
            // unchanged record saves with matching values.
            txtFuncSenha.Text = txtFuncConfSenha.Text = objCliente.Senha_cli;
            txtFuncComissao.Text = objCliente.Comissao_func.ToString("0.00");
            txtFuncDesconto.Text = objCliente.Desconto_max.ToString("0.00");
            ExibePrivilegios();
        }

        /// <summary>
        /// Each checkbox is checked from the edited record's privilege at the position given by its
        /// TabIndex. Whether it can be changed depends on the logged-in user: an ordinary privilege
        /// is enabled only if that user holds it, while one whose text contains "Bloq" is enabled
        /// only if that user does not.
        /// </summary>
        private void ExibePrivilegios()
        {
            foreach (var privilegio in getCheckboxList(tabPagePrivilegios))
            {
                privilegio.Checked = objCliente.getPrivilegio(privilegio.TabIndex);

                if (privilegio.Text.Contains("Bloq"))
                    privilegio.Enabled = !frmLogin.ObjCliente.getPrivilegio(privilegio.TabIndex);
                else
                    privilegio.Enabled = frmLogin.ObjCliente.getPrivilegio(privilegio.TabIndex);
            }
        }

        /// <summary>
        /// Checkboxes from nested containers are merged into one list sorted by TabIndex, whatever
        /// container they sit in. This order defines the character positions of the privilege
        /// string, so changing a TabIndex on that page changes which stored character a box maps
        /// to.
        /// </summary>
        private List<CheckBox> getCheckboxList(Control ctrlContainer)
        {
            var chekboxList = new List<CheckBox>();
            foreach (Control ctrl in ctrlContainer.Controls)
            {
                if (ctrl is CheckBox)
                    chekboxList.Add((CheckBox)ctrl);
                else if (ctrl.HasChildren)
                    chekboxList.AddRange(getCheckboxList(ctrl));
            }

            return chekboxList.OrderBy(x => x.TabIndex).ToList();
        }

        /// <summary>
        /// Example: checkboxes with TabIndex 0, 1 and 2, checked as true, false, true, produce
        /// "101".
        /// </summary>
        private string Privilegios()
        {
            var privilegios = getCheckboxList(tabPagePrivilegios);
            var stringBuilder = new System.Text.StringBuilder();

            foreach (var privilegio in privilegios)
                stringBuilder.Append(privilegio.Checked ? '1' : '0');

            return stringBuilder.ToString();
        }

        private void ExibeNFe()
        {
            // The certificate list is loaded only on demand, when the record actually names a
            // certificate and the combo has no source yet.
            if (cbCertfDigital.DataSource == null && !String.IsNullOrEmpty(objCliente.Certificado_digital_cli))
                carregaCertificadoDigital();

            ckbEmissorNFe.Checked = objCliente.Emissor_nfe_cli;
            cbRegimeTrib.setItemSubstring(objCliente.Regime_tributario_cli);
            // The certificate is selected by its serial, which is the combo's ValueMember.
            cbCertfDigital.SelectedValue = objCliente.Certificado_digital_cli;
        }

        private void carregaCertificadoDigital()
        {
            if (cbCertfDigital.DataSource == null)
            {
                // The list is loaded once; the DataSource guard keeps later calls from reloading
                // it.
                cbCertfDigital.DataSource = CTRL.ControlerXML.getAllCertificados();
                cbCertfDigital.DisplayMember = "nome";
                cbCertfDigital.ValueMember = "serial";
            }
        }

        private void txtNome_Leave(object sender, EventArgs e)
        {
            if (txtNome.Text == string.Empty)
                errorProvider.SetError(txtNome, "Preencha o Campo Nome!");
            else
                errorProvider.SetError(txtNome, string.Empty);
        }

        private void txtDtNasc_Leave(object sender, EventArgs e)
        {
            // The literal "  /  /" counts as an empty date, so an untouched field clears any error
            // instead of failing the parse.
            if (txtDataNascimento.Text != "  /  /")
            {
                DateTime data;
                if (!DateTime.TryParse(txtDataNascimento.Text, out data))
                    errorProvider.SetError(txtDataNascimento, "Preencha uma Data Valida!");
                else
                    errorProvider.SetError(txtDataNascimento, string.Empty);
            }
            else
                errorProvider.SetError(txtDataNascimento, string.Empty);
        }

        private void txtDiaPgto_Leave(object sender, EventArgs e)
        {
            // Any non-number or any value above 31 is flagged. An empty field leaves the previous
            // error state unchanged.
            if (txtDiaPgto.Text != string.Empty)
            {
                int dia;
                if (!Int32.TryParse(txtDiaPgto.Text, out dia) || dia > 31)
                    errorProvider.SetError(txtDiaPgto, "O campo Dia de Pagamento precisa ser menor que 31!");
                else
                    errorProvider.SetError(txtDiaPgto, string.Empty);
            }
        }

        private void btnGravar_Click(object sender, EventArgs e)
        {
            // Any message still attached to the name, user, birth date or payment-day fields
            // blocks the save outright.
            if (errorProvider.GetError(txtNome) != string.Empty || errorProvider.GetError(txtFuncUsuario) != string.Empty || errorProvider.GetError(txtDataNascimento) != string.Empty
                || errorProvider.GetError(txtDiaPgto) != string.Empty)
                MessageBox.Show("Verifique os Campos com Exclamação!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            else
            {
                string erro = errorProvider.GetError(txtCpf);
                // A CPF/CNPJ error that does not contain "Inválido" is the duplicate message set
                // by UniqueCPF_CNPJ, and only that case asks the user to confirm. An
                // invalid-number message passes this step without a prompt.
                if (erro != string.Empty && !erro.Contains("Inválido"))
                    if (MessageBox.Show(errorProvider.GetError(txtCpf) + "\r\n\r\nConfirma a gravação?", "Aviso", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;

                var privilegios = Privilegios();
                // The main address tab is selected before the fields are read, so the address
                // boxes hold the main address.
                tabEnd.SelectedIndex = 0; // retonar para enderešo principal

                // C# evaluates the arguments before the assignment, so objCliente.Enderecos at the
                // end still refers to the previous object's addresses, which carries them into the
                // rebuilt record.
                objCliente = new BLL.cliente(
                txtCod.Text,
                string.Empty,
                txtNome.Text,
                txtRg.Text,
                txtCpf.Text,
                txtDataNascimento.Text,
                txtTel1.Text,
                txtTel2.Text,
                txtTel3.Text,
                txtTel4.Text,
                txtEmail.Text,
                lblDataCadastro.Text,
                lblDataAlteracao.Text,
                txtCep.Text,
                txtEnde.Text,
                txtNumero.Text,
                txtComplemento.Text,
                txtBairro.Text,
                txtCid.Text,
                txtUf.Text,
                txtCodMunicipio.Text,
                txtLimite.Text,
                cbStt.SelectedIndex.ToString(),
                cbTipoAlt.Text,
                txtValorAlt.Text,
                txtDiaPgto.Text,
                txtObs.Text,
                ckbCadastroAtivo.Checked,
                ckbCliente.Checked,
                ckbFornecedor.Checked,
                ckbFuncionario.Checked,
                rdBtnPessoaJuridica.Checked,
                txtRazaoSocial.Text,
                txtIM.Text,
                txtCNAE.Text,
                txtEmail2.Text,
                txtNomeResponsavel.Text,
                ckbEnviaTitulosEmail.Checked,
                txtFuncUsuario.Text,
                txtFuncSenha.Text,
                txtFuncConfSenha.Text,
                privilegios,
                util.imageToByteArray(pictureFoto.BackgroundImage),
                cbTabelaPreco.SelectedIndex.ToString(),
                ckbEmissorNFe.Checked,
                cbRegimeTrib.getTextSubstring(1),
                cbCertfDigital.getSelectedValue(),
                ckbBool0.Checked,
                ckbBool1.Checked,
                ckbBool2.Checked,
                ckbBool3.Checked,
                txtValorMensalidade.Text,
                txtNumeroCarteira.Text,
                rdMasculino.Checked ? "M" : "F",
                cbEstadoCivil.Text,
                cbTermo.Text,
                cbGrauParentesco.Text,
                txtNomePai.Text,
                txtNomeMae.Text,
                txtSuframa.Text,
                txtFuncComissao.Text,
                txtFuncDesconto.Text,
                txtObservacaoFinanceira.Text,
                txtObservacao1.Text,
                txtObservacao2.Text,
                txtLimiteDia.Text,
                string.Empty, string.Empty, // pdv pedido e nome
                string.Empty, //forma de pagamento
                objCliente.Enderecos
                );

                // If validation fails, objCliente has already been replaced by the rebuilt object,
                // and the form stays as it is for correction.
                if (objCliente.Valida())
                {
                    if (status == (int)Status.ADICIONAR)
                    {
                        // With PDV delivery, the code is fetched again right before the insert, so
                        // whatever txtCod showed is replaced by the DAO's current next code.
                        if (Configuracao.pdvDelivery && abertoPDV)
                            objCliente.Cod_cli = Convert.ToInt32(clienteDAO.proximoCodigo());

                        clienteDAO.Insert(objCliente);
                        MessageBox.Show("Cliente Cadastrado com Sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // Only updates stamp the alteration date; inserts keep the text from
                        // lblDataAlteracao.
                        objCliente.Dt_alteracao_cli = DateTime.Now;
                        clienteDAO.Update(objCliente);
                        MessageBox.Show("Cliente Alterado com Sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    if (dadosUsuario)
                    {
                        MessageBoxHelper.ShowAviso("O sistema vai reiniciar.");
                        // The new copy must find the single-instance lock free, and under Mono the
                        // exit asked from inside this dialog leaves the process running: the lock
                        // goes first and the process ends here.
                        SingleInstance.Stop();
                        Application.Restart();
                        Environment.Exit(0);
                    }

                    // Inicializar below still runs after Close returns.
                    if (abertoPDV)
                        this.Close();

                    Inicializar(true, true);
                }
                else
                    MessageBox.Show(objCliente.getMensagemCadastroInvalido(), "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// The same button gives the next customer code on the data tab and the next user name on
        /// the employee tab; on other tabs it does nothing.
        /// </summary>
        private void btnProxCli_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == tabPageDados)
                ProximoCodigo(null);
            else if (tabControl1.SelectedTab == tabPageFuncionario)
                txtFuncUsuario.Text = clienteDAO.proximoUsuario();
        }

        private void txtCpf_Enter(object sender, EventArgs e)
        {
            // Removing the mask lets the user type either a CPF or a CNPJ as raw digits; the leave
            // handler applies the matching mask afterwards.
            txtCpf.Mask = string.Empty;
        }

        private void txtCpf_Leave(object sender, EventArgs e)
        {
            // Formatting is stripped before the length test in txtCpf_setText, and leave is true
            // so the duplicate lookup runs.
            txtCpf_setText(util.removeFormatacao(txtCpf.Text),true);
        }
        
        private void UniqueCPF_CNPJ(string numero)
        {
            // The lookup passes the current code, so the record being edited does not count as its
            // own duplicate. A non-empty result names the other record.
            string unique = clienteDAO.UniqueCPF(numero, txtCod.Text);
            if (!String.IsNullOrEmpty(unique))
            {
                // The label text, trimmed of its colon, makes the message say CPF or CNPJ to match
                // the current person type.
                string tipoDoc = lblCPF.Text.TrimEnd(':');
                errorProvider.SetError(txtCpf, "O cliente " + unique + " já está cadastrado com esse " + tipoDoc + "!");
                MessageBox.Show(errorProvider.GetError(txtCpf), "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
                errorProvider.SetError(txtCpf, string.Empty);
        }

        /// <summary>
        /// Fewer than 14 characters is treated as a CPF, so 11 digits give the CPF mask and 14 give
        /// the CNPJ mask. A number passes if either validator accepts it. Only leave=true queries
        /// the database for duplicates; loading a record just clears the error.
        /// </summary>
        private void txtCpf_setText(string texto, bool leave)
        {
            if (texto == string.Empty)
            {
                // An empty value gets a blank mask and no error, so the document is optional.
                txtCpf.Mask = "               ";
                errorProvider.SetError(txtCpf, string.Empty);
            }
            else
            {
                string doc = texto.Length < 14 ? "CPF" : "CNPJ";
                txtCpf.Mask = texto.Length < 14 ? "999,999,999-99" : "99,999,999/9999-99";
                txtCpf.Text = texto;
                if (!Validar.CNPJ(texto) && !Validar.CPF(texto))
                    errorProvider.SetError(txtCpf, doc + " Inválido!");
                else
                {
                    if (leave)
                        UniqueCPF_CNPJ(texto);
                    else
                        errorProvider.SetError(txtCpf, string.Empty);
                }
            }
        }

        private void txtTel_Leave(object sender, EventArgs e)
        {
            UniqueTelefone(sender);
        }

        private void txtTel1_Leave(object sender, EventArgs e)
        {
            UniqueTelefone(sender);
        }

        private void txtTel2_Leave(object sender, EventArgs e)
        {
            UniqueTelefone(sender);
        }

        private void txtTel3_Leave(object sender, EventArgs e)
        {
            UniqueTelefone(sender);
        }

        /// <summary>
        /// The sender must be a MaskedTextBox. The number is normalised with
        /// cliente.formataTelefone and checked against other records, excluding the current code. A
        /// match only shows a notice and sets no error, so it never blocks saving.
        /// </summary>
        private void UniqueTelefone(object sender)
        {
            string telefone = clienteDAO.UniqueTelefone(cliente.formataTelefone(((MaskedTextBox)sender).Text), objCliente.Cod_cli.ToString());
            if (telefone != string.Empty)
                MessageBox.Show("Telefone cadastrado no(s) cliete(s): " + telefone, "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Runs only when fees are charged by neighbourhood. The name is stripped of accents and
        /// upper-cased before the lookup, so "São João" and "SAO JOAO" match. An unknown name opens
        /// a dialog; confirming adds it to the list so it is not asked again, while refusing
        /// returns focus to the field and makes the method return false.
        /// </summary>
        private bool verificaBairro()
        {
            if (objControlerBairros.TaxaPorBairro)
            {
                string bairro = util.getStringNoAccents(txtBairro.Text, true,false,false).ToUpper();

                if (!objAutoComplete.Contains(bairro))
                {
                    frmClienteBairroNovo frm = new frmClienteBairroNovo(bairro);
                    frm.ShowDialog();

                    if (frm.Confirma)
                        objAutoComplete.Add(bairro);
                    else
                    {
                        txtBairro.Focus();
                        txtBairro.SelectAll();
                    }

                    return frm.Confirma;
                }
            }

            return true;

        }

        private void txtBairro_Leave(object sender, EventArgs e)
        {
            // The result is ignored here; only the CEP lookup uses it to decide where the caret
            // goes.
            verificaBairro();
        }

        /// <summary>
        /// The await sits inside the try, so a failed lookup lands in the catch and appears as a
        /// message instead of escaping this async void handler.
        /// </summary>
        private async void btnConsultaCEP_Click(object sender, EventArgs e)
        {
            try
            {
                CustomControls.clsEndereco cep = await API.APIWeltalor.getCEP(txtCep.Text);
                txtBairro.Text = cep.Bairro;
                txtCid.Text = cep.Localidade;
                txtEnde.Text = cep.Logradouro;
                txtUf.Text = cep.UF;
                txtCodMunicipio.Text = cep.IBGE;

                // Focus moves to the number field only when the neighbourhood is known or was
                // confirmed.
                if (verificaBairro())
                    txtNumero.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void rdBtnPessoaFisica_CheckedChanged(object sender, EventArgs e)
        {
            MudaTela(!rdBtnPessoaFisica.Checked);
        }

        /// <summary>
        /// Company-only fields are shown for a company, and the sex and marital-status fields for
        /// an individual.
        /// </summary>
        private void MudaTela(bool pessoaJuridica)
        {
            lblRazaoSocial.Visible = txtRazaoSocial.Visible = 
            txtSuframa.Visible = lblSuframa.Visible = 
            lblIM.Visible = txtIM.Visible =
            lblCNAE.Visible = btnConsultarCNPJ.Visible =
            txtCNAE.Visible = pessoaJuridica;

            gbSexo.Visible = lblEstadoCivil.Visible = cbEstadoCivil.Visible = !pessoaJuridica;

            if (pessoaJuridica)
            {
                // The labels change before txtCpf_Leave runs, so any duplicate message it builds
                // already reads "CNPJ".
                lblRG.Text = "IE:";
                lblCPF.Text = "CNPJ:";
                this.txtNome.Size = new System.Drawing.Size(339, 20);
                // Re-running the leave logic reapplies the mask and revalidates the number already
                // typed under the new person type.
                txtCpf_Leave(null, null);
            }
            else
            {
                lblRG.Text = "RG:";
                lblCPF.Text = "CPF:";
            }
        }
    }
}
