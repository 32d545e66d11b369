/*
 * Edits one product group in a tree of groups. On Load it reads the group when editing, fills the
 * parent combo and the add-on list from grupoDAO.getTree, then copies the group into the fields.
 * objGrupo stays null for a new group, while objProdAncora and foto hold the anchor product and
 * photo bytes until Gravar copies them into the group. Gravar validates the fields, sets the
 * parent, inserts a new group before updating it, and rewrites subgroup paths when the group's
 * path has changed.
 */
using AcessoBD;
using BLL;
using CustomControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Telas
{
    /// <summary>
    /// Product group register, opened from the Grupo list of frmRetaguarda: Stt 1 edits the
    /// group whose id is Codigo_pesquisado, any other value starts a new group.
    /// </summary>
    public class frmGrupo : FormCustom
    {
        /// <summary>
        /// A group in the parent combo and in the add-on list, indented by its depth in the tree.
        /// </summary>
        private class ItemGrupo
        {
            /// <summary>
            /// Null only for the "(nenhum)" entry of the parent combo.
            /// </summary>
            public grupo Grupo;
            public string Texto;

            public override string ToString()
            {
                return Texto;
            }
        }

        /// <summary>
        /// Null until a new group is saved; Gravar then sets it, so a second save updates instead
        /// of inserting.
        /// </summary>
        private grupo objGrupo;

        /// <summary>
        /// The product found for the anchor box, kept in step with txtProdAncora by setProdAncora
        /// and buscaProdAncora.
        /// </summary>
        private produto objProdAncora;

        /// <summary>
        /// Bytes of the photo currently shown, or null for none; Gravar writes them to the group as
        /// they are.
        /// </summary>
        private byte[] foto;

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

        private Label label6;

        private Label label7;

        private Label label8;

        private Label lblCodigo;

        private TextBoxCustom txtNome;

        private ComboBoxCustom cbPai;

        private TextBoxCustom txtOrdem;

        private Label lblCor;

        private CheckBox ckbAndroid;

        private CheckBox ckbCategoria;

        private CheckBox ckbRodizio;

        private TextBoxCustom txtProdAncora;

        private Label lblProdAncora;

        private TextBoxCustom txtRemoveProd;

        private CheckedListBox clbGruposAdd;

        private PictureBox pictureFoto;

        private Button btnFotoArq;

        private Button btnFotoLimpa;

        public frmGrupo()
        {
            InitializeComponent();
            // An existing group replaces this colour in exibe.
            lblCor.BackColor = util.getColorDefault();
        }

        private void frmGrupo_Load(object sender, EventArgs e)
        {
            try
            {
                if (clsParametros.Stt == 1)
                {
                    objGrupo = grupoDAO.retornaGrupo(clsParametros.Codigo_pesquisado);
                    if (objGrupo == null)
                    {
                        MessageBox.Show("Grupo não encontrado!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // The return keeps carregaGrupos and exibe from running on a form that is
                        // closing.
                        Close();
                        return;
                    }
                }
                // Must run before exibe, which selects the parent and checks add-on items among
                // the items loaded here.
                carregaGrupos();
                exibe();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// Fills the parent combo with every group except this one and its subgroups (a group
        /// cannot move under itself), and the add-on list with the groups that are not
        /// categories, the only ones the touch screen looks add-ons up in.
        /// </summary>
        private void carregaGrupos()
        {
            // Clearing first lets the lists be rebuilt without duplicating items.
            cbPai.Items.Clear();
            clbGruposAdd.Items.Clear();
            cbPai.Items.Add(new ItemGrupo { Grupo = null, Texto = "(nenhum)" });
            foreach (grupo g in grupoDAO.getTree())
                adicionaGrupo(g, 0);
            // A new group starts with no parent, at the root of the tree.
            cbPai.SelectedIndex = 0;
        }

        private void adicionaGrupo(grupo g, int nivel)
        {
            // The return comes before the recursion, so skipping the edited group also skips all
            // its subgroups.
            if (objGrupo != null && g.Id == objGrupo.Id)
                return;
            // Depth 2 puts 8 spaces before the name.
            ItemGrupo item = new ItemGrupo { Grupo = g, Texto = new string(' ', nivel * 4) + g.Nome };
            cbPai.Items.Add(item);
            // Categories are left out of the add-on list, but their children are still visited, so
            // a non-category under a category is listed.
            if (!g.Categoria)
                clbGruposAdd.Items.Add(new ItemGrupo { Grupo = g, Texto = g.Nome });
            foreach (grupo filho in g.ObjFilhos)
                adicionaGrupo(filho, nivel + 1);
        }

        private void exibe()
        {
            if (objGrupo == null)
            {
                lblCodigo.Text = "Novo";
                // A new group starts with Android and Categoria checked and the other fields
                // blank.
                ckbAndroid.Checked = ckbCategoria.Checked = true;
                return;
            }

            lblCodigo.Text = objGrupo.Id.ToString();
            txtNome.Text = objGrupo.Nome;
            txtOrdem.Text = objGrupo.Ordem.ToString();
            lblCor.BackColor = util.getColor(objGrupo.Cor, util.getColorDefault());
            ckbAndroid.Checked = objGrupo.Android;
            ckbCategoria.Checked = objGrupo.Categoria;
            ckbRodizio.Checked = objGrupo.Rodizio;
            txtRemoveProd.Text = objGrupo.Remove_prod;
            setProdAncora(objGrupo.ObjProdAncora);
            foto = objGrupo.Foto;
            pictureFoto.BackgroundImage = util.byteArrayToImage(foto);

            // The parent is the last id of the path: "3/7/" splits to {"3","7",""}.
            string[] path = objGrupo.Path.Trim('/').Split('/');
            int idPai;
            // A root group's path trims to an empty string, which splits to {""}; TryParse fails
            // and the combo stays on "(nenhum)", as it also does when the parent id is not in the
            // combo.
            if (int.TryParse(path[path.Length - 1], out idPai))
            {
                foreach (ItemGrupo item in cbPai.Items)
                    if (item.Grupo != null && item.Grupo.Id == idPai)
                        cbPai.SelectedItem = item;
            }

            // Ids are separated by '|': "4|9" checks groups 4 and 9; a null value becomes {""},
            // which leaves every item unchecked.
            List<string> adicionais = (objGrupo.Grupos_add ?? string.Empty).Split('|').ToList();
            for (int i = 0; i < clbGruposAdd.Items.Count; i++)
                clbGruposAdd.SetItemChecked(i, adicionais.Contains(((ItemGrupo)clbGruposAdd.Items[i]).Grupo.Id.ToString()));
        }

        private void setProdAncora(produto objProd)
        {
            objProdAncora = objProd;
            txtProdAncora.Text = objProd == null ? string.Empty : objProd.Cod_prod.ToString();
            lblProdAncora.Text = objProd == null ? string.Empty : objProd.Desc_final_prod;
        }

        private void txtProdAncora_Leave(object sender, EventArgs e)
        {
            try
            {
                // If the code is not found, the message is shown and the box keeps the unknown
                // code, so the next Gravar looks it up again and throws.
                buscaProdAncora();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(ex);
            }
        }

        /// <summary>
        /// Reads the anchor product typed in its box (code or auxiliary code); an empty box means
        /// no anchor product.
        /// </summary>
        private void buscaProdAncora()
        {
            string codigo = txtProdAncora.Text.Trim();
            if (codigo == string.Empty)
            {
                setProdAncora(null);
                return;
            }
            // Retyping the current anchor's code skips the database read.
            if (objProdAncora != null && objProdAncora.Cod_prod.ToString() == codigo)
                return;
            produto objProd = produtoDAO.retornaProduto(codigo);
            if (objProd == null)
            {
                // The old anchor is cleared before the throw so it is not saved under a code that
                // was not found.
                lblProdAncora.Text = string.Empty;
                objProdAncora = null;
                throw new Exception("Produto âncora " + codigo + " não encontrado!");
            }
            setProdAncora(objProd);
        }

        /// <summary>
        /// Saves the group from the fields: a new group is inserted and then written in full
        /// (anchor product and photo), an existing one is updated. A group moved to another
        /// parent takes its subgroups along. Throws with the reason when a field is invalid.
        /// </summary>
        public void Gravar()
        {
            string nome = txtNome.Text.Trim();
            if (nome == string.Empty)
                throw new Exception("Informe o nome do grupo!");
            int ordem = 0;
            // An empty box means order 0; any other non-integer text stops the save.
            if (txtOrdem.Text.Trim() != string.Empty && !int.TryParse(txtOrdem.Text.Trim(), out ordem))
                throw new Exception("Ordem inválida!");
            // Read again so a code typed without leaving the box still counts; an unknown code
            // throws before anything is written.
            buscaProdAncora();

            grupo g = objGrupo ?? new grupo(nome);
            // Stored paths start with '/', the loaded ones were trimmed by the grupo constructor.
            string pathAntigo = objGrupo == null ? null : "/" + objGrupo.Path.TrimStart('/');

            g.Nome = nome;
            g.Ordem = ordem;
            g.Cor = util.ColorToInt(lblCor.BackColor);
            g.Android = ckbAndroid.Checked;
            g.Categoria = ckbCategoria.Checked;
            g.Rodizio = ckbRodizio.Checked;
            g.Remove_prod = txtRemoveProd.Text;
            // Checked groups 4 and 9 give "4|9"; none checked gives an empty string.
            g.Grupos_add = string.Join("|", clbGruposAdd.CheckedItems.Cast<ItemGrupo>().Select(i => i.Grupo.Id.ToString()));
            g.ObjProdAncora = objProdAncora;
            g.Foto = foto;
            ItemGrupo pai = cbPai.SelectedItem as ItemGrupo;
            // "(nenhum)" passes null; the path comparison below reads g.Path after this call.
            g.setPai(pai == null ? null : pai.Grupo);

            // Id 0 marks a group not yet in the database; Update then runs in both cases and
            // writes every field.
            if (g.Id == 0)
                grupoDAO.InsertPadrao(g);
            grupoDAO.Update(g);
            // pathAntigo is null for a new group, so subgroups are rewritten only when an existing
            // group's path changed.
            if (pathAntigo != null && pathAntigo != g.Path)
                grupoDAO.AlteraPathSubgrupos(g, pathAntigo);

            objGrupo = g;
            lblCodigo.Text = g.Id.ToString();
        }

        private void btnGravar_Click(object sender, EventArgs e)
        {
            try
            {
                Gravar();
                MessageBox.Show("Grupo gravado com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The form closes only after a successful save; on an exception it stays open with
                // the typed data.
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

        private void lblCor_Click(object sender, EventArgs e)
        {
            // A right click goes back to the default colour, any other click opens the picker.
            MouseEventArgs me = e as MouseEventArgs;
            if (me != null && me.Button == MouseButtons.Right)
                lblCor.BackColor = util.getColorDefault();
            else
            {
                using (ColorDialog colorDialog = new ColorDialog { Color = lblCor.BackColor })
                {
                    if (colorDialog.ShowDialog() == DialogResult.OK)
                        lblCor.BackColor = colorDialog.Color;
                }
            }
        }

        private void lblCor_BackColorChanged(object sender, EventArgs e)
        {
            // Text is black when getPretoOuBranco returns true for the background, white
            // otherwise.
            lblCor.ForeColor = Util.getPretoOuBranco(lblCor.BackColor) ? Color.Black : Color.White;
        }

        private void btnFotoArq_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog1 = new OpenFileDialog())
            {
                openFileDialog1.Filter = "Image files (*.jpg, *.jpeg, *.jpe, *.jfif, *.png) | *.jpg; *.jpeg; *.jpe; *.jfif; *.png";
                if (openFileDialog1.ShowDialog() != DialogResult.OK)
                    return;
                try
                {
                    byte[] bytes = File.ReadAllBytes(openFileDialog1.FileName);
                    pictureFoto.BackgroundImage = util.byteArrayToImage(bytes);
                    // foto is set only after the read and the preview succeed, so an exception
                    // leaves the previous photo in place.
                    foto = bytes;
                }
                catch (Exception ex)
                {
                    MessageBoxHelper.Show(ex);
                }
            }
        }

        private void btnFotoLimpa_Click(object sender, EventArgs e)
        {
            // With foto null, the next Gravar saves the group without a photo.
            foto = null;
            pictureFoto.BackgroundImage = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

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
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.lblCodigo = new Label();
            this.txtNome = new TextBoxCustom();
            this.cbPai = new ComboBoxCustom();
            this.txtOrdem = new TextBoxCustom();
            this.lblCor = new Label();
            this.ckbAndroid = new CheckBox();
            this.ckbCategoria = new CheckBox();
            this.ckbRodizio = new CheckBox();
            this.txtProdAncora = new TextBoxCustom();
            this.lblProdAncora = new Label();
            this.txtRemoveProd = new TextBoxCustom();
            this.clbGruposAdd = new CheckedListBox();
            this.pictureFoto = new PictureBox();
            this.btnFotoArq = new Button();
            this.btnFotoLimpa = new Button();
            this.tlsMenu.SuspendLayout();
            ((ISupportInitialize)this.pictureFoto).BeginInit();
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
            this.tlsMenu.Size = new Size(640, 40);
            this.tlsMenu.TabIndex = 20;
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
            this.lblCodigo.Location = new Point(130, 57);
            this.lblCodigo.Name = "lblCodigo";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 88);
            this.label2.Name = "label2";
            this.label2.Text = "Nome:";
            this.txtNome.Location = new Point(130, 85);
            this.txtNome.MaxLength = 60;
            this.txtNome.Name = "txtNome";
            this.txtNome.Size = new Size(260, 20);
            this.txtNome.TabIndex = 0;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 118);
            this.label3.Name = "label3";
            this.label3.Text = "Grupo pai:";
            this.cbPai.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbPai.Location = new Point(130, 115);
            this.cbPai.Name = "cbPai";
            this.cbPai.Size = new Size(260, 21);
            this.cbPai.TabIndex = 1;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 148);
            this.label4.Name = "label4";
            this.label4.Text = "Ordem:";
            this.txtOrdem.Location = new Point(130, 145);
            this.txtOrdem.Name = "txtOrdem";
            this.txtOrdem.Size = new Size(60, 20);
            this.txtOrdem.TabIndex = 2;
            this.lblCor.BorderStyle = BorderStyle.FixedSingle;
            this.lblCor.Location = new Point(210, 144);
            this.lblCor.Name = "lblCor";
            this.lblCor.Size = new Size(180, 22);
            this.lblCor.Text = "Cor";
            this.lblCor.TextAlign = ContentAlignment.MiddleCenter;
            this.lblCor.Click += new EventHandler(lblCor_Click);
            this.lblCor.BackColorChanged += new EventHandler(lblCor_BackColorChanged);
            this.ckbAndroid.AutoSize = true;
            this.ckbAndroid.Location = new Point(130, 175);
            this.ckbAndroid.Name = "ckbAndroid";
            this.ckbAndroid.TabIndex = 3;
            this.ckbAndroid.Text = "Android";
            this.ckbCategoria.AutoSize = true;
            this.ckbCategoria.Location = new Point(215, 175);
            this.ckbCategoria.Name = "ckbCategoria";
            this.ckbCategoria.TabIndex = 4;
            this.ckbCategoria.Text = "Categoria";
            this.ckbRodizio.AutoSize = true;
            this.ckbRodizio.Location = new Point(310, 175);
            this.ckbRodizio.Name = "ckbRodizio";
            this.ckbRodizio.TabIndex = 5;
            this.ckbRodizio.Text = "Rodízio";
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 208);
            this.label5.Name = "label5";
            this.label5.Text = "Produto âncora:";
            this.txtProdAncora.Location = new Point(130, 205);
            this.txtProdAncora.Name = "txtProdAncora";
            this.txtProdAncora.Size = new Size(80, 20);
            this.txtProdAncora.TabIndex = 6;
            this.txtProdAncora.Leave += new EventHandler(txtProdAncora_Leave);
            this.lblProdAncora.Location = new Point(215, 208);
            this.lblProdAncora.Name = "lblProdAncora";
            this.lblProdAncora.Size = new Size(400, 18);
            this.label6.AutoSize = true;
            this.label6.Location = new Point(12, 238);
            this.label6.Name = "label6";
            this.label6.Text = "Remover do nome:";
            this.txtRemoveProd.Location = new Point(130, 235);
            this.txtRemoveProd.Name = "txtRemoveProd";
            this.txtRemoveProd.Size = new Size(260, 20);
            this.txtRemoveProd.TabIndex = 7;
            this.label7.AutoSize = true;
            this.label7.Location = new Point(12, 268);
            this.label7.Name = "label7";
            this.label7.Text = "Grupos adicionais:";
            this.clbGruposAdd.CheckOnClick = true;
            this.clbGruposAdd.Location = new Point(130, 265);
            this.clbGruposAdd.Name = "clbGruposAdd";
            this.clbGruposAdd.Size = new Size(260, 154);
            this.clbGruposAdd.TabIndex = 8;
            this.label8.AutoSize = true;
            this.label8.Location = new Point(420, 58);
            this.label8.Name = "label8";
            this.label8.Text = "Foto:";
            this.pictureFoto.BackgroundImageLayout = ImageLayout.Zoom;
            this.pictureFoto.BorderStyle = BorderStyle.Fixed3D;
            this.pictureFoto.Location = new Point(420, 80);
            this.pictureFoto.Name = "pictureFoto";
            this.pictureFoto.Size = new Size(195, 110);
            this.btnFotoArq.Location = new Point(420, 195);
            this.btnFotoArq.Name = "btnFotoArq";
            this.btnFotoArq.Size = new Size(95, 23);
            this.btnFotoArq.TabIndex = 9;
            this.btnFotoArq.Text = "Arquivo...";
            this.btnFotoArq.Click += new EventHandler(btnFotoArq_Click);
            this.btnFotoLimpa.Location = new Point(520, 195);
            this.btnFotoLimpa.Name = "btnFotoLimpa";
            this.btnFotoLimpa.Size = new Size(95, 23);
            this.btnFotoLimpa.TabIndex = 10;
            this.btnFotoLimpa.Text = "Remover";
            this.btnFotoLimpa.Click += new EventHandler(btnFotoLimpa_Click);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(640, 435);
            this.Controls.Add(this.btnFotoLimpa);
            this.Controls.Add(this.btnFotoArq);
            this.Controls.Add(this.pictureFoto);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.clbGruposAdd);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtRemoveProd);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lblProdAncora);
            this.Controls.Add(this.txtProdAncora);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.ckbRodizio);
            this.Controls.Add(this.ckbCategoria);
            this.Controls.Add(this.ckbAndroid);
            this.Controls.Add(this.lblCor);
            this.Controls.Add(this.txtOrdem);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbPai);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtNome);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblCodigo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tlsMenu);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmGrupo";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Grupo - Weltalor";
            this.Load += new EventHandler(frmGrupo_Load);
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            ((ISupportInitialize)this.pictureFoto).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
