/*
 * Checks the two check digits of CPF and CNPJ numbers after dropping every character that is not a
 * digit, so formatted and bare input give the same answer.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Check digits of the Brazilian CPF and CNPJ; punctuation in the text is ignored.
    /// </summary>
    public static class Validar
    {
        public static bool CPF(string cpf)
        {
            string n = Digitos(cpf);
            // A wrong length, or one digit repeated throughout such as eleven equal digits, is
            // refused before any arithmetic.
            if (n.Length != 11 || n.Distinct().Count() == 1)
                return false;
            return n[9] - '0' == Digito(n.Substring(0, 9), new[] { 10, 9, 8, 7, 6, 5, 4, 3, 2 })
                && n[10] - '0' == Digito(n.Substring(0, 10), new[] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 });
        }

        public static bool CNPJ(string cnpj)
        {
            string n = Digitos(cnpj);
            if (n.Length != 14 || n.Distinct().Count() == 1)
                return false;
            return n[12] - '0' == util.DigitoModulo11(n.Substring(0, 12))
                && n[13] - '0' == util.DigitoModulo11(n.Substring(0, 13));
        }

        public static bool CPF_CNPJ(string documento)
        {
            return CPF(documento) || CNPJ(documento);
        }

        private static string Digitos(string texto)
        {
            // Null reads as empty, so it fails the length checks and gives false.
            return new string((texto ?? string.Empty).Where(char.IsDigit).ToArray());
        }

        private static int Digito(string numero, int[] pesos)
        {
            // The weighted sum of the digits is taken mod 11; a remainder of 0 or 1 gives digit 0,
            // otherwise the digit is 11 minus it (sum 145, remainder 2, digit 9).
            int resto = numero.Select((c, i) => (c - '0') * pesos[i]).Sum() % 11;
            return resto < 2 ? 0 : 11 - resto;
        }
    }
}
