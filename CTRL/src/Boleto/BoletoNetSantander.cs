using BLL;
using BoletoNet;
using System;
using System.Collections.Generic;

namespace CTRL.Boleto
{
    /// <summary>
    /// Santander variant of the shared slip builder; also derives the transmission code when an
    /// agency is set.
    /// </summary>
    class BoletoNetSantander : BoletoNet
    {
        public BoletoNetSantander(cedente cedenteWeltalor)
            : base(cedenteWeltalor)
        {
            // With no agency the transmission code is left as the base class set it.
            if (!String.IsNullOrEmpty(cedente.ContaBancaria.Agencia))
            {
                // Code is agency padded to 4, cedente code padded to 8, a literal "0", then the
                // first 7 characters of the account: agency "12" and code "345" give "0012" +
                // "00000345" + "0" + 7 account characters. An account shorter than 7 characters
                // throws.
                cedente.CodigoTransmissao = cedente.ContaBancaria.Agencia.PadLeft(4, '0') + cedente.Codigo.PadLeft(8, '0') + "0" + cedente.ContaBancaria.Conta.Substring(0, 7);
            }
            
        }

        protected override IEspecieDocumento getEspecieDocumento()
        {
            return new EspecieDocumento_Santander();
        }

        /// <summary>
        /// Fine and interest are sent as money values, not percentages.
        /// </summary>
        protected override List<IInstrucao> getIntrucoes()
        {
            return new List<IInstrucao>()
            {
                new Instrucao_Santander(INSTRUCAO_SANTANDER.Multa_99, (double)multa, global::BoletoNet.AbstractInstrucao.EnumTipoValor.valor),
                new Instrucao_Santander(INSTRUCAO_SANTANDER.Juros_98, (double)JurosDia, global::BoletoNet.AbstractInstrucao.EnumTipoValor.valor),
                // 2 	Baixar/Devolver após XX dias corridos da data de vencimento (informar no campo Codigo Dias) - NÃO ATIVAR CASO O TÍTULO TENHA O OPÇÃO DE TAXA DE PERMANENCIA
                // 3 	Baixar/Devolver após XX dias corridos da data de vencimento (informar no campo Codigo Dias) - ATIVAR CASO O TÍTULO TENHA O OPÇÃO DE TAXA DE PERMANENCIA
                diasBaixaDevolucao >= 30 ? new Instrucao_Santander(INSTRUCAO_SANTANDER.bai_devolver_com_taxa, (int)diasBaixaDevolucao) : new Instrucao_Santander(INSTRUCAO_SANTANDER.baixar_devolver, (int)diasBaixaDevolucao),
            };
        }

        protected override List<Carteira> getCarteiras()
        {
            return new List<Carteira>()
            {              
                new Carteira ("101","Cobrança Simples Rápida com Registro - RCR"),
                new Carteira ("102","Cobrança Simples sem Registro - CSR")
            };
        }
    }
}
