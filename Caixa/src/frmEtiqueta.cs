/*
 * Lets a user with the label privilege pick a label template, load a product and print labels for
 * it. When the form is shown it checks the privilege, then builds the label printer wrapper and a
 * product search bound to the product box. Typing opens that search, and its callback calls
 * carregaProduto, which stores the product in objProd and fills the description, price and expiry.
 * Printing needs objProd: the chosen template decides whether the weight comes from the scale
 * given to the constructor or a count comes from a dialog. objProd is read by setValidade and the
 * print handler, and the scale is passed in by the caller.
 */
using BLL;
using CustomControls;
using Perifericos;
using System;
using System.Windows.Forms;
using TelasComuns;
using AcessoBD;

namespace Caixa
{
    /// <summary>
    /// A borderless form with KeyPreview on, so Escape and F5 reach the form's key handler
    /// whichever control has focus.
    /// </summary>
    public class frmEtiqueta : FormCustom
    {
        /// <summary>
        /// Set only after the privilege check passes, as a copy of the logged-in user.
        /// </summary>
        cliente objFuncionario;
        /// <summary>
        /// Null until a product code loads; setValidade and the print handler both check it before
        /// use.
        /// </summary>
        produto objProd;
        /// <summary>
        /// Supplied by the caller; this form neither creates nor disposes it.
        /// </summary>
        Balanca objBalanca;
        /// <summary>
        /// Created in frmEtiqueta_Shown only when the privilege check passes; otherwise it stays
        /// null.
        /// </summary>
        ImpressoraEtiqueta objImpEtq;
        ConsProd consultaProduto;
        private System.ComponentModel.IContainer components = null;
        private Label label4;
        private Label label3;
        private Label lblTitulo;
        private ButtonPDVTouch btnImprimir;
        private ButtonPDVTouch btnFechar;
        private Label label7;
        private Label label1;
        private TextBoxDelay txtProduto;
        private TextBoxCustom txtDescricao;
        private Label label2;
        private TextBoxCustom txtTara;
        private Label label5;
        private Label label6;
        private DateTimePickerCustom dtFabricacao;
        private ListBox lstModelo;
        private Label label9;
        private Label lblFunc;
        private DateTimePickerCustom dtValidade;
        private Label label10;
        private Label lblDias;
        private Label lblPreco;

        public frmEtiqueta(Balanca objBalanca)
        {
            InitializeComponent();
            RoundedBorder();
            this.objBalanca = objBalanca;
            txtProduto.TabSend = false;
            txtProduto.setTecladoNumerico();
            txtTara.setTecladoNumerico();
            txtProduto.setTecladoDireita();
            txtTara.setTecladoDireita();

            // Production date may be set at most one day ahead of the moment the form is built.
            dtFabricacao.MaxDate = DateTime.Now.AddDays(1);
        }

        private void frmEtiqueta_Shown(object sender, EventArgs e)
        {
            // Without the label privilege the form closes as soon as it is shown, before any
            // printer or product lookup is created.
            if (frmLogin.verificarPrivilegio(privilegios.privilegiosIndex.ProdutoEtiqueta))
            {
                // Works on a clone of the logged-in user, so later changes to the shared login
                // object do not reach labels printed here.
                objFuncionario = (cliente)frmLogin.ObjCliente.Clone();
                lblFunc.Text = "Funcionário: " + objFuncionario.Cod_cli + " - " + objFuncionario.Nome_cli;
                objImpEtq = new ImpressoraEtiqueta(false);
                objImpEtq.ObjFuncionario = objFuncionario;
                // The first template is selected so that lstModelo.Text, which the print handler
                // passes to setEtiqueta, names a template whenever the list has any.
                lstModelo.Items.AddRange(objImpEtq.getEtiquetas());
                if (lstModelo.Items.Count > 0)
                {
                    lstModelo.SelectedIndex = 0;
                }
                consultaProduto = new ConsProd(txtProduto, true, null);
                consultaProduto.Callback = new Action(() =>
                {
                    // An empty selection means no product was picked from the list, so the typed
                    // text is used as the code.
                    string codigo = consultaProduto.CodigoSelecioando;
                    if (string.IsNullOrEmpty(codigo))
                    {
                        carregaProduto(txtProduto.Text);
                    }
                    else
                    {
                        carregaProduto(codigo);
                    }
                });

            }
            else
            {
                Close();
            }
        }

