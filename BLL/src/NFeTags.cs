/*
 * Groups the enums and helpers used to fill NF-e fields: state, environment, emission, country and
 * event types, plus conversions from an enum to its numeric text and from a two-letter UF to
 * Estado. The Estado values are the numeric codes that NFeIdent.setConfig writes as cUF.
 */
using System;

namespace BLL
{
    public static class NFeTags
    {
        public enum Ambiente { Producao = 1, Homologacao = 2 }

        public enum Estado
        {
            /// <summary>
            /// Values are explicit codes rather than positions, so member order does not matter;
            /// AmbienteNacional has no UF and getEstado never returns it.
            /// </summary>
            Maranhao = 21,
            Acre = 12,
            Alagoas = 27,
            Amapá = 16,
            DistritoFederal = 53,
            EspiritoSanto = 32,
            Paraiba = 25,
            Piaui = 22,
            RioDeJaneiro = 33,
            RioGrandeDoNorte = 24,
            Rondônia = 11,
            Roraima = 14,
            SantaCatarina = 42,
            Sergipe = 28,
            Tocantins = 17,
            Amazonas = 13,
            Bahia = 29,
            Ceara = 23,
            Goias = 52,
            MinasGerais = 31,
            Pernambuco = 26,
            Parana = 41,
            RioGrandeDoSul = 43,
            SaoPaulo = 35,
            AmbienteNacional = 91
        }

        public enum Emissao { Aplicativo_do_contribuinte = 0 }

        public enum Pais { Brasil = 1058, Estados_Unidos = 2496 }

        /// <summary>
        /// No explicit values; the event codes for these members are assigned in NFeIdent.Evento.
        /// </summary>
        public enum TipoEvento { CCe, Cancelamento, CancelamentoPorSubstituicao, Manifestacao }

        public const string HOMOLOGACAO = "Homologacao";

        /// <summary>
        /// Each getValueToString overload writes the underlying integer; e.g. Pais.Brasil gives
        /// "1058" and Ambiente.Homologacao gives "2".
        /// </summary>
        public static string getValueToString(this Pais enumValue)
        {
            return ((int)enumValue).ToString();
        }

        public static string getValueToString(this Estado enumValue)
        {
            return ((int)enumValue).ToString();
        }

        public static string getValueToString(this Ambiente enumValue)
        {
            return ((int)enumValue).ToString();
        }

        public static Estado getEstado(string uf)
        {
            // Matching is case-insensitive through ToUpper, so "sp" and "SP" both return SaoPaulo.
            switch (uf.ToUpper())
            {
                case "MA":
                    return Estado.Maranhao;
                case "AC":
                    return Estado.Acre;
                case "AL":
                    return Estado.Alagoas;
                case "AP":
                    return Estado.Amapá;
                case "DF":
                    return Estado.DistritoFederal;
                case "ES":
                    return Estado.EspiritoSanto;
                case "PB":
                    return Estado.Paraiba;
                case "PI":
                    return Estado.Piaui;
                case "RJ":
                    return Estado.RioDeJaneiro;
                case "RN":
                    return Estado.RioGrandeDoNorte;
                case "RO":
                    return Estado.Rondônia;
                case "RR":
                    return Estado.Roraima;
                case "SC":
                    return Estado.SantaCatarina;
                case "SE":
                    return Estado.Sergipe;
                case "TO":
                    return Estado.Tocantins;
                case "AM":
                    return Estado.Amazonas;
                case "BA":
                    return Estado.Bahia;
                case "CE":
                    return Estado.Ceara;
                case "GO":
                    return Estado.Goias;
                case "MG":
                    return Estado.MinasGerais;
                case "PE":
                    return Estado.Pernambuco;
                case "PR":
                    return Estado.Parana;
                case "RS":
                    return Estado.RioGrandeDoSul;
                case "SP":
                    return Estado.SaoPaulo;
                default:
                    // Any code not listed throws, with a message asking the user to fix the state
                    // of supplier 1 and restart.
                    throw new Exception("Estado " + uf + " não suportado!\r\nPreencha o estado corretamente no fornecedor 1, em seguida reinicie o sistema.");
            }
        }
    }
}
