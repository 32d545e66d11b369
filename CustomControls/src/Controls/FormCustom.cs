using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// Base of the application's forms: clearing of the entry fields (inicializaForm), rounded
    /// window (RoundedBorder), gradient background in the configured PDV colours
    /// (setDegradeConfig), sizing helpers (setWidth, setSizeFromControls), grid navigation from
    /// other controls (DataGridUpDown) and a control to focus once the form is shown
    /// (objControlFocus).
    /// </summary>
    public class FormCustom : Form
    {
        private const int diametroBorda = 30;

        /// <summary>
        /// Control that takes the focus after the Shown handlers have run (one time).
        /// </summary>
        protected Control objControlFocus;

        private bool bordaArredondada;
        private bool degrade;
        private Image imagemDegrade;

        private Control containerPendente;
        private bool centralizaPendente;
        private int margemLarguraPendente, margemAlturaPendente;

        /// <summary>
        /// Empties the entry fields of the whole form: text boxes (also masked) cleared, check
        /// boxes unchecked, combo boxes back to their first item, bound grids unbound. Lists and
        /// trees keep their items. Forms set their own defaults after calling it.
        /// </summary>
        protected virtual void inicializaForm()
        {
            limpaControles(this);
        }

        private void limpaControles(Control container)
        {
            foreach (Control c in container.Controls)
            {
                if (c is TextBoxBase)
                    ((TextBoxBase)c).Clear();
                else if (c is CheckBox)
                    ((CheckBox)c).Checked = false;
                else if (c is ComboBox)
                {
                    ComboBox combo = (ComboBox)c;
                    // An empty combo would throw on index 0.
                    if (combo.Items.Count > 0)
                        combo.SelectedIndex = 0;
                }
                else if (c is DataGridView)
                {
                    DataGridView grade = (DataGridView)c;
                    if (grade.DataSource != null)
                        grade.DataSource = null;
                }
                else if (c.HasChildren)
                    limpaControles(c);
            }
        }

        /// <summary>
        /// Gives the window round corners, kept when the size changes.
        /// </summary>
        protected void RoundedBorder()
        {
            bordaArredondada = true;
            DesenhoControles.aplicaRegiao(this, diametroBorda);
        }

        /// <summary>
        /// Paints the background with the gradient of Configuracao.pdvCor1 to pdvCor2 over the
        /// form's bounds (the same picture Util.getBitmap gives to controls that imitate the form
        /// behind them), redrawn when the size changes.
        /// </summary>
        protected void setDegradeConfig()
        {
            degrade = true;
            desenhaDegrade();
        }

        private void desenhaDegrade()
        {
            if (Width <= 0 || Height <= 0)
                return;
            Image antiga = imagemDegrade;
            imagemDegrade = Util.getBitmap(Configuracao.pdvCor1, Configuracao.pdvCor2, Bounds);
            BackgroundImage = imagemDegrade;
            if (antiga != null)
                antiga.Dispose();
        }

        /// <summary>
        /// Sets the form's width (at most the screen's working width) and centres it again
        /// horizontally on its screen.
        /// </summary>
        protected void setWidth(int width)
        {
            Rectangle tela = Screen.FromControl(this).WorkingArea;
            Width = Math.Min(width, tela.Width);
            Left = tela.Left + (tela.Width - Width) / 2;
        }

        /// <summary>
        /// Resizes the form to the visible controls of container: width = rightmost edge +
        /// margemLargura, height = lowest edge + margemAltura (the margins cover the container's
        /// offset in the form and the window frame). centraliza re-centres the form on its
        /// screen. While container is not shown (e.g. during Load) the resize waits until it is.
        /// </summary>
        protected void setSizeFromControls(Control container, bool centraliza, int margemLargura, int margemAltura)
        {
            if (!container.Visible)
            {
                if (containerPendente != null)
                    containerPendente.VisibleChanged -= containerPendente_VisibleChanged;
                containerPendente = container;
                centralizaPendente = centraliza;
                margemLarguraPendente = margemLargura;
                margemAlturaPendente = margemAltura;
                container.VisibleChanged += containerPendente_VisibleChanged;
                return;
            }

            int direita = 0, baixo = 0;
            foreach (Control c in container.Controls)
            {
                if (!c.Visible)
                    continue;
                direita = Math.Max(direita, c.Right);
                baixo = Math.Max(baixo, c.Bottom);
            }
            if (direita == 0 && baixo == 0)
                return;

            Size = new Size(direita + margemLargura, baixo + margemAltura);
            if (centraliza)
            {
                Rectangle tela = Screen.FromControl(this).WorkingArea;
                Location = new Point(tela.Left + (tela.Width - Width) / 2, tela.Top + (tela.Height - Height) / 2);
            }
        }

        private void containerPendente_VisibleChanged(object sender, EventArgs e)
        {
            Control container = (Control)sender;
            if (!container.Visible)
                return;
            container.VisibleChanged -= containerPendente_VisibleChanged;
            if (container == containerPendente)
                containerPendente = null;
            setSizeFromControls(container, centralizaPendente, margemLarguraPendente, margemAlturaPendente);
        }

        /// <summary>
        /// Up/Down pressed in another control (e.g. a filter box, through the form's KeyDown) move
        /// the grid's current row by one. The key is then marked handled. When the grid has the
        /// focus it moves by itself and nothing is done here.
        /// </summary>
        protected void DataGridUpDown(KeyEventArgs e, DataGridView dgv)
        {
            if (dgv == null || dgv.Focused || dgv.Rows.Count == 0)
                return;
            int passo;
            if (e.KeyCode == Keys.Up)
                passo = -1;
            else if (e.KeyCode == Keys.Down)
                passo = 1;
            else
                return;

            int atual = dgv.CurrentCell != null ? dgv.CurrentCell.RowIndex : -1;
            int linha = atual < 0 ? 0 : atual + passo;
            // Skips hidden rows in the direction of the move.
            while (linha >= 0 && linha < dgv.Rows.Count && !dgv.Rows[linha].Visible)
                linha += passo;
            e.Handled = e.SuppressKeyPress = true;
            if (linha < 0 || linha >= dgv.Rows.Count)
                return;

            DataGridViewCell celula = null;
            foreach (DataGridViewCell c in dgv.Rows[linha].Cells)
            {
                if (c.Visible)
                {
                    celula = c;
                    break;
                }
            }
            if (celula == null)
                return;
            dgv.ClearSelection();
            dgv.CurrentCell = celula;
            dgv.Rows[linha].Selected = true;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (objControlFocus != null)
            {
                Control c = objControlFocus;
                objControlFocus = null;
                if (c.CanFocus)
                    c.Focus();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (bordaArredondada)
                DesenhoControles.aplicaRegiao(this, diametroBorda);
            if (degrade)
                desenhaDegrade();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing && imagemDegrade != null)
            {
                imagemDegrade.Dispose();
                imagemDegrade = null;
            }
        }
    }
}
