/*
 * Parses 56-character replies. Whenever getPeso gets a price above zero, it first sends that price
 * framed by byte 7 and CR LF, with a two-byte checksum.
 */
namespace Perifericos
{
	using System;

	public class BalancaUrano : Balanca
	{
		public BalancaUrano(serial serialComunicacao)
			: base(serialComunicacao, 5, 56, true)
		{
		}

		protected override string extraiPeso(string texto)
		{
			if (texto.Length == 56)
			{
				// The weight is the six characters from index 18, with spaces and commas removed.
				return texto.Substring(18, 6).Trim().Replace(",",System.String.Empty);
            }
            else
				return String.Empty;
		}	

		protected override void enviaPrecoKg(decimal precoKg)
		{
			char[] a = new char[] { (char)7, (char)'0', (char)'0', (char)'0', (char)'0', (char)'0', (char)'0', (char)'0', (char)'0', (char)'\r', (char)'\n' };
			char[] precoKgString = precoKg.ToString("0.00").ToCharArray();

			int i = 6;
			int j = precoKgString.Length - 1;
						
			int checkSum = 0;

			// Fills positions 6 down to 1 from the right, skipping separators and padding with
			// '0', so digits beyond six are dropped. The checksum sums the character codes: 12.5
			// gives 001250, so 48+48+49+50+53+48 = 296.
			while (i > 0)
			{
				if (j >= 0 && precoKgString[j] != '.' && precoKgString[j] != ',')
				{															
					a[i] = precoKgString[j];
					checkSum += a[i];					
					i--;
				}
				else if (j < 0)
				{
					checkSum += a[i];
					i--;
				}

				j--;
			}			
						
			// 296 is 0128 in hex, so bytes 0x01 and 0x28 go into positions 7 and 8.
			String checkSumStr = checkSum.ToString("X").PadLeft(4,'0');
			a[7] = (char)Convert.ToInt16(checkSumStr.Substring(0, 2),16);
			a[8] = (char)Convert.ToInt16(checkSumStr.Substring(2, 2), 16);

			try
			{
				serialComunicacao.enviaSerial(a);
			}
			catch
			{
			}
		}
	}
}
