/*
 * Provides the save side of the parameters form, which edits per-machine settings, printer
 * settings and system-wide settings across tabs. The constructor and the Impressora and Maquina
 * properties set up the machine and printer lists and the edit panels. btnGravar_Click saves only
 * the tab that is currently selected. Each tab's fields are packed into one string with
 * config.getParamToSave and written under a numeric code, through configDAO.gravaConfigMaquina for
 * a machine or printer and through configDAO.gravaConfigSistema for the whole system. The machine
 * tab goes through GravarPC, which first runs consisteConfigMaquina, then clears the machine's
 * configuration and rewrites each section in turn.
 */
using AcessoBD;
using BLL;
using CustomControls;
using Perifericos;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Telas
{
    public partial class frmParametros : FormCustom
    {

        public frmParametros()
        {
            InitializeComponent();
            // The receipt printer list is loaded here, before the form's Load event, so printer
            // combos can be filled from it.
            CarregaImpressorasCupom();
            // These developer-only buttons and the JSON box are shown only when
            // Configuracao.DESENVOLVIMENTO is true.
            btnIntegrdorJson.Visible = txtIntegradorJson.Visible = btnImprimirTestePOS.Visible = 
                btnValidarCert.Visible = btnSATVenda.Visible = Configuracao.DESENVOLVIMENTO;

            lstPC.OwnerDraw = true;
            lstPC.RowHeight = 80;
            lstPC.ShowGroups = false;
            lstPC.ShowImagesOnSubItems = true;
            // Returning an empty string for every cell hides the column text, so the 80-pixel
            // owner-drawn rows show only their images.
            olvPC.AspectToStringConverter = x => "";
            lstImp.OwnerDraw = true;
            lstImp.RowHeight = 80;
            lstImp.ShowGroups = false;
            lstImp.ShowImagesOnSubItems = true;
            olvImp.AspectToStringConverter = x => "";
        }

        public BLL.imp Impressora
        {
            get { return impressora; }
            set
            {
                // The edit panel is reset before the new printer is applied, so no field keeps a
                // value from the previous selection. A null printer disables the panel and the
                // delete button.
                inicializaControls(splitImpressora.Panel2);
                splitImpressora.Panel2.Enabled = btnExcluirImp.Enabled  = (value != null);
                impressora = value;
                // The list selection is kept in step with the property, and the number box is
                // emptied when there is no printer.
                lstImp.SelectedObject = value;
                txtImpNumero.Text = value == null ? "" : value.Numero.ToString();
            }
        }

        public BLL.maquina Maquina
        {
            get { return maquina; }
            set
            {
                // The duplicate, delete and edit-panel controls are enabled only while a machine
                // is selected.
                inicializaControls(splitPC.Panel2);
                btnDuplicaPC.Enabled = splitPC.Panel2.Enabled = btnExcluirPC.Enabled =  
                    (value != null);
                maquina = value;
                lstPC.SelectedObject = value;
            }
        }

        #region form

        private void frmParametros_Load(object sender, EventArgs e)
        {
            loadMaquinas();
            balancaComboBox();
            // The form opens with no machine selected.
            SelecionaPC(null);
        }

        private void btnSair_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region impressora

        private string getImpressoraParam()
        {
            // A printer with no name produces an empty parameter string, and btnGravar_Click still
            // stores that empty string under the printer's number.
            if (txtImpNome.Text == String.Empty)
                return String.Empty;

            int colunas;
            // If TryParse fails, the count is left at 0. The Math.Max calls below then raise any
            // value under 26 to 26, so empty text, "abc" or "10" all give 26, while "40" stays 40.
            int.TryParse(txtImpNumCol.Text, out colunas);
            int colunasCondensado;
            int.TryParse(txtImpNumColCondensado.Text, out colunasCondensado);

            colunas = Math.Max(colunas, 26);
            colunasCondensado = Math.Max(colunasCondensado, 26);

            // All the fields go to getParamToSave as one ordered list. Reordering or inserting an
            // argument changes the layout of the saved string.
            return config.getParamToSave(
                txtImpNome.Text,
                cbImpModelo.SelectedIndex,
                txtImpEndereco.Text,
                txtImpVelocidade.Text,
                colunas,
                txtImpLinhasPula.Text,
                btnFonteImpressora.Font.Name,
                btnFonteImpressora.Font.Size,
                txtImpReplicaImpressao.Text,
                ckbImpCortaPapel.Checked,
                ckbImpAbreGaveta.Checked,
                colunasCondensado,
                ckbImpBeep.Checked,
                ckbImpRaw.Checked);
        }

        #endregion

        #region Config Maquina

        private void consisteConfigMaquina()
        {
            string erro = string.Empty;
            // The checks below run only when the machine is a cash register, and they add up every
            // problem into one message.
            if (ckbCaixa.Checked)
            {
                if (ckbCaixaNF.Checked || ckbCaixaNFCC.Checked)
                    if (!ckbSAT.Checked && !ckbNFCe.Checked)
                        erro += "Nenhum equipamento fiscal está configurado aba Caixa/SAT ou NFCe!\r\n";
                if (ckbCaixaNF.Checked || ckbCaixaCupomControle.Checked || ckbCaixaNFCC.Checked || ckbCaixaCCProducao.Checked)
                    if (!ckbImpressoraCupom.Checked || cbImpressorasCaixa.SelectedIndex == 0)
                        erro += "Nenhuma impressora está configurada, aba Impressão!\r\n";
                if (!ckbCaixaFechar.Checked && !ckbCaixaNF.Checked && !ckbCaixaCupomControle.Checked && !ckbCaixaNFCC.Checked && !ckbCaixaCCProducao.Checked)
                    erro += "Nenhum botão de fechamento está selecionado, aba Caixa/Botões de Fechamento!\r\n";
            }

            // Convert.ToInt32 throws on non-numeric text. The exception leaves GravarPC before
            // anything is written and is shown by btnGravar_Click's catch.
            if (txtCaixaComanda.Text != string.Empty)
                pdvDAO.retornaComanda(Convert.ToInt32(txtCaixaComanda.Text), true);

            // The warnings do not block the save. Once the message is closed, GravarPC goes on
            // writing.
            if (erro != string.Empty) MessageBox.Show(erro, "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

        }

        private void GravarPC(BLL.maquina m)
        {
            int numeroMaquina = m.Numero;
            // Validation runs before the first write, so an exception from it leaves the stored
            // configuration untouched.
            consisteConfigMaquina();
            if (ckEst.Checked)
            {//gera o arquivo destinado a banco em estendida
                // When ckEst is checked, the MAC text is written to Mac.txt under the current
                // Windows user's profile folder.
                StreamWriter sw = new StreamWriter(@"C:\Documents and Settings\" + Environment.GetEnvironmentVariable("username") + @"\Mac.txt");
                sw.WriteLine(txtMac.Text);
                sw.Close();
            }
            // Every section below is written after this delete. If a later write throws, the
            // sections after it are not rewritten.
            configDAO.deletaConfigMaquina(numeroMaquina);
            configDAO.gravaMaquina(numeroMaquina, m.Mac, m.Nome);
            //Balança
            string parametros = BLL.config.getParamToSave(ckbBalanca.Checked, txtBalancaDelay.Text, txtBalancaPorta.Text, txtBalancaVelocidade.Text, cbBalancaModelo.Text,
                cbBalancaEtiquetadora.SelectedIndex);
            configDAO.gravaConfigMaquina(numeroMaquina, 1, parametros);
            //Terminais + android
            dtgTerminais.EndEdit();
            // The terminal section joins three parts in order: general terminal fields, the
            // terminal grid as space-separated cells, then the Android fields.
            parametros = BLL.config.getParamToSave(ckbTecladinho.Checked, txtNTerminais.Text, ckbTermIdentificaFunc.Checked, cbImpressoraTerminal.SelectedValue) +
            configFromDTG(dtgTerminais) +
                BLL.config.getParamToSave(ckbAndroidCelular.Checked, cbAndroidOrdemGrupo.Text, cbAndroidOrdemProduto.Text, ckbAndroidAdicionalManual.Checked,
                    ckbAndroidCaixa.Checked, cbAndroidVAPI.Text, txtAndroidNFCeSerie.Text);
            configDAO.gravaConfigMaquina(numeroMaquina, 2, parametros);
            //PDV
            parametros = BLL.config.getParamToSave(ckbPdv.Checked, ckbPedeFunc.Checked, ckbPermiteVendaPreco.Checked, txtProdVendPreco.Text, cbEtiquetaDigitos.Text,
                rdPDVEtiquetaPeso.Checked,
                ckbPDVDeletaMotivo.Checked, ckbPDVPDF.Checked, ckbPDVOrcamento.Checked, ckbAlteraDescricao.Checked, ckbCobraPorcento.Checked, txtPorcento.Text, ckbPdvDelivery.Checked,
                txtEntregaAuto.Text, ckbVendePassaComanda.Checked, txtProdutoPadrao.Text, txtSomaCodCli.Text, ckbExibeTabPreco.Checked, txtTempoInicializacao.Text, ckbDescricaoResumida.Checked,
                ckbMesaIgualCmd.Checked, txtPdvTempoPopup.Text, ckbPDVMudaPrecoQTD.Checked, ckbPdvImprimeAddZero.Checked, cbPDVProducao.SelectedIndex, ckbPDVDeleta.Checked, txtDDD.Text,
                ckbPDVVendeSemImprimir.Checked, ckbPDVDeletaSemImprimir.Checked, txtPDVDescontoCodigosProdutos.Text, txtPDVDesconto.Text, rdPDVPrecoMedio.Checked, txtPDVNViasCC.Text,
                ckbPDVDivideLugar.Checked, ckbPdvImprimeVendedor.Checked, ckbPDVVendeEmbalagem.Checked, txtPDVEntregadorValorFixo.Text, txtPDVEntregadorComissao.Text, txtPDVConfirmaVenda.Text, 
                cbPDVJuntaCmdPadrao.SelectedIndex, ckbPdvImprimeProdZero.Checked, txtCupomCabecalho.Text, txtPDVNViasProducao.Text, ckbPDVImprimeEndProducao.Checked, ckbPDVExibeImagens.Checked,
                ckbTaxaEntregaNuvem.Checked, txtCouvert.Text, ckbPDVEstoqueNuvem.Checked, ckbPDVBloqueiaEstoqueNegativo.Checked);
            
            configDAO.gravaConfigMaquina(numeroMaquina, 6, parametros);
            //Caixa
            parametros = BLL.config.getParamToSave(ckbCaixa.Checked, txtCaixaNumero.Text, txtCaixaComanda.Text, ckbBackup.Checked,
                txtHora.Text.Replace(":", string.Empty).PadLeft(4, '0'), ckbImpressoraCupom.Checked,
                cbImpressorasCaixa.SelectedValue, txtComentarioCupom.Text, cbCaixaRelatorio.Text, ckbCodigoAtendimento.Checked, "", "", "", ckbImprimeCodProd.Checked,
                "", ckbImprimeProducaoFechar.Checked, ckbNaoImprimeSaldoCli.Checked, ckbImprimeValorUnitario.Checked, cbRelatProd.Text, ckbCaixaRelatInfoAdd.Checked, txtCaixaBtnPadrao.Text,
                ckbImprimeProducaoCaixa.Checked, txtCaixaEmail.Text, ckbCaixaAsCegas.Checked, ckbCaixaPagamentoParcial.Checked, cbCaixaMoedaF9.getSelectedValue(), ckbCaixaNFImprime.Checked, ckbImprimeTotalExpandido.Checked,
                ckbNFCeNuvem.Checked);
            configDAO.gravaConfigMaquina(numeroMaquina, 7, parametros);
            // SAT
            parametros = BLL.config.getParamToSave(txtPOSID.Text, "", txtSATInfo.Text, "", ckbSAT.Checked, ckbSATFila.Checked, txtSATCodigoAtivacao.Text, txtSATDiretorioMsg.Text, cbSATVersao.Text, 
                ckbCaixaFechar.Checked, ckbCaixaNF.Checked, ckbCaixaCupomControle.Checked, ckbCaixaNFCC.Checked, ckbCaixaCCProducao.Checked, ckbNFCe.Checked, getCertificado(cbNFCeCert), txtNFCeSenha.Text,
                txtNFCeCSCID.Text.Trim(), txtNFCeCSC.Text.Trim(), ckbNFCeDanfeCompleto.Checked, txtNFCeUltima.Text, ckbSATWeltalor.Checked);
            configDAO.gravaConfigMaquina(numeroMaquina, 4, parametros);
            // The assignature text is stored trimmed and on its own under code 18, not packed with
            // getParamToSave.
            configDAO.gravaConfigMaquina(numeroMaquina, 18, txtSATAssinaturaMaquina.Text.Trim());
            // Custon
            parametros = BLL.config.getParamToSave(txtLimite.Text, "", "", "", "", btnCustonCor1PDV.BackColor.ToArgb(), btnCustonCor2PDV.BackColor.ToArgb(), txtCustonPDVImagem.Text,
                btnCustonCorTotalPDV.BackColor.ToArgb());
            configDAO.gravaConfigMaquina(numeroMaquina, 8, parametros);

            //backup
            parametros = BLL.config.getParamToSave("", txtPathOrigemCopiaBackup.Text, dtHoraBackup.Value.Hour, dtHoraBackup.Value.Minute, ckbBackupAutomatico.Checked);
            configDAO.gravaConfigMaquina(numeroMaquina, 10, parametros);
            //catraca
            parametros = BLL.config.getParamToSave(txtComandaPrefixo.Text, ckbComandaDigitoVerificador.Checked, ckbComandaDigitoInvisivel.Checked,
                ckbPossuiCatraca.Checked, cbCatracaModelo.Text, txtCatracaDirXML.Text, txtCatracaNumDigBarras.Text, txtComandaTempo.Text);
            configDAO.gravaConfigMaquina(numeroMaquina, 11, parametros);

            //touchScreen
            parametros = BLL.config.getParamToSave(ckbTouchScreen.Checked, "", txtTSNumCol.Text);
            configDAO.gravaConfigMaquina(numeroMaquina, 12, parametros);
            //IFood
            parametros = BLL.config.getParamToSave("", "", txtIFoodTaxa.Text, cbIFoodMoeda.getSelectedValue(), "", "", "", txtIFoodTaxaOnline.Text, "", ckbIFoodRecebePedidos.Checked);
            configDAO.gravaConfigMaquina(numeroMaquina, 14, parametros);
            //CardapioDigital
            parametros = BLL.config.getParamToSave(cbCDPMoeda.getSelectedValue(), ckbCDPRecebePedidos.Checked, ckbPedidosOnline1Via.Checked, ckbPedidosOnlineNFPronto.Checked);
            configDAO.gravaConfigMaquina(numeroMaquina, 17, parametros);

            //Orcamento
            configDAO.gravaConfigSistema(92, txtOrcNumDias.Text);
        }

        private void btnGravar_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the selected tab is saved. The success message appears only if no exception
                // is thrown and no early return happens.
                if (tabControl1.SelectedTab == tabMaquinas)
                {
                    // GravarPC reads Mac and Nome from the object, so the text boxes are copied
                    // into it first.
                    Maquina.Mac = txtMac.Text;
                    Maquina.Nome = txtNome.Text;
                    GravarPC(Maquina);
                    configDAO.verificaCaixaDuplicado();
                    // The list is reloaded so any change to name or MAC shows up.
                    loadMaquinas();
                }
                else if (tabControl1.SelectedTab == tabImpressoras)
                {
                    // Empty column counts stop the save here, which skips the success message.
                    // Non-empty but invalid text is still raised to 26 by getImpressoraParam.
                    if (txtImpNumCol.Text == String.Empty || txtImpNumColCondensado.Text == String.Empty)
                    {
                        MessageBox.Show("Preencha o número de colunas e o número de colunas condensado!", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }

                    // For these three model indexes, a font other than Lucida Console only brings
                    // up a warning. The save still goes ahead.
                    if (cbImpModelo.SelectedIndex == 0 || cbImpModelo.SelectedIndex == 1 || cbImpModelo.SelectedIndex == 19)
                    {
                        if (btnFonteImpressora.Font.Name != ImpressoraImage.FONT_LUCIDA_CONSOLE)
                            MessageBox.Show("É recomendável o uso da fonte Lucida Console. Caso escolha outra certifique-se que todos os caracteres tem o mesmo tamanho.",
                                "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }

                    // The printer is saved under the number in the box, so changing the number
                    // stores the settings under the new number.
                    if (Impressora.Numero != txtImpNumero.IntegerValue)
                        Impressora.Numero = txtImpNumero.IntegerValue;
                    configDAO.gravaConfigMaquina(Impressora.Numero, 3, this.getImpressoraParam());
                    // The printer list is reloaded so the combos show the new or renumbered
                    // printer.
                    CarregaImpressorasCupom();
                    
                }
                else if (tabControl1.SelectedTab == tabColunasConfig)
                {
                    // Semicolons are stripped before storing, so "a;b" is saved as "ab".
                    configDAO.gravaConfigSistema(20, txtColunasFornecedor.Text.Replace(";", string.Empty));
                    configDAO.gravaConfigSistema(21, txtColunasProdEsp.Text.Replace(";", string.Empty));
                    configDAO.gravaConfigSistema(22, txtColunasFuncionario.Text.Replace(";", string.Empty));
                    configDAO.gravaConfigSistema(23, txtColunasCliente.Text.Replace(";", string.Empty));
                    string param = config.getParamToSave(txtClienteSub1.Text, txtClienteSub2.Text, txtClienteSub3.Text, txtClienteSub4.Text);
                    configDAO.gravaConfigSistema(24, param);
                    configDAO.gravaConfigSistema(25, txtColunasPDVProduto.Text.Replace(";", string.Empty));
                }
                else if (tabControl1.SelectedTab == tabTabelasPreco)
                {
                    string param = config.getParamToSave(txtTab1.Text, txtTab2.Text, txtTab3.Text, txtTab4.Text);
                    configDAO.gravaConfigSistema(30, param);
                }
                else if (tabControl1.SelectedTab == tabEmail)
                {
                    string param = config.getParamToSave(txtMascaraEmail.Text, txtEmail.Text, txtSenhaEmail.Text, txtSmtpEmail.Text, txtPortaEmail.Text, ckbSSLEmail.Checked);
                    configDAO.gravaConfigSistema(40, param);
                }
                else if (tabControl1.SelectedTab == tabNFe)
                {
                    // An empty contador document is allowed. A non-empty one that fails validation
                    // throws, and the catch shows the error, so this tab saves nothing.
                    if (!string.IsNullOrEmpty(txtCNPJContador.Text) && !Validar.CPF_CNPJ(txtCNPJContador.Text))
                        throw new Exception("CNPJ ou CPF do Contador inválido!");
                    // The CST combos keep only their leading code characters. ICMS takes 3
                    // characters, trimmed, and IPI takes 2, trimmed. PIS and COFINS take 2
                    // characters untrimmed. Combo text shorter than that makes Substring throw,
                    // and the catch reports it.
                    string param = config.getParamToSave(txtNFeNatureza.Text, txtNFeCFOP.Text, txtNFeAlqCredSN.Text, txtNFePathLogo.Text,
                        cbNFeIcmsCST.Text.Substring(0, 3).Trim(), cbNFeIpiCST.Text.Substring(0, 2).Trim(), txtNFeIpiAlq.Text, cbNFePisCST.Text.Substring(0, 2), txtNFePisAlq.Text,
                        cbNFeCofinsCST.Text.Substring(0, 2), txtNFeCofinsAlq.Text, txtNFeInfoAdd.Text, ckbNFeAlteracaoManualXML.Checked, txtCNPJContador.Text, txtCST.Text, txtCClassTrib.Text);
                    configDAO.gravaConfigSistema(50, param);

                    string fileHom = Path.Combine(Configuracao.pathData, "Homologacao.txt");
                    // Choosing homologation creates the Homologacao database if needed. It
                    // replaces that schema's maquinas and parametros with copies from sispallas
                    // and copies customer 1 into its cliente table, which is not cleared first. It
                    // then writes the marker file.
                    if (cbNFeAmbiente.Text == "Homologacao")
                    {
                        AcessoBD.clsAcessoDados.CreateDbIfNotExist("Homologacao", null);
                        var schemaHom = "sispallasHomologacao";
                        var schemaSis = "sispallas";
                        AcessoBD.clsAcessoDados.TransactionExecute(
                            $"delete from {schemaHom}.maquinas",
                            $"delete from {schemaHom}.parametros",
                            $"insert into {schemaHom}.maquinas (id_maq,numero,mac,nome) select * from {schemaSis}.maquinas",
                            $"insert into {schemaHom}.parametros (numero,cod_param,desc_param) select * from {schemaSis}.parametros",
                            $"insert into {schemaHom}.cliente (cod_cli,nome_cli,rg_cli,cpf_cli,dt_nasci_cli,tel_cli,tel_cli1,tel_cli2,tel_cli3,email_cli,dt_cad_cli,dt_alteracao_cli,cep_cli,endereco_cli,num_end_cli,comp_cli,bairro_cli,cidade_cli,estado_cli,cod_municipio_cli,limite_cred_cli,stt_cred_cli,tipo_alt_cli,valor_alt_cli,dia_pgt_cli,obs_cli,ativo_cli,cliente_cli,fornecedor,funcionario,fisica_juridica_cli,razao_social_cli,im_cli,cnae_cli,email_cli1,nome_responsavel,usuario_cli,senha_cli,privilegio_cli,regime_tributario_cli,certificado_cli) select cod_cli,nome_cli,rg_cli,cpf_cli,dt_nasci_cli,tel_cli,tel_cli1,tel_cli2,tel_cli3,email_cli,dt_cad_cli,dt_alteracao_cli,cep_cli,endereco_cli,num_end_cli,comp_cli,bairro_cli,cidade_cli,estado_cli,cod_municipio_cli,limite_cred_cli,stt_cred_cli,tipo_alt_cli,valor_alt_cli,dia_pgt_cli,obs_cli,ativo_cli,cliente_cli,fornecedor,funcionario,fisica_juridica_cli,razao_social_cli,im_cli,cnae_cli,email_cli1,nome_responsavel,usuario_cli,senha_cli,privilegio_cli,regime_tributario_cli,certificado_cli from {schemaSis}.cliente where cod_cli = 1");
                        File.WriteAllText(fileHom, "Homologacao");
                    }
                    else if (File.Exists(fileHom))
                        File.Delete(fileHom);

                    // The app restarts only when the chosen environment differs from the one
                    // currently running, and it warns the user before the restart.
                    if (cbNFeAmbiente.Text != Configuracao.nfeAmbiente.ToString())
                    {
                        MessageBoxHelper.ShowAviso($"O sistema vai reiniciar para entrar em modo {cbNFeAmbiente.Text}.");
                        Squirrel.RestartAllWeltalor();
                    }
                }
                else if (tabControl1.SelectedTab == tabTitulos)
                {
                    // The fixed crediário fields come first, followed by the bands grid in its
                    // space-separated form.
                    string param = config.getParamToSave(txtTitMulta.Text, txtTitJuros.Text, txtTitNDias.Text, txtTitFatorModerador.Text, txtCrediarioEntrada.Text, txtCrediarioDescontoDias.Text, txtCrediarioDesconto.Text,
                        txtCrediarioNumeroFaixas.Text) + configFromDTG(dtgCrediarioFaixas);
                    configDAO.gravaConfigSistema(60, param);
                }
                else if (tabControl1.SelectedTab == tabGrade)
                {
                    string param = string.Empty;
                    // Only non-empty values in the first column are kept. A grid of "P", "M" and
                    // an empty row gives "P|M|", and TrimEnd makes it "P|M". An empty grid saves
                    // an empty string.
                    foreach (DataGridViewRow r in dtgGrade.Rows)
                        if (r != null && r.Cells[0].Value != null && r.Cells[0].Value.ToString() != string.Empty)
                            param += r.Cells[0].Value.ToString() + '|';

                    configDAO.gravaConfigSistema(70, param.TrimEnd('|'));
                }
                else if (tabControl1.SelectedTab == tabTEF)
                {
                    string param = config.getParamToSave(txtTefIP.Text, txtTefID.Text, txtTefCodigoSupervisor.Text, ckbTEFGP.Checked, txtTEFGPDir.Text);
                    configDAO.gravaConfigSistema(90, param);
                }
                else if (tabControl1.SelectedTab == tabPDF)
                {
                    string param = config.getParamToSave(txtPDFLogo.Text, txtPDFRodape.Text, txtPDFEmail.Text);
                    configDAO.gravaConfigSistema(91, param);
                }
                else if (tabControl1.SelectedTab == tabAcessoNuvem)
                {//login
                    // The login fields are packed and then passed through
                    // Configuracao.GetConfigEncrypt before they are stored.
                    string param = Configuracao.GetConfigEncrypt(config.getParamToSave(txtNuvemEmail.Text, txtNuvemSenha.Text, txtNuvemEquipId.Text));
                    configDAO.gravaConfigSistema(15, param);
                }

                MessageBox.Show("Configurações Gravadas com Sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception err)
            {
                MessageBoxHelper.Show(err);
            }

        }

        private string getCertificado(ComboBox cb)
        {
            // With no bound item selected, the typed text is returned instead, such as a serial
            // that is not in the list.
            if (cb.SelectedValue is null)
                return cb.Text;
            return cb.SelectedValue.ToString();
        }

        private void setCertificado(ComboBox cb, string cert)
        {
            // If the assignment leaves SelectedValue null, the raw string is put in the text so it
            // stays visible and getCertificado returns it later.
            cb.SelectedValue = cert;
            if (cb.SelectedValue is null)
                cb.Text = cert;
        }

        private void tabControl2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Certificates are loaded only the first time the NFCe tab opens, while the combo has
            // no data source yet.
            if (tabControl2.SelectedTab == tabPageNFCe && cbNFCeCert.DataSource == null)
            {
                // The text set before binding is saved here and restored after the data source
                // replaces it.
                string cert = cbNFCeCert.Text;
                cbNFCeCert.DataSource = CTRL.ControlerXML.getAllCertificados();
                cbNFCeCert.DisplayMember = "nome";
                cbNFCeCert.ValueMember = "serial";
                setCertificado(cbNFCeCert, cert);
            }
        }

        private string configFromDTG(DataGridView dtg)
        {
            // The result starts with a space, and each cell adds its trimmed value and a space. An
            // empty cell adds only a space, so cell positions stay countable. The rows "a", empty
            // and "b", "c" give " a  b c ".
            string param = " ";
            foreach (DataGridViewRow r in dtg.Rows)
            {
                foreach (DataGridViewCell c in r.Cells)
                {
                    if (c.Value == null)
                        param += " ";
                    else
                        param += c.Value.ToString().Trim() + " ";
                }
            }
            return param;
        }

        private void DTGFromConfig(DataGridView dtg, int linhas, int colunas, int index)
        {
            // Cell values come from config by position, index + row × columns + column. With 3
            // columns and index 10, row 1, column 2 reads position 15. The grid must already have
            // the given number of rows and cells, or the indexer throws.
            for (int i = 0; i < linhas; i++)
                for (int o = 0; o < colunas; o++)
                    dtg.Rows[i].Cells[o].Value = config.getString(i * colunas + o + index);

        }

        private void btnPegaMac_Click(object sender, EventArgs e)
        {
            // The MAC box is filled with this computer's address from Configuracao.macAdress.
            txtMac.Text = Configuracao.macAdress;
        }

        private void setImpressoraSelected(ComboBox cb, string value)
        {
            // A null or empty value leaves the combo's current selection as it is.
            if (string.IsNullOrEmpty(value))
                return;
            cb.SelectedValue = value;
        }
        #endregion
    }
}
