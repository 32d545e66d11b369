/*
 * Sicredi variant of the BoletoNet hooks. It also overrides how the remittance is built, how the
 * bank's own number (nosso número) is generated and reversed for return lookups, and how
 * remittance files are named. Those three overrides depend on the current clock and on the
 * cedente's account.
 */
using BLL;
using BoletoNet;
using System;
using System.Collections.Generic;

namespace CTRL.Boleto
{
    class BoletoNetSicredi : BoletoNet
    {
        /// <summary>
        /// Appended to both wallet descriptions so the user sees the required cedente layout
        /// alongside each option.
        /// </summary>
        const string FORMATO = "\r\nCampo operação obrigatório\r\nFormato Cedente: AAAAPPCCCCC";
        public BoletoNetSicredi (cedente cedenteWeltalor)
            : base(cedenteWeltalor)
        {
        }
        /// <summary>
        /// Starts a registration remittance with the document type set to "A".
        /// </summary>
        protected override Remessa getRemessa()
        {
            var r = new Remessa(TipoOcorrenciaRemessa.Registro_de_Titulos);
            r.TipoDocumento = "A";
            return r;
        }

        protected override IEspecieDocumento getEspecieDocumento()
        {
            return new EspecieDocumento_Sicredi();
        }

        protected override List<IInstrucao> getIntrucoes()
        {
            return new List<IInstrucao>()
            {
                new Instrucao_Sicredi(INSTRUCAO_SICREDI.Multa901, Convert.ToDouble(multa)),
                new Instrucao_Sicredi(INSTRUCAO_SICREDI.MoraDia900, Convert.ToDouble(JurosDia))
            };
        }

        protected override List<Carteira> getCarteiras()
        {
            return new List<Carteira>()
            {
                new Carteira ("1",String.Format("Com Registro{0}",FORMATO)),
                new Carteira ("3",String.Format("Sem Registro{0}", FORMATO))
            };
        }

        /// <summary>
        /// The last two digits of the current year come first, then the title code plus 200000. For
        /// example, Cod_t 15 gives the year digits followed by "200015".
        /// </summary>
        public override string getNossoNumero(titulo titulo)
        {
            return DateTime.Now.ToString("yy") + (titulo.Cod_t + 200000).ToString();
        }

        /// <summary>
        /// Drops the first three characters of the incoming number before the base lookup.
        /// </summary>
        public override cliente getTituloRetorno(string nossoNumero)
        {
            return base.getTituloRetorno(nossoNumero.Substring(3));
        }

        /// <summary>
        /// The sequencial argument is not used. The name is the account, then a month code, then
        /// the two-digit day, then ".CRM".
        /// </summary>
        public override string getRemessaNome(int sequencial)
        {
            int month = DateTime.Now.Month;
            String month2 = month.ToString();

            // Months 1 to 9 stay as a single digit, and 10 to 12 become O, N and D. For account
            // "12345" on 5 November this gives "12345N05.CRM".
            switch (month)
            {
                case 10:
                    month2 = "O";
                    break;
                case 11:
                    month2 = "N";
                    break;
                case 12:
                    month2 = "D";
                    break;
            }
            return cedente.ContaBancaria.Conta + month2 +DateTime.Now.ToString("dd") + ".CRM";
        }
    }
}
