/*
 * Paints a movement row at fixed x positions across the list, ignoring each cell's own X. Column 2
 * shows the receipt time, column 3 the order note and reference numbers, and columns 4 and up show
 * values. Columns 0 and 1 are not drawn.
 */
using BLL;
using BrightIdeasSoftware;
using CustomControls;
using System;
using System.Drawing;

namespace TelasComuns
{
    public class decorationMovimento : decorationPagamento
    {
        public decorationMovimento(FormatCellEventArgs e)
            : base(e, 14)
        {
            // The model must be a movimento, or this cast throws.
            var item = (movimento)e.Model;

            if (c == 2)
                description = item.Dt_hr_rec.ToString("HH:mm:ss");
            else if (c == 3)
            {
                description = (item.ObjPedido.Observacao + " NSP: " + item.ObjPedido.Num_seq_ped + " Nº: " + item.ObjPedido.Contador_ped + " MOV: " + item.Cod_mov).Trim();
            }
        }

        protected override bool noDraw()
        {
            if (c == 0 || c == 1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// With LarguraLista 600 and LarguraPagamentoDescricao 450, the value width is 150. Column
        /// 2 then spans 0–150, column 3 150–300, column 4 300–450 and columns 5 and up 450–600.
        /// </summary>
        protected override Rectangle getBounds()
        {
            if (c == 2)
                return new Rectangle(0, CellBounds.Y, LarguraPagamentoValor, CellBounds.Height);
            else if (c == 3)
                return new Rectangle(LarguraPagamentoValor, CellBounds.Y, LarguraPagamentoDescricao - LarguraPagamentoValor * 2, CellBounds.Height);
            else if (c == 4)
                return new Rectangle(LarguraPagamentoDescricao - LarguraPagamentoValor, CellBounds.Y, LarguraPagamentoValor, CellBounds.Height);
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

            // Columns 2 and 3 are top-left so their description fits under the title. Value
            // columns are right-aligned and centered vertically.
            if (c == 2 || c == 3)
            {
                strFormat.Alignment = StringAlignment.Near;
                strFormat.LineAlignment = StringAlignment.Near;
            }
            else if (c < 4)
            {
                strFormat.Alignment = StringAlignment.Near;
                strFormat.LineAlignment = StringAlignment.Center;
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
