/*
 * SiTef contract for partial initialisation, closing a tab with its payment list, and fetching the
 * cashier operator.
 */
using System.Collections.Generic;

namespace CTRL
{
    public interface iSiTef
    {
        void SiTef_inicializaParcial();
        void SiTef_FinalizaConta(BLL.comanda objComanda, List<BLL.movimento_moeda> objListPagamentos);
        BLL.cliente getOperadorCaixa();
    }
}
