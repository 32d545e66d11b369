/*
 * Free-text row painted red, with its text centered on one line and cut with an ellipsis;
 * decorationTextoLivre decides the bounds and which column draws.
 */
using BLL;
using BrightIdeasSoftware;
using CustomControls;
using System.Drawing;

namespace TelasComuns
{
    public class decorationAlerta : decorationTextoLivre
    {
        public decorationAlerta(FormatCellEventArgs e)
            : base(e)
        {
        }

        /// <summary>
        /// Red even when selected; only consulta mode overrides it.
        /// </summary>
        protected override Color getBackColorItem()
        {
            return Color.Red;
        }

        protected override StringFormat getStringFormat()
        {
            return new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter, Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center }; ;
        }
    }
}
