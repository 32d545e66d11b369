/*
 * Supplies the Itaú-specific pieces that the shared BoletoNet base asks for through overridden
 * hooks: the document kind, the collection instructions and the accepted wallet codes. The
 * constructor only hands the cedente to the base.
 */
using BLL;
using BoletoNet;
using System;
using System.Collections.Generic;

namespace CTRL.Boleto
{
    class BoletoNetItau : BoletoNet
    {
        public BoletoNetItau(cedente cedenteWeltalor)
            : base(cedenteWeltalor)
        {
        }

        protected override IEspecieDocumento getEspecieDocumento()
        {
            return new EspecieDocumento_Itau();
        }

        /// <summary>
        /// Builds a new list on each call from the base's current diasBaixaDevolucao, multa and
        /// JurosDia values, so later changes to those fields show up on the next call. The days go
        /// in as an int, the fine and daily interest as doubles.
        /// </summary>
        protected override List<IInstrucao> getIntrucoes()
        {
            return new List<IInstrucao>()
            {
                new Instrucao_Itau(INSTRUCAO_ITAU.ProtestarAposXDiasCorridos_091, (int)diasBaixaDevolucao),
                new Instrucao_Itau(INSTRUCAO_ITAU.CobrarJurosAposVencimento_010),
                new Instrucao_Itau(INSTRUCAO_ITAU.MultaDiaria_997, Convert.ToDouble(multa)),
                new Instrucao_Itau(INSTRUCAO_ITAU.JurosDiaSemIsencao_998, Convert.ToDouble(JurosDia))
            };
        }

        protected override List<Carteira> getCarteiras()
        {
            // Only wallet 109 has a description. Every other code carries an empty one.
            return new List<Carteira>()
            {
                new Carteira ("107",""),
                new Carteira ("109","Cobrança com registro"),
                new Carteira ("112",""),
                new Carteira ("121",""),
                new Carteira ("122",""),
                new Carteira ("126",""),
                new Carteira ("131",""),
                new Carteira ("142",""),
                new Carteira ("143",""),
                new Carteira ("146",""),
                new Carteira ("150",""),
                new Carteira ("169",""),
                new Carteira ("175",""),
                new Carteira ("176",""),
                new Carteira ("178",""),
                new Carteira ("196",""),
                new Carteira ("198","")
            };
        }
    }
}
