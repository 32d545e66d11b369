/*
 * Caixa variant with two carteiras whose siglas decide how the nosso número is built and how a
 * returned one is traced back to a client.
 */
using System;
using System.Collections.Generic;
using BoletoNet;
using BLL;
using AcessoBD;
using CustomControls;

namespace CTRL.Boleto
{
    class BoletoNetCaixa : BoletoNet
    {
        public BoletoNetCaixa(cedente cedenteWeltalor) : base(cedenteWeltalor)
        {

        }
        protected override IEspecieDocumento getEspecieDocumento()
        {
            return new EspecieDocumento_Caixa();
        }

        protected override List<IInstrucao> getIntrucoes()
        {
            // Passes the decimal fine and daily interest directly, unlike Bradesco's conversion to
            // double.
            return new List<IInstrucao>()
            {
                new Instrucao_Caixa(8, multa),
                new Instrucao_Caixa(998, JurosDia),
                new Instrucao_Caixa(91, diasBaixaDevolucao),
            };
        }
        protected override List<Carteira> getCarteiras()
        {
            return new List<Carteira>()
            {
                new Carteira("RG", "Carteira Rápida emissao pelo cedente, nosso número 14"),
                new Carteira("CS", "Carteira Simples emissão pela caixa, nosso número zerado"),
            };
        }

        /// <summary>
        /// Requires carteira to be set. For RG, title id 123 gives "14" plus "000000000000123", a
        /// 17-character number. For CS, an empty stored nosso número gives "11" followed by 15
        /// zeros. A non-empty one is returned unchanged. Any other sigla throws.
        /// </summary>
        public override string getNossoNumero(titulo titulo)
        {
            switch (this.carteira.Sigla)
            {
                case "RG":
                    return "14" +  titulo.Cod_t.ToString().PadLeft(15, '0');
                case "CS":
                    if (titulo.NossoNumero == String.Empty) {
                            return "11" + new String('0', 15);
                    }
                    break;
                default:
                    throw new Exception(String.Format("Carteira {0} não suportada!", this.carteira.Sigla));
            }
            return titulo.NossoNumero;
        }

        /// <summary>
        /// Reverses getNossoNumero by the first two digits. "14" strips the prefix and parses the
        /// rest as the title id through the base lookup. "11" searches by the full stored nosso
        /// número. A string shorter than two characters makes Substring throw.
        /// </summary>
        public override cliente getTituloRetorno(string nossoNumero)
        {
            switch (nossoNumero.Substring(0, 2))
            {
                case "14":
                    return base.getTituloRetorno(nossoNumero.Substring(2));
                case "11":
                    return tituloDAO.retornaClienteTituloNossoNumero(nossoNumero);
                default:
                    throw new Exception(String.Format("Nosso número {0} não suportado!", nossoNumero));
            }
        }
    }
}
