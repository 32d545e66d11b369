/*
 * Contract for a sold line that may be one item or a composite of items. getItem gives the main
 * item, while getItens and getItensAll give its parts. The get/set pairs carry quantity, order
 * index and price table, and the value getters give unit, gross, final and changed totals and the
 * four sale prices. getClone copies a line, and the two setUnifica calls merge another line into
 * this one, each answering with a bool.
 */
using System.Collections.Generic;

namespace BLL
{
    /// <summary>
    /// A sellable line of an order, single or composite, as the PDV controllers, production
    /// printing and the DAOs see it.
    /// </summary>
    public interface iItemControler
    {
        item getItem();
        List<item> getItens();
        List<item> getItensAll();
        iItemControler getClone();
        bool setUnifica(iItemControler i);
        bool setUnificaProducao(iItemControler i);
        int getComandaOriginal();
        int getIndexPedido();
        void setIndexPedido(int indexPedido);
        decimal getQtd();
        void setQuantidade(decimal quantidade);
        decimal getValorTotalAlterado();
        decimal getValorTotalBruto();
        decimal getValorTotalFinal();
        decimal getValorUnitario();
        decimal getValorVenda1();
        decimal getValorVenda2();
        decimal getValorVenda3();
        decimal getValorVenda4();
        string getInfo();
        string getInfoTerminal(int c);
        string getTabelaDesc();
        bool getAdicional();
        bool imprimeCupomProducao();
        bool imprimeCupomProducaoDelecao();
        bool NaoSaiuComanda();
        bool podeVender();
        bool possuiItem(item objItem);
        bool possuiPerguntas();
        bool possuiTabelas();
        void setTabela(int tabela, string nome, bool concatena);
        bool unidadeKilo();
    }
}
