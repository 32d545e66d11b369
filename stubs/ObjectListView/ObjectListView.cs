// Stand-in for the ObjectListView library (BrightIdeasSoftware): a Details ListView whose rows
// are model objects. Cells take their text from the columns' aspects, are drawn by the list
// itself (owner draw), and the decorations set in FormatCell are drawn over each row after its
// cells.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public class ObjectListView : ListView, ISupportInitialize
    {
        private readonly List<OLVColumn> allColumns = new List<OLVColumn>();
        // Rows in virtual mode only. Otherwise each row's model is held by its item, so clearing
        // Items also empties Objects.
        private List<object> linhasVirtuais = new List<object>();
        private readonly Dictionary<int, OLVListItem> itensVirtuais = new Dictionary<int, OLVListItem>();
        private ImageList imagensAltura;
        private int rowHeight = -1;
        private bool iniciando;
        private bool selecaoPendente;
        // Mono's ListView keeps no selection before its handle exists (a list on a tab page not
        // shown yet): the selected row is kept here and applied once the handle is created.
        private int selecaoSemJanela = -1;

        public ObjectListView()
        {
            View = View.Details;
            FullRowSelect = true;
            OwnerDraw = true;
            DoubleBuffered = true;
        }

        #region Propriedades

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<OLVColumn> AllColumns
        {
            get { return allColumns; }
        }

        public bool UseAlternatingBackColors { get; set; }

        /// <summary>
        /// Background of the odd rows when UseAlternatingBackColors is on.
        /// </summary>
        public Color AlternateRowBackColor { get; set; } = Color.Empty;

        /// <summary>
        /// Kept as the designer sets it; cells of this list are not edited in place.
        /// </summary>
        public bool CellEditUseWholeCell { get; set; }

        /// <summary>
        /// FormatCell is raised only while this is on.
        /// </summary>
        public bool UseCellFormatEvents { get; set; }

        public Color SelectedBackColor { get; set; } = Color.Empty;
        public Color SelectedForeColor { get; set; } = Color.Empty;
        public Color UnfocusedSelectedBackColor { get; set; } = Color.Empty;
        public Color UnfocusedSelectedForeColor { get; set; } = Color.Empty;

        /// <summary>
        /// Kept as the designer sets it; the cells of this list show no images.
        /// </summary>
        public bool ShowImagesOnSubItems { get; set; }

        /// <summary>
        /// Kept as the designer sets it; cell decorations are drawn either way, and this list has
        /// no other overlays.
        /// </summary>
        public bool UseOverlays { get; set; } = true;

        /// <summary>
        /// Height of every row in pixels (up to 256); -1 keeps the height the font gives.
        /// </summary>
        public int RowHeight
        {
            get { return rowHeight; }
            set
            {
                rowHeight = value;
                // The ListView takes its row height from the small image list.
                if (value > 0)
                {
                    imagensAltura = new ImageList { ImageSize = new Size(1, Math.Min(value, 256)) };
                    SmallImageList = imagensAltura;
                }
                else if (imagensAltura != null)
                {
                    SmallImageList = null;
                    imagensAltura = null;
                }
            }
        }

        public event EventHandler<FormatCellEventArgs> FormatCell;

        /// <summary>
        /// Raised once after the selection settles, however many rows changed state.
        /// </summary>
        public event EventHandler SelectionChanged;

        #endregion

        #region Objetos

        /// <summary>
        /// The model objects of the rows, in row order.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual IEnumerable Objects
        {
            get
            {
                if (VirtualMode)
                    return new List<object>(linhasVirtuais);
                return Items.Cast<ListViewItem>().OfType<OLVListItem>().Select(i => i.RowObject).ToList();
            }
        }

        /// <summary>
        /// Replaces every row by one row per object; the selection is cleared.
        /// </summary>
        public virtual void SetObjects(IEnumerable objects)
        {
            mostraLinhas(objects == null ? new List<object>() : objects.Cast<object>().ToList());
        }

        public void AddObject(object modelObject)
        {
            AddObjects(new object[] { modelObject });
        }

        /// <summary>
        /// Appends one row per object after the existing rows.
        /// </summary>
        public virtual void AddObjects(ICollection modelObjects)
        {
            if (modelObjects == null)
                return;

            if (VirtualMode)
            {
                linhasVirtuais.AddRange(modelObjects.Cast<object>());
                atualizaVirtual();
                return;
            }

            BeginUpdate();
            Items.AddRange(modelObjects.Cast<object>().Select(criaItem).ToArray());
            EndUpdate();
            // Every row is formatted again, as row indexes are part of the format events.
            formataLinhas();
        }

        /// <summary>
        /// Reads the object's aspects again and redraws its row.
        /// </summary>
        public void RefreshObject(object modelObject)
        {
            int i = indiceDe(modelObject);
            if (i < 0)
                return;

            if (VirtualMode)
            {
                itensVirtuais.Remove(i);
                RedrawItems(i, i, false);
                return;
            }

            OLVListItem item = (OLVListItem)Items[i];
            preencheItem(item);
            formataLinha(item, i);
            Invalidate(GetItemRect(i));
        }

        public void EnsureModelVisible(object modelObject)
        {
            int i = indiceDe(modelObject);
            if (i >= 0)
                EnsureVisible(i);
        }

        /// <summary>
        /// Index of the first selected row, or -1; setting it selects that single row.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            get { return !IsHandleCreated ? selecaoSemJanela : SelectedIndices.Count > 0 ? SelectedIndices[0] : -1; }
            set
            {
                // The row that already is the only selection stays selected: nothing changes and
                // SelectionChanged is not raised (a handler that selects its own row would loop).
                bool linha = value >= 0 && value < numeroLinhas;
                if (!IsHandleCreated)
                {
                    if (selecaoSemJanela != (linha ? value : -1))
                    {
                        selecaoSemJanela = linha ? value : -1;
                        OnSelectedIndexChanged(EventArgs.Empty);
                    }
                    return;
                }
                if (SelectedIndices.Count == (linha ? 1 : 0) && (!linha || SelectedIndices[0] == value))
                    return;
                SelectedIndices.Clear();
                if (linha)
                {
                    Items[value].Selected = true;
                    Items[value].Focused = true;
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OLVListItem SelectedItem
        {
            get
            {
                int i = SelectedIndex;
                return i < 0 ? null : Items[i] as OLVListItem;
            }
        }

        /// <summary>
        /// Model of the selected row, or null; setting an object that has no row clears the
        /// selection.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedObject
        {
            get
            {
                int i = SelectedIndex;
                return i < 0 ? null : modeloDaLinha(i);
            }
            set { SelectedIndex = value == null ? -1 : indiceDe(value); }
        }

        #endregion

        #region Linhas

        private int numeroLinhas
        {
            get { return VirtualMode ? VirtualListSize : Items.Count; }
        }

        protected object modeloDaLinha(int i)
        {
            if (VirtualMode)
                return linhasVirtuais[i];
            OLVListItem item = Items[i] as OLVListItem;
            return item == null ? null : item.RowObject;
        }

        protected int indiceDe(object modelo)
        {
            if (modelo == null)
                return -1;
            if (VirtualMode)
                return linhasVirtuais.IndexOf(modelo);
            for (int i = 0; i < Items.Count; i++)
            {
                OLVListItem item = Items[i] as OLVListItem;
                if (item != null && Equals(item.RowObject, modelo))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Shows exactly these models, in this order.
        /// </summary>
        protected void mostraLinhas(IList<object> linhas)
        {
            selecaoSemJanela = -1;
            if (VirtualMode)
            {
                linhasVirtuais = new List<object>(linhas);
                atualizaVirtual();
                return;
            }

            BeginUpdate();
            Items.Clear();
            Items.AddRange(linhas.Select(criaItem).ToArray());
            EndUpdate();
            formataLinhas();
        }

        private void atualizaVirtual()
        {
            itensVirtuais.Clear();
            SelectedIndices.Clear();
            VirtualListSize = linhasVirtuais.Count;
            Invalidate();
        }

        protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
        {
            OLVListItem item;
            if (!itensVirtuais.TryGetValue(e.ItemIndex, out item))
            {
                item = criaItem(linhasVirtuais[e.ItemIndex]);
                formataLinha(item, e.ItemIndex);
                itensVirtuais[e.ItemIndex] = item;
            }
            e.Item = item;
            base.OnRetrieveVirtualItem(e);
        }

        private OLVListItem criaItem(object modelo)
        {
            OLVListItem item = new OLVListItem(modelo);
            item.dono = this;
            preencheItem(item);
            return item;
        }

        /// <summary>
        /// One cell per column, holding the aspect value and its text.
        /// </summary>
        private void preencheItem(OLVListItem item)
        {
            ListViewItem.ListViewSubItem[] celulas = new ListViewItem.ListViewSubItem[Math.Max(Columns.Count, 1)];
            for (int c = 0; c < celulas.Length; c++)
            {
                OLVColumn coluna = c < Columns.Count ? Columns[c] as OLVColumn : null;
                object valor = coluna == null ? null : coluna.valor(item.RowObject);
                string texto = coluna == null ? (c == 0 && item.RowObject != null ? item.RowObject.ToString() : string.Empty) : coluna.texto(valor);
                celulas[c] = new OLVListSubItem(valor, texto, c);
            }
            item.SubItems.Clear();
            // Mono keeps the item's own first cell after Clear; it is replaced in place.
            if (item.SubItems.Count > 0)
            {
                item.SubItems[0] = celulas[0];
                item.SubItems.AddRange(celulas.Skip(1).ToArray());
            }
            else
                item.SubItems.AddRange(celulas);
        }

        private void formataLinhas()
        {
            if (iniciando)
                return;
            if (VirtualMode)
            {
                // Virtual rows are formatted as the list asks for them.
                itensVirtuais.Clear();
                Invalidate();
                return;
            }
            for (int i = 0; i < Items.Count; i++)
            {
                OLVListItem item = Items[i] as OLVListItem;
                if (item != null)
                    formataLinha(item, i);
            }
        }

        /// <summary>
        /// Decorations are dropped and FormatCell is raised for every cell, so the handlers set
        /// them again for the row's current index.
        /// </summary>
        private void formataLinha(OLVListItem item, int linha)
        {
            item.linha = linha;
            for (int c = 0; c < item.SubItems.Count; c++)
            {
                OLVListSubItem celula = item.SubItems[c] as OLVListSubItem;
                if (celula == null)
                    continue;
                celula.Decoration = null;
                if (UseCellFormatEvents && FormatCell != null)
                    FormatCell(this, new FormatCellEventArgs(this, item, linha, c, c < Columns.Count ? Columns[c] as OLVColumn : null, celula));
            }
        }

        #endregion

        #region Desenho

        /// <summary>
        /// Bounds of a cell in client coordinates: the row's band cut at the column's edges.
        /// </summary>
        internal Rectangle limitesCelula(int linha, int coluna)
        {
            if (linha < 0 || linha >= numeroLinhas || coluna < 0 || coluna >= Columns.Count)
                return Rectangle.Empty;
            Rectangle r = GetItemRect(linha);
            int x = r.X;
            for (int c = 0; c < coluna; c++)
                x += Columns[c].Width;
            return new Rectangle(x, r.Y, Columns[coluna].Width, r.Height);
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            OLVColumn coluna = e.Header as OLVColumn;
            if (coluna == null || coluna.cabecalhoComoCelulas)
            {
                e.DrawDefault = true;
            }
            else
            {
                e.DrawBackground();
                using (StringFormat sf = formato(coluna.HeaderTextAlign, false))
                using (SolidBrush b = new SolidBrush(ForeColor))
                {
                    Rectangle r = e.Bounds;
                    r.Inflate(-4, 0);
                    e.Graphics.DrawString(coluna.Text, Font, b, r, sf);
                }
            }
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            // In Details view the cells are drawn one by one in OnDrawSubItem.
            if (View != View.Details)
                e.DrawDefault = true;
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            OLVListItem item = e.Item as OLVListItem;
            if (item == null)
            {
                e.DrawDefault = true;
                base.OnDrawSubItem(e);
                return;
            }

            item.dono = this;
            item.linha = e.ItemIndex;
            int coluna = e.ColumnIndex;
            Rectangle celula = limitesCelula(e.ItemIndex, coluna);
            bool selecionada = e.Item.Selected && (Focused || !HideSelection);

            Color fundo, frente;
            if (selecionada)
            {
                fundo = Focused ? cor(SelectedBackColor, SystemColors.Highlight) : cor(UnfocusedSelectedBackColor, SystemColors.Control);
                frente = Focused ? cor(SelectedForeColor, SystemColors.HighlightText) : cor(UnfocusedSelectedForeColor, SystemColors.ControlText);
            }
            else
            {
                fundo = UseAlternatingBackColors && e.ItemIndex % 2 == 1 ? cor(AlternateRowBackColor, BackColor) : BackColor;
                frente = ForeColor;
            }

            // Over a background image only selected cells are filled, so the image shows behind
            // the rest.
            if (selecionada || BackgroundImage == null)
            {
                using (SolidBrush b = new SolidBrush(fundo))
                    e.Graphics.FillRectangle(b, celula);
            }

            OLVColumn olvColuna = coluna < Columns.Count ? Columns[coluna] as OLVColumn : null;
            Rectangle area = celula;
            if (olvColuna != null && olvColuna.CellPadding.HasValue)
            {
                Rectangle p = olvColuna.CellPadding.Value;
                area = new Rectangle(area.X + p.X, area.Y + p.Y, area.Width - p.X - p.Width, area.Height - p.Y - p.Height);
            }
            area = desenhaAntesDoTexto(e.Graphics, item, coluna, area, frente);

            if (!string.IsNullOrEmpty(e.SubItem.Text) && area.Width > 0)
            {
                HorizontalAlignment alinhamento = coluna < Columns.Count ? Columns[coluna].TextAlign : HorizontalAlignment.Left;
                using (StringFormat sf = formato(alinhamento, olvColuna != null && olvColuna.WordWrap))
                using (SolidBrush b = new SolidBrush(frente))
                    e.Graphics.DrawString(e.SubItem.Text, Font, b, area, sf);
            }

            // After the row's last cell its decorations are drawn, in column order, over the whole
            // row: a decoration may paint beyond its own cell.
            if (coluna == Math.Min(Columns.Count, item.SubItems.Count) - 1)
                desenhaDecoracoes(e.Graphics, item);

            base.OnDrawSubItem(e);
        }

        /// <summary>
        /// Hook for what a cell shows before its text (the tree's indentation and glyph); returns
        /// the area left for the text.
        /// </summary>
        protected virtual Rectangle desenhaAntesDoTexto(Graphics g, OLVListItem item, int coluna, Rectangle area, Color frente)
        {
            return area;
        }

        private void desenhaDecoracoes(Graphics g, OLVListItem item)
        {
            for (int c = 0; c < item.SubItems.Count; c++)
            {
                OLVListSubItem celula = item.SubItems[c] as OLVListSubItem;
                if (celula == null || celula.Decoration == null)
                    continue;
                celula.Decoration.ListItem = item;
                celula.Decoration.SubItem = celula;
                celula.Decoration.Draw(this, g, ClientRectangle);
            }
        }

        private static Color cor(Color escolhida, Color padrao)
        {
            return escolhida.IsEmpty ? padrao : escolhida;
        }

        private static StringFormat formato(HorizontalAlignment alinhamento, bool quebraLinha)
        {
            StringFormat sf = new StringFormat();
            sf.Alignment = alinhamento == HorizontalAlignment.Right ? StringAlignment.Far : alinhamento == HorizontalAlignment.Center ? StringAlignment.Center : StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            if (!quebraLinha)
                sf.FormatFlags |= StringFormatFlags.NoWrap;
            return sf;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Selected rows change between the focused and unfocused colours.
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        #endregion

        #region Seleção

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            int linha = selecaoSemJanela;
            selecaoSemJanela = -1;
            if (linha >= 0)
                SelectedIndex = linha;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            avisaSelecao();
        }

        protected override void OnVirtualItemsSelectionRangeChanged(ListViewVirtualItemsSelectionRangeChangedEventArgs e)
        {
            base.OnVirtualItemsSelectionRangeChanged(e);
            avisaSelecao();
        }

        /// <summary>
        /// Moving the selection deselects one row and selects another; SelectionChanged is raised
        /// once, when the message loop gets to it.
        /// </summary>
        private void avisaSelecao()
        {
            if (!IsHandleCreated)
            {
                SelectionChanged?.Invoke(this, EventArgs.Empty);
                return;
            }
            if (selecaoPendente)
                return;
            selecaoPendente = true;
            BeginInvoke((MethodInvoker)delegate
            {
                selecaoPendente = false;
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            });
        }

        #endregion

        #region ISupportInitialize

        public void BeginInit()
        {
            iniciando = true;
        }

        /// <summary>
        /// Rows added while the designer code ran are formatted now.
        /// </summary>
        public void EndInit()
        {
            iniciando = false;
            formataLinhas();
        }

        #endregion
    }
}
