/*
 * Prints nothing itself: imprimir ignores its lines and both formatting steps throw
 * NotSupportedException. The drawer, the expanded column count and the paper status are forwarded
 * to the printer that getImpressora returns for the first replica entry. For this reason the
 * constructor rejects an empty replica setting.
 */
using System;
using System.Collections.Generic;

namespace Perifericos
{
    class ImpressoraVirtual : Impressora
    {
        //apenas replica mesmo
        public ImpressoraVirtual(int colunas,int colunasCondensado,string replica, bool acionaGuilhotina, bool acionaGaveta, bool beep)
            : base(true, string.Empty, string.Empty, colunas, 0,replica,colunasCondensado,acionaGuilhotina, acionaGaveta, beep)
        {
            if (replica.Length == 0) throw new Exception("Impressora virtual " + nome + " sem preenchimento da configuração de replicação!");
        }

        public override void abreGaveta()
        {
           getImpressora(replica[0]).abreGaveta();       
        }

        public override int getColunasExpandido()
        {
            return getImpressora(replica[0]).getColunasExpandido();
        }

        protected override void formataLinha(Linha objLinha)
        {
            throw new NotSupportedException();
        }

        protected override void formataTamanho(Linha objLinha)
        {
            throw new NotSupportedException();
        }

        protected override void imprimir(List<Linha> linhas)
        {
            // nada feito
        }

        public override bool verificaStatus_Papel()
        {
            return getImpressora(replica[0]).verificaStatus_Papel();
        }
    }
}
