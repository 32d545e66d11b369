/*
 * Edits one question: its text, its minimum and maximum answer count, its repeat flag and a grid
 * of answers. The question comes from the database by the searched id, or from the object the
 * caller passes in. Load fills the controls through exibe. Ending an edit of a product cell looks
 * the product up, copies its name and four prices into the row and keeps it in the row's Tag.
 * Gravar checks the fields, rebuilds the answer list from the rows and saves it. The static
 * helpers read gravada and objPergunta after the dialog closes, before the form is disposed.
 */
using AcessoBD;
using BLL;
using CustomControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telas
{
    /// <summary>
    /// Product question register: the question, how many answers the customer picks (minimum and
    /// maximum, repeated or not) and its answers, each a free name or a product, with the price
    /// of each of the four price tables. Opened from the Perguntas list of frmRetaguarda (Stt 1
    /// edits the question whose id is Codigo_pesquisado, any other value starts a new one) and
    /// from the product form through getPerguntaNova and getPerguntaEdit.
    /// </summary>
    public class frmPergunta : FormCustom
    {
        /// <summary>
        /// The question on screen; null means a new one until Gravar creates it and stores it here.
        /// </summary>
        private pergunta objPergunta;

        /// <summary>
        /// Opened by the product form: the question comes from the caller, not from clsParametros
        /// (which then holds the product being edited).
        /// </summary>
        private bool avulsa;

        /// <summary>
        /// Set only at the end of a successful Gravar, so leaving through Sair or the close box
        /// makes the static helpers return null.
        /// </summary>
        private bool gravada;

        private IContainer components = null;

        private ToolStrip tlsMenu;

        private ToolStripButton btnSair;

        private ToolStripSeparator toolStripSeparator1;

        private ToolStripButton btnGravar;

        private Label label1;

        private Label label2;

        private Label label3;

        private Label label4;

        private Label label5;

        private Label lblCodigo;

        private TextBoxCustom txtDescricao;

        private TextBoxCustom txtQtdMin;

        private TextBoxCustom txtQtdMax;

        private CheckBox ckbRepetir;

        private DataGridView dtgRespostas;

        private DataGridViewTextBoxColumn colProduto;

        private DataGridViewTextBoxColumn colNome;

        private DataGridViewTextBoxColumn colDescricao;

        private DataGridViewTextBoxColumn colValor;

        private DataGridViewTextBoxColumn colValor2;

        private DataGridViewTextBoxColumn colValor3;

        private DataGridViewTextBoxColumn colValor4;

        public frmPergunta()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null question here still means a new one; avulsa stops Load from reading
        /// clsParametros.
        /// </summary>
        private frmPergunta(pergunta objPergunta) : this()
        {
            this.objPergunta = objPergunta;
            this.avulsa = true;
        }

        /// <summary>
        /// Opens the form for a new question and returns it once saved; null when the user leaves
        /// without saving.
        /// </summary>
        public static pergunta getPerguntaNova()
        {
            using (frmPergunta frm = new frmPergunta(null))
            {
                frm.ShowDialog();
                // Both fields are read while the form still exists, inside the using block.
                return frm.gravada ? frm.objPergunta : null;
            }
        }

        /// <summary>
        /// Opens the form on the given question; a save writes it to the database and into the
        /// given object. Returns the question when saved, null otherwise.
        /// </summary>
        public static pergunta getPerguntaEdit(pergunta objPergunta)
        {
            using (frmPergunta frm = new frmPergunta(objPergunta))
            {
                frm.ShowDialog();
                // Gravar reuses objPergunta, so a save changes the caller's object in place and
                // returns that same reference.
                return frm.gravada ? frm.objPergunta : null;
            }
        }

        private void frmPergunta_Load(object sender, EventArgs e)
        {
            try
            {
                // Only Stt 1 reads from the database; any other value, or a question passed in by
                // the caller, goes straight to exibe.
                if (!avulsa && clsParametros.Stt == 1)
                {
                    objPergunta = perguntasDAO.retornaPergunta(clsParametros.Codigo_pesquisado);
                    if (objPergunta == null)
                    {
                        MessageBox.Show("Pergunta não encontrada!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // Closing inside Load still needs the return, otherwise exibe would run on
                        // a null question and show the form as new.
                        Close();
                        return;
                    }
                }
                exibe();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        private void exibe()
        {
            // Cleared first so calling exibe again does not duplicate rows.
            dtgRespostas.Rows.Clear();
            if (objPergunta == null)
            {
                // These defaults of 0 and 1 already pass Gravar's checks.
                lblCodigo.Text = "Nova";
                txtQtdMin.Text = "0";
                txtQtdMax.Text = "1";
                return;
            }

            lblCodigo.Text = objPergunta.Id.ToString();
            txtDescricao.Text = objPergunta.Descricao;
            txtQtdMin.Text = objPergunta.Qtd_min.ToString();
            txtQtdMax.Text = objPergunta.Qtd_max.ToString();
            ckbRepetir.Checked = objPergunta.Repetir_resposta;
            foreach (pergunta_resposta r in objPergunta.Respostas)
            {
                int i = dtgRespostas.Rows.Add(new object[] { r.Cod_Prod, r.Nome, r.Descricao, r.Valor, r.Valor2, r.Valor3, r.Valor4 });
                // Rows of product answers keep the product in Tag and lock their name cell.
                setProdutoLinha(dtgRespostas.Rows[i], r.ObjProduto);
            }
        }

        /// <summary>
        /// Links the row to a product (its name then comes from the product) or unlinks it.
        /// </summary>
        private void setProdutoLinha(DataGridViewRow row, produto objProd)
        {
            row.Tag = objProd;
            // The lock only blocks typing; Gravar still saves whatever is in the name cell.
            row.Cells[colNome.Index].ReadOnly = objProd != null;
        }

        private void dtgRespostas_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Only edits of the product column trigger a lookup; the header row (index -1) is
            // ignored.
            if (e.ColumnIndex != colProduto.Index || e.RowIndex < 0)
                return;
            DataGridViewRow row = dtgRespostas.Rows[e.RowIndex];
            string codigo = Convert.ToString(row.Cells[colProduto.Index].Value).Trim();
            produto atual = row.Tag as produto;
            // Clearing the code only unlinks the row; the name and prices stay, so the row becomes
            // a free answer with that name.
            if (codigo == string.Empty)
            {
                setProdutoLinha(row, null);
                return;
            }
            // Re-confirming the linked code skips the lookup, so prices the user changed by hand
            // are not overwritten. The match is on text, so "0012" against product 12 still
            // triggers a lookup.
            if (atual != null && atual.Cod_prod.ToString() == codigo)
                return;
            try
            {
                produto objProd = produtoDAO.retornaProduto(codigo);
                if (objProd == null)
                {
                    // An unknown code puts back the previous code, or empty, and leaves the row's
                    // link as it was.
                    row.Cells[colProduto.Index].Value = atual == null ? string.Empty : atual.Cod_prod.ToString();
                    MessageBox.Show("Produto " + codigo + " não encontrado!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // A product answer starts with the product's name and its four prices.
                row.Cells[colProduto.Index].Value = objProd.Cod_prod.ToString();
                row.Cells[colNome.Index].Value = objProd.Desc_final_prod;
                row.Cells[colValor.Index].Value = objProd.Preco_vnd_prod;
                row.Cells[colValor2.Index].Value = objProd.Preco_vnd2_prod;
                row.Cells[colValor3.Index].Value = objProd.Preco_vnd3_prod;
                row.Cells[colValor4.Index].Value = objProd.Preco_vnd4_prod;
                setProdutoLinha(row, objProd);
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// Raised when a cell's typed value fails to convert, for example letters in a decimal
        /// column; Cancel rejects the value instead of letting the grid handle the error itself.
        /// </summary>
        private void dtgRespostas_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show("Valor inválido!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            e.Cancel = true;
        }

        /// <summary>
        /// Cells committed through the grid already hold decimals; an empty cell or untyped text is
        /// parsed, and a failed parse yields 0, so a blank price is saved as 0.
        /// </summary>
        private static decimal valorCelula(DataGridViewCell cell)
        {
            decimal valor;
            if (cell.Value is decimal)
                return (decimal)cell.Value;
            decimal.TryParse(Convert.ToString(cell.Value), out valor);
            return valor;
        }

        /// <summary>
        /// Saves the question and its answers (rows with neither name nor product are left out)
        /// through perguntasDAO.save; a new question gets its id. Throws with the reason when a
        /// field is invalid.
        /// </summary>
        public void Gravar()
        {
            // The checks run in order and the first failure throws before anything is built or
            // saved.
            string descricao = txtDescricao.Text.Trim();
            if (descricao == string.Empty)
                throw new Exception("Informe a descrição da pergunta!");
            int qtdMin, qtdMax;
            if (!int.TryParse(txtQtdMin.Text.Trim(), out qtdMin) || qtdMin < 0)
                throw new Exception("Quantidade mínima inválida!");
            // For example, min 0 with max 1 passes, min 2 with max 1 fails, and max 0 always
            // fails.
            if (!int.TryParse(txtQtdMax.Text.Trim(), out qtdMax) || qtdMax < 1 || qtdMax < qtdMin)
                throw new Exception("Quantidade máxima inválida! Deve ser ao menos 1 e não menor que a mínima.");

            List<pergunta_resposta> respostas = new List<pergunta_resposta>();
            foreach (DataGridViewRow row in dtgRespostas.Rows)
            {
                // Skips the grid's empty entry row at the bottom.
                if (row.IsNewRow)
                    continue;
                produto objProd = row.Tag as produto;
                string nome = Convert.ToString(row.Cells[colNome.Index].Value).Trim();
                // A linked row with a blank name is still kept; only a row with neither name nor
                // product is dropped.
                if (objProd == null && nome == string.Empty)
                    continue;
                pergunta_resposta r = new pergunta_resposta();
                r.ObjProduto = objProd;
                r.Nome = nome;
                // The product is carried through ObjProduto; Cod_Prod is not set here.
                r.Descricao = Convert.ToString(row.Cells[colDescricao.Index].Value).Trim();
                r.Valor = valorCelula(row.Cells[colValor.Index]);
                r.Valor2 = valorCelula(row.Cells[colValor2.Index]);
                r.Valor3 = valorCelula(row.Cells[colValor3.Index]);
                r.Valor4 = valorCelula(row.Cells[colValor4.Index]);
                respostas.Add(r);
            }
            if (respostas.Count == 0)
                throw new Exception("Informe ao menos uma resposta!");

            // Reusing the loaded object keeps its Id, so an existing question keeps its identity.
            pergunta p = objPergunta ?? new pergunta();
            p.Descricao = descricao;
            p.Qtd_min = qtdMin;
            p.Qtd_max = qtdMax;
            p.Repetir_resposta = ckbRepetir.Checked;
            // The whole answer list is replaced, so answers removed from the grid are absent from
            // what is saved.
            p.Respostas = respostas;

            perguntasDAO.save(p);

            // Stored so a new question's object, with the id given by save, is what the static
            // helpers return.
            objPergunta = p;
            gravada = true;
            lblCodigo.Text = p.Id.ToString();
        }

        private void btnGravar_Click(object sender, EventArgs e)
        {
            try
            {
                // Commits the cell still being edited, so its value, and any product lookup it
                // triggers, reach Gravar.
                dtgRespostas.EndEdit();
                Gravar();
                MessageBox.Show("Pergunta gravada com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The form closes only after a successful save; on an error it stays open with the
                // user's input intact.
                Close();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        private void btnSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// ValueType makes the grid convert typed text to that type, which is where DataError comes
        /// from. Decimal columns also show two decimals, right-aligned.
        /// </summary>
        private DataGridViewTextBoxColumn coluna(string name, string header, int width, Type tipo)
        {
            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
            col.Name = name;
            col.HeaderText = header;
            col.Width = width;
            col.ValueType = tipo;
            if (tipo == typeof(decimal))
            {
                col.DefaultCellStyle.Format = "0.00";
                col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            }
            return col;
        }

        /// <summary>
        /// The columns are built through coluna before being added to the grid, so each one already
        /// has its type and format.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlsMenu = new ToolStrip();
            this.btnSair = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.btnGravar = new ToolStripButton();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.lblCodigo = new Label();
            this.txtDescricao = new TextBoxCustom();
            this.txtQtdMin = new TextBoxCustom();
            this.txtQtdMax = new TextBoxCustom();
            this.ckbRepetir = new CheckBox();
            this.dtgRespostas = new DataGridView();
            this.colProduto = coluna("colProduto", "Produto", 70, typeof(string));
            this.colNome = coluna("colNome", "Nome", 200, typeof(string));
            this.colDescricao = coluna("colDescricao", "Descrição", 170, typeof(string));
            this.colValor = coluna("colValor", "Valor", 70, typeof(decimal));
            this.colValor2 = coluna("colValor2", "Valor 2", 70, typeof(decimal));
            this.colValor3 = coluna("colValor3", "Valor 3", 70, typeof(decimal));
            this.colValor4 = coluna("colValor4", "Valor 4", 70, typeof(decimal));
            this.tlsMenu.SuspendLayout();
            ((ISupportInitialize)this.dtgRespostas).BeginInit();
            this.SuspendLayout();
            this.tlsMenu.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMenu.Items.AddRange(new ToolStripItem[3]
            {
                this.btnSair,
                this.toolStripSeparator1,
                this.btnGravar
            });
            this.tlsMenu.Location = new Point(0, 0);
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.Size = new Size(790, 40);
            this.tlsMenu.TabIndex = 10;
            this.btnSair.Name = "btnSair";
            this.btnSair.Overflow = ToolStripItemOverflow.Never;
            this.btnSair.Size = new Size(52, 37);
            this.btnSair.Text = "&Sair";
            this.btnSair.Click += new EventHandler(btnSair_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 40);
            this.btnGravar.Name = "btnGravar";
            this.btnGravar.Size = new Size(52, 37);
            this.btnGravar.Text = "&Gravar";
            this.btnGravar.Click += new EventHandler(btnGravar_Click);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 58);
            this.label1.Name = "label1";
            this.label1.Text = "Código:";
            this.lblCodigo.AutoSize = true;
            this.lblCodigo.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold);
            this.lblCodigo.Location = new Point(110, 57);
            this.lblCodigo.Name = "lblCodigo";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 88);
            this.label2.Name = "label2";
            this.label2.Text = "Pergunta:";
            this.txtDescricao.Location = new Point(110, 85);
            this.txtDescricao.MaxLength = 200;
            this.txtDescricao.Name = "txtDescricao";
            this.txtDescricao.Size = new Size(450, 20);
            this.txtDescricao.TabIndex = 0;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 118);
            this.label3.Name = "label3";
            this.label3.Text = "Qtd. mínima:";
            this.txtQtdMin.Location = new Point(110, 115);
            this.txtQtdMin.Name = "txtQtdMin";
            this.txtQtdMin.Size = new Size(50, 20);
            this.txtQtdMin.TabIndex = 1;
            this.txtQtdMin.TextAlign = HorizontalAlignment.Right;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(180, 118);
            this.label4.Name = "label4";
            this.label4.Text = "Qtd. máxima:";
            this.txtQtdMax.Location = new Point(260, 115);
            this.txtQtdMax.Name = "txtQtdMax";
            this.txtQtdMax.Size = new Size(50, 20);
            this.txtQtdMax.TabIndex = 2;
            this.txtQtdMax.TextAlign = HorizontalAlignment.Right;
            this.ckbRepetir.AutoSize = true;
            this.ckbRepetir.Location = new Point(340, 117);
            this.ckbRepetir.Name = "ckbRepetir";
            this.ckbRepetir.TabIndex = 3;
            this.ckbRepetir.Text = "Permite repetir a resposta";
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 148);
            this.label5.Name = "label5";
            this.label5.Text = "Respostas (informe o nome ou o código do produto):";
            this.dtgRespostas.AllowUserToAddRows = true;
            this.dtgRespostas.AllowUserToDeleteRows = true;
            this.dtgRespostas.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dtgRespostas.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtgRespostas.Columns.AddRange(new DataGridViewColumn[]
            {
                this.colProduto,
                this.colNome,
                this.colDescricao,
                this.colValor,
                this.colValor2,
                this.colValor3,
                this.colValor4
            });
            this.dtgRespostas.Location = new Point(12, 168);
            this.dtgRespostas.Name = "dtgRespostas";
            this.dtgRespostas.RowHeadersWidth = 25;
            this.dtgRespostas.Size = new Size(766, 280);
            this.dtgRespostas.TabIndex = 4;
            this.dtgRespostas.CellEndEdit += new DataGridViewCellEventHandler(dtgRespostas_CellEndEdit);
            this.dtgRespostas.DataError += new DataGridViewDataErrorEventHandler(dtgRespostas_DataError);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(790, 460);
            this.Controls.Add(this.dtgRespostas);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.ckbRepetir);
            this.Controls.Add(this.txtQtdMax);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtQtdMin);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtDescricao);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblCodigo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tlsMenu);
            this.Name = "frmPergunta";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Pergunta - Weltalor";
            this.Load += new EventHandler(frmPergunta_Load);
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            ((ISupportInitialize)this.dtgRespostas).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
