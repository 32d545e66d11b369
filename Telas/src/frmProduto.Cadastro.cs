/*
 * Part of the product form that fills its controls from a stored product, keeps cost, margin and
 * sale prices consistent, resolves typed supplier, packaging and NCM codes, and saves the form
 * back through produtoDAO. exibeProduto is the central loader: it sets the shared fields
 * objProduto, objFornecedor, objEmbalagem, objGrupo and objNCM, which the leave handlers and
 * carregaDadosProduto later read. The Cadastro flag chooses between insert and update when saving.
 * Lookups that need another form run through the static clsParametros: a button sets Efetuando_psq
 * and closes this form, and frmProduto_Shown later reads the chosen code and resets the flag.
 */
using System;
using BLL;
using BrightIdeasSoftware;
using System.Drawing;
using System.Windows.Forms;
using CustomControls;
using System.Collections.Generic;
using AcessoBD;
using API;
namespace Telas
{
    public partial class frmProduto : FormCustom
    {
        #region Eventos

        /// <summary>
        /// Runs each time the form is shown and acts on the pending lookup stored in clsParametros.
        /// With no lookup pending, clsParametros.Stt picks the mode: 0 starts a blank form, 1 opens
        /// the product in Codigo_pesquisado, and 2 opens it as the template for a new product.
        /// </summary>
        private void frmProduto_Shown(object sender, EventArgs e)
        {
            switch (clsParametros.Efetuando_psq)
            {
                // The chosen code is written into the text box, and that box's leave handler is
                // called directly so it resolves the code into objEmbalagem and shows the
                // description.
                case clsParametros.Pesquisando.Embalagem:
                    txtEmbalagem.Text = clsParametros.Codigo_pesquisado;
                    this.txtCadastro_Leave(txtEmbalagem, null);
                    break;
                case clsParametros.Pesquisando.Fornecedor:
                    this.txtFornecedor.Text = clsParametros.Codigo_pesquisado;
                    this.txtCadastro_Leave(txtFornecedor, null);
                    break;
                // Condicao_selecionados holds the selection returned by the lookup; when it is
                // empty nothing is added.
                case clsParametros.Pesquisando.Pergunta:
                    if (!string.IsNullOrEmpty(clsParametros.Condicao_selecionados))
                        foreach (pergunta objPergunta in perguntasDAO.retornaPerguntas(clsParametros.Condicao_selecionados))
                            this.addPergunta(objPergunta);
                    break;
                // The when guard means that if objProduto is null, this case does not match and
                // control falls through to the default branch, which handles clsParametros.Stt
                // instead.
                case clsParametros.Pesquisando.ProdutoEspecifico when this.objProduto != null:
                    if (!string.IsNullOrEmpty(clsParametros.Condicao_selecionados))
                        foreach (produto objProd in produtoDAO.retornaProdutos(clsParametros.Condicao_selecionados))
                            this.comboAddProd(objProd);
                    // Clears the separate specific-product flag so the next lookup is not treated
                    // as one for a combo item.
                    clsParametros.Pesquisando_produto_especifico = false;
                    break;
                default:
                    switch (clsParametros.Stt)
                    {
                        case 0:
                            this.inicializa();
                            break;
                        case 1:
                            this.exibeProduto(clsParametros.Codigo_pesquisado);
                            break;
                        // Loads the chosen product and then turns the form into a new entry built
                        // from it. The history, question and stock tabs belong to an existing
                        // product, so they are removed. A fresh code is assigned, the auxiliary
                        // code is cleared, and Cadastro is set to true so btnGravar_Click inserts
                        // a record instead of updating the source product.
                        case 2:
                            this.exibeProduto(clsParametros.Codigo_pesquisado);
                            this.tabControl1.TabPages.Remove(this.tabHistorico);
                            this.tabControl1.TabPages.Remove(this.tabComboPergunta);
                            this.tabControl1.TabPages.Remove(this.tabEstoque);
                            this.txtCodigo.Text = produtoDAO.proximoCodigo();
                            this.txtCodigoAux.Clear();
                            this.Cadastro = true;
                            break;
                    }
                    break;
            }
            // Resetting after every branch keeps a later Shown event from repeating the same
            // lookup.
            clsParametros.Efetuando_psq = clsParametros.Pesquisando.Nada;
        }

