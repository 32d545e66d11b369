/*
 * Sicoob variant of the BoletoNet hooks, supplying the document kind, the instruction set and two
 * wallets.
 */
using BLL;
using BoletoNet;
using System;
using System.Collections.Generic;

namespace CTRL.Boleto
{
    class BoletoNetSicoob : BoletoNet
    {
        public BoletoNetSicoob(cedente cedenteWeltalor)
            : base(cedenteWeltalor)
        {
        }

        protected override IEspecieDocumento getEspecieDocumento()
        {
            return new EspecieDocumento_Sicoob("1");
        }

        protected override List<IInstrucao> getIntrucoes()
        {
            // Fine and monthly interest (JurosMes, not the daily rate) go in as doubles. The third
            // code depends on diasBaixaDevolucao: 15 gives 42, 16 gives 43.
            return new List<IInstrucao>()
            {  // 01 =  Cobrança de juros
                new Instrucao_Sicoob(9999, Convert.ToDouble(multa)),
                new Instrucao_Sicoob(001, Convert.ToDouble(JurosMes)),
                new Instrucao_Sicoob(diasBaixaDevolucao <= 15 ? 42 : 43)
            };
        }

        protected override List<Carteira> getCarteiras()
        {
            return new List<Carteira>()
            {
                new Carteira ("1","Simples com registro"),
                new Carteira ("3","Garantida caucionada")
            };
        }
    }
}
