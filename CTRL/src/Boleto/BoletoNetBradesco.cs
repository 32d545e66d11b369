/*
 * Bradesco variant: the cedente shows its CNPJ on the boleto, and the document kind is code "1".
 * It adds three instructions and Bradesco's carteira list, and inherits the default nosso número,
 * return lookup and remessa naming.
 */
using System;
using System.Collections.Generic;
using BoletoNet;
using BLL;
using AcessoBD;
using CustomControls;

namespace CTRL.Boleto
{
    class BoletoNetBradesco : BoletoNet
    {
        public BoletoNetBradesco(BLL.cedente cedenteWeltalor) : base(cedenteWeltalor)
        {

        }
        protected override global::BoletoNet.Cedente getCedente(cliente objCliente)
        {
            // Builds the common cedente and then only turns on the CNPJ display flag.
            global::BoletoNet.Cedente cedente = base.getCedente(objCliente);
            cedente.MostrarCNPJnoBoleto = true;
            return cedente;
        }
        protected override IEspecieDocumento getEspecieDocumento()
        {
            return new EspecieDocumento_Bradesco("1");
        }
        protected override List<IInstrucao> getIntrucoes()
        {
            // Each instruction pairs a code with a value: the fine, the daily interest and the
            // days to write-off, all read by the base constructor. Money values are converted to
            // double.
            return new List<IInstrucao>()
            {
                new Instrucao_Bradesco(901, Convert.ToDouble(multa)),
                new Instrucao_Bradesco(900, Convert.ToDouble(JurosDia)),
                new Instrucao_Bradesco(91, diasBaixaDevolucao),
            };
        }
        protected override List<Carteira> getCarteiras()
        {
            // The base constructor matches the cedente's Carteira sigla against these entries.
            // Siglas "26" and "25" have empty descriptions.
            return new List<Carteira>()
            {
                new Carteira("02", "Com registro - emissão total do cliente"),
                new Carteira("03", "Com registro - emissão total pelo banco e distribuido a PF"),
                new Carteira("06", "Sem registro - CNAB400 - emissão pelo banco"),
                new Carteira("09", "Sem registro - CNAB400 - emissão pelo cliente"),
                new Carteira("16", "Com registro - emissão e distribuição pelo cliente sem banco"),
                new Carteira("19", "Com registro - emissão e distribuição pelo banco"),
                new Carteira("26", ""),
                new Carteira("25", ""),
            };
        }
    }
}
