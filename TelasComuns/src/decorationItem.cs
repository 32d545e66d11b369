/*
 * Paints item list cells from a BLL.item model, adding a detail line under the title in certain
 * columns. Both constructors read the row color index and the consulta flag from the item. The
 * constructor without a size uses the static FontSize, which must be set before any cell is
 * formatted.
 */
using BLL;
using BrightIdeasSoftware;
using CustomControls;
using System.Drawing;

namespace TelasComuns
{
    public class decorationItem : NamedDescriptionDecoration
    {
        private static float fontSize;

        public static float FontSize
        {
            get { return fontSize; }
            set { fontSize = value; }
        }

        public decorationItem(FormatCellEventArgs e)
            :this(e, fontSize)
        {
            ;
        }

        public decorationItem(FormatCellEventArgs e, float fontSize)
            : base(e.RowIndex, e.ColumnIndex, e.CellValue, fontSize)
        {
            // The model must be a BLL.item, or this cast throws.
            var item = (BLL.item)e.Model;
            idxCor = item.get_iItemPdv_Index();

            consulta = item.get_iItemPdv_Consulta();

            // Column 2 gets details only for items with a positive Vendedor_cod, and never for
            // decorationItemResumido; the runtime type is already known inside the base
            // constructor. Additional items are indented six spaces, and the seat appears only
            // when seats are divided.
            if (c == 2 && !(this is decorationItemResumido) && item.Vendedor_cod > 0)
            {
                description = (item is itemAdicional ? "      " : string.Empty) + (CustomControls.Configuracao.pdvDivideLugar ? "Cadeira: " + item.Lugar_mesa.ToString() + "    " : string.Empty) + "Cód: " + item.Cod_prod + "    " + item.Dt_hr_it.ToString("HH:mm dd/MM/yy") + "    " + item.Vendedor_nome;
            }
            else if (c == 5 && !string.IsNullOrEmpty(item.Tipo_alt_it) && item.Valor_alt_it != 0)
            {
                description = item.Valor_alt_it.ToString("0.00");
            }
        }

        protected override bool noDraw()
        {
            return false;
        }

        protected override Rectangle getBounds()
        {
            return CellBounds;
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

            // With no description the title is centered vertically; with one, the title sits at
            // the top so the description fits below it.
            if (string.IsNullOrEmpty(description))
                strFormat.LineAlignment = StringAlignment.Center;
            else
                strFormat.LineAlignment = StringAlignment.Near;

            // Column 1 is centered, column 2 is left-aligned and every other column is
            // right-aligned.
            if (c == 1)
            {
                strFormat.Alignment = StringAlignment.Center;
            }
            else if (c == 2)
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
