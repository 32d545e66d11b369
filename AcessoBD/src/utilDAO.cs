/*
 * Maps today's weekday, taken from the local clock, to a lowercase Portuguese name without
 * accents; Tuesday gives "terca".
 */
using System;

namespace AcessoBD
{
    static class utilDAO
    {
        public static string getDiaSemana()
        {
            switch ((int)DateTime.Now.DayOfWeek)
            {
                case 0:
                    return "domingo";
                case 1:
                    return "segunda";
                case 2:
                    return "terca";
                case 3:
                    return "quarta";
                case 4:
                    return "quinta";
                case 5:
                    return "sexta";
                case 6:
                    return "sabado";
                // DayOfWeek only spans 0 to 6, so this branch is not reached.
                default:
                    return string.Empty;
            }
        }
    }
}
