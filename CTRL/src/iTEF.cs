/*
 * Card-payment (TEF) contract: register an observer for an open cash session and an interactive
 * event handler, set a payment, then confirm, reverse, print or run the managerial operation.
 */
using System;

namespace CTRL
{
    public interface iTEF
    {
        void adicionaObservador(CustomControls.iObservador o, int num_abt_cx);
        void addEventHandlerInterativo(EventHandler Interativo);
        void setPagamento(BLL.movimento movimento, BLL.movimento_moeda mov_moeda);
        void setConfirma();
        void setEstorna();
        void setGerencial();
        bool setImprimir();
    }
}