        private void txtTara_Leave(object sender, EventArgs e)
        {
            int tara;
            if (int.TryParse(txtTara.Text, out tara) && tara > 0)
            {
                // A whole number is read as grams: 250 becomes 0.250 and 1500 becomes 1.500. A
                // value that already has a decimal part goes to the decimal branch and keeps its
                // value.
                txtTara.Text = ((decimal)tara / 1000M).ToString("0.000");
            }
            else
            {
                decimal par;
                if (decimal.TryParse(txtTara.Text, out par) && par > 0)
                {
                    txtTara.Text = par.ToString("0.000");
                }
                else
                {
                    // Empty, zero, negative or unparsable input falls back to the same value the
                    // field starts with, so the print step always gets a positive tare.
                    txtTara.Text = "0,001";
                }
            }
        }

        void carregaProduto(string codigo)
        {
            objProd = produtoDAO.retornaProduto(codigo);
            // An unknown code clears the fields and leaves the previous product reference null, so
            // printing is refused until a valid product loads.
            if (objProd == null)
            {
                txtProduto.Clear();
                txtDescricao.Clear();
                txtProduto.Focus();
                return;
            }

            txtProduto.Text = codigo;
            txtDescricao.Text = objProd.Desc_final_prod;
            // Moves the caret to the end of the description so that typing adds to the loaded text
            // instead of replacing it.
            txtDescricao.Select(txtDescricao.Text.Length, 0);
            txtDescricao.Focus();
            // Formats the price with two decimals in the current culture, so a price of 12.5 with
            // unit KG shows as "R$ 12.50 KG" or "R$ 12,50 KG".
            lblPreco.Text = "R$ " + objProd.Preco_vnd_prod.ToString("0.00") + " " + objProd.Uni_prod;
            if (objProd.getPromocaoVenda())
            {
                // The discount goes on a second line of the same label, which is tall enough for
                // two lines.
                lblPreco.Text += "\r\nPromoção: R$ -" + objProd.Promocao_desconto.ToString("0.00");
            }
            setValidade();
        }

        private void dtFabricacao_ValueChanged(object sender, EventArgs e)
        {
            setValidade();
        }

        private void btnImprimir_Click(object sender, EventArgs e)
        {
            if (objProd == null)
            {
                ReportaUsuario.Show("Informe o produto!", String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            try
            {
                // The template is set before getPeso is asked below, and getPeso takes no
                // argument, so the mode is read after the list choice is applied.
                objImpEtq.setEtiqueta(lstModelo.Text);
                // The edited description is written into the loaded product object, so it stays
                // for later prints of the same product in this form.
                objProd.Desc_final_prod = txtDescricao.Text;

                int qtd = 1;
                decimal peso = 0;
                // The selected template decides the mode: a weighed label reads the scale and
                // prints one copy; otherwise the operator enters a count.
                if (objImpEtq.getPeso())
                {
                    peso = objBalanca.getPeso();
                }
                else
                {
                    // Cancelling this dialog returns with nothing printed, but the description
                    // edit above is already kept.
                    frmDivideConta divide = new frmDivideConta("Quantidade");
                    divide.ShowDialog();
                    if (!divide.Confirma)
                    {
                        return;
                    }
                    else
                    {
                        // A count below one is raised to one.
                        qtd = Math.Max(divide.Numero, qtd);
                    }
                }

                // Tare is parsed with the current culture; a failure here, like any from the scale
                // or printer, is shown as an error and nothing prints.
                objImpEtq.imprimir(objProd, qtd, dtFabricacao.Value, dtValidade.Value, Convert.ToDecimal(txtTara.Text), peso);
            }
            catch (Exception exx)
            {
                // The exception message becomes the detail text, so scale, printer and tare errors
                // all reach the operator the same way.
                ReportaUsuario.Show("Erro ao gerar etiqueta", exx.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnFechar_Click(object sender, EventArgs e)
        {
            Close();
        }


        /// <summary>
        /// F5 goes through PerformClick, so it runs the same product check and try block as
        /// clicking the button.
        /// </summary>
        private void frmEtiqueta_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    Close();
                    break;
                case Keys.F5:
                    btnImprimir.PerformClick();
                    break;
            }
        }


        /// <summary>
        /// Both buttons have TabStop off, so Return on the production date is the keyboard route to
        /// the print button.
        /// </summary>
        private void dtFabricacao_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btnImprimir.Focus();
            }
        }

        /// <summary>
        /// Without a loaded product this returns at once, so a production date changed before
        /// loading leaves lblDias and the expiry date as they were.
        /// </summary>
        void setValidade()
        {
            if (objProd == null)
            {
                return;
            }

            lblDias.Text = objProd.Dias_vld_prod + " dias";
            // Expiry is the production date plus the product's shelf life in days; production
            // 10/03 with 30 days gives 09/04. Runs on every production date change and after each
            // product load.
            dtValidade.Value = dtFabricacao.Value.AddDays(objProd.Dias_vld_prod);
        }

        /// <summary>
        /// The '/' in the format is replaced by the current culture's date separator, with a
        /// two-digit day and month and a four-digit year.
        /// </summary>
        string getFabricacao()
        {
            return dtFabricacao.Value.ToString("dd/MM/yyyy");
        }

        /// <summary>
        /// Return here starts the keyboard path template, product, description, tare, production
        /// date, print.
        /// </summary>
        private void lstModelo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtProduto.Focus();
            }
        }

