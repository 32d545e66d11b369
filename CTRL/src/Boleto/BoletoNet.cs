/*
 * Turns a stored cedente record into the objects the BoletoNet library needs to issue boletos and
 * build remessa files for one bank. The static factory picks a bank subclass. The base constructor
 * first reads the fine, interest and write-off settings from Configuracao. It then calls
 * overridable hooks in a fixed order to build the bank, cedente, avalista, remessa, document kind,
 * instructions and carteira list. Last, it selects the carteira whose sigla matches the record.
 * Subclasses supply the abstract lists and may override how the nosso número is built and how a
 * returned nosso número is traced back to a client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BoletoNet;
using BLL;
using AcessoBD;
using CustomControls;

namespace CTRL.Boleto
{
    /// <summary>
    /// Subclasses hold no state of their own, and every value they read comes from these fields.
    /// </summary>
    public abstract class BoletoNet
    {
        /// <summary>
        /// Source record for the bank, agency, account, carteira, remessa model and cedente code
        /// used by every hook below.
        /// </summary>
        protected cedente cedenteWeltalor;
        protected Banco banco;
        protected Cedente cedente;
        protected Cedente avalista;
        protected Remessa remessa;
        protected IEspecieDocumento especieDocumento;
        protected List<IInstrucao> instrucoes;
        protected List<Carteira> carteiras;
        protected Carteira carteira;
        protected decimal multa;
        decimal jurosDia;
        decimal jurosMes;
        protected short diasBaixaDevolucao;

        /// <summary>
        /// Picks the bank subclass from cedenteWeltalor.Banco. A null cedente or an unlisted bank
        /// throws.
        /// </summary>
        public static BoletoNet getBoletoNet(cedente cedenteWeltalor)
        {
            if (cedenteWeltalor == null)
            {
                throw new Exception("Configuração de boleto invalida. Cedente nao preenchido.");
            }
            switch (cedenteWeltalor.Banco)
            {
                case BLL.cedente.Bancos.Bradesco:
                    return new BoletoNetBradesco(cedenteWeltalor);
                case BLL.cedente.Bancos.Caixa:
                    return new BoletoNetCaixa(cedenteWeltalor);
                case BLL.cedente.Bancos.Itau:
                    return new BoletoNetItau(cedenteWeltalor);
                case BLL.cedente.Bancos.Santander:
                    return new BoletoNetSantander(cedenteWeltalor);
                case BLL.cedente.Bancos.Sicoob:
                    return new BoletoNetSicoob(cedenteWeltalor);
                case BLL.cedente.Bancos.Sicred:
                    return new BoletoNetSicredi(cedenteWeltalor);
                default:
                    throw new Exception(string.Format("Banco não suportado {0}", cedenteWeltalor.Banco));
            }
        }

        /// <summary>
        /// Builds a full throwaway instance from a cedente made from the bank number alone, so the
        /// whole constructor runs, lookups included, just to read that bank's carteira list.
        /// </summary>
        public static List<Carteira> getCarteiras(int banco)
        {
            return BoletoNet.getBoletoNet(new cedente(banco)).getCarteiras();
        }


        public BoletoNet(cedente cedenteWeltalor)
        {
            // These four values must be set before getIntrucoes runs, because the subclass
            // instruction lists read them. Daily interest is the monthly rate over 30, e.g. 3
            // monthly gives 0.1 per day.
            multa =  Configuracao.tituloMulta;
            JurosDia = Configuracao.tituloJuros / 30;
            JurosMes = Configuracao.tituloJuros;
            diasBaixaDevolucao = Configuracao.tituloDiasBaixaDevolucao;
            this.cedenteWeltalor = cedenteWeltalor;
            this.banco = this.getBanco();
            // With no cedente code, the logged-in user's record is the cedente and avalista stays
            // null. Otherwise the client found by that code is the cedente and the user becomes
            // the avalista.
            if (String.IsNullOrEmpty(cedenteWeltalor.CodCedente))
            {
                this.cedente = getCedente(Configuracao.objUser);
            }
            else
            {
                this.cedente = getCedente(clienteDAO.retornaCliente(cedenteWeltalor.CodCedente));
                this.avalista = getCedente(Configuracao.objUser);
            }
            // The hooks run inside the base constructor, before any subclass constructor body, so
            // an override can only use fields assigned above.
            this.remessa = getRemessa();
            this.especieDocumento = getEspecieDocumento();
            this.instrucoes = getIntrucoes();
            this.carteiras = getCarteiras();
            if (!String.IsNullOrEmpty(cedenteWeltalor.Carteira))
            {
                // First() throws when no carteira in the bank's list has this sigla. An empty
                // sigla leaves carteira null until the setter is used.
                this.carteira = this.carteiras.Where(x => x.Sigla == cedenteWeltalor.Carteira).First();
            }
        }

        public cedente CedenteWeltalor
        {
            get
            {
                return cedenteWeltalor;
            }
        }
        public Banco Banco
        {
            get
            {
                return banco;
            }
        }

        public Cedente Cedente
        {
            get
            {
                return cedente;
            }
        }

        public Cedente Avalista
        {
            get
            {
                return avalista;
            }
        }

        public Remessa Remessa
        {
            get
            {
                return remessa;
            }
        }


        public IEspecieDocumento EspecieDocumento
        {
            get
            {
                return especieDocumento;
            }
        }

        public List<IInstrucao> Instrucoes
        {
            get
            {
                return instrucoes;
            }
        }

        public List<Carteira> Carteiras
        {
            get
            {
                return carteiras;
            }
        }

        public Carteira Carteira {
            get
            {
                return carteira;
            }
            set
            {
                carteira = value;
            }
        }
        public decimal Multa
        {
            get {
                return multa;
            }
            set {
                multa = value;
            }
        }

        public decimal JurosDia {
            get {
                return jurosDia;
            }
            set {
                jurosDia = value;
            }
        }
        public decimal JurosMes {
            get {
                return jurosMes;
            }
            set {
                jurosMes = value;
            }
        }
        public short DiasBaixaDevolucao {
            get {
                return diasBaixaDevolucao;
            }
            set {
                diasBaixaDevolucao = value;
            }
        }

        /// <summary>
        /// Called from the constructor. Each bank returns its own document kind.
        /// </summary>
        protected abstract IEspecieDocumento getEspecieDocumento();

        protected abstract List<IInstrucao> getIntrucoes();

        protected abstract List<Carteira> getCarteiras();

        /// <summary>
        /// The client's street goes into both End and Logradouro.
        /// </summary>
        public Endereco getEndereco(cliente c)
        {
            return new Endereco()
            {
                CEP = c.Cep_cli,
                Bairro = c.Bairro_cli,
                Cidade = c.Cidade_cli,
                Complemento = c.Comp_cli,
                Email = c.Email_cli,
                End = c.Endereco_cli,
                Logradouro = c.Endereco_cli,
                Numero = c.Num_end_cli,
                UF = c.Estado_cli,
            };
        }

        /// <summary>
        /// Any remessa model text containing "240" selects CNAB240, and everything else selects
        /// CNAB400. For example, "CNAB240" gives CNAB240 and "400" gives CNAB400.
        /// </summary>
        public TipoArquivo getTipoArquivo()
        {
            if (!cedenteWeltalor.Modelo_remessa_c.Contains("240"))
            {
                return TipoArquivo.CNAB400;
            }
            else
            {
                return TipoArquivo.CNAB240;
            }
        }

        protected virtual Banco getBanco()
        {
            // The bank code passed to the library is the integer value of the Bancos enum member.
            return new Banco((int)CedenteWeltalor.Banco);
        }

        protected virtual Cedente getCedente(cliente objCliente)
        {
            // Document and name come from the client, but agency, account and operation always
            // come from the stored cedente record. Convenio parses the cedente code as a long, so
            // a non-numeric code throws FormatException.
            return new global::BoletoNet.Cedente(util.formataCNPJ_CPF(objCliente.Cpf_cli), objCliente.Razao_social_cli, CedenteWeltalor.Agencia, CedenteWeltalor.AgenciaDigito, CedenteWeltalor.Conta, CedenteWeltalor.ContaDigito, cedenteWeltalor.Operacao)
            {
                Codigo = CedenteWeltalor.Cod_cedente_c,
                Endereco = getEndereco(objCliente),
                Convenio = Convert.ToInt64(cedenteWeltalor.Cod_cedente_c),
            };
        }

        protected virtual Remessa getRemessa()
        {
            return new Remessa(TipoOcorrenciaRemessa.EntradaDeTitulos) { TipoDocumento = "1" };
        }

        /// <summary>
        /// Default nosso número is the title id, and getTituloRetorno parses it back to an int to
        /// find the client.
        /// </summary>
        public virtual String getNossoNumero(titulo titulo)
        {
            return titulo.Cod_t.ToString();
        }

        public virtual cliente getTituloRetorno(string nossoNumero)
        {
            return tituloDAO.retornaClienteTitulo(Convert.ToInt32(nossoNumero));
        }
        /// <summary>
        /// Sequence 7 gives "7.txt".
        /// </summary>
        public virtual string getRemessaNome(int sequencial) {
            return sequencial + ".txt";
        }
    }
}
