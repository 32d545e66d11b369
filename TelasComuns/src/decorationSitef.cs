/*
 * Paints a row from a sitef model. Column 3 shows the transaction time, column 4 the two NSU
 * numbers and later columns the value in the value slot. Columns 0 to 2 are skipped.
 */
using BLL;
using BrightIdeasSoftware;
using CustomControls;
using System.Drawing;

namespace TelasComuns
{
    public class decorationSitef : decorationPagamento
    {
        public decorationSitef(FormatCellEventArgs e)
            : base(e, 14)
        {
            var item = (sitef)e.Model;

            if (c == 3)
                description = item.DataHora.ToString("HH:mm:ss");
            else if (c == 4)
                description = "NSU HOST: " + item.Nsu_host + "    NSU SITEF: " + item.Nsu_sitef;
        }

        protected override bool noDraw()
        {
            return c <= 2;
        }

        /// <summary>
        /// With a 600 list and a 450 description width, column 3 spans 0–150, column 4 150–450 and
        /// later columns 450–600.
        /// </summary>
        protected override Rectangle getBounds()
        {
            if (c == 3)
                return new Rectangle(0, CellBounds.Y, LarguraPagamentoValor, CellBounds.Height);
            else if (c == 4)
                return new Rectangle(LarguraPagamentoValor, CellBounds.Y, LarguraPagamentoDescricao - LarguraPagamentoValor, CellBounds.Height);
            else
                return new Rectangle(LarguraPagamentoDescricao, CellBounds.Y, LarguraPagamentoValor, CellBounds.Height);
        }

        protected override bool drawLine()
        {
            if (c < 5)
                return true;
            else
                return false;
        }

        protected override StringFormat getStringFormat()
        {
            StringFormat strFormat = new StringFormat(StringFormatFlags.NoWrap);
            strFormat.Trimming = StringTrimming.EllipsisCharacter;

            // Columns 3 and 4 are top-left so their descriptions fit under the title. The rest are
            // right-aligned and centered vertically.
            if (c == 3 || c == 4)
            {
                strFormat.Alignment = StringAlignment.Near;
                strFormat.LineAlignment = StringAlignment.Near;
            }
            else
            {
                strFormat.Alignment = StringAlignment.Far;
                strFormat.LineAlignment = StringAlignment.Center;
            }

            return strFormat;
        }
    }
}
