/*
 * Payment row at font size 30 that keeps the base decoration colors instead of the green scheme.
 */
using BLL;
using BrightIdeasSoftware;
using CustomControls;

namespace TelasComuns
{
    public class decorationPagamentoToten : decorationPagamento
    {
        public decorationPagamentoToten(FormatCellEventArgs e)
            : base(e, 30)
        {
            ;
        }
    }
}
