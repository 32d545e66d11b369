/*
 * Lets the user link the lines of an incoming supplier invoice to products and set each line's
 * units-per-package factor before they are written to the database. The constructor keeps one
 * representative line per packaging code that still needs attention, and shows each in its own
 * grid row; the row's hidden item cell holds the line object itself. Grid edits and toolbar
 * buttons change those objects and redraw their rows. Confirm saves new or changed products and
 * packaging links, then copies each factor and product back to every original line with the same
 * packaging code. F2 in the code column closes the form after setting a shared search state; the
 * Load handler consumes that state.
 */
using AcessoBD;
using BLL;
using CustomControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Telas {
    public partial class frmEntradaNotaFiscalQtd : CustomControls.FormCustom {
        /// <summary>
        /// Set to true only when the form closes through Confirm or through F2 on the code column.
        /// </summary>
        public static bool continua = false;
        /// <summary>
        /// Codes returned by each packaging-link insert during Confirm, exposed through CodigosEmb.
        /// </summary>
        List<int> codigosEmb = new List<int>();
        /// <summary>
        /// Lines already saved by Confirm, so a retry after a failed save skips them.
        /// </summary>
        List<NFeEntradaItem> itensGravados = new List<NFeEntradaItem>();
        public List<int> CodigosEmb { get => codigosEmb; set => codigosEmb = value; }
        cliente objForn;
        List<NFeEntradaItem> objList, objListAll;
        /// <summary>
        /// Group list bound to the grid's group column and searched by Id when a group is picked.
        /// </summary>
        List<grupo> grupos = new List<grupo>();

        public frmEntradaNotaFiscalQtd(List<NFeEntradaItem> Itens, cliente objForn) {
            InitializeComponent();

            BindingSource bs = new BindingSource();
            bs.DataSource = grupoDAO.retornaGrupos();
            cbGrupos.ComboBox.DataSource = bs.DataSource;
            cbGrupos.ComboBox.DisplayMember = "Nome";
            cbGrupos.ComboBox.ValueMember = "Id";
            cbGrupos.ComboBox.SelectedIndexChanged += Grupo_SelectedIndexChanged;

            grupos = grupoDAO.retornaGrupos();
            BindingSource bsGrupo = new BindingSource();
            bsGrupo.DataSource = grupos;
            colGrupo.DataSource = bsGrupo.DataSource;
            colGrupo.DisplayMember = "Nome";
            colGrupo.ValueMember = "Id";

            colICMS.DataSource = Configuracao.getICMS_CST();
            colICMS.ValueMember = "cst";

            this.objForn = objForn;
            objListAll = Itens;
            // Keeps only lines without a factor, without a product, or flagged SempreVincula, and
            // only the first of each packaging code, so duplicates share one row.
            objList = (from x in Itens where x.QPorEmbalagem == 0 || x.ObjProduto == null || x.SempreVincula
                                group x by x.CEmbalagemSistema into g
                                select g.First()).ToList();
            for (int i = 0; i < objList.Count; i++) {
                NFeEntradaItem item = objList[i];
                // The factor starts as taxable quantity over commercial quantity: 24 tax units
                // over 2 boxes gives 12 per box.
                item.QPorEmbalagem = item.QTrib / item.QCom;

                if (item.ObjProduto == null) {
                    setProduto(item, null);
                }

                dtgItens.Rows.Add();
                refreshRowDtg(i, item);
            }
        }

        private void Grupo_SelectedIndexChanged(object sender, EventArgs e) {
            // Guards against the event firing before the constructor has built the line list.
            if (objList == null) {
                return;
            }
            grupo grp = (grupo)cbGrupos.ComboBox.SelectedItem;
            foreach (DataGridViewRow row in dtgItens.Rows) {
                // Only lines marked for automatic registration follow the toolbar group; linked
                // existing products keep their own group.
                if (getItem(row.Index).CadastroAutomatico) {
                    getItem(row.Index).ObjProduto.ObjGrupo = grupos.Find(g => g.Id.ToString() == grp.Id.ToString());
                    row.Cells[colGrupo.Index].Value = grp.Id;
                }
            }
        }

        /// <summary>
        /// Row indexes line up with objList indexes because the constructor adds rows in list
        /// order.
        /// </summary>
        private NFeEntradaItem getItem(int row) {
            return (NFeEntradaItem)dtgItens.Rows[row].Cells[colItem.Index].Value;
        }

        private void frmAjustaQtdNFe_KeyDown(object sender, KeyEventArgs e) {
            // Column 2 is the code column; F2 there records a product search and closes the form.
            if (dtgItens.CurrentCell.ColumnIndex == 2 && e.KeyCode == Keys.F2) {
                clsParametros.Efetuando_psq = clsParametros.Pesquisando.ProdutoEspecifico;

                // Commits the cell being typed so its value is not lost on close.
                if (dtgItens.CurrentCell.IsInEditMode) {
                    dtgItens.EndEdit();
                }

                continua = true;
                this.Close();
            }
        }

        private void frmAjustaQtdNFe_Load(object sender, EventArgs e) {
            // When a product search was recorded, applies the searched code to the current cell,
            // then moves to the next row's code cell, or back to the first row when on the last.
            if (clsParametros.Efetuando_psq == clsParametros.Pesquisando.ProdutoEspecifico) {
                setProdutoDtg(dtgItens.CurrentCell.RowIndex, dtgItens.CurrentCell.ColumnIndex, clsParametros.Codigo_pesquisado.ToString());
                if (dtgItens.CurrentRow.Index < dtgItens.Rows.Count - 1) {
                    dtgItens.CurrentCell = dtgItens[colProduto.Index, dtgItens.CurrentRow.Index + 1];
                } else {
                    dtgItens.CurrentCell = dtgItens[colQtdComprada.Index, 0];
                }
            } else {
                dtgItens.CurrentCell = dtgItens[colProduto.Index, 0];
            }

            // Resetting the shared state keeps a later Load from reapplying the same code.
            clsParametros.Efetuando_psq = clsParametros.Pesquisando.Nada;
        }

        /// <summary>
        /// With a product, links it to the line. With null, a line not already in automatic mode
        /// becomes a draft built from the supplier description, the toolbar group, the supplier,
        /// the unit price and the default fiscal data, with the invoice EAN as auxiliary code when
        /// it is positive.
        /// </summary>
        private void setProduto(NFeEntradaItem i, produto p) {
            if (p == null) {
                if (!i.CadastroAutomatico) {
                    // Null turns the line to automatic registration with a blank draft product.
                    i.ObjProduto = null;
                    i.ObjProduto.setCadastraNFe(i.XProd, (grupo)cbGrupos.ComboBox.SelectedItem,
                        objForn, i.VUnCom, getFiscoPadrao(i));

                    if (i.getENAProd() > 0) {
                        i.ObjProduto.Cod_aux = i.getENAProd().ToString();
                    }
                }
            } else {
                i.ObjProduto = p;
            }
        }

        private void setProdutoDtg(int row, int column, string value) {
            NFeEntradaItem item = getItem(row);
            // Lines already linked to packaging are refused here; only their quantities stay
            // editable.
            if (item.Cadastrado) {
                MessageBoxHelper.ShowAviso("Produto já está vinculado, altera a \r\n\"QTD dentro de UMA embalagem\" ou a \r\n\"QTD Entrada Estoque\".");
                return;
            }

            if (column == colProduto.Index || column == colCodAux.Index) {
                // A code typed in either code column is looked up; no match sends the line to the
                // draft path.
                setProduto(item, produtoDAO.retornaProduto(value));
            }
            // For draft products the typed value becomes the code: only a positive whole number is
            // accepted in the code column, while the auxiliary column takes any text.
            if (item.CadastroAutomatico) {
                if (column == colProduto.Index) {
                    long cod;
                    if (long.TryParse(value, out cod) && cod > 0) {
                        item.ObjProduto.Cod_prod = cod;
                    }
                } else if (column == colCodAux.Index) {
                    item.ObjProduto.Cod_aux = value;
                }
            }

            if (column == colGrupo.Index) {
                item.ObjProduto.ObjGrupo = grupos.Find(g => g.Id.ToString() == value);
            } else if (column == colCFOP.Index) {
                item.ObjProduto.ObjFisco.Cfop_estadual = value;
            } else if (column == colICMS.Index) {
                item.ObjProduto.ObjFisco.ObjICMS.CST = value;
            }

            refreshRowDtg(row, item);
        }

        /// <summary>
        /// Rewrites every cell from the line, so the line must already carry a product with group
        /// and fiscal data.
        /// </summary>
        private void refreshRowDtg(int row, NFeEntradaItem item) {
            dtgItens.Rows[row].Cells[colCodEmb.Index].Value = item.CEmbalagemSistema;
            dtgItens.Rows[row].Cells[colDescForn.Index].Value = item.XProd;
            dtgItens.Rows[row].Cells[colProduto.Index].Value = item.getCodigo();
            dtgItens.Rows[row].Cells[colCodAux.Index].Value = item.getCodAux();
            dtgItens.Rows[row].Cells[colDescProd.Index].Value = item.getDescricao();
            dtgItens.Rows[row].Cells[colQtdComprada.Index].Value = item.QCom;
            dtgItens.Rows[row].Cells[colUnForn.Index].Value = item.UCom;
            dtgItens.Rows[row].Cells[colQtd.Index].Value = item.QPorEmbalagem;
            dtgItens.Rows[row].Cells[colQtdEntrada.Index].Value = item.QFinal;
            dtgItens.Rows[row].Cells[colUnEntrada.Index].Value = item.getUnidade();
            dtgItens.Rows[row].Cells[colItem.Index].Value = item;
            dtgItens.Rows[row].Cells[colGrupo.Index].Value = item.ObjProduto.ObjGrupo.Id;
            dtgItens.Rows[row].Cells[colCFOP.Index].Value = item.ObjProduto.ObjFisco.Cfop_estadual;
            dtgItens.Rows[row].Cells[colICMS.Index].Value = item.ObjProduto.ObjFisco.ObjICMS.CST;
        }

        private void btnConfirma_Click(object sender, EventArgs e) {
            try {
                // Ends any open edit so its CellEndEdit handling runs before saving.
                dtgItens.EndEdit();

                List<NFeEntradaItem> lEdit = (from i in objList where !itensGravados.Contains(i) select i).ToList();

                //Id automatico
                long[] idList = lEdit.Count > 0 ? produtoDAO.proximoCodigo(lEdit.Count, true) : new long[0];
                int cont = 0;

                while (lEdit.Count > 0) {
                    NFeEntradaItem item = lEdit[0];

                    if (item.CadastroAutomatico) {
                        // A draft with a code typed by the user keeps it; only a zero code takes a
                        // reserved one.
                        if (item.ObjProduto.Cod_prod == 0) {
                            item.ObjProduto.Cod_prod = idList[cont];
                        }
                        if (item.ObjProduto.getCadastroValido()) {
                            item.ObjProduto.Desc_final_prod = item.ObjProduto.Desc_prod;
                            produtoDAO.Insert(item.ObjProduto, frmLogin.ObjUltimoCliente);
                        } else {
                            // A draft that fails validation stops the loop; lines saved before it
                            // stay in itensGravados and the error is shown by the catch below.
                            throw new Exception(item.ObjProduto.getMensagemCadastroInvalido());
                        }
                    } else {
                        produtoDAO.Update(item.ObjProduto);
                    }

                    // Only lines not yet tied to packaging get a new packaging record.
                    if (!item.Cadastrado) {
                        codigosEmb.Add(embalagemCompraDAO.Insert(item, objForn));
                    }
                    itensGravados.Add(item);
                    lEdit.RemoveAt(0);
                    cont++;
                }
                // Runs after every line is saved, over all draft products in the list.
                produtoDAO.UpdateAlqNCM((from i in objList
                                         where i.CadastroAutomatico
                                         select i.ObjProduto).ToList());


                // Propagates the chosen factor and product to every invoice line sharing the
                // packaging code, including the ones hidden from the grid.
                foreach (var itemAll in objListAll) {
                    foreach (var item in objList) {
                        if (itemAll.CEmbalagemSistema == item.CEmbalagemSistema) {
                            itemAll.QPorEmbalagem = item.QPorEmbalagem;
                            itemAll.ObjProduto = item.ObjProduto;
                        }
                    }
                }


                clsParametros.Pesquisando_produto_especifico = false;
                clsParametros.Efetuando_psq = clsParametros.Pesquisando.Nada;
                continua = true;
                this.Close();
            } catch (Exception erro) {
                MessageBox.Show(erro.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sends only draft products to the bulk-edit dialog, then redraws all rows from the line
        /// objects.
        /// </summary>
        private void btnEditar_Click(object sender, EventArgs e) {
            List<produto> lProd = new List<produto>();
            foreach (var item in objList) {
                if (item.CadastroAutomatico) {
                    lProd.Add(item.ObjProduto);
                }
            }
            frmProdutoAltMassa frmProdutoAltMassa = new frmProdutoAltMassa(lProd);
            frmProdutoAltMassa.ShowDialog();

            for (int i = 0; i < objList.Count; i++) {
                NFeEntradaItem item = objList[i];
                refreshRowDtg(i, item);
            }
        }

        private void dtgItens_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
            // Reads the current cell, not the cell named by the event arguments.
            if (dtgItens.CurrentCell.Value != null) {
                if (e.ColumnIndex == colProduto.Index || e.ColumnIndex == colCodAux.Index
                    || e.ColumnIndex == colGrupo.Index || e.ColumnIndex == colCFOP.Index || e.ColumnIndex == colICMS.Index) {
                    setProdutoDtg(e.RowIndex, e.ColumnIndex, dtgItens.CurrentCell.Value.ToString());
                } else if (e.ColumnIndex == colQtd.Index) {
                    NFeEntradaItem item = getItem(e.RowIndex);
                    decimal temp;
                    // Only a positive number is taken as factor; otherwise the cell is put back to
                    // the previous factor.
                    if (decimal.TryParse(dtgItens.CurrentCell.Value.ToString(), out temp) && temp > 0) {
                        item.QPorEmbalagem = temp;
                    }
                    dtgItens.CurrentRow.Cells[colQtd.Index].Value = item.QPorEmbalagem;
                    dtgItens.CurrentRow.Cells[colQtdEntrada.Index].Value = item.QFinal;
                } else if (e.ColumnIndex == colQtdEntrada.Index) {
                    NFeEntradaItem item = getItem(e.RowIndex);
                    decimal temp;
                    if (decimal.TryParse(dtgItens.CurrentCell.Value.ToString(), out temp) && temp > 0) {
                        // An entered stock total becomes a factor by dividing by the purchased
                        // quantity: 30 over 2 boxes gives 15.
                        item.QPorEmbalagem = temp / item.QCom;
                    }
                    dtgItens.CurrentRow.Cells[colQtd.Index].Value = item.QPorEmbalagem;
                    dtgItens.CurrentRow.Cells[colQtdEntrada.Index].Value = item.QFinal;
                }
            }
        }

        private void btnProxProd_Click(object sender, EventArgs e) {
            foreach (DataGridViewCell cell in dtgItens.SelectedCells) {
                if (cell.ColumnIndex == colProduto.Index) {
                    NFeEntradaItem item = getItem(cell.RowIndex);
                    // Turns each selected line into a draft and clears its code, so Confirm
                    // assigns a reserved one.
                    setProduto(item, null);
                    item.ObjProduto.Cod_prod = 0;
                    dtgItens.Rows[cell.RowIndex].Cells[colProduto.Index].Value = item.getCodigo();
                    dtgItens.Rows[cell.RowIndex].Cells[colCodAux.Index].Value = item.getCodAux();
                    dtgItens.Rows[cell.RowIndex].Cells[colDescProd.Index].Value = item.getDescricao();
                }
            }
        }

        private void btnEANNota_Click(object sender, EventArgs e) {
            foreach (DataGridViewCell cell in dtgItens.SelectedCells) {
                NFeEntradaItem item = getItem(cell.RowIndex);
                long eans = item.getENAProd();
                if (eans > 0) {
                    // Puts the invoice EAN in the chosen code column and clears it from the other
                    // column when it was there, so the same EAN is not in both.
                    if (cell.ColumnIndex == colProduto.Index) {
                        item.ObjProduto.Cod_prod = eans;
                        if (item.ObjProduto.Cod_aux == eans.ToString()) {
                            item.ObjProduto.Cod_aux = string.Empty;
                        }

                    } else if (cell.ColumnIndex == colCodAux.Index) {
                        item.ObjProduto.Cod_aux = eans.ToString();
                        if (item.ObjProduto.Cod_prod == eans) {
                            item.ObjProduto.Cod_prod = 0;
                        }
                    }
                }

                // Code cells are rewritten even when there is no EAN or the column is neither code
                // column.
                dtgItens.Rows[cell.RowIndex].Cells[colProduto.Index].Value = item.getCodigo();
                dtgItens.Rows[cell.RowIndex].Cells[colCodAux.Index].Value = item.getCodAux();
            }
        }

        public fisco getFiscoPadrao(NFeEntradaItem item) {
            // CST is 102 under Simples Nacional and 00 otherwise.
            string cst = Configuracao.objUser.getSimplesNacional() ? "102" : "00";
            // A supplier CFOP starting with 54 or 64 selects CFOP 5405 and CST 500 or 60; any
            // other gives 5102. For example 6403 with Simples Nacional gives 5405 and CST 500.
            bool devolvido = item.Cfop.StartsWith("54") || item.Cfop.StartsWith("64");
            string cfopEstadual = devolvido ? "5405" : "5102";
            if (devolvido) {
                cst = Configuracao.objUser.getSimplesNacional() ? "500" : "60";
            }
            // Takes the NCM from the invoice line and the IPI, PIS and COFINS codes and rates from
            // the configuration.
            return new fisco(item.Ncm, "0", "0", "0", cst, string.Empty, string.Empty, string.Empty, string.Empty,
                Configuracao.nfeIpiCST, Configuracao.nfeIpiAlq.ToString(), Configuracao.nfePisCST, Configuracao.nfePisAlq.ToString(), Configuracao.nfeCofinsCST, Configuracao.nfeCofinsAlq.ToString(),
                cfopEstadual, "", "", "", "", "");
        }
    }
}
