/*
 * Paints a bill row from a titulo model. Column 2 holds the description with the emission date and
 * document; column 3 sits just left of the value slot. Later columns fill the value slot with a
 * breakdown of the gross value, and columns 0 and 1 are not drawn.
 */
using BLL;
using BrightIdeasSoftware;
using CustomControls;
using System;
using System.Drawing;

namespace TelasComuns
{
    public class decorationTitulo : decorationPagamento
    {
        public decorationTitulo(FormatCellEventArgs e)
            : base(e, 14)
        {
            titulo objT = (titulo)e.Model;

            if (c == 2)
            {
                description = objT.Descricao_t + "    Emi: " + util.FormtaDataTela(objT.Dt_emissao_t) + "    Doc: " + objT.Documento_t.ToString();
            }
            else if (c == 5)
            {
                decimal multaJuros = objT.obterMultaJuros();
                decimal desconto = objT.obterDesconto();

                // The suffix is built first and the gross value is then put in front, each number
                // formatted by util.FormataDecimal. For example, gross 100, fees 5 and discount
                // -10 give 100 + 5 - 10; zero amounts are left out.
                if (multaJuros > 0)
                    description += " + " + util.FormataDecimal(multaJuros);

                if (desconto > 0)
                    description += " + " + util.FormataDecimal(desconto);
                else if (desconto < 0)
                    description += " - " + util.FormataDecimal(Math.Abs(desconto));

                description = util.FormataDecimal(objT.Vlr_bruto_t) + description;
            }
        }

        protected override bool noDraw()
        {
            if (c < 2)
                return true;
            else
                return false;
        }

        protected override Rectangle getBounds()
        {
            // With a 600 list and a 450 description width (value width 150), column 2 spans 0–300,
            // column 3 300–450, and columns 4 and up share 450–600.
            if (c == 2)
                return new Rectangle(0, CellBounds.Y, LarguraPagamentoDescricao - LarguraPagamentoValor, CellBounds.Height);
            else if (c == 3)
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
            // All text is top-aligned so descriptions fit under the title.
            strFormat.LineAlignment = StringAlignment.Near;

            if (c == 2)
            {
                strFormat.Alignment = StringAlignment.Near;
            }
            else
            {
                strFormat.Alignment = StringAlignment.Far;
            }

            return strFormat;
        }
    }
}
