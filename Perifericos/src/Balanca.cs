/*
 * Reads a weight from a serial scale. getPeso opens the port and may first send a price per
 * kilogram. pedePeso then sends one request character and passes each reply through pesoValida,
 * retrying until a weight is accepted. Each model subclass parses its own reply frame in
 * extraiPeso and frames the price in enviaPrecoKg. The constructor sets the request character and
 * the expected reply length on the shared serial object, and getBalanca builds the subclass for a
 * model name that getModelos lists.
 */
namespace Perifericos
{
	using System;
	using System.Threading;

	public abstract class Balanca
	{
		protected serial serialComunicacao;

		/// <summary>
		/// Default request character; the constructor always replaces it with decimalRequisicao.
		/// </summary>
		private char REQ = (char)5;
		private bool enviaPrecoKG;
		/// <summary>
		/// Raw reply of the latest read, stored before validation, so it also holds replies that
		/// were rejected.
		/// </summary>
		private string ultimoRetornoSerial;
		/// <summary>
		/// Quantidade máxima de tentativas de leitura do peso
		/// </summary>
		protected int maxTentativas = 3;

		/// <summary>
		/// Retorno da última leitura na serial
		/// </summary>
		public string UltimoRetornoSerial
		{
			get { return ultimoRetornoSerial; }
		}


		/// <summary>
		/// Construtor de Balança
		/// </summary>
		/// <param name="serialComunicacao">Classe de comunicação na serial</param>
		/// <param name="decimalRequisicao">Decimal da requisição</param>
		/// <param name="lenght">Lenght resposta em byte</param>
		public Balanca(serial serialComunicacao, int decimalRequisicao, int lenght,bool enviaPrecoKG)
		{
			this.serialComunicacao = serialComunicacao;
			// The reply length is set on the shared serial object once, when the model is built.
			this.serialComunicacao.Length = lenght;
			this.REQ = (char)decimalRequisicao;
			this.enviaPrecoKG = enviaPrecoKG;
		}


		protected abstract string extraiPeso(string texto);

		protected abstract void enviaPrecoKg(decimal preco);

		/// <summary>
		/// Valida o retorno da balança
		/// </summary>
		/// <param name="texto">retorno da balança</param>
		/// <param name="peso">peso retornado</param>
		protected virtual bool pesoValida(string texto, ref decimal peso,bool lancaExcecao)
		{
			// The error markers are checked before any parsing, and the first match wins. Unless
			// this is the last attempt, a match only returns false, so the caller retries.
			if (texto.Contains("IIIII"))
			{
				if (lancaExcecao)
					throw new Exception("PESO VARIANDO");

				return false;
			}
			else if (texto.Contains("NNNNN"))
			{
				if (lancaExcecao)
					throw new Exception("PESO NEGATIVO");

				return false;
			}
			else if (texto.Contains("SSSSS"))
			{
				if (lancaExcecao)
					throw new Exception("SOBRECARGA PESO");

				return false;
			}

			if (decimal.TryParse(extraiPeso(texto), out peso))
			{
				// A parsed zero is rejected like an error, so an empty platform never yields a
				// weight.
				if (peso == 0)
				{
					if (lancaExcecao)
						throw new Exception("PESO ZERO");

					return false;
				}

				return true;
			}
			else
			{
				if (lancaExcecao)
				{
					// On the last attempt, an unparsable reply is reported through the serial
					// object's throwException; if that call returns, the method returns false.
					serialComunicacao.throwException(false);

					return false;
				}

				return false;
			}

		}

		private decimal pedePeso()
		{
			char[] valor = new char[] { this.REQ };
			decimal peso;
			peso = 0;

			// Runs maxTentativas + 1 attempts (4 with the default of 3); only the last one asks
			// pesoValida to throw.
			for (int tentativa = 0; tentativa <= this.maxTentativas; tentativa++)
			{
				string retorno = null;
				try
				{
					this.serialComunicacao.enviaSerial(valor);
					retorno = this.serialComunicacao.recebeSerial();
					this.ultimoRetornoSerial = retorno;
				}
				catch (Exception ex)				
				{
					// A communication failure ends the retries at once instead of counting as a
					// failed attempt.
					throw new Exception("Erro na comunicação com a balança", ex);					
				}

				if (this.pesoValida(retorno, ref peso, (tentativa == this.maxTentativas)))
				{
					// The parsed value is in thousandths, so 1250 becomes 1.25.
					return peso / 1000;
				}

				Thread.Sleep(100);
			}

			// Reached only when the last attempt is rejected without an exception.
			return 0;
		}

		public decimal getPeso()
		{
			// A price of 0 means no price is sent to the scale.
			return getPeso(0);
		}

		public decimal getPeso(decimal precoKg)
		{
			try
			{
				serialComunicacao.abreSerial();

				// The price goes out before the weight request, and only for models built with
				// enviaPrecoKG.
				if (enviaPrecoKG && precoKg > 0)
					enviaPrecoKg(precoKg);

				return pedePeso();
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				// The port is closed on every path, including after an exception.
				serialComunicacao.fechaSerial();
			}
		}

		public static Balanca getBalanca(serial objSerial, string modelo) 
		{
			switch (modelo)
			{
				case "Toledo-PRT2": return new Perifericos.BalancaPrix3_PRT2(objSerial, false);
				case "Toledo-PRT3": return new Perifericos.BalancaPrix3_PRT3_PRT5(objSerial, false);
				case "Toledo-PRT5": return new Perifericos.BalancaPrix3_PRT3_PRT5(objSerial, true);
				// "Toledo" builds the same object as "Toledo-PRT3".
				case "Toledo": return new Perifericos.BalancaPrix3_PRT3_PRT5(objSerial, false);
				case "Toledo+Preço": return new Perifericos.BalancaPrix3_PRT3_PRT5(objSerial, true);
				case "SA110": return new Perifericos.BalancaSA110(objSerial, false);
				case "SA110+Preço": return new Perifericos.BalancaSA110(objSerial, true);
				case "Urano": return new Perifericos.BalancaUrano(objSerial);
				case "Torrey": return new Perifericos.BalancaTorrey(objSerial);
				case "UPX": return new Perifericos.BalancaUPX(objSerial);
				default: throw new Exception("Balança não encontrada!");
			}
		}

		public static string[] getModelos()
		{
			// Must list the same names as the switch in getBalanca, which throws for any other
			// name.
			return new string[] { "Toledo-PRT2", "Toledo-PRT3", "Toledo-PRT5", "Toledo", "Toledo+Preço", "SA110" , "SA110+Preço", "Urano", "Torrey", "UPX" };
		}
	}

}
