/*
 * Reads weights from a scale that answers with 8-character replies; it sends no price, since
 * enviaPrecoKg does nothing.
 */
namespace Perifericos
{
	using System;

	public class BalancaPrix3_PRT2 : Balanca
	{
		
		public BalancaPrix3_PRT2(serial serialComunicacao, bool enviaPrecoKG)
			: base(serialComunicacao, 5, 8 ,enviaPrecoKG)
		{
		}

		protected override string extraiPeso(string texto)
		{
            if (texto.Length == 8)
            {
				// A minus sign maps to the marker that pesoValida reports as a negative weight.
				if (texto.Contains("-"))
				{
					return "NNNNN";
				}

				return BLL.util.stringNumber(texto.Substring(1, 6));
            }
            else
				return String.Empty;
		}

		protected override void enviaPrecoKg(decimal precoKg) { }
	}
}
