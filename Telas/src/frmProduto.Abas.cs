/*
 * Handles the product form's secondary tabs: final description preview, size variants (grade),
 * stock adjustment and history, tax fields, NCM lookup, photo, questions and combo items, plus
 * colour choice and disposal. Most handlers read or change the shared objProduto; grade handlers
 * also share objGrade. Row positions in dtgGrade, dtgEstoque, dtgPerguntas and dtgCombo are used
 * as indexes into those lists. Question and combo lists load lazily the first time their tab opens
 * on an existing product, and later edits write to the database before updating the in-memory list
 * and the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AcessoBD;
using BLL;
using TelasComuns;

namespace Telas
{
    public partial class frmProduto : CustomControls.FormCustom
    {
        /// <summary>
        /// Rebuilds the preview of the final description from the base text, optional packaging
        /// name, size and unit. For example "Arroz" with packaging "Pacote" checked, size 5 and
        /// unit "Kg" gives "Arroz Pacote 5 Kg".
        /// </summary>
        private void descricaoFinal_Changed(object sender, EventArgs e)
        {
            var desc = txtDescricao.Text;

            if (ckbEmbalagemDescricao.Checked)
                desc += " " + objEmbalagem.Descricao;

            if (numTam.Value > 0)
                desc += " " + numTam.Value;

            // The unit is left off only when it is "Un" and there is no size, so a plain unit item
            // shows just its description.
            if (cbUnidadeEmb.Text != "Un" || numTam.Value > 0)
                desc += " " + cbUnidadeEmb.Text;

            lblDescFinal.Text = desc;
        }

        private void cbUnidadeVenda_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void btnExcluir_Click(object sender, EventArgs e)
        {
            // With no product loaded there is nothing to delete, so the click does nothing.
            if (objProduto != null)
            {
                if (MessageBox.Show("Deseja excluir o produto:\r\n" + objProduto.Cod_prod.ToString() + "\r\n" + objProduto.Desc_final_prod + "?", "Aviso", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    try
                    {
                        produtoDAO.Deleta(objProduto.Cod_prod.ToString());
                        MessageBox.Show("Produto excluido com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // After a successful delete the form is reset; if the delete throws, the
                        // error is shown and the loaded product stays on screen.
                        this.inicializa();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        private void tlvGrupo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected group is kept in objGrupo so the anchor-product checkbox can read its
            // anchor product.
            if (tlvGrupo.SelectedItem != null)
                objGrupo = (grupo)tlvGrupo.SelectedObject;
        }

        private void ckbGrupoUsaAncora_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbGrupoUsaAncora.Checked)
            {
                // A group without an anchor product cannot be used. Unchecking the box raises this
                // handler again, but the unchecked branch does nothing.
                if (objGrupo.ObjProdAncora == null)
                {
                    MessageBox.Show("Produto âncora não existe!", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ckbGrupoUsaAncora.Checked = false;
                    return;
                }

                // Copies the anchor product's data into the form, then lists the fields that were
                // overwritten.
                exibeProdAncora(objGrupo.ObjProdAncora);

                MessageBox.Show("As seguintes informaçõe foram alteradas:\r\n\r\n" +
                    "Ativo,\r\nUnidade de venda,\r\nImpressora de produção,\r\n" +
                    "Enviar para balança,\r\nPaga serviço do garçom,\r\n" +
                    "Adicional,\r\nCódigo ANP e\r\nImpostos\r\n",
                    "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void carregaTamanhos()
        {
            // With no size list configured, a single stock text box is used instead of the size
            // grid; btnGravarGrade_Click picks its path from which of the two is visible.
            if (CustomControls.Configuracao.grade == null || CustomControls.Configuracao.grade.Length == 0)
            {
                dtgGradeTamanho.Visible = false;

                lblGradeEstoque.Visible = txtGradeEstoque.Visible = true;
            }
            else
            {
                dtgGradeTamanho.Visible = true;

                lblGradeEstoque.Visible = txtGradeEstoque.Visible = false;

                dtgGradeTamanho.Rows.Clear();

                // Each configured size becomes a row of name, selected flag (starts false) and
                // initial stock (starts 0), matching the cells that btnGravarGrade_Click reads.
                foreach (string str in CustomControls.Configuracao.grade)
                    dtgGradeTamanho.Rows.Add(new object[] { str, false, 0 });
            }
        }

        /// <summary>
        /// Loads the variants of the current product into objGrade and fills both grids from it in
        /// the same order. Row i of dtgGrade and dtgEstoque therefore stands for objGrade[i], which
        /// btnExcluirGrade_Click and btnEstoqueAlterar_Click rely on.
        /// </summary>
        private void carregaGrade()
        {
            dtgGrade.Rows.Clear();
            dtgEstoque.Rows.Clear();

            objGrade = produtoDAO.retornaGrade(objProduto.Cod_prod.ToString());

            foreach (produto objProd in objGrade)
            {
                dtgGrade.Rows.Add(new object[] { objProd.Cod_prod.ToString(), objProd.Desc_final_prod });

                // The last column is the adjustment quantity typed by the user and starts at 0 for
                // every variant.
                dtgEstoque.Rows.Add(new object[] { objProd.Cod_prod, objProd.Desc_grade_prod, objProd.Estoque_prod.ToString(NE), 0 });
            }
        }

        private void btnGravarGrade_Click(object sender, EventArgs e)
        {
            if (objProduto != null)
            {
                // With the size grid shown, one variant is created per checked size, named from
                // the description plus the size and given that row's stock.
                if (dtgGradeTamanho.Visible)
                {
                    foreach (DataGridViewRow linha in dtgGradeTamanho.Rows)
                        if ((bool)linha.Cells[1].Value)
                            insertGrade(txtGradeDescricao.Text + " " + linha.Cells[0].Value.ToString(), linha.Cells[2].Value.ToString());
                }
                else
                    insertGrade(txtGradeDescricao.Text, txtGradeEstoque.Text);

                // Reloads from the database so the grids show the new variants and keep their row
                // order matched with objGrade.
                carregaGrade();

                txtGradeDescricao.Clear();
                txtGradeEstoque.Clear();
                txtGradeDescricao.Focus();
            }
        }

        /// <summary>
        /// Creates one variant with the next free code and stores it. The code is the product code
        /// followed by an eight-digit sequence when there are no variants yet, or one above the
        /// highest variant code otherwise.
        /// </summary>
        private void insertGrade(string descricao, string estoque)
        {
            string str2 = this.objProduto.Cod_prod.ToString(),
                str4 = ((this.objGrade.Count != 0) ? ((objGrade.Max(x => x.Cod_prod) + 1L).ToString()) : (str2 + "00000001"));

            // The sequence is the part after the product code, so "12300000006" gives 6 and the
            // EAN becomes "R123R6".
            int num = Convert.ToInt32(str4.Substring(str2.Length));

            string cEAN = "R" + this.objProduto.Cod_prod.ToString() + "R" + num.ToString();

            try
            {
                produto objProd = carregaDadosProduto(str4, cEAN, false, true, " " + descricao, estoque);

                produtoDAO.Insert(objProd, CustomControls.frmLogin.ObjCliente);

                // The new variant is added to objGrade right away, so when btnGravarGrade_Click
                // inserts several sizes in one loop each call computes the next code from the
                // latest one.
                objGrade.Add(objProd);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnExcluirGrade_Click(object sender, EventArgs e)
        {
            if (dtgGrade.SelectedRows.Count > 0)
            {
                // The selected row index is used directly as the objGrade index, which holds
                // because carregaGrade fills the grid from objGrade in order.
                int index = dtgGrade.SelectedRows[0].Index;

                if (MessageBox.Show("Confirma a Exclusão do produto?\r\n\r\nCódigo: " + objGrade[index].Cod_prod.ToString() + "\r\n" + objGrade[index].Desc_final_prod, "Confirma?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    try
                    {
                        produtoDAO.Deleta(objGrade[index].Cod_prod.ToString());

                        carregaGrade();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        private void ckbGrade_CheckedChanged(object sender, EventArgs e)
        {
            // The grade tab is inserted just before the last tab only when a loaded grade-root
            // product has the box checked and the tab is not already present; otherwise it is
            // removed.
            if (objProduto != null && objProduto.Grade_raiz_prod && ckbGrade.Checked && !this.tabControl1.TabPages.Contains(this.tabGrade))
                this.tabControl1.TabPages.Insert(this.tabControl1.TabPages.Count - 1, (TabPage)this.tabGrade);
            else
                this.tabControl1.TabPages.Remove((TabPage)this.tabGrade);
        }

        private void btnEstoqueAlterar_Click(object sender, EventArgs e)
        {
            if (objProduto == null)
                return;

            // Nothing is saved unless every quantity parses as a decimal.
            if (!estoqueValida())
                return;

            if (ReportaUsuario.Show("Confirma a alteração do Estoque?", string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            try
            {
                // For a grade root, each variant gets its own adjustment from column 3 of the
                // matching dtgEstoque row, relying on the row order set by carregaGrade.
                if (objProduto.Grade_raiz_prod)
                {
                    for (int i = 0; i < objGrade.Count; ++i)
                    {
                        estoque_ajustes objAjuste = new estoque_ajustes(objGrade[i], dtgEstoque[3, i].Value.ToString(), txtEstoqueMotivo.Text, txtEstoqueLote.Text, dtEstoqueValidade.Text);

                        produtoDAO.InsertHistoricoEstoque(objAjuste, CustomControls.frmLogin.ObjCliente);

                        // Shows the new stock position in column 2 and resets the quantity to 0,
                        // so pressing again does not repeat the same adjustment.
                        dtgEstoque[2, i].Value = (object)objAjuste.Posicao_atual.ToString(NE);
                        dtgEstoque[3, i].Value = (object)0;
                    }
                }
                else
                {
                    // A product without variants takes its quantity from the single text box and
                    // shows the resulting position in lblEstoqueEstoque.
                    estoque_ajustes objAjuste2 = new estoque_ajustes(objProduto, txtEstoqueQuantidade.Text, txtEstoqueMotivo.Text, txtEstoqueLote.Text, dtEstoqueValidade.Text);

                    produtoDAO.InsertHistoricoEstoque(objAjuste2, CustomControls.frmLogin.ObjCliente);
                    lblEstoqueEstoque.Text = objAjuste2.Posicao_atual.ToString(NE);
                    txtEstoqueQuantidade.Text = string.Empty;
                }

                txtEstoqueMotivo.Clear();
                txtEstoqueLote.Clear();
                ReportaUsuario.Show("Estoque Alterado com Sucesso!", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ee)
            {
                // Any failure, including one partway through the variant loop, is wrapped in a
                // general stock-change error; adjustments already inserted before the failure are
                // not undone here.
                CustomControls.MessageBoxHelper.Show(new Exception("Erro ao alterar estoque do produto!", ee));
            }
        }

        /// <summary>
        /// Checks that the quantities parse as decimals: every column-3 cell of dtgEstoque for a
        /// grade root, otherwise the quantity text box.
        /// </summary>
        private bool estoqueValida()
        {
            decimal num;

            if (objProduto.Grade_raiz_prod)
            {
                foreach (DataGridViewRow linha in dtgEstoque.Rows)
                    if (!Decimal.TryParse(linha.Cells[3].Value.ToString(), out num))
                        return false;

                return true;
            }

            return Decimal.TryParse(txtEstoqueQuantidade.Text, out num);
        }

        private void btnHistoricoBuscar_Click(object sender, EventArgs e)
        {
            // At least one movement type must be checked, otherwise the search is skipped.
            if (objProduto == null || (!ckbHistoricoEntradas.Checked && !ckbHistoricoSaidas.Checked && !ckbHistoricoAlteracao.Checked))
                return;

            string str = string.Empty;

            // Builds a parenthesised code list for the query, e.g. variants 12300000001 and
            // 12300000002 give "(12300000001,12300000002)", while a single product 123 gives
            // "(123)".
            if (objProduto.Grade_raiz_prod)
            {
                foreach (produto p in this.objGrade)
                    str += p.Cod_prod.ToString() + ",";
            }
            else
                str = objProduto.Cod_prod.ToString();

            // The trailing comma left by the loop is trimmed before the list is wrapped in
            // parentheses.
            dtgHistorico.DataSource = (object)produtoDAO.HistoricoProdutos(objProduto, "(" + str.TrimEnd(new Char[] { ',' }) + ")", dtHistoricoInicio.Value, dtHistorioFim.Value, ckbHistoricoEntradas.Checked, ckbHistoricoSaidas.Checked, ckbHistoricoAlteracao.Checked);

            // Column formatting is applied after each bind, because assigning a new DataSource
            // regenerates the columns.
            dtgHistorico.Columns[2].AutoSizeMode = dtgHistorico.Columns[8].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            DataGridViewCellStyle
                defaultCellStyle1 = dtgHistorico.Columns[3].DefaultCellStyle,
                defaultCellStyle2 = dtgHistorico.Columns[4].DefaultCellStyle,
                defaultCellStyle3 = dtgHistorico.Columns[5].DefaultCellStyle,
                defaultCellStyle4 = dtgHistorico.Columns[6].DefaultCellStyle,
                defaultCellStyle5 = dtgHistorico.Columns[7].DefaultCellStyle;


            defaultCellStyle5.Alignment = defaultCellStyle4.Alignment = defaultCellStyle3.Alignment = defaultCellStyle2.Alignment = defaultCellStyle1.Alignment = DataGridViewContentAlignment.MiddleRight;

            DataGridViewColumn column = dtgHistorico.Columns[2],
                column2 = dtgHistorico.Columns[3];

            // Columns 2, 3, 5 and 8 appear only when inbound movements were requested, and columns
            // 6 and 7 only when changes were requested.
            dtgHistorico.Columns[5].Visible = dtgHistorico.Columns[8].Visible = column2.Visible = column.Visible = ckbHistoricoEntradas.Checked;

            DataGridViewColumn column3 = dtgHistorico.Columns[6];
            dtgHistorico.Columns[7].Visible = column3.Visible = ckbHistoricoAlteracao.Checked;
        }

        private void cbIcmsCST_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clears the effective rate, which is only recalculated when the ICMS rate or
            // base-reduction field is left.
            lblAlqEfetiva.Text = "";

            // For CST "61" the two ICMS fields take an ad rem rate and a quantity base, so their
            // labels change; any other CST restores the MVA and base-reduction labels.
            if (((CST)cbIcmsCST.SelectedItem).cst == "61")
            {
                lblIcmsStMVA.Text = "Alq AdRem:";
                lblIcmsRedBc.Text = "BC Qtd:";
            }
            else
            {
                lblIcmsStMVA.Text = "MVA:";
                lblIcmsRedBc.Text = "% Redução BC:";
            }
        }

        private void cbIpiCST_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void cbPisCst_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void cbCofinsCST_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void txtNCMPsq_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter runs the NCM search with the typed text and shows the results in
            // dtgNCM.
            if (e.KeyCode == Keys.Return)
                dtgNCM.DataSource = produtoDAO.retonaNCM(txtNCMPsq.Text);
        }

        private void dtgNCM_DoubleClick(object sender, EventArgs e)
        {
            if (dtgNCM.SelectedRows.Count > 0)
            {
                // The NCM code is left-padded with zeros to eight digits, e.g. 1012100 becomes
                // "01012100".
                txtNCM.Text = dtgNCM.SelectedRows[0].Cells[0].Value.ToString().PadLeft(8, '0');
                // Runs the same leave handling as when the user leaves the NCM field, passing
                // txtNCM as sender.
                txtCadastro_Leave(txtNCM, null);
            }
        }

        private void btnFotoArq_Click(object sender, EventArgs e)
        {
            var openFileDialog1 = new OpenFileDialog();

            openFileDialog1.Filter = "Image files (*.jpg, *.jpeg, *.jpe, *.jfif, *.png) | *.jpg; *.jpeg; *.jpe; *.jfif; *.png";

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                try
                {
                    // An unreadable or invalid file throws from FromFile and is reported without
                    // changing the current picture.
                    pictureFoto.BackgroundImage = System.Drawing.Image.FromFile(openFileDialog1.FileName);
                }
                catch (Exception ex)
                {
                    CustomControls.MessageBoxHelper.Show(ex);
                }
        }

        private void btnANP_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Se código ANP igual a 210203001 informar seguintes campos separados por ponto e virgula\r\n\r\n" +
                "cProdANP - código de produto da ANP.\r\n" +
                "pGLP - percentual do GLP derivado de petróleo.\r\n" +
                "pGNn - percentual do Gás Natural Nacional.\r\n" +
                "pGNi - percentual do Gás Natural Importado.\r\n" +
                "vPart - valor por quilograma sem ICMS.\r\n\r\n" +
                "Ex.: 210203001;60;40;0;12,50",
                "Preenchimento do grupo de combustíveis", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btnCancela_Click(object sender, EventArgs e)
        {
            // Clears the picture box only; the file on disk is untouched.
            pictureFoto.BackgroundImage = null;
        }

        /// <summary>
        /// Questions and combo items of an existing product are loaded only the first time the
        /// combo/question tab opens, using null as the "not loaded yet" mark.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!Cadastro && tabControl1.SelectedTab == tabComboPergunta)
            {
                if (objProduto.Produto_perguntas == null)
                {
                    objProduto.Produto_perguntas = AcessoBD.perguntasDAO.retornaPerguntasProduto(objProduto.Cod_prod);
                    refreshPerguntas();
                }

                if (objProduto.Combo_itens == null)
                {
                    objProduto.Combo_itens = AcessoBD.comboDAO.retornaCombo(objProduto.Cod_prod.ToString());
                    refreshCombo();
                }
            }
        }

        private void btnPerguntaPesquisa_Click(object sender, EventArgs e)
        {
            // Closes the form with Efetuando_psq set to Pergunta; this handler gives no other
            // result.
            clsParametros.Efetuando_psq = clsParametros.Pesquisando.Pergunta;

            this.Close();
        }

        private void btnPerguntaAdd_Click(object sender, EventArgs e)
        {
            addPergunta(frmPergunta.getPerguntaNova());
        }

        /// <summary>
        /// Adds a question to the product: a null question (nothing chosen) is ignored, and the
        /// product must already be saved so its code can be used.
        /// </summary>
        private void addPergunta(pergunta pergunta)
        {
            if (pergunta == null)
                return;

            if (objProduto == null)
            {
                CustomControls.MessageBoxHelper.ShowAviso("Antes de inserir as perguntas grave o produto!");
                return;
            }

            produto_pergunta prodPergunta = new produto_pergunta { Cod_prod = objProduto.Cod_prod, Pergunta = pergunta };

            // Saves to the database first, then adds to the in-memory list and redraws, so the
            // grid matches what was stored.
            AcessoBD.perguntasDAO.produtoAdd(prodPergunta);

            objProduto.Produto_perguntas.Add(prodPergunta);

            refreshPerguntas();
        }

        private void dtgPerguntas_DoubleClick(object sender, EventArgs e)
        {
            if (dtgPerguntas.SelectedRows.Count > 0)
            {
                // The selected row index is used as the index into Produto_perguntas.
                var produtoPergunta = objProduto.Produto_perguntas[dtgPerguntas.SelectedRows[0].Index];

                var Pergunta = produtoPergunta.Pergunta;

                frmPergunta.getPerguntaEdit(Pergunta);
            }
        }

        private void dtgPerguntas_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // Removes the question from the database and from the list before the grid deletes the
            // row, keeping row positions matched with list positions.
            produto_pergunta objItem = objProduto.Produto_perguntas[e.Row.Index];
            AcessoBD.perguntasDAO.produtoRemove(objItem);
            objProduto.Produto_perguntas.Remove(objItem);
        }

        /// <summary>
        /// Recalculates the combo minimum price, sets the column bindings and formats, then
        /// rebuilds the rows from the product's questions.
        /// </summary>
        private void refreshPerguntas()
        {
            refreshTotalCombo();

            dtgPerguntas.Columns[0].DataPropertyName = "Descricao";
            dtgPerguntas.Columns[1].DataPropertyName = "ValorMinimo";
            dtgPerguntas.Columns[1].DefaultCellStyle.Format = "0.00";
            dtgPerguntas.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dtgPerguntas.Columns[1].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;

            dtgPerguntas.Rows.Clear();

            foreach (pergunta p in objProduto.Perguntas)
                dtgPerguntas.Rows.Add(new object[] { p.Descricao, p.ValorMinimo });
        }

        private void btnPsqProd_Click(object sender, EventArgs e)
        {
            clsParametros.Efetuando_psq = clsParametros.Pesquisando.ProdutoEspecifico;

            this.Close();
        }

        /// <summary>
        /// Only column 5 (price) is handled; each accepted value is saved at once and the combo
        /// total recalculated.
        /// </summary>
        private void dtgCombo_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.FormattedValue == null)
                return;

            if (e.ColumnIndex == 5)
            {
                decimal num;
                // If the text does not parse, num stays 0, so an invalid price is stored as 0.
                Decimal.TryParse(e.FormattedValue.ToString(), out num);
                dtgCombo.CurrentCell.Value = (object)num;
                AcessoBD.comboDAO.save((combo_item)dtgCombo.CurrentRow.DataBoundItem);
                refreshTotalCombo();
            }
        }

        private void dtgCombo_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // Deletes the bound combo item from the database before the grid removes the row.
            AcessoBD.comboDAO.delete((combo_item)e.Row.DataBoundItem);
        }

        /// <summary>
        /// Adds a product to the current combo after checking that something was chosen, that the
        /// combo is saved, and that the item is neither the combo itself nor another combo.
        /// </summary>
        private void comboAddProd(produto objProd)
        {
            if (objProd == null)
                return;

            if (objProduto == null)
            {
                CustomControls.MessageBoxHelper.ShowAviso("Antes de montar o combo grave o produto!");
                return;
            }

            if (objProd.Cod_prod == objProduto.Cod_prod)
            {
                CustomControls.MessageBoxHelper.ShowAviso("Um combo não pode possuir ele mesmo como item do combo!");
                return;
            }

            if (objProd.Combo)
            {
                CustomControls.MessageBoxHelper.ShowAviso("Um combo não pode possuir outro combo como item do combo!");
                return;
            }

            combo_item combo = new combo_item { Cod_prod_combo = objProduto.Cod_prod, ObjProd = objProd };

            AcessoBD.comboDAO.save(combo);

            objProduto.Combo_itens.Add(combo);

            refreshCombo();
        }

        /// <summary>
        /// Rebinds dtgCombo through a BindingList over Combo_itens, hides the first three generated
        /// columns and formats column 5 as the price.
        /// </summary>
        private void refreshCombo()
        {
            refreshTotalCombo();

            System.ComponentModel.BindingList<combo_item> bindlist = new System.ComponentModel.BindingList<combo_item>(objProduto.Combo_itens);
            System.Windows.Forms.BindingSource bindSource = new System.Windows.Forms.BindingSource(bindlist, null);
            dtgCombo.DataSource = bindSource;

            dtgCombo.Columns[0].Visible = dtgCombo.Columns[1].Visible = dtgCombo.Columns[2].Visible = false;

            dtgCombo.Columns[5].HeaderText = "Preço";
            dtgCombo.Columns[5].DefaultCellStyle.Format = "0.00";
            dtgCombo.Columns[5].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dtgCombo.Columns[5].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
        }

        private void refreshTotalCombo()
        {
            // When the product is a combo, its minimum price is written into txtVenda1 and into
            // the total label; otherwise the label is cleared.
            if (ckbCombo.Checked && objProduto != null)
            {
                decimal num = objProduto.ComboValorMinimo();
                txtVenda1.Text = num.ToString("0.00");
                lblComboTotal.Text = "Preço mínimo do combo: R$ " + num.ToString("0.00");
            }
            else
                lblComboTotal.Text = string.Empty;
        }

        private void txtComissao_TextChanged(object sender, EventArgs e)
        {
            // The warning label appears only for a negative commission.
            lblComissao.Visible = txtComissao.DecimalValue < 0.0M;
        }

        private void txtCodigoANP_Leave(object sender, EventArgs e)
        {
            try
            {
                CTRL.ControlerANP controlerANP = CTRL.ControlerANP.GetControlerANP();

                // Only the part before the first ';' is looked up, matching the "code;value;..."
                // format explained by btnANP_Click.
                lblDescANP.Text = controlerANP.getDesc((txtCodigoANP.Text).Split(new char[] { ';' })[0]);
            }
            catch (Exception ex)
            {
                // On any lookup error the description is cleared and the error shown.
                lblDescANP.Text = "";

                CustomControls.MessageBoxHelper.Show(ex);
            }
        }

        private void txtIcmsAlq_Leave(object sender, EventArgs e)
        {
            // Both ICMS fields share one recalculation.
            txtIcmsRedBc_Leave(null, null);
        }

        private void txtIcmsRedBc_Leave(object sender, EventArgs e)
        {
            // Builds the tax data from every tax field on the form, taking the leading characters
            // of the origin and CST combos as their codes.
            fisco objFisco = new fisco(objNCM,
                cbOrigem.getTextSubstring(1),
                cbIcmsCST.getTextSubstring(3).Trim(),
                txtIcmsAlq.Text,
                txtIcmsStMVA.Text,
                txtIcmsRedBc.Text,
                txtIcmsCEST.Text,
                cbIpiCST.getTextSubstring(2),
                txtIpiAlq.Text,
                cbPisCst.getTextSubstring(2),
                txtPisAlq.Text,
                cbCofinsCST.getTextSubstring(2),
                txtCofinsAlq.Text,
                txtCfopEstadual.Text,
                txtCfopNacional.Text,
                txtCodigoANP.Text,
                txtCBenef.Text,
                cbIndEscala.Text,
                txtCNPJFab.Text);

            lblAlqEfetiva.Text = "Alq.Efetiva: " + BLL.util.FormtaBD(objFisco.ObjICMS.SAT_AliquotaEfetiva());
        }

        private void ckbCombo_CheckedChanged(object sender, EventArgs e)
        {
            refreshTotalCombo();

            lblListaCombo.Visible = btnPsqProd.Visible = dtgCombo.Visible = lblComboTotal.Visible = ckbCombo.Checked;

            // The sale price is locked while the product is a combo, since refreshTotalCombo fills
            // it from the combo's minimum price.
            txtVenda1.Enabled = !ckbCombo.Checked;
        }

        private void lblCor_Click(object sender, EventArgs e)
        {
            // The Click event arrives here as MouseEventArgs; a right click restores the default
            // colour and any other button opens the colour picker.
            if (((MouseEventArgs)e).Button == MouseButtons.Right)
                lblCor.BackColor = BLL.util.getColorDefault();
            else
            {
                ColorDialog colorDialog = new ColorDialog();

                if (colorDialog.ShowDialog() == DialogResult.OK)
                    lblCor.BackColor = colorDialog.Color;
            }
        }

        private void LblCor_BackColorChanged(object sender, EventArgs e)
        {
            // Picks black or white text from the chosen background colour so the label stays
            // readable.
            lblCor.ForeColor = (CustomControls.Util.getPretoOuBranco(lblCor.BackColor) ? System.Drawing.Color.Black : System.Drawing.Color.White);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components only on an explicit dispose, not during
            // finalization.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }
    }
}