        /// <summary>
        /// Clears the form first and only then fetches the next free code, so inicializa cannot
        /// overwrite txtCodigo.
        /// </summary>
        private void btnProxProd_Click(object sender, EventArgs e)
        {
            try
            {
                this.inicializa();
                this.txtCodigo.Text = produtoDAO.proximoCodigo();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// Records which lookup is wanted and closes the form; the Fornecedor branch of
        /// frmProduto_Shown picks up the chosen code from clsParametros.Codigo_pesquisado.
        /// </summary>
        private void btnFornecedor_Click(object sender, EventArgs e)
        {
            clsParametros.Efetuando_psq = clsParametros.Pesquisando.Fornecedor;
            this.Close();
        }

        /// <summary>
        /// Works the same way for packaging, which is handled by the Embalagem branch of
        /// frmProduto_Shown.
        /// </summary>
        private void btnEmbalagem_Click(object sender, EventArgs e)
        {
            clsParametros.Efetuando_psq = clsParametros.Pesquisando.Embalagem;
            this.Close();
        }
        #endregion

        #region Métodos
        /// <summary>
        /// Depth-first search of the group tree shown in tlvGrupo. Each top-level group is checked
        /// first, then its ObjFilhos subtree through getGrupoFilho. Returns the first group whose
        /// Id matches, or null if there is none.
        /// </summary>
        grupo getGrupoById(int id)
        {
            foreach (grupo i in tlvGrupo.Objects)
            {
                if (i.Id == id)
                    return i;
                if (!(i.ObjFilhos is null))
                {
                    grupo temp = getGrupoFilho(id, i.ObjFilhos);
                    if (!(temp is null))
                        return temp;
                }
            }
            return null;
        }

        /// <summary>
        /// Recursive helper for getGrupoById that walks one list of child groups and their
        /// descendants in order. A null ObjFilhos marks a leaf and is skipped.
        /// </summary>
        grupo getGrupoFilho(int id, List<grupo> filhos)
        {
            foreach (grupo i in filhos)
            {
                if (i.Id == id)
                    return i;
                if (!(i.ObjFilhos is null))
                {
                    grupo temp = getGrupoFilho(id, i.ObjFilhos);
                    if (!(temp is null))
                        return temp;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Loads the product with the given code or auxiliary code into every tab and makes it the
        /// current record. An unknown code returns silently and leaves the form as it was.
        /// </summary>
        void exibeProduto(string codigo)
        {
            produto temp = produtoDAO.retornaProduto(codigo);
            if (temp is null)
                return;
            // A grade child is never edited by itself: the form switches to its root product, so a
            // child's code opens the whole grade.
            if (temp.Grade_filho_prod)
            {
                long cod_prod = temp.Grade_cod_prod;
                temp = produtoDAO.retornaProduto(cod_prod.ToString());
            }
            // Marks the form as editing an existing record, so btnGravar_Click will update it. The
            // grids are cleared before new data is bound to them.
            Cadastro = false;
            dtgEstoque.DataSource = dtgHistorico.DataSource = null;
            objProduto = temp;
            exibeProdAncora(temp); // alguns controles são comuns em ambos os produtos (ancora e modificado) então eles são centralizados para não usar interface
            this.objFornecedor = temp.ObjFornecedor;
            this.objEmbalagem = temp.ObjEmbalagem;
            // The stock tab is shown only to users with the Estoque privilege; the other two tabs
            // are added back in case a Stt 2 start removed them earlier.
            if (frmLogin.ObjCliente.getPrivilegio(privilegios.privilegiosIndex.Estoque))
            {
                if (!tabControl1.TabPages.Contains(tabEstoque))
                    tabControl1.TabPages.Add(tabEstoque);
            }
            else
                tabControl1.TabPages.Remove(tabEstoque);
            if (!tabControl1.TabPages.Contains(tabComboPergunta))
                tabControl1.TabPages.Add(tabComboPergunta);
            if (!tabControl1.TabPages.Contains(tabHistorico))
                tabControl1.TabPages.Add(tabHistorico);
            // Finds the product's group in the tree so it can be selected and scrolled into view.
            // The same instance is kept in objGrupo, which later supplies the anchor product and
            // the group name when saving.
            var grp = getGrupoById(temp.ObjGrupo.Id);
            tlvGrupo.SelectedObject = objGrupo = grp;
            tlvGrupo.EnsureModelVisible(grp);
            this.txtCodigo.Text = temp.Cod_prod.ToString();
            this.txtCodigoAux.Text = temp.Cod_aux;
            this.txtFornecedor.Text = temp.ObjFornecedor.Nome_cli;
            this.lblDataCadastro.Text = util.FormtaDataTela(temp.Dt_cad_prod);
            this.lblDataAlteracaoPreco.Text = util.FormtaDataTela(temp.Dt_alt_prod);
            this.lblDataUltimaVenda.Text = util.FormtaDataTela(temp.Dt_vnd_prod);
            this.txtQtdMinTab2.Text = temp.Qtd_min_tab2.ToString(N2);
            this.txtQtdMinTab3.Text = temp.Qtd_min_tab3.ToString(N2);
            this.txtQtdMinTab4.Text = temp.Qtd_min_tab4.ToString(N2);
            this.dtPromocaoDe.Value = temp.Promocao_de;
            this.dtPromocaoAte.Value = temp.Promocao_ate;
            this.txtPromocaoDesconto.Text = temp.Promocao_desconto.ToString(N2);
            this.ckbDiaSegunda.Checked = temp.Dia_segunda;
            this.ckbDiaTerca.Checked = temp.Dia_terca;
            this.ckbDiaQuarta.Checked = temp.Dia_quarta;
            this.ckbDiaQuinta.Checked = temp.Dia_quinta;
            this.ckbDiaSexta.Checked = temp.Dia_sexta;
            this.ckbDiaSabado.Checked = temp.Dia_sabado;
            this.ckbDiaDomingo.Checked = temp.Dia_domingo;
            this.ckbPromocaoCombinar.Checked = temp.Promocao_todas_condicoes;
            this.txtOrdem.Text = temp.Ordem.ToString();
            this.lblCor.BackColor = util.getColor(temp.Cor, "#FFEECC");
            this.ckbCombo.Checked = temp.Combo;
            this.pictureFoto.BackgroundImage = util.byteArrayToImage(temp.Foto);
            this.txtValidade.Text = temp.Dias_vld_prod.ToString();
            this.ckbGrade.Checked = temp.Grade_raiz_prod;
            this.ckbEmbalagemDescricao.Checked = temp.Slct_emb_prod;
            this.txtEmbalagem.Text = temp.ObjEmbalagem.Descricao;
            this.numTam.Value = Convert.ToDecimal(temp.Tam_emb_prod);
            this.cbUnidadeEmb.SelectedValue = temp.Cod_uni;
            this.txtEstoqueMin.Text = temp.Qtd_min_prod.ToString(N2);
            this.txtDescontoMax.Text = temp.Dsct_max_prod.ToString(N2);
            this.txtComissao.Text = temp.Comissao_prod.ToString(N2);
            this.txtIngredientes.Text = temp.Ingredientes_prod;
            this.txtDescricao.Text = temp.Desc_prod;
            // Local aliases for the two stock labels that are hidden along with the quantity box.
            Label lblEstoqueEstoque = this.lblEstoqueEstoque, lblEstoqueDesc = this.lblEstoqueDesc;
            bool isVisible;
            // The chained assignment sets isVisible to !Grade_raiz_prod. A single product shows
            // its quantity box and stock labels, while a grade root hides them and shows the
            // dtgEstoque grid instead.
            this.lblEstoqueQuantidade.Visible = ((isVisible = this.txtEstoqueQuantidade.Visible = !temp.Grade_raiz_prod));
            lblEstoqueDesc.Visible = lblEstoqueEstoque.Visible = isVisible;
            this.dtgEstoque.Visible = temp.Grade_raiz_prod;
            this.grpEstoque.Visible = false;
            // Cost uses "0.00##", which keeps two to four decimals: 5 shows as "5.00" and 1.23456
            // as "1.2346". The same text goes into each price tab's cost label.
            this.txtCusto.Text = lblCustoTab4.Text = lblCustoTab3.Text = lblCustoTab2.Text = lblCustoAtual.Text = temp.Preco_cst_prod.ToString("0.00##");
            this.txtVenda1.Text = this.lblVendaAtual.Text = temp.Preco_vnd_prod.ToString(N2);
            this.lblMargemAtual.Text = temp.Margem_Lucro.ToString(N2);
            this.txtVenda2.Text = temp.Preco_vnd2_prod.ToString(N2);
            this.txtVenda3.Text = temp.Preco_vnd3_prod.ToString(N2);
            this.txtVenda4.Text = temp.Preco_vnd4_prod.ToString(N2);
            this.txtDecimal_Leave(txtCusto, null); // para fazer o cálculo da margem e venda
            // Grade roots load their sizes and child grid, and the stock panels are moved next to
            // the grid. Single products show their stock balance, and the panels take the grid's
            // place.
            if (temp.Grade_raiz_prod)
            {
                carregaTamanhos();
                carregaGrade();
                panelEstoqueRaiz.Location = new Point(461, 21);
                panelEstoqueMotivo.Location = new Point(0, 0);
            }
            else
            {
                this.lblEstoqueEstoque.Text = temp.Estoque_prod.ToString(NE);
                panelEstoqueRaiz.Location = dtgEstoque.Location;
                panelEstoqueMotivo.Location = new Point(0, 120);
            }
            // When the form was opened for tax editing, it jumps to the tax tab with the
            // tax-update box preset and returns before setFocus runs.
            if (abaImposto)
            {
                ckbImpostosUpdate.Checked = alteraImpostoNFe;
                tabControl1.SelectedTab = tabImposto;
                ckbImpostosUpdate.Focus();
                return;
            }
            setFocus();
        }

        /// <summary>
        /// Fills the controls that the group's anchor product and an individual product share:
        /// flags, production printer, and all fiscal data such as ICMS, IPI, PIS, COFINS, CFOP and
        /// NCM.
        /// </summary>
        void exibeProdAncora(produto objProd)
        {
            this.ckbStt.Checked = objProd.Stt_prod;
            this.cbUnidadeVenda.Text = objProd.Uni_prod;
            this.cbImpressoraProducao.SelectedValue = objProd.Imp_prod;
            // A null SelectedValue means the stored printer number is not among the combo's items.
            // The user is warned, and the combo falls back to value 0 so that carregaDadosProduto
            // can read SelectedValue later.
            if (this.cbImpressoraProducao.SelectedValue is null)
            {
                MessageBox.Show($"Esse produto está configurado para imprimir na impressora número {objProd.Imp_prod}, entretanto essa impressora não existe mais!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.cbImpressoraProducao.SelectedValue = 0;
            }
            this.ckbEnviaBlanca.Checked = objProd.Balanca_prod;
            this.ckbPagaServicoGarcon.Checked = objProd.Paga_servico_prod;
            this.ckbAdicional.Checked = objProd.Adicional;
            this.ckbMateriaPrima.Checked = objProd.Materia_prima_prod;
            this.txtCodigoANP.Text = objProd.ObjFisco.Codigo_anp;
            this.cbSituacaoTribECF.Text = objProd.St_prod;
            this.cbClassSped.setItemSubstring(objProd.Class_sped);
            this.cbOrigem.setItemSubstring(objProd.ObjFisco.ObjICMS.Origem);
            this.cbIcmsCST.setItemSubstring(objProd.ObjFisco.ObjICMS.CST);
            this.txtIcmsAlq.Text = objProd.ObjFisco.ObjICMS.PICMS.ToString();
            this.txtIcmsRedBc.Text = objProd.ObjFisco.ObjICMS.PRedBC.ToString();
            this.txtIcmsStMVA.Text = objProd.ObjFisco.ObjICMS.PMVA.ToString();
            this.txtIcmsCEST.Text = objProd.ObjFisco.ObjICMS.Cest;
            this.cbIpiCST.setItemSubstring(objProd.ObjFisco.ObjIPI.CST);
            this.txtIpiAlq.Text = objProd.ObjFisco.ObjIPI.PIPI.ToString();
            this.cbPisCst.setItemSubstring(objProd.ObjFisco.ObjPIS.CST);
            this.txtPisAlq.Text = objProd.ObjFisco.ObjPIS.PPIS.ToString();
            this.cbCofinsCST.setItemSubstring(objProd.ObjFisco.ObjCOFINS.CST);
            this.txtCofinsAlq.Text = objProd.ObjFisco.ObjCOFINS.PCOFINS.ToString();
            this.txtCfopEstadual.Text = objProd.ObjFisco.Cfop_estadual;
            this.txtCfopNacional.Text = objProd.ObjFisco.Cfop_federal;
            this.exibeNCM(objProd.ObjFisco.ObjNCM);
            this.txtCBenef.Text = objProd.ObjFisco.Codigo_beneficio;
            this.cbIndEscala.Text = objProd.ObjFisco.Ind_escala;
            this.txtCNPJFab.Text = objProd.ObjFisco.Cnpj_fab;
            // Runs the leave handler of the ICMS base-reduction box with null arguments, as if the
            // user had just left that field, so that whatever it derives is refreshed for the
            // loaded values.
            this.txtIcmsRedBc_Leave(null, null);
        }

        /// <summary>
        /// Makes the given NCM current and shows its tax rates. objNCM is set before the null
        /// check, so a failed lookup also clears the field used when saving.
        /// </summary>
        void exibeNCM(ncm objNCM)
        {
            this.objNCM = objNCM;
            // A null NCM clears only the labels; txtNCM keeps what the user typed so it can be
            // fixed.
            if (objNCM is null)
            {
                lblNCMEx.Text = lblNCMTipo.Text = lblNcmDesc.Text = lblNCMFederal.Text = lblNCMImportacao.Text = lblNCMEstadual.Text = lblNCMMunicipal.Text = string.Empty;
                return;
            }
            this.txtNCM.Text = objNCM.Codigo.ToString();
            this.lblNCMEx.Text = "Ex: " + objNCM.EX;
            this.lblNCMTipo.Text = "Tipo: " + objNCM.Tipo;
            this.lblNcmDesc.Text = objNCM.Descricao;
            this.lblNCMFederal.Text = "Nacional: " + objNCM.Nacional.ToString(N2);
            this.lblNCMImportacao.Text = "Importação: " + objNCM.Importado.ToString(N2);
            this.lblNCMEstadual.Text = "Estadual: " + objNCM.Estadual.ToString(N2);
            this.lblNCMMunicipal.Text = "Municipal: " + objNCM.Municipal.ToString(N2);
        }
        /// <summary>
        /// Titles a price tab from a configured name. An empty name turns the first tab into
        /// "Preço" and removes every other tab, so unused price levels are not shown.
        /// </summary>
        void montaTabPageValor(TabPage tab, string texto)
        {
            if (string.IsNullOrEmpty(texto))
            {
                if (tabValores.TabPages.IndexOf(tab) == 0)
                    tab.Text = "Preço";
                else
                    tabValores.TabPages.Remove(tab);
            }
            else
                tab.Text = texto;
        }

        /// <summary>
        /// Links one margin box to one sale box, always based on txtCusto. With leaveMargem false,
        /// the margin is taken from the sale price: sale 12.50 at cost 10.00 gives 12.50 / 10.00 *
        /// 100 - 100 = 25. A zero cost throws DivideByZeroException and bad text throws
        /// FormatException; both are swallowed, and the target box keeps its old value.
        /// </summary>
        void calculoMargemVenda(bool leaveMargem, TextBox objMargem, TextBox objVenda)
        {
            try
            {
                if (leaveMargem)
                {
                    // Sale price is cost marked up by the margin percentage: cost 10.00 with
                    // margin 25 gives 10.00 * 1.25 = 12.50. Both fields are parsed with
                    // Convert.ToDecimal, so non-numeric text throws a FormatException that is
                    // caught and ignored below.
                    objVenda.Text = (Convert.ToDecimal(this.txtCusto.Text) * (Convert.ToDecimal(objMargem.Text) / 100 + 1)).ToString(N2);
                }
                else
                    objMargem.Text = (Convert.ToDecimal(objVenda.Text) / Convert.ToDecimal(this.txtCusto.Text) * 100 - 100).ToString(N2);
            }
            catch (Exception ex) when (ex is DivideByZeroException || ex is FormatException)
            {
            }
        }

        #endregion

        #region Eventos dos Controles
        /// <summary>
        /// Dispatches by sender to keep the four price levels consistent. When the cost changes,
        /// sale prices stay fixed and all four margins are recomputed. When a margin changes, its
        /// sale price is recomputed. When a sale price changes, its margin is recomputed. Any other
        /// sender does nothing, and the sender must be a TextBox because of the cast.
        /// </summary>
        private void txtDecimal_Leave(object sender, EventArgs e)
        {
            TextBox obj = (TextBox)sender;
            if (obj == this.txtCusto)
            {
                calculoMargemVenda(false, txtMargem1, txtVenda1);
                calculoMargemVenda(false, txtMargem2, txtVenda2);
                calculoMargemVenda(false, txtMargem3, txtVenda3);
                calculoMargemVenda(false, txtMargem4, txtVenda4);
            }
            else if (obj == this.txtMargem1)
                calculoMargemVenda(true, txtMargem1, txtVenda1);
            else if (obj == this.txtMargem2)
                calculoMargemVenda(true, txtMargem2, txtVenda2);
            else if (obj == this.txtMargem3)
                calculoMargemVenda(true, txtMargem3, txtVenda3);
            else if (obj == this.txtMargem4)
                calculoMargemVenda(true, txtMargem4, txtVenda4);
            else if (obj == this.txtVenda1)
                calculoMargemVenda(false, txtMargem1, txtVenda1);
            else if (obj == this.txtVenda2)
                calculoMargemVenda(false, txtMargem2, txtVenda2);
            else if (obj == this.txtVenda3)
                calculoMargemVenda(false, txtMargem3, txtVenda3);
            else if (obj == this.txtVenda4)
                calculoMargemVenda(false, txtMargem4, txtVenda4);
        }
        /// <summary>
        /// Shared leave handler for code boxes. It is also called directly with a sender and a null
        /// EventArgs to resolve a code that was filled in by code. It is async void because of the
        /// NCM web lookup, so callers do not wait for it to finish.
        /// </summary>
        async private void txtCadastro_Leave(object sender, EventArgs e)
        {
            TextBox obj = (TextBox)sender;
            obj.Text = obj.Text.Replace(".", "").Replace(",", ""); //Bug da máscara mostrando pontuação no evento leave sendo que o campo está sem foco
            if (obj == this.txtCodigo || obj == this.txtCodigoAux)
            {
                // The product is reloaded only when the typed value matches neither the current
                // product's code nor its auxiliary code; leaving the box without changing it does
                // not reset the form.
                if(obj.Text != string.Empty)
                    if (this.objProduto is null || (objProduto.Cod_prod.ToString() != obj.Text && objProduto.Cod_aux != obj.Text))
                        this.exibeProduto(obj.Text);
            }
            else
            {
                int.TryParse(obj.Text, out int valor); //Faço key press no lugar da mascará, usando mascará ele some sozinho no evento Leave mesmo que o controle não esteja com o foco
                // A positive code is looked up. When the lookup finds nothing, the previous
                // objFornecedor is kept. The box always ends up showing the current supplier's
                // name: typing 0 or letters simply restores the current name.
                if (obj == this.txtFornecedor)
                {
                    if (valor > 0)
                    {
                        var objTemp = clienteDAO.retornaCliente(this.txtFornecedor.Text);
                        if (objTemp is not null)
                            this.objFornecedor = objTemp;
                    }
                    this.txtFornecedor.Text = this.objFornecedor.Nome_cli;
                }
                else if (obj == this.txtEmbalagem)
                {
                    if (valor > 0)
                    {
                        var objTemp = embalagemDAO.retornaEmbalagem(this.txtEmbalagem.Text);
                        if (objTemp is not null)
                            this.objEmbalagem = objTemp;
                    }
                    this.txtEmbalagem.Text = this.objEmbalagem.Descricao;
                }
                else if (Equals(sender, this.txtNCM))
                {
                    // Looked up only once more than seven digits have been typed. The local table
                    // is tried first; on a miss, the code is fetched through nuvemAPI and, if
                    // found, stored locally for next time.
                    if (this.txtNCM.Text.Length > 7)
                    {
                        this.exibeNCM(produtoDAO.retornaNCM(this.txtNCM.Text));
                        if (this.objNCM is null)
                        {
                            try
                            {
                                this.exibeNCM(await new nuvemAPI().GetNcm(this.txtNCM.Text));
                                if (!(this.objNCM is null))
                                    produtoDAO.NCMInsert(this.objNCM);
                            }
                            catch { }
                        }
                    }
                }
                else
                    obj.Text = valor.ToString();
            }
        }

        /// <summary>
        /// Builds a product from the controls and either inserts or updates it depending on
        /// Cadastro, then applies the group-anchor and tax follow-ups. Any exception is shown to
        /// the user rather than propagated.
        /// </summary>
        private void btnGravar_Click(object sender, EventArgs e)
        {
            try
            {
                // The grade flag comes from ckbGrade and the initial stock from txtEstoqueInicial.
                // The product is never saved as a grade child, and no grade suffix is added to the
                // description.
                var objProd = carregaDadosProduto(this.txtCodigo.Text, this.txtCodigoAux.Text, ckbGrade.Checked, false, string.Empty, this.txtEstoqueInicial.Text);
                // The stored photo comes from pictureFoto.BackgroundImage, which exibeProduto
                // fills.
                objProd.Foto = util.imageToByteArray(this.pictureFoto.BackgroundImage);
                if (objProd.getCadastroValido())
                {
                    if (this.Cadastro)
                    {
                        produtoDAO.Insert(objProd, frmLogin.ObjCliente);
                        MessageBox.Show("Produto cadastrado com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // A new grade root is reloaded right away and the grade tab is opened so
                        // its children can be set up. The return skips the anchor update and the
                        // final inicializa call.
                        if (objProd.Grade_raiz_prod)
                        {
                            string temp = txtCodigo.Text;
                            inicializa();
                            exibeProduto(temp);
                            tabControl1.SelectedTab = tabGrade;
                            return;
                        }
                    }
                    else
                    {
                        // The product counts as the group's anchor when its code equals the code
                        // of objGrupo.ObjProdAncora. Editing an anchor also rewrites the other
                        // products in the group, so the user must confirm. Answering No returns
                        // before anything is saved.
                        bool isAncora = !(this.objGrupo.ObjProdAncora is null) && objGrupo.ObjProdAncora.Cod_prod == objProd.Cod_prod;
                        if (isAncora)
                        {
                            DialogResult dr = MessageBox.Show("O produto " + objProd.Desc_final_prod + " é âncora do grupo " + objGrupo.Nome + ".\r\nTodos os produtos do grupo vão ser alterados também!\r\nDeseja continuar?", "Pergunta ?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (dr == DialogResult.No) return;
                        }

                        produtoDAO.Update(objProd);
                        MessageBox.Show("Produto alterado com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        if (isAncora)
                        {
                            produtoDAO.UpdateProdutosGrupo(objProd);
                            MessageBox.Show("Produtos do grupo " + objGrupo.Nome + " alterados com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        // Applies the new taxes to the product and to the grade children in
                        // objGrade, if there are any.
                        if (ckbImpostosUpdate.Checked)
                        {
                            List<produto> prodAlt = new List<produto> { objProd };
                            if(!(objGrade is null) && objGrade.Count > 0) prodAlt.AddRange(objGrade);
                            produtoDAO.AlteraImpostosItens(prodAlt);
                            MessageBox.Show("Impostos dos itens lançados alterados com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    // Makes the saved product the group's anchor and refreshes that tree node.
                    // This runs for both inserts and updates.
                    if (this.ckbGrupoUpdateAncora.Checked)
                    {
                        produtoDAO.UpdateAncora(objProd);
                        objGrupo.ObjProdAncora = objProd;
                        this.tlvGrupo.RefreshObject(objGrupo);
                        MessageBox.Show("Produto âncora definido com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    // When the form was opened for tax editing, salvou tells the caller the save
                    // succeeded and the form closes. inicializa still runs after Close returns.
                    if (alteraImpostoNFe)
                    {
                        salvou = true;
                        Close();
                    }
                    inicializa();
                }
                else
                    MessageBox.Show(objProd.getMensagemCadastroInvalido(), "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }
        #endregion

        /// <summary>
        /// Builds a produto entirely from control values, passed mostly as text, together with the
        /// shared objEmbalagem, objFornecedor, objGrupo and objNCM fields. descricaoGrade is
        /// appended to both the description and the final description and also passed trimmed on
        /// its own. The empty string used by btnGravar_Click leaves both descriptions unchanged.
        /// Both dates come from DateTime.Now in the current culture's format. cbUnidadeEmb and
        /// cbImpressoraProducao must have a selected value, since SelectedValue.ToString() is
        /// called on them.
        /// </summary>
        produto carregaDadosProduto(string codigo, string codigoAux, bool gradePai, bool gradeFilho, string descricaoGrade, string estoque)
        {
            return new produto(codigo, codigoAux, txtCodigo.Text, gradePai.ToString(), gradeFilho.ToString(), cbUnidadeEmb.SelectedValue.ToString(),
                              objEmbalagem, objFornecedor, objGrupo, txtValidade.Text, txtCusto.Text,
                              txtVenda1.Text, txtVenda2.Text, txtVenda3.Text, txtVenda4.Text, txtDescontoMax.Text, txtEstoqueMin.Text, txtDescricao.Text + descricaoGrade, lblDescFinal.Text + descricaoGrade,
                              descricaoGrade.TrimStart(), DateTime.Now.ToString(), DateTime.Now.ToString(), numTam.Value.ToString(), ckbEmbalagemDescricao.Checked.ToString(),
                              cbImpressoraProducao.SelectedValue.ToString(), cbSituacaoTribECF.Text, cbUnidadeVenda.Text, ckbStt.Checked.ToString(), ckbEnviaBlanca.Checked.ToString(), ckbPagaServicoGarcon.Checked.ToString(),
                              ckbAdicional.Checked.ToString(), ckbMateriaPrima.Checked.ToString(), txtIngredientes.Text, txtComissao.Text,
                              txtQtdMinTab2.Text, txtQtdMinTab3.Text, txtQtdMinTab4.Text, dtPromocaoDe.Value.ToString(), dtPromocaoAte.Value.ToString(), txtPromocaoDesconto.Text,
                              ckbDiaSegunda.Checked.ToString(), ckbDiaTerca.Checked.ToString(), ckbDiaQuarta.Checked.ToString(),
                              ckbDiaQuinta.Checked.ToString(), ckbDiaSexta.Checked.ToString(), ckbDiaSabado.Checked.ToString(),
                              ckbDiaDomingo.Checked.ToString(), ckbPromocaoCombinar.Checked.ToString(),
                              util.ColorToInt(lblCor.BackColor), txtOrdem.Text, ckbCombo.Checked.ToString(), util.imageToByteArray(this.pictureFoto.Image), string.Empty,
                              this.cbClassSped.getTextSubstring(2), new fisco(objNCM, this.cbOrigem.getTextSubstring(1), this.cbIcmsCST.getTextSubstring(3).Trim(),
                                                                             this.txtIcmsAlq.Text, this.txtIcmsStMVA.Text, this.txtIcmsRedBc.Text,
                                                                             this.txtIcmsCEST.Text, this.cbIpiCST.getTextSubstring(2), this.txtIpiAlq.Text,
                                                                             this.cbPisCst.getTextSubstring(2), this.txtPisAlq.Text, this.cbCofinsCST.getTextSubstring(2),
                                                                             this.txtCofinsAlq.Text, this.txtCfopEstadual.Text, this.txtCfopNacional.Text,
                                                                             this.txtCodigoANP.Text, this.txtCBenef.Text, this.cbIndEscala.Text, this.txtCNPJFab.Text), string.Empty, estoque);
        }
    }
}
