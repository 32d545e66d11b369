/*
 * Holds a cedente's banking data (bank, agency, account, wallet, fee, day count and remittance
 * settings). It is filled either through the setters or by the long constructor, which parses text
 * values. The agency and account parts are recomputed from the stored strings on each read.
 */
using System.Data.SqlClient;

namespace BLL
{
    /// <summary>
    /// Classe que representa o cedente.
    /// </summary>
    public class cedente
    {
        int cod_c;
        moeda objMoeda;
        int cod_reserva;
        decimal tarifa_titulo_c;
        int num_dias_c;
        string nome_c, agencia_c, conta_corrente_c, cod_cedente_c
            , carteira, operacao, modelo_remessa_c, descricao_add_c, codCedente;
        Bancos banco;
        /// <summary>
        /// Each member has an explicit integer value, so a numeric bank code maps to a member by
        /// that value.
        /// </summary>
        public enum Bancos
        {
            Bradesco = 237
            , Itau = 341
            , Caixa = 104
            , Santander = 33
            , Sicoob = 756
            , Sicred = 748
        }
        public int Cod_c { get => cod_c; set => cod_c = value; }
        public moeda ObjMoeda { get => objMoeda; set => objMoeda = value; }
        public int Cod_reserva { get => cod_reserva; set => cod_reserva = value; }
        public decimal Tarifa_titulo_c { get => tarifa_titulo_c; set => tarifa_titulo_c = value; }
        public int Num_dias_c { get => num_dias_c; set => num_dias_c = value; }
        public string Nome_c { get => nome_c; set => nome_c = value; }
        public string Agencia_c { get => agencia_c; set => agencia_c = value; }
        public string Conta_corrente_c { get => conta_corrente_c; set => conta_corrente_c = value; }
        public string Cod_cedente_c { get => cod_cedente_c; set => cod_cedente_c = value; }
        public Bancos Banco { get => banco; set => banco = value; }
        public string Carteira { get => carteira; set => carteira = value; }

        public string Operacao { get => operacao; set => operacao = value; }
        public string Modelo_remessa_c { get => modelo_remessa_c; set => modelo_remessa_c = value; }
        public string Descricao_add_c { get => descricao_add_c; set => descricao_add_c = value; }
        public string CodCedente { get => codCedente; set => codCedente = value; }
        /// <summary>
        /// Computed on each read from Agencia_c by util.getAntesDepois around '-' with the flag
        /// true, while AgenciaDigito uses false on the same string. Neither has a setter, so the
        /// agency is changed only through Agencia_c.
        /// </summary>
        public string Agencia { get => util.getAntesDepois(agencia_c, '-', true); }
        public string AgenciaDigito { get => util.getAntesDepois(agencia_c, '-', false); }
        /// <summary>
        /// Same split as the agency pair, applied to Conta_corrente_c.
        /// </summary>
        public string Conta { get => util.getAntesDepois(conta_corrente_c, '-', true); }
        public string ContaDigito { get => util.getAntesDepois(conta_corrente_c, '-', false); }

        public cedente() { }

        /// <summary>
        /// Only Banco is set here; every other field keeps its default (0 or null) until assigned.
        /// </summary>
        public cedente(int banco)
        {
            Banco = EnumHelper.FromInt<Bancos>(banco);
        }

        public cedente(string cod_c, moeda objMoeda, string cod_reserva, string tarifa_titulo_c, string num_dias_c, string nome_c, string agencia_c,
            string conta_corrente_c, string cod_cedente_c, string banco, string carteira, string operacao, string modelo_remessa_c, string descricao_add_c)
        {
            // When the text is not a valid number, TryParse writes 0 into the field instead of
            // throwing; for example, cod_c "abc" or null gives Cod_c 0.
            int.TryParse(cod_c, out this.cod_c);
            this.ObjMoeda = objMoeda;
            int.TryParse(cod_reserva, out this.cod_reserva);
            // decimal.TryParse uses the current culture, so which decimal separator it accepts
            // depends on that culture; a failed parse leaves the fee at 0.
            decimal.TryParse(tarifa_titulo_c, out this.tarifa_titulo_c);
            int.TryParse(num_dias_c, out this.num_dias_c);
            this.Nome_c = nome_c;
            this.Agencia_c = agencia_c;
            this.Conta_corrente_c = conta_corrente_c;
            this.Cod_cedente_c = cod_cedente_c;
            this.Banco = EnumHelper.FromInt<Bancos>(banco);
            this.Carteira = carteira;
            this.Operacao = operacao;
            this.Modelo_remessa_c = modelo_remessa_c;
            this.descricao_add_c = descricao_add_c;
        }


    }
}
