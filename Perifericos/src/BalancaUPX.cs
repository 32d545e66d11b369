/*
 * Parses 7-character replies through util.stringNumber and never sends a price.
 */
namespace Perifericos
{
	using System;

	using BLL;

	public class BalancaUPX : Balanca
	{
		public BalancaUPX(serial serialComunicacao)
			: base(serialComunicacao, 5, 7, false) { }

		protected override string extraiPeso(string texto)
		{
			// A reply containing a dot skips the minus check below, so only replies without a dot
			// can report a negative weight.
			if (texto.Length == 7 && texto.Contains("."))
			{
				return util.stringNumber(texto);
			}
			else if (texto.Length == 7)
			{
				if (texto.Contains("-"))
				{
					return "NNNNN";
				}

				return util.stringNumber(texto);
			}
			else
				return String.Empty;
		}

		protected override void enviaPrecoKg(decimal preco) { }
    }
}
