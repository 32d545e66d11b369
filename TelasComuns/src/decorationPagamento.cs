/*
 * Base for the payment list decorations, which lay cells out in two fixed slots: a description
 * slot starting at x=0 and a value slot after it. The slot widths are static and shared by every
 * subclass. The background uses alternating greens, and only columns 2 and 5 are drawn here.
 */
using BLL;
using BrightIdeasSoftware;
using CustomControls;
using System.Drawing;

namespace TelasComuns
{
    public class decorationPagamento : NamedDescriptionDecoration
    {
        private static float fontSize;
        private static int larguraLista;
        private static int larguraPagamentoDescricao;
        private static int larguraPagamentoValor;

        public static float FontSize
        {
            get { return fontSize; }
            set { fontSize = value; }
        }

        public static int LarguraLista
        {
            set { larguraLista = value; }
        }

        /// <summary>
        /// Set LarguraLista first. This setter derives the value width as LarguraLista minus this
        /// width (600 - 450 = 150), and a later change to LarguraLista does not update it.
        /// </summary>
        public static int LarguraPagamentoDescricao
        {
            get { return larguraPagamentoDescricao; }
            set
            {
                larguraPagamentoDescricao = value;
                larguraPagamentoValor = larguraLista - larguraPagamentoDescricao;
            }
        }

        public static Color corListaFundoPag = Color.FromArgb(184, 226, 151);
        public static Color corListaAlternadoPag = Color.FromArgb(135, 188, 94);
        public static Color corListaSelecionadoPag = Color.FromArgb(33, 75, 0);

        public static int LarguraPagamentoValor
        {
            get { return larguraPagamentoValor; }
        }

        public decorationPagamento(FormatCellEventArgs e, float fontSize)
            :base(e.RowIndex, e.ColumnIndex, e.CellValue, fontSize)
        {
            // Row colors alternate by row index here, not by a value from the model.
            idxCor = e.RowIndex;

            // The model must implement BLL.iItemPdv, or this cast throws.
            var item = (BLL.iItemPdv)e.Model;
            consulta = item.get_iItemPdv_Consulta();
        }

        public decorationPagamento(FormatCellEventArgs e)
            : this(e, fontSize)
        {
            ;
        }

        /// <summary>
        /// decorationPagamentoToten keeps the base colors. Every other subclass gets dark green
        /// when selected, light green on even rows and mid green on odd rows.
        /// </summary>
        protected override Color getBackColorItem()
        {
            if(this is decorationPagamentoToten)
            {
                return base.getBackColorItem();
            }

            if (selected)
                return corListaSelecionadoPag;
            else if (idxCor % 2 == 0)
                return corListaFundoPag;
            else
                return corListaAlternadoPag;
        }

        protected override bool noDraw()
        {
            if (c == 2 || c == 5)
                return false;
            else
                return true;
        }

        protected override Rectangle getBounds()
        {
            // The description slot is 2 pixels wider than LarguraPagamentoDescricao, so it
            // overlaps the start of the value slot.
            if (c == 2)
                return new Rectangle(0, CellBounds.Y, larguraPagamentoDescricao + 2, CellBounds.Height);
            else
                return new Rectangle(larguraPagamentoDescricao, CellBounds.Y, larguraPagamentoValor, CellBounds.Height);
        }

        protected override bool drawLine()
        {
            return false;
        }

        protected override StringFormat getStringFormat()
        {
            return new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter, Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center }; ;
        }

    }
}
