/*
 * Parses three reply layouts, told apart by their length. It can also send a price per kilogram
 * framed by bytes 1 and 3, without reading a reply.
 */
namespace Perifericos
{
	using System;

	public class BalancaSA110 : Balanca
	{
		public BalancaSA110(serial serialComunicacao, bool enviaPrecoKG)
			: base(serialComunicacao, 5, 0, enviaPrecoKG)
		{
		}

		protected override string extraiPeso(string texto)
		{
			if (texto.Length == 7)
			{
				// For seven characters, the five after the first one are the weight.
				return texto.Substring(1, 5);
			}
			else if (texto.Length == 9)
			{
				if (texto.Contains("-"))
				{
					return "NNNNN";
				}
				// For nine characters, five digits are joined from indexes 2–3 and 5–7, leaving
				// out the character at index 4.
				return texto.Substring(2, 2) + texto.Substring(5, 3);
			}
			else if (texto.Length == 22)
			{
                if (texto.Contains("-"))
                {
					return "NNNNN";
				}

                // For 22 characters, the five characters starting at index 2 are the weight.
                return texto.Substring(2, 5);
            }
			else			
				return String.Empty;					
		}

		protected override void enviaPrecoKg(decimal precoKg)
		{
			char[] a = new char[] { (char)1, (char)48, (char)48, (char)48, (char)48, (char)48, (char)48, (char)3 };
			// A fixed two-decimal format is used: 12.5 gives 0x01 "001250" 0x03.
			// Separators are skipped.
			String precoKgString = precoKg.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
			int i = 6;

			for (int j = precoKgString.Length - 1; i >= 0 && j >= 0; j--)
			{
				if (precoKgString.Substring(j, 1) == "." || precoKgString.Substring(j, 1) == ",")
					continue;

				a[i] = Convert.ToChar(precoKgString.Substring(j, 1));
				i--;
			}

			try
			{
				// Failures while sending are ignored.
				serialComunicacao.enviaSerial(a);
			}
			catch
			{
			}
		}
	}
}
