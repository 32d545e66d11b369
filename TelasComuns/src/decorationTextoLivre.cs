/*
 * Free-text payment row at the shared FontSize. Only column 2 is drawn, and it spans both payment
 * slots starting at x=0.
 */
using BLL;
using BrightIdeasSoftware;
using CustomControls;
using System.Drawing;

namespace TelasComuns
{
    public class decorationTextoLivre : decorationPagamento
    {
        public decorationTextoLivre(FormatCellEventArgs e)
            :base(e)
        {
            ;
        }

        protected override bool noDraw()
        {
            if (c == 2)
                return false;
            else
                return true;
        }

        protected override Rectangle getBounds()
        {
            return new Rectangle(0, CellBounds.Y, LarguraPagamentoDescricao + LarguraPagamentoValor, CellBounds.Height); 
        }

        protected override bool drawLine()
        {
            return false;
        }

        /// <summary>
        /// Unlike the other formats, this one has no NoWrap flag and no trimming, so long text
        /// wraps inside the row, centered vertically.
        /// </summary>
        protected override StringFormat getStringFormat()
        {
            return new StringFormat() { LineAlignment = StringAlignment.Center }; ;
        }
    }
}
