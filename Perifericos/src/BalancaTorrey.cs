/*
 * Sends character code 80 as its request, expects 16-byte replies and never sends a price.
 */
namespace Perifericos
{
	using System;

	public class BalancaTorrey : Balanca
	{

		public BalancaTorrey(serial serialComunicacao)
			: base(serialComunicacao, 80, 16, false) { }

		protected override string extraiPeso(string texto)
		{
			// For replies of 12 or more characters, the weight is the eight characters from index
			// 4 with commas removed.
			if (texto.Length >= 12)
				return texto.Substring(4, 8).Replace(",", "");
			else
				return String.Empty;
		}

		protected override void enviaPrecoKg(decimal precoKg) { }
		}
}
