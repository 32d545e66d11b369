/*
 * Parses 7-character weight replies and can send a price per kilogram before the weight request;
 * the reply length set on the serial object is 0.
 */
namespace Perifericos
{
	using System;

	public class BalancaPrix3_PRT3_PRT5 : Balanca
	{
		public BalancaPrix3_PRT3_PRT5(serial serialComunicacao, bool enviaPrecoKG)
			: base(serialComunicacao, 5, 0, enviaPrecoKG)
		{
		}

		protected override string extraiPeso(string texto)
		{
            if (texto.Length == 7)
            {
                // The five characters after the first one are the weight in thousandths.
                return texto.Substring(1, 5);
            }
            else
				return String.Empty;
		}

		protected override void enviaPrecoKg(decimal precoKg)
		{
			char[] a = new char[] { (char)2, (char)48, (char)48, (char)48, (char)48, (char)48, (char)48, (char)3 };
			String precoKgString = precoKg.ToString("0.00");
			int i = 6;

			// Digits are written from the right into positions 6 downward, skipping the separator.
			// For example, 12.5 formats as 12.50 and gives 001250 between bytes 2 and 3.
			for (int j = precoKgString.Length-1; i >= 0 && j >= 0; j--)
			{
				if (precoKgString.Substring(j, 1) == "." || precoKgString.Substring(j, 1) == ",")
					continue;

				a[i] = Convert.ToChar(precoKgString.Substring(j, 1));
				i--;
			}

			try
			{
				serialComunicacao.enviaSerial(a);
				// The reply is read and discarded, and any failure while sending or reading is
				// ignored.
				serialComunicacao.recebeSerial();
			}
			catch
			{
			}
		}
	}
}
