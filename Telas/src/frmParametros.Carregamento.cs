/*
 * Reads saved settings back onto the settings screen and runs the screen's tests of devices and
 * services. Each settings group is a parameter string that the shared config object parses in
 * setParam; getString, getBool and getInt then read values by position. Every reader calls
 * setParam first, because the next group read overwrites the parse. setConfigMaquina walks a PC's
 * rows by cod_param, tabControl1_SelectedIndexChanged reads the system-wide groups of the tab
 * being opened, and setConfigImpressora reads the selected printer. The test handlers build
 * printer, scale, SAT and NFC-e objects from what the screen shows, set a wait cursor and show any
 * exception instead of letting it escape.
 */
using AcessoBD;
using API;
using BLL;
using CTRL;
using CustomControls;
using Integrador;
using Microsoft.Win32;
using Perifericos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Telas
{
    /// <summary>
    /// Loading of the settings into the screen (the inverse of GravarPC, getImpressoraParam and
    /// btnGravar_Click: each value is read back from the position it is saved at) and the
    /// screen's tests of printers, scale, SAT, NFC-e certificate, e-mail and cloud.
    /// </summary>
    public partial class frmParametros : FormCustom
    {
        // Colours the PDV gradient buttons start with (designer), shown for a PC that saved none.
        private static readonly Color COR1_PADRAO = Color.FromArgb(24, 40, 65);
        private static readonly Color COR2_PADRAO = Color.FromArgb(100, 130, 175);
        /// <summary>
        /// getCor falls back to these three when a saved colour is empty, unreadable or 0, and
        /// setConfigMaquina sets them before reading a PC so a PC without colours shows them.
        /// </summary>
        private static readonly Color COR_TOTAL_PADRAO = Color.Red;

        /// <summary>
        /// Created in code by InitializeComponentPart6 and placed on the NFC-e tab; its click
        /// checks the certificate of the saved settings, not the one chosen on screen.
        /// </summary>
        private System.Windows.Forms.Button btnValidarCert;

        /// <summary>
        /// Controls that the designer parts do not create: the developer's certificate check on
        /// the NFC-e tab.
        /// </summary>
        private void InitializeComponentPart6()
        {
            btnValidarCert = new System.Windows.Forms.Button();
            btnValidarCert.Location = new Point(115, 290);
            btnValidarCert.Name = "btnValidarCert";
            btnValidarCert.Size = new Size(150, 25);
            btnValidarCert.Text = "Validar certificado";
            btnValidarCert.UseVisualStyleBackColor = true;
            btnValidarCert.Click += new EventHandler(btnValidarCert_Click);
            tabPageNFCe.Controls.Add(btnValidarCert);
        }

        #region carga

        /// <summary>
        /// The PCs (maquinas table). PCs that share a MAC are marked Duplicado, since this PC is
        /// found by its MAC. The PC being edited stays selected (its settings are read again).
        /// </summary>
        private void loadMaquinas()
        {
            // The list is read from the database again on every call, so settings just saved and
            // changes to other PCs appear.
            maquinas = configDAO.getConfigMaquinas();
            foreach (maquina m in maquinas)
                m.Duplicado = !string.IsNullOrEmpty(m.Mac) && maquinas.Count(o => o.Mac == m.Mac) > 1;
            lstPC.SetObjects(maquinas);
            // Maquina is the PC being edited; selecting it again after SetObjects keeps the
            // editing panel on the same PC.
            if (Maquina != null)
                SelecionaPC(Maquina);
        }

        /// <summary>
        /// The printers (parameter 3 of each number) into their list, and the choice of printer of
        /// the cash register and of the keypad terminals: a blank first row (value "0", no
        /// printer), then "number - name" valued by the number.
        /// </summary>
        private void CarregaImpressorasCupom()
        {
            // Only printers with a saved parameter are kept; one whose Desc_param is empty or
            // blank is left out of both the list and the combos.
            impressoras = imp.getImpressoras(configDAO.getConfigImpressoras())
                .Where(i => !string.IsNullOrWhiteSpace(i.Desc_param)).ToList();
            lstImp.SetObjects(impressoras);

            DataTable dt = new DataTable();
            dt.Columns.Add("nome", typeof(string));
            dt.Columns.Add("numero", typeof(string));
            // The blank row is valued "0" for no printer; e.g. printer 3 named Cozinha gives the
            // row "3 - Cozinha" valued "3".
            dt.Rows.Add(string.Empty, "0");
            foreach (imp i in impressoras)
                dt.Rows.Add(i.Numero.ToString() + " - " + i.Nome, i.Numero.ToString());
            foreach (ComboBox cb in new ComboBox[] { cbImpressorasCaixa, cbImpressoraTerminal })
            {
                // The current choice is read before rebinding, since assigning DataSource resets
                // the selection.
                string selecionada = cb.SelectedValue as string;
                cb.DisplayMember = "nome";
                cb.ValueMember = "numero";
                // Each combo gets its own copy: two combos bound to the same table in one
                // BindingContext would share one position and always show the same printer.
                cb.DataSource = dt.Copy();
                setImpressoraSelected(cb, selecionada);
            }

            // The printer being edited stays selected, with what was just saved.
            imp atual = Impressora == null ? null : impressoras.FirstOrDefault(i => i.Numero == Impressora.Numero);
            // When the edited printer is no longer listed, Impressora becomes null and the printer
            // panel is not read again.
            Impressora = atual;
            if (atual != null)
                setConfigImpressora();
        }

        /// <summary>
        /// The scale models Perifericos knows, for this PC's scale and for each keypad terminal's.
        /// </summary>
        private void balancaComboBox()
        {
            // Both lists get the same array, so a model saved for this PC's scale and one saved
            // for a terminal are matched against the same texts.
            string[] modelos = Balanca.getModelos();
            cbBalancaModelo.Items.Clear();
            cbBalancaModelo.Items.AddRange(modelos);
            colModeloBalanca.Items.Clear();
            colModeloBalanca.Items.AddRange(modelos);
        }

        /// <summary>
        /// The payment methods (active moedas) for the F9 key, iFood and the digital menu: a blank
        /// first row, then each one valued by its code.
        /// </summary>
        private void carregaMoedas()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("nome", typeof(string));
            dt.Columns.Add("codigo", typeof(string));
            // The blank first row is index 0, which selecionaValor falls back to when the saved
            // code is missing or no longer active.
            dt.Rows.Add(string.Empty, string.Empty);
            foreach (moeda m in caixaDAO.getMoedasAtivas())
                dt.Rows.Add(m.Cod_moeda.ToString() + " - " + m.Desc_moeda, m.Cod_moeda.ToString());
            foreach (ComboBox cb in new ComboBox[] { cbCaixaMoedaF9, cbIFoodMoeda, cbCDPMoeda })
            {
                cb.DisplayMember = "nome";
                cb.ValueMember = "codigo";
                // Copies, as with the printer combos, so the three choices move independently.
                cb.DataSource = dt.Copy();
            }
        }

        /// <summary>
        /// Empties the editing panel so nothing of the previous PC or printer is left: boxes
        /// cleared, checks off, lists on their first item, grids without rows.
        /// </summary>
        private void inicializaControls(Control painel)
        {
            // Only direct children are handled in this loop; containers are walked by the
            // recursive call below.
            foreach (Control c in painel.Controls)
            {
                if (c is TextBoxBase)
                    c.Text = string.Empty;
                else if (c is CheckBox)
                    ((CheckBox)c).Checked = false;
                else if (c is ComboBox)
                {
                    ComboBox cb = (ComboBox)c;
                    // A DropDownList with items goes to its first item; an editable combo, or one
                    // without items, goes to -1 and then has its text cleared too.
                    cb.SelectedIndex = cb.Items.Count > 0 && cb.DropDownStyle == ComboBoxStyle.DropDownList ? 0 : -1;
                    if (cb.DropDownStyle != ComboBoxStyle.DropDownList)
                        cb.Text = string.Empty;
                }
                else if (c is DataGridView)
                    ((DataGridView)c).Rows.Clear();

                // Grids are not walked into, since their children are the grid's own editing
                // controls.
                if (c.HasChildren && !(c is DataGridView))
                    inicializaControls(c);
            }
            // Clearing the PC panel also zeroes the terminal count, matching the terminal grid now
            // emptied.
            if (painel == splitPC.Panel2)
                numero_terminais = 0;
        }

        /// <summary>
        /// Shows a PC's settings (rows of getConfigMaquina), each group read from the positions
        /// GravarPC saves it at.
        /// </summary>
        private void setConfigMaquina(DataTable dt)
        {
            // The currency lists are bound on first use, so selecionaValor below has a DataTable
            // to search; without one those selections would be skipped.
            if (cbCaixaMoedaF9.DataSource == null)
                carregaMoedas();
            txtMac.Text = Maquina.Mac;
            txtNome.Text = Maquina.Nome;
            lblAndroidNumero.Text = Configuracao.adminUser == null ? "0" : Configuracao.adminUser.smartphone_number.ToString();
            // Defaults are applied before the loop, so a PC with no group 8 row shows them and not
            // the colours of the PC shown before.
            btnCustonCor1PDV.BackColor = COR1_PADRAO;
            btnCustonCor2PDV.BackColor = COR2_PADRAO;
            btnCustonCorTotalPDV.BackColor = COR_TOTAL_PADRAO;

            foreach (DataRow r in dt.Rows)
            {
                string desc = r["desc_param"].ToString();
                // Every case below reads from this parse of the current row, and
                // setConfigTerminais relies on it too.
                config.setParam(desc);
                // A cod_param with no case here is passed over, leaving its controls as
                // inicializaControls or the previous row left them.
                switch (Convert.ToInt32(r["cod_param"]))
                {
                    case 1: //Balança
                        ckbBalanca.Checked = config.getBool(0);
                        txtBalancaDelay.Text = config.getString(1);
                        txtBalancaPorta.Text = config.getString(2);
                        txtBalancaVelocidade.Text = config.getString(3);
                        selecionaTexto(cbBalancaModelo, config.getString(4));
                        selecionaIndice(cbBalancaEtiquetadora, config.getInt(5));
                        break;
                    case 2: //Terminais + android
                        setConfigTerminais(desc);
                        break;
                    case 4: //SAT + NFCe
                        txtPOSID.Text = config.getString(0);
                        txtSATInfo.Text = config.getString(2);
                        ckbSAT.Checked = config.getBool(4);
                        ckbSATFila.Checked = config.getBool(5);
                        txtSATCodigoAtivacao.Text = config.getString(6);
                        txtSATDiretorioMsg.Text = config.getString(7);
                        selecionaTexto(cbSATVersao, config.getString(8));
                        ckbCaixaFechar.Checked = config.getBool(9);
                        ckbCaixaNF.Checked = config.getBool(10);
                        ckbCaixaCupomControle.Checked = config.getBool(11);
                        ckbCaixaNFCC.Checked = config.getBool(12);
                        ckbCaixaCCProducao.Checked = config.getBool(13);
                        ckbNFCe.Checked = config.getBool(14);
                        setCertificado(cbNFCeCert, config.getString(15));
                        txtNFCeSenha.Text = config.getString(16);
                        txtNFCeCSCID.Text = config.getString(17);
                        txtNFCeCSC.Text = config.getString(18);
                        ckbNFCeDanfeCompleto.Checked = config.getBool(19);
                        txtNFCeUltima.Text = config.getString(20);
                        ckbSATWeltalor.Checked = config.getBool(21);
                        break;
                    case 6: //PDV
                        ckbPdv.Checked = config.getBool(0);
                        ckbPedeFunc.Checked = config.getBool(1);
                        ckbPermiteVendaPreco.Checked = config.getBool(2);
                        txtProdVendPreco.Text = config.getString(3);
                        selecionaTexto(cbEtiquetaDigitos, config.getString(4));
                        rdPDVEtiquetaPeso.Checked = config.getBool(5);
                        // One saved flag drives both radio buttons, so exactly one of the pair is
                        // checked.
                        rdPDVEtiquetaPreco.Checked = !config.getBool(5);
                        ckbPDVDeletaMotivo.Checked = config.getBool(6);
                        ckbPDVPDF.Checked = config.getBool(7);
                        ckbPDVOrcamento.Checked = config.getBool(8);
                        ckbAlteraDescricao.Checked = config.getBool(9);
                        ckbCobraPorcento.Checked = config.getBool(10);
                        txtPorcento.Text = config.getString(11);
                        ckbPdvDelivery.Checked = config.getBool(12);
                        txtEntregaAuto.Text = config.getString(13);
                        ckbVendePassaComanda.Checked = config.getBool(14);
                        txtProdutoPadrao.Text = config.getString(15);
                        txtSomaCodCli.Text = config.getString(16);
                        ckbExibeTabPreco.Checked = config.getBool(17);
                        txtTempoInicializacao.Text = config.getString(18);
                        ckbDescricaoResumida.Checked = config.getBool(19);
                        ckbMesaIgualCmd.Checked = config.getBool(20);
                        txtPdvTempoPopup.Text = config.getString(21);
                        ckbPDVMudaPrecoQTD.Checked = config.getBool(22);
                        ckbPdvImprimeAddZero.Checked = config.getBool(23);
                        selecionaIndice(cbPDVProducao, config.getInt(24));
                        ckbPDVDeleta.Checked = config.getBool(25);
                        txtDDD.Text = config.getString(26);
                        ckbPDVVendeSemImprimir.Checked = config.getBool(27);
                        ckbPDVDeletaSemImprimir.Checked = config.getBool(28);
                        txtPDVDescontoCodigosProdutos.Text = config.getString(29);
                        txtPDVDesconto.Text = config.getString(30);
                        rdPDVPrecoMedio.Checked = config.getBool(31);
                        // As with the label type, position 31 alone chooses between the two price
                        // options.
                        rdPDVPrecoMax.Checked = !config.getBool(31);
                        txtPDVNViasCC.Text = config.getString(32);
                        ckbPDVDivideLugar.Checked = config.getBool(33);
                        ckbPdvImprimeVendedor.Checked = config.getBool(34);
                        ckbPDVVendeEmbalagem.Checked = config.getBool(35);
                        txtPDVEntregadorValorFixo.Text = config.getString(36);
                        txtPDVEntregadorComissao.Text = config.getString(37);
                        txtPDVConfirmaVenda.Text = config.getString(38);
                        selecionaIndice(cbPDVJuntaCmdPadrao, config.getInt(39));
                        ckbPdvImprimeProdZero.Checked = config.getBool(40);
                        txtCupomCabecalho.Text = config.getString(41);
                        txtPDVNViasProducao.Text = config.getString(42);
                        ckbPDVImprimeEndProducao.Checked = config.getBool(43);
                        ckbPDVExibeImagens.Checked = config.getBool(44);
                        ckbTaxaEntregaNuvem.Checked = config.getBool(45);
                        txtCouvert.Text = config.getString(46);
                        ckbPDVEstoqueNuvem.Checked = config.getBool(47);
                        ckbPDVBloqueiaEstoqueNegativo.Checked = config.getBool(48);
                        break;
                    case 7: //Caixa
                        ckbCaixa.Checked = config.getBool(0);
                        txtCaixaNumero.Text = config.getString(1);
                        txtCaixaComanda.Text = config.getString(2);
                        ckbBackup.Checked = config.getBool(3);
                        string hora = config.getString(4);
                        // Four characters are read as HHmm, e.g. "0730" shows "07:30"; any other
                        // length is shown unchanged.
                        txtHora.Text = hora.Length == 4 ? hora.Substring(0, 2) + ":" + hora.Substring(2, 2) : hora;
                        ckbImpressoraCupom.Checked = config.getBool(5);
                        // The printer is matched by its number as text against the rows
                        // CarregaImpressorasCupom bound.
                        setImpressoraSelected(cbImpressorasCaixa, config.getString(6));
                        txtComentarioCupom.Text = config.getString(7);
                        selecionaTexto(cbCaixaRelatorio, config.getString(8));
                        ckbCodigoAtendimento.Checked = config.getBool(9);
                        ckbImprimeCodProd.Checked = config.getBool(13);
                        ckbImprimeProducaoFechar.Checked = config.getBool(15);
                        ckbNaoImprimeSaldoCli.Checked = config.getBool(16);
                        ckbImprimeValorUnitario.Checked = config.getBool(17);
                        selecionaTexto(cbRelatProd, config.getString(18));
                        ckbCaixaRelatInfoAdd.Checked = config.getBool(19);
                        txtCaixaBtnPadrao.Text = config.getString(20);
                        ckbImprimeProducaoCaixa.Checked = config.getBool(21);
                        txtCaixaEmail.Text = config.getString(22);
                        ckbCaixaAsCegas.Checked = config.getBool(23);
                        ckbCaixaPagamentoParcial.Checked = config.getBool(24);
                        selecionaValor(cbCaixaMoedaF9, config.getString(25));
                        ckbCaixaNFImprime.Checked = config.getBool(26);
                        ckbImprimeTotalExpandido.Checked = config.getBool(27);
                        ckbNFCeNuvem.Checked = config.getBool(28);
                        break;
                    case 8: //Custon
                        txtLimite.Text = config.getString(0);
                        // Colours are stored as ARGB integers at positions 5, 6 and 8; positions 1
                        // to 4 of this group are not read here.
                        btnCustonCor1PDV.BackColor = getCor(config.getString(5), COR1_PADRAO);
                        btnCustonCor2PDV.BackColor = getCor(config.getString(6), COR2_PADRAO);
                        txtCustonPDVImagem.Text = config.getString(7);
                        btnCustonCorTotalPDV.BackColor = getCor(config.getString(8), COR_TOTAL_PADRAO);
                        break;
                    case 10: //backup
                        txtPathOrigemCopiaBackup.Text = config.getString(1);
                        // Hour and minute are clamped before being added to today, e.g. saved 25
                        // and 75 give 23:59, and -1 and 10 give 00:10.
                        dtHoraBackup.Value = DateTime.Today.AddHours(Math.Min(23, Math.Max(0, config.getInt(2)))).AddMinutes(Math.Min(59, Math.Max(0, config.getInt(3))));
                        ckbBackupAutomatico.Checked = config.getBool(4);
                        break;
                    case 11: //catraca
                        txtComandaPrefixo.Text = config.getString(0);
                        ckbComandaDigitoVerificador.Checked = config.getBool(1);
                        ckbComandaDigitoInvisivel.Checked = config.getBool(2);
                        ckbPossuiCatraca.Checked = config.getBool(3);
                        selecionaTexto(cbCatracaModelo, config.getString(4));
                        txtCatracaDirXML.Text = config.getString(5);
                        txtCatracaNumDigBarras.Text = config.getString(6);
                        txtComandaTempo.Text = config.getString(7);
                        break;
                    case 12: //touchScreen
                        ckbTouchScreen.Checked = config.getBool(0);
                        txtTSNumCol.Text = config.getString(2);
                        break;
                    case 14: //IFood
                        txtIFoodTaxa.Text = config.getString(2);
                        selecionaValor(cbIFoodMoeda, config.getString(3));
                        txtIFoodTaxaOnline.Text = config.getString(7);
                        ckbIFoodRecebePedidos.Checked = config.getBool(9);
                        break;
                    case 17: //CardapioDigital
                        selecionaValor(cbCDPMoeda, config.getString(0));
                        ckbCDPRecebePedidos.Checked = config.getBool(1);
                        ckbPedidosOnline1Via.Checked = config.getBool(2);
                        ckbPedidosOnlineNFPronto.Checked = config.getBool(3);
                        break;
                    case 18: //assinatura do SAT, texto puro
                        // This group is not read by position: the whole desc is the signature
                        // text.
                        txtSATAssinaturaMaquina.Text = desc;
                        break;
                }
            }
            //Orcamento
            txtOrcNumDias.Text = configDAO.getConfigSistema(92);

            setEtiquetaImage();
            // The handlers are called directly so enabled and visible states follow the loaded
            // checks even when setting Checked raised no change event.
            ckbIdentificaCliente_CheckedChanged(null, EventArgs.Empty);
            mostraSAT();
            // Repaints the colour preview with the colours just loaded.
            pbCustunCorPDV.Invalidate();
        }

        /// <summary>
        /// Group 2: tecladinho, nº de terminais, identifica funcionário, impressora, then 4 cells
        /// per terminal (periférico, balança, produto padrão, modelo), then the 7 Android values.
        /// </summary>
        private void setConfigTerminais(string desc)
        {
            // tokens counts the space-separated values of the group, the same positions config
            // reads by.
            int tokens = desc.Split(' ').Length;
            ckbTecladinho.Checked = config.getBool(0);
            txtNTerminais.Text = config.getString(1);
            ckbTermIdentificaFunc.Checked = config.getBool(2);
            setImpressoraSelected(cbImpressoraTerminal, config.getString(3));

            // 11 is the 4 leading values plus the 7 Android ones; e.g. 19 tokens give (19 - 11) /
            // 4 = 2 terminals, read at positions 4 to 7 and 8 to 11, with Android at 12 to 18.
            int linhas = Math.Max(0, tokens - 11) / 4;
            // The shared terminal count follows the rows just read; fewer than 11 tokens give zero
            // rows.
            numero_terminais = linhas;
            ajustaLinhas(dtgTerminais, linhas);
            for (int i = 0; i < linhas; i++)
            {
                int b = 4 + i * 4;
                DataGridViewRow row = dtgTerminais.Rows[i];
                row.Cells[0].Value = config.getBool(b);
                // itemOuNulo yields null for a model no longer listed, since a grid combo cell
                // raises DataError for a value outside its items.
                row.Cells[1].Value = itemOuNulo(colModeloBalanca.Items, config.getString(b + 1));
                row.Cells[2].Value = config.getString(b + 2);
                row.Cells[3].Value = itemOuNulo(colModelo.Items, config.getString(b + 3));
            }

            // Below 11 tokens there is no Android block, and the Android controls keep what they
            // showed.
            if (tokens >= 11)
            {
                // The Android block is always the last 7 values, so it is found from the end
                // whatever the number of terminals.
                int a = tokens - 7;
                ckbAndroidCelular.Checked = config.getBool(a);
                selecionaTexto(cbAndroidOrdemGrupo, config.getString(a + 1));
                selecionaTexto(cbAndroidOrdemProduto, config.getString(a + 2));
                ckbAndroidAdicionalManual.Checked = config.getBool(a + 3);
                ckbAndroidCaixa.Checked = config.getBool(a + 4);
                selecionaTexto(cbAndroidVAPI, config.getString(a + 5));
                txtAndroidNFCeSerie.Text = config.getString(a + 6);
            }
        }

        /// <summary>
        /// Shows the selected printer's parameter, from the positions getImpressoraParam saves.
        /// </summary>
        private void setConfigImpressora()
        {
            // A printer without a parameter is read from an empty string, so every control takes
            // what config returns for a position it lacks.
            config.setParam(Impressora.Desc_param ?? string.Empty);
            txtImpNome.Text = config.getString(0);
            selecionaIndice(cbImpModelo, config.getInt(1));
            txtImpEndereco.Text = config.getString(2);
            txtImpVelocidade.Text = config.getString(3);
            txtImpNumCol.Text = config.getString(4);
            txtImpLinhasPula.Text = config.getString(5);
            string fonte = config.getString(6);
            float tamanho;
            // Read without replacement, with a comma turned into a point, under the invariant
            // culture, e.g. "10,5" gives 10.5; an unreadable, zero or negative size becomes 8.25.
            if (!float.TryParse(config.getStringNoReplace(7).Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out tamanho) || tamanho <= 0)
                tamanho = 8.25f;
            // An empty font name falls back to ImpressoraImage.FONT_LUCIDA_CONSOLE.
            btnFonteImpressora.Font = new Font(string.IsNullOrEmpty(fonte) ? ImpressoraImage.FONT_LUCIDA_CONSOLE : fonte, tamanho);
            txtImpReplicaImpressao.Text = config.getString(8);
            ckbImpCortaPapel.Checked = config.getBool(9);
            ckbImpAbreGaveta.Checked = config.getBool(10);
            txtImpNumColCondensado.Text = config.getString(11);
            ckbImpBeep.Checked = config.getBool(12);
            ckbImpRaw.Checked = config.getBool(13);
            // Applies the loaded model and RAW flag to the speed field and the font button.
            cbImpModelo_SelectedIndexChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// The system-wide settings of the tab being opened, read from the positions btnGravar_Click
        /// saves them at, and the toolbar buttons that act on it.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool maquinas = tabControl1.SelectedTab == tabMaquinas;
            bool impressoras = tabControl1.SelectedTab == tabImpressoras;
            // Novo adds a PC or a printer depending on the tab, and the PC-only buttons show only
            // on the PCs tab.
            btnNovo.Visible = maquinas || impressoras;
            btnNovo.Text = impressoras ? "&Nova Impressora" : "&Novo PC";
            btnEncontraEssePC.Visible = btnDuplicaPC.Visible = btnExcluirPC.Visible = maquinas;
            btnExcluirImp.Visible = impressoras;
            // Each time a tab is selected its stored values are read again, so the tab shows what
            // is saved and text typed there without saving is replaced.
            try
            {
                if (tabControl1.SelectedTab == tabColunasConfig)
                {
                    txtColunasFornecedor.Text = configDAO.getConfigSistema(20);
                    txtColunasProdEsp.Text = configDAO.getConfigSistema(21);
                    txtColunasFuncionario.Text = configDAO.getConfigSistema(22);
                    txtColunasCliente.Text = configDAO.getConfigSistema(23);
                    // Group 24 holds the four customer sub-labels, read by position 0 to 3.
                    config.setParam(configDAO.getConfigSistema(24));
                    txtClienteSub1.Text = config.getString(0);
                    txtClienteSub2.Text = config.getString(1);
                    txtClienteSub3.Text = config.getString(2);
                    txtClienteSub4.Text = config.getString(3);
                    txtColunasPDVProduto.Text = configDAO.getConfigSistema(25);
                }
                else if (tabControl1.SelectedTab == tabTabelasPreco)
                {
                    config.setParam(configDAO.getConfigSistema(30));
                    txtTab1.Text = config.getString(0);
                    txtTab2.Text = config.getString(1);
                    txtTab3.Text = config.getString(2);
                    txtTab4.Text = config.getString(3);
                }
                else if (tabControl1.SelectedTab == tabEmail)
                {
                    config.setParam(configDAO.getConfigSistema(40));
                    txtMascaraEmail.Text = config.getString(0);
                    txtEmail.Text = config.getString(1);
                    txtSenhaEmail.Text = config.getString(2);
                    txtSmtpEmail.Text = config.getString(3);
                    txtPortaEmail.Text = config.getString(4);
                    ckbSSLEmail.Checked = config.getBool(5);
                }
                else if (tabControl1.SelectedTab == tabNFe)
                {
                    // The ICMS CST list is bound once, before setItemSubstring looks for the saved
                    // code in it.
                    if (cbNFeIcmsCST.DataSource == null)
                        cbNFeIcmsCST.DataSource = Configuracao.getICMS_CST();
                    config.setParam(configDAO.getConfigSistema(50));
                    txtNFeNatureza.Text = config.getString(0);
                    txtNFeCFOP.Text = config.getString(1);
                    txtNFeAlqCredSN.Text = config.getString(2);
                    txtNFePathLogo.Text = config.getString(3);
                    cbNFeIcmsCST.setItemSubstring(config.getString(4));
                    cbNFeIpiCST.setItemSubstring(config.getString(5));
                    txtNFeIpiAlq.Text = config.getString(6);
                    cbNFePisCST.setItemSubstring(config.getString(7));
                    txtNFePisAlq.Text = config.getString(8);
                    cbNFeCofinsCST.setItemSubstring(config.getString(9));
                    txtNFeCofinsAlq.Text = config.getString(10);
                    txtNFeInfoAdd.Text = config.getString(11);
                    ckbNFeAlteracaoManualXML.Checked = config.getBool(12);
                    txtCNPJContador.Text = config.getString(13);
                    txtCST.Text = config.getString(14);
                    txtCClassTrib.Text = config.getString(15);
                    // The environment is shown from Configuracao.nfeAmbiente, not from group 50.
                    selecionaTexto(cbNFeAmbiente, Configuracao.nfeAmbiente.ToString());
                }
                else if (tabControl1.SelectedTab == tabTitulos)
                {
                    config.setParam(configDAO.getConfigSistema(60));
                    txtTitMulta.Text = config.getString(0);
                    txtTitJuros.Text = config.getString(1);
                    txtTitNDias.Text = config.getString(2);
                    txtTitFatorModerador.Text = config.getString(3);
                    txtCrediarioEntrada.Text = config.getString(4);
                    txtCrediarioDescontoDias.Text = config.getString(5);
                    txtCrediarioDesconto.Text = config.getString(6);
                    txtCrediarioNumeroFaixas.Text = config.getString(7);
                    // The band count is clamped at zero before the grid is sized; DTGFromConfig
                    // then fills those rows from the same parse.
                    int faixas = Math.Max(0, config.getInt(7));
                    ajustaLinhas(dtgCrediarioFaixas, faixas);
                    DTGFromConfig(dtgCrediarioFaixas, faixas, 2, 8);
                }
                else if (tabControl1.SelectedTab == tabGrade)
                {
                    dtgGrade.Rows.Clear();
                    // Empty entries are dropped, e.g. "P|M||G" gives three rows.
                    foreach (string grade in configDAO.getConfigSistema(70).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                        dtgGrade.Rows.Add(grade);
                }
                else if (tabControl1.SelectedTab == tabTEF)
                {
                    config.setParam(configDAO.getConfigSistema(90));
                    txtTefIP.Text = config.getString(0);
                    txtTefID.Text = config.getString(1);
                    txtTefCodigoSupervisor.Text = config.getString(2);
                    ckbTEFGP.Checked = config.getBool(3);
                    txtTEFGPDir.Text = config.getString(4);
                }
                else if (tabControl1.SelectedTab == tabPDF)
                {
                    config.setParam(configDAO.getConfigSistema(91));
                    txtPDFLogo.Text = config.getString(0);
                    txtPDFRodape.Text = config.getString(1);
                    txtPDFEmail.Text = config.getString(2);
                }
                else if (tabControl1.SelectedTab == tabAcessoNuvem)
                {
                    string nuvem = configDAO.getConfigSistema(15);
                    // An empty stored value is passed as it is; only a non-empty one goes through
                    // Configuracao.getConfigDecrypt.
                    config.setParam(nuvem.Length == 0 ? nuvem : Configuracao.getConfigDecrypt(nuvem));
                    txtNuvemEmail.Text = config.getString(0);
                    txtNuvemSenha.Text = config.getString(1);
                    txtNuvemEquipId.Text = config.getString(2);
                    lblSincVendas.Text = "Último movimento enviado à nuvem: " + caixaDAO.getUltimoMovEnviadoNuvem().ToString();
                    lblNuvemChatbot.Text = "Chatbot: " + (Configuracao.Chatbot ? "contratado" : "não contratado");
                }
                else if (tabControl1.SelectedTab == tabMigracoes)
                {
                    // The migrations list is rebuilt from the folder on each visit to the tab.
                    listaMigracoes();
                }
            }
            catch (Exception ex)
            {
                // A read error on any tab is shown, and the tab keeps whatever was filled before
                // the error.
                MessageBoxHelper.Show(ex);
            }
        }

        #endregion

        #region ajudantes

        /// <summary>Adds or removes rows at the end until the grid has linhas rows.</summary>
        private void ajustaLinhas(DataGridView dtg, int linhas)
        {
            // New rows are empty and rows are removed from the end, so the rows kept hold their
            // values; e.g. 5 rows and linhas 3 remove rows 4 and 5, and a negative linhas empties
            // the grid.
            while (dtg.Rows.Count < linhas)
                dtg.Rows.Add();
            while (dtg.Rows.Count > linhas && dtg.Rows.Count > 0)
                dtg.Rows.RemoveAt(dtg.Rows.Count - 1);
        }

        /// <summary>The item equal to the text, or null when the list has none.</summary>
        private static object itemOuNulo(IList<object> itens, string texto)
        {
            // Items are compared by ToString, so numbers and other objects match by their text.
            return itens.FirstOrDefault(i => i.ToString() == texto);
        }

        private static object itemOuNulo(DataGridViewComboBoxCell.ObjectCollection itens, string texto)
        {
            // The cell's items are copied into a list to reuse the same comparison.
            return itemOuNulo(itens.Cast<object>().ToList(), texto);
        }

        /// <summary>Selects the item whose text is texto; the first item when none is.</summary>
        private static void selecionaTexto(ComboBox cb, string texto)
        {
            for (int i = 0; i < cb.Items.Count; i++)
            {
                // GetItemText honours DisplayMember, so bound lists are compared by the shown
                // text.
                if (cb.GetItemText(cb.Items[i]) == texto)
                {
                    cb.SelectedIndex = i;
                    return;
                }
            }
            // A text not in the list selects the first item, or nothing when the list is empty.
            cb.SelectedIndex = cb.Items.Count > 0 ? 0 : -1;
        }

        /// <summary>Selects a saved SelectedIndex, when the list still has it.</summary>
        private static void selecionaIndice(ComboBox cb, int indice)
        {
            // E.g. a saved 7 on a list of 5 items selects item 0; an empty list gets -1.
            cb.SelectedIndex = indice >= 0 && indice < cb.Items.Count ? indice : (cb.Items.Count > 0 ? 0 : -1);
        }

        /// <summary>Selects the row of a list bound here whose value is valor; the blank first row otherwise.</summary>
        private static void selecionaValor(ComboBox cb, string valor)
        {
            DataTable dt = cb.DataSource as DataTable;
            // A combo not bound to a DataTable is left untouched.
            if (dt == null)
                return;
            int indice = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The ValueMember column is compared as text, so codes must be passed as strings.
                if (dt.Rows[i][cb.ValueMember].ToString() == valor)
                {
                    indice = i;
                    break;
                }
            }
            // With no match the index stays 0, the blank row both lists bound in this file start
            // with.
            cb.SelectedIndex = dt.Rows.Count > 0 ? indice : -1;
        }

        /// <summary>ARGB saved by Color.ToArgb(); empty or 0 (never chosen) keeps the default.</summary>
        private static Color getCor(string argb, Color padrao)
        {
            int v;
            // E.g. "-16777216" parses to opaque black; "", "0" or text that is not a number keep
            // padrao.
            return int.TryParse(argb, out v) && v != 0 ? Color.FromArgb(v) : padrao;
        }

        /// <summary>A printer built from what the Impressoras tab shows, not yet saved.</summary>
        private Perifericos.Impressora getImpressoraTela()
        {
            // Throws when no printer is selected; executaImpressora shows that message.
            if (Impressora == null)
                throw new Exception("Selecione uma impressora!");
            // getImpressoraParam builds the parameter from the controls, so every test uses the
            // values on screen, saved or not.
            return Perifericos.Impressora.getImpressoraTeste(getImpressoraParam());
        }

        private void executaImpressora(Action<Perifericos.Impressora> acao, string mensagem)
        {
            try
            {
                // The cursor is restored in finally whether the action succeeds or throws.
                Cursor = Cursors.WaitCursor;
                acao(getImpressoraTela());
                // Every caller in this file passes null, so only the action's own messages appear.
                if (!string.IsNullOrEmpty(mensagem))
                    MessageBoxHelper.ShowAviso(mensagem);
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private string escolheArquivo(string filtro)
        {
            // Returns null on cancel, and callers then leave their field unchanged.
            using (OpenFileDialog dlg = new OpenFileDialog { Filter = filtro, RestoreDirectory = true })
                return dlg.ShowDialog() == DialogResult.OK ? dlg.FileName : null;
        }

        private bool escolheCor(Button btn)
        {
            using (ColorDialog dlg = new ColorDialog { Color = btn.BackColor, FullOpen = true })
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;
                btn.BackColor = dlg.Color;
                // Index 0 is the blank preset, whose change handler returns without touching the
                // colours, so the hand-picked colour stays.
                cbCustonCorPDV.SelectedIndex = 0;
                pbCustunCorPDV.Invalidate();
                // Callers in this file ignore the result.
                return true;
            }
        }

        #endregion

        #region máquina

        private void txtNTerminais_Leave(object sender, EventArgs e)
        {
            // TryParse writes 0 when the text is not a number, so an invalid entry empties the
            // terminal grid.
            int.TryParse(txtNTerminais.Text.Trim(), out numero_terminais);
            ajustaLinhas(dtgTerminais, numero_terminais);
        }

        private void txtCrediarioNumeroFaixas_Leave(object sender, EventArgs e)
        {
            // Clamped at zero, so a negative count empties the bands grid.
            ajustaLinhas(dtgCrediarioFaixas, Math.Max(0, txtCrediarioNumeroFaixas.IntegerValue));
        }

        /// <summary>The delivery settings apply only when the PC allows delivery.</summary>
        private void ckbIdentificaCliente_CheckedChanged(object sender, EventArgs e)
        {
            // All five fields follow ckbPdvDelivery, whichever control raised the event.
            txtEntregaAuto.Enabled = txtSomaCodCli.Enabled = txtDDD.Enabled = txtPDVEntregadorValorFixo.Enabled =
                txtPDVEntregadorComissao.Enabled = ckbPdvDelivery.Checked;
        }

        /// <summary>
        /// A SAT on this PC (USB) needs its activation code, signature and receipt text; the SAT
        /// queue (the SAT on another PC) needs the folder where the replies are exchanged.
        /// </summary>
        private void mostraSAT()
        {
            bool sat = ckbSAT.Checked || ckbSATFila.Checked;
            // E.g. queue only: the signature, info, flag and folder show and the activation code
            // hides; neither mode hides everything.
            lblSATCodigoAtivacao.Visible = txtSATCodigoAtivacao.Visible = ckbSAT.Checked;
            lblSATAss.Visible = txtSATAssinaturaMaquina.Visible = sat;
            lblSATInfo.Visible = txtSATInfo.Visible = sat;
            ckbSATWeltalor.Visible = sat;
            lblSATDiretorioMsg.Visible = txtSATDiretorioMsg.Visible = ckbSATFila.Checked;
        }

        private void ckbSAT_CheckedChanged(object sender, EventArgs e)
        {
            mostraSAT();
        }

        private void ckbSATFila_CheckedChanged(object sender, EventArgs e)
        {
            mostraSAT();
        }

        /// <summary>Preset gradients; the blank item keeps the colours chosen by hand.</summary>
        private void cbCustonCorPDV_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Matches by item text; the blank item or any other text hits default and returns
            // without repainting.
            switch (cbCustonCorPDV.Text)
            {
                case "Azul":
                    btnCustonCor1PDV.BackColor = COR1_PADRAO;
                    btnCustonCor2PDV.BackColor = COR2_PADRAO;
                    break;
                case "Verde":
                    btnCustonCor1PDV.BackColor = Color.FromArgb(20, 60, 30);
                    btnCustonCor2PDV.BackColor = Color.FromArgb(100, 170, 110);
                    break;
                case "Vermelho":
                    btnCustonCor1PDV.BackColor = Color.FromArgb(80, 15, 15);
                    btnCustonCor2PDV.BackColor = Color.FromArgb(190, 80, 80);
                    break;
                case "Laranja":
                    btnCustonCor1PDV.BackColor = Color.FromArgb(110, 50, 0);
                    btnCustonCor2PDV.BackColor = Color.FromArgb(240, 150, 60);
                    break;
                default:
                    return;
            }
            pbCustunCorPDV.Invalidate();
        }

        private void btnCustonCor1PDV_Click(object sender, EventArgs e)
        {
            escolheCor(btnCustonCor1PDV);
        }

        private void btnCustonCor2PDV_Click(object sender, EventArgs e)
        {
            escolheCor(btnCustonCor2PDV);
        }

        private void btnCustonCorTotalPDV_Click(object sender, EventArgs e)
        {
            escolheCor(btnCustonCorTotalPDV);
        }

        /// <summary>
        /// Preview of the PDV background as the PDV paints it (Util.getBitmap, extremity to centre
        /// colour) with the total in its colour.
        /// </summary>
        private void pbCustunCorPDV_Paint(object sender, PaintEventArgs e)
        {
            Rectangle r = pbCustunCorPDV.ClientRectangle;
            // A box with no area has nothing to paint.
            if (r.Width <= 0 || r.Height <= 0)
                return;
            // The top half runs from colour 1 to colour 2 and the bottom half back, so colour 1 is
            // at both edges and colour 2 in the middle; Math.Max keeps each bitmap at least 1
            // pixel high, e.g. a 1-pixel box gives meio 0.
            int meio = r.Height / 2;
            using (Bitmap cima = Util.getBitmap(btnCustonCor1PDV.BackColor, btnCustonCor2PDV.BackColor, new Rectangle(0, 0, r.Width, Math.Max(1, meio))))
            using (Bitmap baixo = Util.getBitmap(btnCustonCor2PDV.BackColor, btnCustonCor1PDV.BackColor, new Rectangle(0, 0, r.Width, Math.Max(1, r.Height - meio))))
            {
                e.Graphics.DrawImage(cima, 0, 0);
                e.Graphics.DrawImage(baixo, 0, meio);
            }
            // The form's font family at 14 pt bold, disposed after drawing.
            using (Font fonte = new Font(Font.FontFamily, 14f, FontStyle.Bold))
                TextRenderer.DrawText(e.Graphics, "TOTAL R$ 0,00", fonte, r, btnCustonCorTotalPDV.BackColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        private void btnCustonPDVImagem_Click(object sender, EventArgs e)
        {
            string arquivo = escolheArquivo("Imagens|*.png;*.jpg;*.jpeg;*.bmp;*.gif");
            if (arquivo != null)
                txtCustonPDVImagem.Text = arquivo;
        }

        /// <summary>
        /// Gives every other PC the PDV colours and image shown here (their group 8 keeps its own
        /// list limit).
        /// </summary>
        private void btnCorExportar_Click(object sender, EventArgs e)
        {
            // Needs a PC being edited and the user's confirmation.
            if (Maquina == null || MessageBoxHelper.ShowYesNo("Aplicar as cores e a imagem do PDV deste PC em todos os PCs?") != DialogResult.Yes)
                return;
            try
            {
                int n = 0;
                // The PC being edited is skipped; only the other PCs are written.
                foreach (maquina m in maquinas.Where(m => m.Numero != Maquina.Numero))
                {
                    // Each PC's current group 8 is read from the database so its positions 0 to 4
                    // are kept.
                    DataRow atual = configDAO.getConfigMaquina(m.Numero).AsEnumerable().FirstOrDefault(r => Convert.ToInt32(r["cod_param"]) == 8);
                    // Reuses the shared config; after the loop it holds the last PC's group, so
                    // readers must call setParam again.
                    config.setParam(atual == null ? string.Empty : atual["desc_param"].ToString());
                    // Positions 0 to 4 come from that PC and 5 to 8 from this screen, the same
                    // positions setConfigMaquina reads the colours and image from.
                    string parametros = BLL.config.getParamToSave(config.getString(0), config.getString(1), config.getString(2), config.getString(3), config.getString(4),
                        btnCustonCor1PDV.BackColor.ToArgb(), btnCustonCor2PDV.BackColor.ToArgb(), txtCustonPDVImagem.Text, btnCustonCorTotalPDV.BackColor.ToArgb());
                    configDAO.gravaConfigMaquina(m.Numero, 8, parametros);
                    n++;
                }
                // n counts the PCs written; an error stops the loop, and the PCs written before it
                // stay changed.
                MessageBoxHelper.ShowAviso(string.Format("Cores aplicadas em {0} PC(s).", n));
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        #endregion

        #region balança

        private void btnTestePesagem_Click(object sender, EventArgs e)
        {
            Balanca balanca = null;
            try
            {
                Cursor = Cursors.WaitCursor;
                // The scale is built from the typed port, speed and delay, not from the saved
                // ones.
                balanca = Balanca.getBalanca(new serialPC(txtBalancaPorta.Text, txtBalancaVelocidade.IntegerValue, txtBalancaDelay.IntegerValue), cbBalancaModelo.Text);
                decimal peso = balanca.getPeso();
                // Shows the weight to three decimals together with the raw serial reply.
                MessageBoxHelper.ShowAviso(string.Format("Peso: {0:0.000} kg\r\nRetorno: {1}", peso, balanca.UltimoRetornoSerial));
            }
            catch (Exception ex)
            {
                // The serial reply becomes the shown message, with the original error kept as the
                // inner exception.
                if (balanca != null && !string.IsNullOrEmpty(balanca.UltimoRetornoSerial))
                    ex = new Exception("Retorno: " + balanca.UltimoRetornoSerial, ex);
                MessageBoxHelper.Show(ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Tries the scale models at the usual speeds on the typed port (COM1 to COM9 when none
        /// is typed) until one of them answers with a weight; the first that does is filled in.
        /// </summary>
        private void btnBalancaConfig_Click(object sender, EventArgs e)
        {
            // The search runs inside MessageBoxHelper.Aguarde; the callback gets the exception, or
            // null, when Procura ends.
            BuscaBalanca busca = new BuscaBalanca(txtBalancaPorta.Text, txtBalancaDelay.IntegerValue);
            MessageBoxHelper.Aguarde(busca, busca.Procura, ex =>
            {
                if (ex != null)
                {
                    MessageBoxHelper.Show(ex);
                    return;
                }
                // Modelo stays null when no combination gave a positive weight.
                if (busca.Modelo == null)
                {
                    MessageBoxHelper.ShowAviso("Nenhuma balança respondeu. Verifique o cabo e se há peso sobre o prato.");
                    return;
                }
                // Only the port, speed and model are filled in; the delay stays as typed.
                txtBalancaPorta.Text = busca.Porta;
                txtBalancaVelocidade.Text = busca.Velocidade.ToString();
                selecionaTexto(cbBalancaModelo, busca.Modelo);
                MessageBoxHelper.ShowAviso(string.Format("Balança encontrada: {0} na COM{1} a {2}.\r\nPeso: {3:0.000} kg", busca.Modelo, busca.Porta, busca.Velocidade, busca.Peso));
            });
        }

        /// <summary>
        /// Results are set together only on success, so a null Modelo means the other properties
        /// hold nothing found.
        /// </summary>
        private class BuscaBalanca : Aguarde
        {
            /// <summary>
            /// Speeds tried in this order at each port.
            /// </summary>
            private static readonly int[] VELOCIDADES = { 9600, 4800, 2400 };
            private readonly string portaDigitada;
            private readonly int delay;

            public string Porta { get; private set; }
            public int Velocidade { get; private set; }
            public string Modelo { get; private set; }
            public decimal Peso { get; private set; }

            public BuscaBalanca(string porta, int delay)
            {
                portaDigitada = porta.Trim();
                this.delay = delay;
            }

            public void Procura()
            {
                // A typed port is the only one tried; with none, "1" to "9" are tried in order,
                // shown as COM1 to COM9.
                IEnumerable<string> portas = portaDigitada.Length > 0 ? new[] { portaDigitada } : Enumerable.Range(1, 9).Select(i => i.ToString());
                foreach (string porta in portas)
                {
                    bool portaAbre = true;
                    // Order is port, then speed, then model, and the first positive weight ends
                    // the whole search; with 9 ports, 3 speeds and m models that is at most 27 m
                    // attempts.
                    foreach (int velocidade in VELOCIDADES)
                    {
                        foreach (string modelo in Balanca.getModelos())
                        {
                            // Each combination is passed to notify before it is tried.
                            notify(string.Format("COM{0} {1} {2}", porta, velocidade, modelo));
                            try
                            {
                                decimal peso = Balanca.getBalanca(new serialPC(porta, velocidade, delay), modelo).getPeso();
                                // A zero or negative weight counts as no answer, so a scale with
                                // nothing on the plate is not found.
                                if (peso > 0)
                                {
                                    Porta = porta;
                                    Velocidade = velocidade;
                                    Modelo = modelo;
                                    Peso = peso;
                                    return;
                                }
                            }
                            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException
                                || ex.InnerException is IOException || ex.InnerException is UnauthorizedAccessException)
                            {
                                // the port cannot be opened: no other speed or model will do on it
                                portaAbre = false;
                                // Leaves the model loop; the check after it leaves the speed loop,
                                // so the search goes on with the next port.
                                break;
                            }
                            catch (Exception)
                            {
                                // no answer, or not this model's answer
                            }
                        }
                        if (!portaAbre)
                            break;
                    }
                }
            }
        }

        #endregion

        #region impressora

        /// <summary>
        /// Speed is the serial speed of the models reached through a COM port (Daruma, Diebold,
        /// ATM); the font applies to the models printed through the Windows driver or as an image.
        /// </summary>
        private void cbImpModelo_SelectedIndexChanged(object sender, EventArgs e)
        {
            int modelo = cbImpModelo.SelectedIndex;
            // The numbers are positions in cbImpModelo, so reordering that list changes which
            // models show the speed field.
            lblImpVelocidade.Visible = txtImpVelocidade.Visible = modelo == 12 || modelo == 13 || modelo == 17;
            // The font button depends on both the model and RAW, so it is recomputed whenever the
            // model changes.
            ckbImpRaw_CheckedChanged(sender, e);
        }

        /// <summary>RAW sends the text straight to the queue, where the chosen font has no part.</summary>
        private void ckbImpRaw_CheckedChanged(object sender, EventArgs e)
        {
            int modelo = cbImpModelo.SelectedIndex;
            // Enabled only for positions 0, 1 and 19 of cbImpModelo, and only with RAW off.
            btnFonteImpressora.Enabled = (modelo == 0 || modelo == 1 || modelo == 19) && !ckbImpRaw.Checked;
        }

        private void btnFonteImpressora_Click(object sender, EventArgs e)
        {
            // Starts from the current font; the chosen one is kept on the button, which
            // setConfigImpressora also fills.
            using (FontDialog dlg = new FontDialog { Font = btnFonteImpressora.Font, FixedPitchOnly = false })
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                    btnFonteImpressora.Font = dlg.Font;
            }
        }

        private void btnImpPaginaTeste_Click(object sender, EventArgs e)
        {
            // The test page goes to a printer built from the screen's values.
            executaImpressora(i => i.paginaTeste(), null);
        }

        private void btnImpAbrirGaveta_Click(object sender, EventArgs e)
        {
            executaImpressora(i => i.abreGaveta(), null);
        }

        private void btnImpStatus_Click(object sender, EventArgs e)
        {
            // verificaStatus_Papel returning true is shown as paper running low.
            executaImpressora(i => MessageBoxHelper.ShowAviso(i.verificaStatus_Papel() ? "Papel acabando!" : "Impressora OK."), null);
        }

        private void btnImprimirTesteStatus_Click(object sender, EventArgs e)
        {
            executaImpressora(i =>
            {
                i.paginaTeste();
                MessageBoxHelper.ShowAviso(i.verificaStatus_Papel() ? "Página impressa.\r\nPapel acabando!" : "Página impressa.\r\nImpressora OK.");
            }, null);
        }

        private static movimento ultimaVenda()
        {
            // A null movement becomes an error, so the callers below can use the result directly.
            movimento objMov = caixaDAO.getMovimento(0, null);
            if (objMov == null)
                throw new Exception("Nenhuma venda encontrada!");
            return objMov;
        }

        private void btnImprimirUltimaVenda_Click(object sender, EventArgs e)
        {
            // Prints the last sale's receipts on the printer as the screen configures it.
            executaImpressora(i => i.caixaImprimeComprovantes(ultimaVenda(), false, true), null);
        }

        private void btnImprimirSAT_Click(object sender, EventArgs e)
        {
            executaImpressora(i =>
            {
                movimento objMov = ultimaVenda();
                // Errors thrown inside the action reach executaImpressora and are shown there.
                if (objMov.ObjPedido.ObjCFe == null)
                    throw new Exception("A última venda não tem S@T emitido!");
                i.SAT_imprimirVenda(objMov.ObjPedido.ObjCFe);
            }, null);
        }

        private void btnImprimirNFCe_Click(object sender, EventArgs e)
        {
            executaImpressora(i =>
            {
                // NFCeEmitida gives null when the order has no NFC-e, which becomes an error here.
                nfe nfce = ultimaVenda().ObjPedido.NFCeEmitida();
                if (nfce == null)
                    throw new Exception("A última venda não tem NFCe emitida!");
                i.NFCe_imprimirVenda(nfce.ObjXml);
            }, null);
        }

        #endregion

        #region fiscal

        private ControlerSAT getSATTela()
        {
            // Built from the cash number, activation code, folder and both mode flags on screen,
            // so unsaved values are tested.
            return new ControlerSAT(txtCaixaNumero.Text, Configuracao.objUser, txtSATCodigoAtivacao.Text, txtSATDiretorioMsg.Text, ckbSAT.Checked, ckbSATFila.Checked);
        }

        /// <summary>Asks the SAT its operating status with what the tab shows.</summary>
        private void btnSATTestar_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                ControlerSAT sat = getSATTela();
                sat.consultarStatusOperacional();
                // Reaching this line means consultarStatusOperacional returned without throwing;
                // sat.Mensagem adds its detail.
                MessageBoxHelper.ShowAviso("S@T em operação." + sat.Mensagem);
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>Development: sends a sale XML file to the SAT and prints the CF-e it returns.</summary>
        private void btnSATVenda_Click(object sender, EventArgs e)
        {
            string arquivo = escolheArquivo("XML|*.xml");
            if (arquivo == null)
                return;
            try
            {
                sat_cfe cfe = getSATTela().enviarVendaDesenvolvimento(File.ReadAllText(arquivo));
                // Printed only when the receipt printer is enabled; the printer number comes from
                // cbImpressorasCaixa, "0" on its blank row.
                if (cfe != null && ckbImpressoraCupom.Checked)
                    Perifericos.Impressora.getImpressora(Convert.ToInt32(cbImpressorasCaixa.SelectedValue)).SAT_imprimirVenda(cfe);
                // A null CF-e means the sale was sent but no CF-e came back.
                MessageBoxHelper.ShowAviso(cfe == null ? "Venda enviada, sem CF-e." : "CF-e " + cfe.Cfe_numero + " emitido.\r\n" + cfe.ChaveConsulta);
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>A certificate file (A1) in place of one of the installed certificates.</summary>
        private void btnNFCeCert_Click(object sender, EventArgs e)
        {
            string arquivo = escolheArquivo("Certificado digital|*.pfx;*.p12");
            // A cancelled dialog leaves the certificate choice unchanged.
            if (arquivo != null)
                setCertificado(cbNFCeCert, arquivo);
        }

        /// <summary>Development: reads the saved NFC-e certificate and asks SEFAZ for its service status.</summary>
        private void btnValidarCert_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // Uses Configuracao.num_cx and the saved settings, not the NFC-e fields on screen.
                ControlerNFCe nfce = new ControlerNFCe(Configuracao.num_cx);
                var certificado = nfce.Certificado;
                // The certificate text is built before the status request, so a failing request
                // shows only the error.
                string texto = string.Format("Certificado: {0}\r\nVálido até {1:dd/MM/yyyy} ({2} dias).", certificado.Subject, certificado.NotAfter, nfce.CertificadoDiasValidade);
                nfce.StatusServico();
                MessageBoxHelper.ShowAviso(texto + "\r\n" + nfce.getMensagemStatus());
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void btnNFeLogo_Click(object sender, EventArgs e)
        {
            string arquivo = escolheArquivo("Imagens|*.png;*.jpg;*.jpeg;*.bmp");
            if (arquivo != null)
                txtNFePathLogo.Text = arquivo;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            string arquivo = escolheArquivo("Imagens|*.png;*.jpg;*.jpeg;*.bmp");
            if (arquivo != null)
                txtPDFLogo.Text = arquivo;
        }

        #endregion

        #region email e nuvem

        /// <summary>Sends a test message to the address typed, with the saved e-mail settings.</summary>
        private void btnEmailTeste_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // Sent from the address in txtMascaraEmail to the address in txtEmailTestePara.
                ControlerEmail email = new ControlerEmail(txtMascaraEmail.Text, txtEmailTestePara.Text, "Teste de email",
                    "Este é um email de teste enviado pelo sistema Weltalor.", string.Empty);
                email.Enviar();
                // The result text of ControlerEmail is shown as returned, whether or not it
                // reports success.
                MessageBoxHelper.ShowAviso(email.Resultado);
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private async void btnNuvemAuth_Click(object sender, EventArgs e)
        {
            // Disabled while awaiting so a second click cannot start another login; finally
            // enables it again.
            btnNuvemAuth.Enabled = false;
            try
            {
                Token token = await new nuvemAPI().Login(txtNuvemEmail.Text, txtNuvemSenha.Text);
                // A null token or one with an empty id is treated as a failed login.
                if (token == null || string.IsNullOrEmpty(token.id))
                    throw new Exception("A nuvem não devolveu o acesso.");
                MessageBoxHelper.ShowAviso("Autenticação realizada com sucesso!");
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
            finally
            {
                btnNuvemAuth.Enabled = true;
            }
        }

        /// <summary>Logs in to iFood through the cloud and lists the stores it answers for.</summary>
        private async void btnIFoodAut_Click(object sender, EventArgs e)
        {
            // Disabled while both calls run, for the same reason as the cloud login.
            btnIFoodAut.Enabled = false;
            try
            {
                iFoodAPI api = new iFoodAPI();
                await api.Login();
                List<iFood.Merchant> lojas = await api.StatusLojas();
                // A null store list counts as zero.
                MessageBoxHelper.ShowAviso("Autenticação iFood realizada com sucesso!\r\nLojas: " + (lojas == null ? 0 : lojas.Count).ToString());
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
            finally
            {
                btnIFoodAut.Enabled = true;
            }
        }

        #endregion

        #region sistema

        /// <summary>Checks the update feed; an update is applied and the system restarts.</summary>
        private void btnAtualizar_Click(object sender, EventArgs e)
        {
            Squirrel squirrel = new Squirrel();
            // UpdateAsync is waited on inside the Aguarde action; GetAwaiter().GetResult rethrows
            // the task's own exception instead of an AggregateException.
            MessageBoxHelper.Aguarde(squirrel, () => squirrel.UpdateAsync().GetAwaiter().GetResult(), ex =>
            {
                if (ex != null)
                {
                    MessageBoxHelper.Show(ex);
                    return;
                }
                MessageBoxHelper.ShowAviso(squirrel.FinalMessage);
                try
                {
                    // Restart errors are shown on their own, after the final message.
                    squirrel.RestartApp();
                }
                catch (Exception erro)
                {
                    MessageBoxHelper.Show(erro);
                }
            });
        }

        /// <summary>What the licence of this store gives.</summary>
        private void btnRecursosSispallas_Click(object sender, EventArgs e)
        {
            // Without an admin user, a new AdminUser supplies default values, so the text is still
            // built.
            AdminUser admin = Configuracao.adminUser ?? new AdminUser();
            Func<bool, string> sim = b => b ? "Sim" : "Não";
            MessageBoxHelper.ShowAviso(
                "Cliente: " + Configuracao.usuarioCodigo + " " + admin.name +
                "\r\nLicença até: " + Configuracao.usuarioDataTermino.ToString("dd/MM/yyyy") +
                "\r\n\r\niFood: " + sim(admin.ifood) +
                "\r\nCardápio digital: " + sim(admin.cardapio_digital) +
                "\r\nNuvem: " + sim(admin.nuvem) +
                "\r\nKDS: " + sim(admin.kds) +
                "\r\nTEF: " + sim(admin.tef) +
                "\r\nChatbot: " + sim(admin.chatbot) +
                "\r\nCelulares: " + admin.smartphone_number.ToString());
        }

        /// <summary>
        /// Windows' regional formats (current user) as the system reads and writes dates and
        /// numbers: dd/MM/yyyy, decimal comma, thousands point.
        /// </summary>
        private void btnRegWindows_Click(object sender, EventArgs e)
        {
            try
            {
                // CreateSubKey opens the key, or creates it when missing.
                using (RegistryKey chave = Registry.CurrentUser.CreateSubKey(@"Control Panel\International"))
                {
                    chave.SetValue("sShortDate", "dd/MM/yyyy");
                    chave.SetValue("sDate", "/");
                    chave.SetValue("sDecimal", ",");
                    chave.SetValue("sThousand", ".");
                    chave.SetValue("sMonDecimalSep", ",");
                    chave.SetValue("sMonThousandSep", ".");
                    chave.SetValue("sTimeFormat", "HH:mm:ss");
                }
                MessageBoxHelper.ShowAviso("Registros do Windows alterados. Reinicie o computador para que entrem em vigor.");
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>The account holders (customers with account movements) to check one by one.</summary>
        private void btnCorrentistaClientes_Click(object sender, EventArgs e)
        {
            try
            {
                lstCorrenstistas.Items.Clear();
                lstCorrentistaMovimento.Items.Clear();
                // Customers with at least one movement of the listed types after the given date,
                // ordered by code.
                DataTable dt = clsAcessoDados.executar(
                    @"SELECT c.cod_cli, c.nome_cli FROM cliente c WHERE EXISTS (SELECT 1 FROM movimento m WHERE m.cod_cli = c.cod_cli and m.cod_tipo_mov in (2, 3, 6, 13) and m.dt_hr_rec > '2019-11-01') ORDER BY c.cod_cli");
                foreach (DataRow dr in dt.Rows)
                    lstCorrenstistas.Items.Add(new ListViewItem(new string[] { dr[0].ToString(), dr[1].ToString() }));
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        #endregion

        #region migrações

        /// <summary>The date of the last migration applied and the scripts of the migrations folder.</summary>
        private void listaMigracoes()
        {
            lstMigracao.Items.Clear();
            // Migracao is disposed right after reading Last.
            using (Migracao migracao = new Migracao())
                lblMigracaoUltimaData.Text = migracao.Last.ToString("dd/MM/yyyy");
            // Migracao.getPath chooses the folder by Configuracao.DESENVOLVIMENTO; a missing
            // folder leaves only the date shown.
            string dir = Migracao.getPath(Configuracao.DESENVOLVIMENTO);
            if (!Directory.Exists(dir))
                return;
            // Files are sorted by their full path text; the third column keeps that path for the
            // forcing buttons.
            foreach (string arquivo in Directory.GetFiles(dir).OrderBy(f => f))
                lstMigracao.Items.Add(new ListViewItem(new string[] { Path.GetFileName(arquivo), string.Empty, arquivo }));
        }

        /// <summary>Runs migrations, writing each script's result on its line.</summary>
        private void executaMigracoes(Action<Migracao> executa)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                using (Migracao migracao = new Migracao())
                {
                    // Called for each script, with ex null on success, which marks the line OK in
                    // green.
                    migracao.onErro += (fileName, ex) =>
                    {
                        // Matched by file name; a script not listed gets a new row without a path,
                        // which the forcing buttons then skip.
                        ListViewItem item = lstMigracao.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == fileName);
                        if (item == null)
                            item = lstMigracao.Items.Add(new ListViewItem(new string[] { fileName, string.Empty, string.Empty }));
                        item.SubItems[1].Text = ex == null ? "OK" : ex.Message;
                        item.BackColor = ex == null ? Color.PaleGreen : Color.DarkSalmon;
                    };
                    executa(migracao);
                    // Last is read again after the run, so the label shows the date the run
                    // reached.
                    lblMigracaoUltimaData.Text = migracao.Last.ToString("dd/MM/yyyy");
                }
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void btnMigracoes_Click(object sender, EventArgs e)
        {
            executaMigracoes(m => m.CarregaMigracoes(Configuracao.DESENVOLVIMENTO));
        }

        private void btnMigracoesForcar_Click(object sender, EventArgs e)
        {
            // Only the selected rows that carry a path are run.
            List<string> arquivos = lstMigracao.SelectedItems.Cast<ListViewItem>().Select(i => i.SubItems[2].Text).Where(f => f.Length > 0).ToList();
            if (arquivos.Count == 0)
            {
                MessageBoxHelper.ShowAviso("Selecione as migrações!");
                return;
            }
            executaMigracoes(m => m.CarregaMigracoesArquivos(arquivos));
        }

        private void btnMigracoesForcarTodas_Click(object sender, EventArgs e)
        {
            if (MessageBoxHelper.ShowYesNo("Executar todas as migrações novamente?") != DialogResult.Yes)
                return;
            // Every listed row with a path, in list order, after confirmation.
            List<string> arquivos = lstMigracao.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text).Where(f => f.Length > 0).ToList();
            executaMigracoes(m => m.CarregaMigracoesArquivos(arquivos));
        }

        #endregion
    }
}