        private void txtDescricao_KeyDown(object sender, KeyEventArgs e)
        {
            // Counts carriage returns already in the text: Return moves on to the tare only once
            // the description holds four line breaks, so it can have at most five lines; earlier
            // presses add a new line.
            if (e.KeyCode == Keys.Return && txtDescricao.Text.Length - txtDescricao.Text.Replace("\r", String.Empty).Length == 4)
            {
                // Marking the key suppressed keeps the fifth Return from adding a line before
                // focus moves to the tare.
                e.SuppressKeyPress = e.Handled = true;
                txtTara.Focus();
            }
        }

        private void txtProduto_TextChanged(object sender, EventArgs e)
        {
            // Only typing by the operator opens the search; text set by code while the box lacks
            // focus does not reopen it.
            if (txtProduto.Focused)
            {
                // Clearing the box by hand does not open the search.
                if (!String.IsNullOrEmpty(txtProduto.Text))
                {
                    // The search is filtered by the typed text with an empty first filter, and the
                    // returned instance is stored back for the next keystroke.
                    consultaProduto = ConsProd.Show(consultaProduto, pdvDAO.retornaProdutosFiltro(String.Empty, txtProduto.Text), txtProduto.Text, 0);
                }
            }
        }

        /// <summary>
        /// Disposes only the designer container; the scale and printer wrapper are not disposed
        /// here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Builds the layout: tab order runs template list 0, product 1, description 2, tare 3,
        /// production 4, expiry 5. The tare starts at "0,001", the same text txtTara_Leave falls
        /// back to. Four docked dark labels frame the form, and the product box waits 500 ms
        /// between keystrokes. Shown and KeyDown are wired at the end, so the privilege check runs
        /// on first display and not in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            label4 = new Label();
            label3 = new Label();
            lblTitulo = new Label();
            label7 = new Label();
            label1 = new Label();
            label2 = new Label();
            label5 = new Label();
            label6 = new Label();
            lstModelo = new ListBox();
            label9 = new Label();
            lblFunc = new Label();
            label10 = new Label();
            lblDias = new Label();
            dtValidade = new DateTimePickerCustom();
            dtFabricacao = new DateTimePickerCustom();
            txtTara = new TextBoxCustom();
            txtDescricao = new TextBoxCustom();
            txtProduto = new TextBoxDelay();
            btnImprimir = new ButtonPDVTouch();
            btnFechar = new ButtonPDVTouch();
            lblPreco = new Label();
            SuspendLayout();
            // 
            // label4
            // 
            label4.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            label4.Dock = DockStyle.Left;
            label4.Location = new System.Drawing.Point(0, 28);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(10, 425);
            label4.TabIndex = 95;
            // 
            // label3
            // 
            label3.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            label3.Dock = DockStyle.Right;
            label3.Location = new System.Drawing.Point(960, 28);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(10, 425);
            label3.TabIndex = 94;
            // 
            // lblTitulo
            // 
            lblTitulo.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            lblTitulo.Dock = DockStyle.Top;
            lblTitulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblTitulo.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            lblTitulo.Location = new System.Drawing.Point(0, 0);
            lblTitulo.Name = "lblTitulo";
            lblTitulo.Size = new System.Drawing.Size(970, 28);
            lblTitulo.TabIndex = 92;
            lblTitulo.Text = "Etiqueta";
            lblTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            label7.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            label7.Dock = DockStyle.Bottom;
            label7.Location = new System.Drawing.Point(0, 453);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(970, 82);
            label7.TabIndex = 93;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label1.Location = new System.Drawing.Point(314, 105);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(93, 25);
            label1.TabIndex = 98;
            label1.Text = "Produto:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label2.Location = new System.Drawing.Point(293, 152);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(114, 25);
            label2.TabIndex = 100;
            label2.Text = "Descrição:";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label5.Location = new System.Drawing.Point(345, 306);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(62, 25);
            label5.TabIndex = 102;
            label5.Text = "Tara:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label6.Location = new System.Drawing.Point(282, 355);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(125, 25);
            label6.TabIndex = 104;
            label6.Text = "Fabricação:";
            // 
            // lstModelo
            // 
            lstModelo.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lstModelo.FormattingEnabled = true;
            lstModelo.ItemHeight = 31;
            lstModelo.Location = new System.Drawing.Point(39, 97);
            lstModelo.Name = "lstModelo";
            lstModelo.Size = new System.Drawing.Size(214, 345);
            lstModelo.TabIndex = 0;
            lstModelo.KeyDown += lstModelo_KeyDown;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label9.Location = new System.Drawing.Point(34, 61);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(89, 25);
            label9.TabIndex = 113;
            label9.Text = "Modelo:";
            // 
            // lblFunc
            // 
            lblFunc.AutoSize = true;
            lblFunc.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblFunc.Location = new System.Drawing.Point(276, 61);
            lblFunc.Name = "lblFunc";
            lblFunc.Size = new System.Drawing.Size(131, 25);
            lblFunc.TabIndex = 114;
            lblFunc.Text = "Funcionário:";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label10.Location = new System.Drawing.Point(293, 402);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(114, 25);
            label10.TabIndex = 116;
            label10.Text = "Válido até:";
            // 
            // lblDias
            // 
            lblDias.AutoSize = true;
            lblDias.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblDias.Location = new System.Drawing.Point(590, 355);
            lblDias.Name = "lblDias";
            lblDias.Size = new System.Drawing.Size(73, 25);
            lblDias.TabIndex = 117;
            lblDias.Text = "0 Dias";
            // 
            // dtValidade
            // 
            dtValidade.CustomFormat = "dd/MM/yyyy";
            dtValidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dtValidade.Format = DateTimePickerFormat.Custom;
            dtValidade.Location = new System.Drawing.Point(413, 397);
            dtValidade.Name = "dtValidade";
            dtValidade.Size = new System.Drawing.Size(171, 31);
            dtValidade.TabIndex = 5;
            // 
            // dtFabricacao
            // 
            dtFabricacao.CustomFormat = "dd/MM/yyyy";
            dtFabricacao.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dtFabricacao.Format = DateTimePickerFormat.Custom;
            dtFabricacao.Location = new System.Drawing.Point(413, 350);
            dtFabricacao.Name = "dtFabricacao";
            dtFabricacao.Size = new System.Drawing.Size(171, 31);
            dtFabricacao.TabIndex = 4;
            dtFabricacao.ValueChanged += dtFabricacao_ValueChanged;
            dtFabricacao.KeyDown += dtFabricacao_KeyDown;
            // 
            // txtTara
            // 
            txtTara.Cor = true;
            txtTara.DecimalConverte = false;
            txtTara.DecimalFormat = null;
            txtTara.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtTara.Location = new System.Drawing.Point(413, 303);
            txtTara.Name = "txtTara";
            txtTara.Size = new System.Drawing.Size(100, 31);
            txtTara.TabIndex = 3;
            txtTara.TabSend = true;
            txtTara.Text = "0,001";
            txtTara.Leave += txtTara_Leave;
            // 
            // txtDescricao
            // 
            txtDescricao.Cor = true;
            txtDescricao.DecimalConverte = false;
            txtDescricao.DecimalFormat = null;
            txtDescricao.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtDescricao.Location = new System.Drawing.Point(413, 149);
            txtDescricao.Multiline = true;
            txtDescricao.Name = "txtDescricao";
            txtDescricao.Size = new System.Drawing.Size(518, 138);
            txtDescricao.TabIndex = 2;
            txtDescricao.TabSend = true;
            txtDescricao.TextAlign = HorizontalAlignment.Center;
            txtDescricao.KeyDown += txtDescricao_KeyDown;
            // 
            // txtProduto
            // 
            txtProduto.Cor = true;
            txtProduto.DecimalConverte = false;
            txtProduto.DecimalFormat = null;
            txtProduto.Delay = 500;
            txtProduto.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtProduto.Location = new System.Drawing.Point(413, 102);
            txtProduto.Name = "txtProduto";
            txtProduto.Size = new System.Drawing.Size(198, 31);
            txtProduto.TabIndex = 1;
            txtProduto.TabSend = true;
            txtProduto.TextChanged += txtProduto_TextChanged;
            // 
            // btnImprimir
            // 
            btnImprimir.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnImprimir.Arredondamento = 0;
            btnImprimir.Atalho = null;
            btnImprimir.BackColor = System.Drawing.Color.FromArgb(0, 192, 0);
            btnImprimir.Codigo = "";
            btnImprimir.EncontraFonte = false;
            btnImprimir.FlatAppearance.BorderSize = 0;
            btnImprimir.FlatStyle = FlatStyle.Flat;
            btnImprimir.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnImprimir.FontAtalho = null;
            btnImprimir.ForeColor = System.Drawing.Color.White;
            btnImprimir.Location = new System.Drawing.Point(637, 468);
            btnImprimir.Name = "btnImprimir";
            btnImprimir.Size = new System.Drawing.Size(178, 55);
            btnImprimir.TabIndex = 6;
            btnImprimir.TabStop = false;
            btnImprimir.Text = "Imprimir - F5";
            btnImprimir.UseVisualStyleBackColor = false;
            btnImprimir.Valor = null;
            btnImprimir.Click += btnImprimir_Click;
            // 
            // btnFechar
            // 
            btnFechar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnFechar.Arredondamento = 0;
            btnFechar.Atalho = null;
            btnFechar.BackColor = System.Drawing.Color.Red;
            btnFechar.Codigo = "";
            btnFechar.EncontraFonte = false;
            btnFechar.FlatAppearance.BorderSize = 0;
            btnFechar.FlatStyle = FlatStyle.Flat;
            btnFechar.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnFechar.FontAtalho = null;
            btnFechar.ForeColor = System.Drawing.Color.White;
            btnFechar.Location = new System.Drawing.Point(838, 468);
            btnFechar.Name = "btnFechar";
            btnFechar.Size = new System.Drawing.Size(120, 55);
            btnFechar.TabIndex = 7;
            btnFechar.TabStop = false;
            btnFechar.Text = "Fechar";
            btnFechar.UseVisualStyleBackColor = false;
            btnFechar.Valor = null;
            btnFechar.Click += btnFechar_Click;
            // 
            // lblPreco
            // 
            lblPreco.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblPreco.Location = new System.Drawing.Point(637, 61);
            lblPreco.Name = "lblPreco";
            lblPreco.Size = new System.Drawing.Size(294, 69);
            lblPreco.TabIndex = 118;
            lblPreco.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // frmEtiqueta
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Info;
            ClientSize = new System.Drawing.Size(970, 535);
            Controls.Add(lblPreco);
            Controls.Add(lblDias);
            Controls.Add(label10);
            Controls.Add(dtValidade);
            Controls.Add(lblFunc);
            Controls.Add(label9);
            Controls.Add(lstModelo);
            Controls.Add(dtFabricacao);
            Controls.Add(label6);
            Controls.Add(txtTara);
            Controls.Add(label5);
            Controls.Add(txtDescricao);
            Controls.Add(label2);
            Controls.Add(txtProduto);
            Controls.Add(label1);
            Controls.Add(label4);
            Controls.Add(label3);
            Controls.Add(lblTitulo);
            Controls.Add(btnImprimir);
            Controls.Add(btnFechar);
            Controls.Add(label7);
            FormBorderStyle = FormBorderStyle.None;
            KeyPreview = true;
            Name = "frmEtiqueta";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Etiqueta - Weltalor";
            Shown += frmEtiqueta_Shown;
            KeyDown += frmEtiqueta_KeyDown;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
