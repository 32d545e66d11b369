/*
 * Provides the shared printing flow for the receipt printer types derived from this class, plus
 * the factory that builds them from configuration. Each public print helper fills a Comprovante
 * for this printer and passes it to imprimirCupom. imprimirCupom first sends the same receipt to
 * the printers listed in replica. On its first successful run it builds the trailing filler and
 * paper-cut lines, and it then hands the lines to the subclass's imprimir once per copy. One
 * static lock serializes printing across all instances, and printers are built lazily from
 * parameter arrays in Configuracao.dicImpressoras and cached back there, so per-instance state
 * such as primeiroComando persists between receipts.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CustomControls;

namespace Perifericos
{

    /// <summary>
    /// Subclasses supply rendering through formataLinha, formataTamanho, imprimir, abreGaveta and
    /// getColunasExpandido; this class only decides which lines reach imprimir and how many times.
    /// </summary>
    public abstract class Impressora
    {
        /// <summary>
        /// Becomes false only after a receipt has printed without throwing, so
        /// configPrimeiroComando runs again on the next receipt if imprimir fails.
        /// </summary>
        private bool primeiroComando = true;

        protected int colunas;
        protected int colunasCondensado;
        /// <summary>
        /// Line break that formataLineFeed adds after each padded text line; exposed read-only
        /// through TagPulaLinha.
        /// </summary>
        protected string tagPulaLinha = "\n";
        /// <summary>
        /// A row of dashes as wide as the condensed column count, e.g. 64 dashes for 64 condensed
        /// columns.
        /// </summary>
        protected string linhaTracoCondensado;        
        /// <summary>
        /// Key of this printer in Configuracao.dicImpressoras, set by getImpressora(int); it stays
        /// 0 for instances from getImpressoraTeste. Replica entries are compared with it so a
        /// printer does not replicate to itself.
        /// </summary>
        protected int indexImpressora;

        protected string nome;        
        protected string endereco;        
        protected int linhasPular;
        protected bool acionaGuilhotina;
        protected bool acionaGaveta;
        protected bool beep;
        /// <summary>
        /// True when colunas is 32 or less, e.g. 32 gives true and 40 gives false.
        /// </summary>
        protected bool pequena;

        /// <summary>
        /// Indexes of other printers that also print every receipt printed here; never null once
        /// the constructor returns.
        /// </summary>
        protected int[] replica;

        /// <summary>
        /// Trailing lines appended to every receipt; null until the first imprimirCupom calls
        /// configPrimeiroComando.
        /// </summary>
        protected List<Linha> objLinhasPula;

        #region constructors and destroyer
        /// <summary>
        /// A failure while parsing replica is rethrown as a plain Exception that names the printer
        /// and keeps the parse error as its inner exception, so no instance is returned.
        /// </summary>
        public Impressora(bool existe, string nome, string endereco, int colunas, int linhasPular, string replica, int colunasCondensado,
                         bool acionaGuilhotina, bool acionaGaveta, bool beep)
        {  
            this.nome = nome;
            this.endereco = endereco;
            this.colunas = colunas;
            this.linhasPular = linhasPular;
            this.colunasCondensado = colunasCondensado;
            this.pequena = colunas <= 32;
            this.acionaGuilhotina = acionaGuilhotina;
            this.acionaGaveta = acionaGaveta;
            this.beep = beep;           
            this.linhaTracoCondensado = new string('-', colunasCondensado);

            try
            {
                // Example: "2;5" gives {2, 5}, and null or "" gives an empty array. Input such as
                // "2;" or "a" fails in Convert.ToInt32 and reaches the catch below.
                this.replica = string.IsNullOrEmpty(replica) ? new int[0] : replica.Split(';').Select(r => Convert.ToInt32(r)).ToArray();
            }
            catch (Exception ex)
            {
                throw new Exception("Parâmetro 'replica' da impressora " + nome + " inválido!\r\nPreencha com números separados por ponto e virgula.", ex);
            }
        }
        #endregion

        #region getters and setters
        public int IndexImpressora
        {
            get { return indexImpressora; }            
            set { indexImpressora = value; }            
        }
        public string Nome
        {
            get { return nome; }
            set { nome = value; }
        }
        public int Colunas
        {
            get { return colunas; }
        }
        public int ColunasCondensado
        {
            get { return colunasCondensado; }
        }
        public string TagPulaLinha
        {
            get { return tagPulaLinha; }
        }
        /// <summary>
        /// Column count used to pad EXPANDIDO lines in formataAlinhamento.
        /// </summary>
        public abstract int getColunasExpandido();
        #endregion

        #region imprime regras de negócio        

        /// <summary>
        /// Shared by every instance, so only one receipt prints at a time in the process. The lock
        /// is reentrant on the same thread, which lets imprimirCupom call itself on replica
        /// printers while holding it.
        /// </summary>
        private static object monitor = new object();

        /// <summary>
        /// Indexes of the printers whose replicas are being printed on the current chain, guarded
        /// by monitor.
        /// </summary>
        private static HashSet<int> emReplica = new HashSet<int>();

        /// <summary>
        /// Replica printers print the same Comprovante object, created with this printer, before
        /// this printer prints it; all of them use its Copias.
        /// </summary>
        public void imprimirCupom(Comprovante comprovante)
        {
            lock (monitor)
            {
                // Verificando se este comprovante deve ser impresso em outras impressoras conjuntamente
                if (replica != null)
                {
                    // Skips zero, negative and self indexes so a printer does not print to itself.
                    // Printers already replicating on this chain are skipped, so mutual replicas end.
                    emReplica.Add(indexImpressora);
                    // Example: printer 1 lists 2 and printer 2 lists 1. Printer 1 adds 1 and calls
                    // printer 2, which adds 2, filters out 1, prints and removes 2; printer 1 then
                    // prints. The finally removes the index even when a replica throws, so later
                    // chains are not blocked.
                    try
                    {
                        // ToList runs the whole filter before any replica prints, so a repeated
                        // index such as "2;2" prints twice. getImpressora throws for an index
                        // missing from the configuration, and that exception stops the call before
                        // this printer prints.
                        replica.Where(r => r > 0 && r != indexImpressora && !emReplica.Contains(r)).ToList()
                        .ForEach(r =>
                            // Reimprimindo o comprovante na impressora indicada em 'replica'
                            getImpressora(r).imprimirCupom(comprovante));
                    }
                    finally
                    {
                        emReplica.Remove(indexImpressora);
                    }
                }

                // Must run before objLinhasPula is read below, since the list is null until then.
                if (primeiroComando)
                {
                    configPrimeiroComando();
                }

                // A new list, so appending the trailing lines leaves comprovante.ObjLinhas
                // untouched; the Linha objects inside are shared, not copied.
                List<Linha> linhas = new List<Linha>(comprovante.ObjLinhas);                
                // objLinhasPula goes after the receipt lines on every copy.
                linhas.AddRange(objLinhasPula);
                
                // The same list goes to imprimir once per copy. With Copias 0 or less nothing
                // prints, yet primeiroComando is still cleared.
                for (int i = 0; i < comprovante.Copias; i++)
                {
                    imprimir(linhas);
                }

                primeiroComando = false;
            }
        }

        /// <summary>
        /// Example: linhasPular 2, colunas 48 and acionaGuilhotina true give two 48-character
        /// filler lines followed by one CORTA_PAPEL line. For ImpressoraGenericText each filler is
        /// 47 spaces and a dot. linhasPular 0 or negative adds no filler.
        /// </summary>
        protected virtual void configPrimeiroComando()
        {
            // A new list replaces any earlier one, so running this again does not duplicate lines.
            objLinhasPula = new List<Linha>();
            if(this is ImpressoraGenericText)
            {
                for (int i = 0; i < linhasPular; i++)
                {
                    // colunas - 1 must not be negative: with colunas 0 the string constructor
                    // throws ArgumentOutOfRangeException.
                    objLinhasPula.Add(new Linha(RepeteCaracter(' ', colunas - 1) + ".", Formato.NORMAL, Alinhamento.Esquerda, false));
                }
            }
            else
            {
                for (int i = 0; i < linhasPular; i++)
                {
                    objLinhasPula.Add(new Linha(RepeteCaracter(' ', colunas), Formato.NORMAL, Alinhamento.Esquerda, false));
                }
            }

            if (acionaGuilhotina)
            {
                // A CORTA_PAPEL line with empty text. ImpressoraDrive.imprimir starts a new job
                // after it, and ImpressoraImage gives it zero height.
                objLinhasPula.Add(new Linha(string.Empty, Formato.CORTA_PAPEL, Alinhamento.Esquerda, false));
            }
        }

        /// <summary>
        /// The base version always throws; ImpressoraDrive overrides it to query RawPrinterHelper.
        /// </summary>
        public virtual bool verificaStatus_Papel()
        {
            throw new Exception("Método verifica status papel não implementado!");
        }
        #endregion

        #region funcoes genericas
        protected string charToString(int num)
        {
            // Maps one byte to the character of that value (ISO-8859-1, as RawPrinterHelper sends
            // it back); values above 255 are truncated to their low byte.
            return Encoding.GetEncoding("ISO-8859-1").GetString(new byte[] { (byte)num });
        }

        /// <summary>
        /// Packs each int into one byte and decodes the bytes as ISO-8859-1, one character per
        /// value. In the default unchecked context values wrap to their low byte, e.g.
        /// intToString(65, 322) gives "AB" because 322 becomes 66.
        /// </summary>
        public string intToString(params int[] data)
        {
            byte[] aux = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                aux[i] = (byte)data[i];
            }
            return Encoding.GetEncoding("ISO-8859-1").GetString(aux);
        }

        /// <summary>
        /// Like each helper below, builds a fresh Comprovante for this printer, lets it lay out the
        /// content and prints it through imprimirCupom, so replicas, trailing lines and the lock
        /// apply.
        /// </summary>
        public void caixaImprimeViaTEF(string texto)
        {
            Comprovante comprovante = new Comprovante(this, 1);
            comprovante.caixaImprimeViaTEF(texto, false);
            imprimirCupom(comprovante);
        }

        public virtual void paginaTeste()
        {
            Comprovante comprovante = new Comprovante(this, 1);
            comprovante.paginaTeste();
            imprimirCupom(comprovante);
        }

        /// <summary>
        /// Takes the pedido from objMovimento.ObjPedido; the overload below lets the caller pass it
        /// separately.
        /// </summary>
        public void caixaImprimeComprovantes(BLL.movimento objMovimento, bool produtosDivididos, bool reimpressao)
        {
            Comprovante comprovante = new Comprovante(this, 1);
            comprovante.caixaImprimeComprovante(objMovimento.ObjPedido, objMovimento, produtosDivididos, reimpressao, false, null);
            imprimirCupom(comprovante);
        }

        public void caixaImprimeComprovantes(BLL.pedido objPedido, BLL.movimento objMovimento, bool produtosDivididos, bool reimpressao)
        {
            Comprovante comprovante = new Comprovante(this, 1);
            comprovante.caixaImprimeComprovante(objPedido, objMovimento, produtosDivididos, reimpressao, false, null);
            imprimirCupom(comprovante);
        }

        public void caixaImprimeExtratoEntregador(BLL.cliente objCliente, decimal fixo, List<Tuple<string, decimal>> list)
        {
            Comprovante comprovante = new Comprovante(this, 1);
            comprovante.caixaImprimeExtratoEntregador(objCliente, fixo, list);
            imprimirCupom(comprovante);
        }

        public void caixaImprimePagamento(BLL.movimento objMovimento)
        {
            Comprovante comprovante = new Comprovante(this, 1);
            comprovante.caixaImprimePagamento(objMovimento);
            imprimirCupom(comprovante);
        }

        public void caixaImprimePix(BLL.movimento objMovimento)
        {
            Comprovante comprovante = new Comprovante(this, 1);
            comprovante.caixaImprimePix(objMovimento);
            imprimirCupom(comprovante);
        }

        public void pdvImprimeConferencia(BLL.pedido objPedido, BLL.cliente objCliente, bool produtosDivididos)
        {
            Comprovante comprovante = new Comprovante(this, 1);
            comprovante.pdvImprimeConferencia(objPedido, objCliente, produtosDivididos);
            imprimirCupom(comprovante);
        }

        public virtual void SAT_imprimirVenda(BLL.sat_cfe objCFe)
        {
            Comprovante comprovante = new Comprovante(this, 1);
            comprovante.SAT_imprimirVenda(objCFe);
            imprimirCupom(comprovante);
        }

        public virtual void SAT_imprimirCancelamento(BLL.sat_cfe objCFeCancelamento, BLL.sat_cfe objCFeVenda)
        {
            Comprovante comprovante = new Comprovante(this, 1);
            comprovante.SAT_imprimirCancelamento(objCFeCancelamento, objCFeVenda);
            imprimirCupom(comprovante);
        }

        public virtual void NFCe_imprimirVenda(System.Xml.XmlDocument xml)
        {
            Comprovante comprovante = new Comprovante(this, 1);
            comprovante.NFCe_imprimirVenda(xml);
            imprimirCupom(comprovante);
        }

        public void trocoCaixa(int numeroCaixa, int num_abt_cx, DateTime now, decimal troco)
        {
            Comprovante comprovante = new Comprovante(this, 1);
            comprovante.trocoCaixa(numeroCaixa, num_abt_cx, now, troco);
            imprimirCupom(comprovante);
        }

        public void pdvTotaisComandas(DataTable dataTable)
        {
            Comprovante comprovante = new Comprovante(this, 1);
            comprovante.pdvTotaisComandas(dataTable);
            imprimirCupom(comprovante);
        }

        public void extratoCorrentista(BLL.cliente objCliente, List<BLL.dadosRelat1> dadosRelat1s)
        {
            Comprovante comprovante = new Comprovante(this, 1);
            comprovante.extratoCorrentista(objCliente, dadosRelat1s);
            imprimirCupom(comprovante);
        }

        public void pdvLocalAuth(BLL.comanda objComanda, BLL.LocalAuth localAuth)
        {
            Comprovante comprovante = new Comprovante(this, 1);
            comprovante.pdvLocalAuth(objComanda, localAuth);
            imprimirCupom(comprovante);
        }

        #endregion

        #region formata impressoras
        protected abstract void formataLinha(Linha objLinha);
        protected abstract void formataTamanho(Linha objLinha);
        
        protected abstract void imprimir(List<Linha> linhas);
        public abstract void abreGaveta();

        /// <summary>
        /// Truncates to colunas, then pads with completaTexto. Example with colunas 10 and "abc":
        /// Esquerda gives "abc" plus 7 fill characters. Centralizado puts (10-3)&gt;&gt;1 = 3 on
        /// the left and 4 on the right, so an odd remainder goes right. Direita gives 7 then "abc".
        /// Any other alignment returns an empty string.
        /// </summary>
        protected string CompletaTexto(Alinhamento alinhamento, string texto, char completaTexto, int colunas)
        {
            if (texto.Length > colunas) texto = texto.Substring(0, colunas);

            StringBuilder sb = new StringBuilder(colunas);
            
            if (alinhamento == Alinhamento.Esquerda)
            {
                sb.Append(texto);
                sb.Append(completaTexto, colunas - texto.Length);
            }
            else if (alinhamento == Alinhamento.Centralizado)
            {
                sb.Append(completaTexto, (colunas - texto.Length) >> 1);
                sb.Append(texto);
                // Pads up to the current length instead of recomputing the split, so the result is
                // exactly colunas long.
                sb.Append(completaTexto, colunas - sb.Length);
            }
            else if (alinhamento == Alinhamento.Direita)
            {
                sb.Append(completaTexto, colunas - texto.Length);
                sb.Append(texto);
            }
            
            return sb.ToString();
        }

        protected virtual void formataLineFeed(Linha objLinha)
        {
            // Only the three text formats get the break; barcode, QR and cut lines are left
            // without one.
            if (objLinha.getAlinhamento()) objLinha.Texto += tagPulaLinha;
        }

        protected virtual void formataAlinhamento(Linha objLinha)
        {
            // Pads to colunas, colunasCondensado or getColunasExpandido() depending on the format;
            // other formats keep their text as is.
            if (objLinha.getAlinhamento())
            {
                switch(objLinha.FormatoTexto)
                {
                    case Formato.NORMAL:
                        objLinha.Texto = CompletaTexto(objLinha.Alinha, objLinha.Texto, ' ', colunas);
                        break;
                    case Formato.CONDENSADO:
                        objLinha.Texto = CompletaTexto(objLinha.Alinha, objLinha.Texto, ' ', colunasCondensado);
                        break;
                    case Formato.EXPANDIDO:
                        objLinha.Texto = CompletaTexto(objLinha.Alinha, objLinha.Texto, ' ', getColunasExpandido());
                        break;
                }
            }
        }

        protected string RepeteCaracter(char c, int n)
        {
            return new string(c, n);
        }

        public static bool possuiImpressora()
        {
            return Configuracao.caixa_impressora_cupom;
        }

        /// <summary>
        /// Builds a printer from one configuration row. As the generic-text and driver constructors
        /// show, [0] is nome, [2] endereco, [4] colunas, [5] linhasPular, [8] replica, [6] font
        /// name, [7] font size, [11] colunasCondensado, [9] acionaGuilhotina, [10] acionaGaveta and
        /// [12] beep; [1] selects the model. The casts unbox, so each slot must hold exactly the
        /// cast type; a boxed long in [4], for example, throws InvalidCastException.
        /// </summary>
        private static Impressora getImpressora(object[] param)
        {
            // Read before the switch, so the array needs at least 14 slots for every model,
            // including models that ignore these values.
            bool beep = (bool)param[12];
            bool fatiadorControlId = (bool)param[13];

            // Codes 2 to 10 share one class that also receives the code. Codes 15, 20, 21 and 22
            // pass true instead of param[13]. Code 0 fixes the font to Lucida Console, and any
            // unlisted code such as 24 throws.
            switch ((int)param[1])
            {
                //GENERICO->GENERIC_TEXT
                case 0:
                    return new ImpressoraGenericText(
                        param[0].ToString(), param[2].ToString(), (int)param[4], 
                        (int)param[5], param[8].ToString(), "Lucida Console", 
                        (float)param[7], (int)param[11], (bool)param[9],
                        (bool)param[10], beep
                    );

                //GENERICO->DRIVE
                case 1:
                    return new ImpressoraDrive(
                        param[0].ToString(), param[2].ToString(), (int)param[4],
                        (int)param[5], param[8].ToString(), (string)param[6],
                        (float)param[7], (int)param[11], (bool)param[9],
                        (bool)param[10], beep
                    );

                //BEMATECH
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                    return new ImpressoraBematech(
                        param[0].ToString(), param[2].ToString(), (int)param[4],
                        (int)param[5], param[8].ToString(), (int)param[1],
                        (bool)param[9], (bool)param[10], (int)param[11], beep, fatiadorControlId
                    );

                //EPSON
                case 11:
                    return new ImpressoraEpson(
                        param[0].ToString(), param[2].ToString(), (int)param[4],
                        (int)param[5], param[8].ToString(), (bool)param[9],
                        (bool)param[10], (int)param[11], beep, fatiadorControlId
                    );

                //DARUMA
                case 12:
                    return new ImpressoraDaruma(
                        param[0].ToString(), param[2].ToString(), (int)param[4],
                        (int)param[5], param[8].ToString(), param[3].ToString(),
                        (bool)param[9], (bool)param[10], (int)param[11], beep, fatiadorControlId
                    );

                //DIEBOLD
                case 13:
                    return new ImpressoraDiebold(
                        param[0].ToString(), param[2].ToString(), (int)param[4],
                        (int)param[5], param[8].ToString(), param[3].ToString(),
                        (bool)param[9], (bool)param[10], (int)param[11], beep, fatiadorControlId
                    );

                //SWEDA
                case 14:
                    return new ImpressoraSweda(
                        param[0].ToString(), param[2].ToString(), (int)param[4],
                        (int)param[5], param[8].ToString(), (bool)param[9],
                        (bool)param[10], (int)param[11], beep, fatiadorControlId
                    );

                //GENERICO DRIVER->Control Id | Fatiador
                case 20: 
                    return new ImpressoraControlId(
                        param[0].ToString(), param[2].ToString(), (int)param[4],
                        (int)param[5], param[8].ToString(), (bool)param[9],
                        (bool)param[10], (int)param[11], beep, true
                    );

                //EPSON DRIVER->ELGIN
                case 15:
                case 21:
                case 22:
                    return new ImpressoraEpson(
                        param[0].ToString(), param[2].ToString(), (int)param[4],
                        (int)param[5], param[8].ToString(), (bool)param[9],
                        (bool)param[10], (int)param[11], beep, true
                    );

                //BEMATECH 100S
                case 16:
                    return new ImpressoraBematech100S(
                        param[0].ToString(), param[2].ToString(), (int)param[4],
                        (int)param[5], param[8].ToString(),
                        (bool)param[10], (int)param[11], beep, fatiadorControlId
                    );

                //ATM
                case 17:
                    return new ImpressoraATM202(
                        param[0].ToString(), param[2].ToString(), (int)param[4], (int)param[5],
                        param[8].ToString(), param[3].ToString(), (bool)param[9],
                        (bool)param[10], (int)param[11], beep
                    );

                //VIRTUAL -> NENHUM
                case 18:
                    return new ImpressoraVirtual(
                        (int)param[4], (int)param[11], param[8].ToString(), (bool)param[9],
                        (bool)param[10], beep
                    );

                //GENERICO DRIVER->IMAGE
                case 19:
                    return new ImpressoraImage(
                        param[0].ToString(), param[2].ToString(), (int)param[4],
                        (int)param[5], param[8].ToString(), (string)param[6],
                        (float)param[7], (int)param[11], (bool)param[9],
                        (bool)param[10], beep
                    );

                //CUSTOM
                case 23:
                    return new Impressoracustom(
                        param[0].ToString(), param[2].ToString(), (int)param[4],
                        (int)param[5], param[8].ToString(), (bool)param[9],
                        (bool)param[10], (int)param[11], beep
                    );

                default:
                    throw new Exception(string.Format("Impressora modelo {0} não existe. Verifique as configurações de impressoras.", param[1]));
            }
        }

        /// <summary>
        /// Uses the index in Configuracao.caixa_num_impressora, but only when
        /// Configuracao.caixa_impressora_cupom is set.
        /// </summary>
        public static Impressora getImpressora()
        {
            if (Configuracao.caixa_impressora_cupom)
            {
                return getImpressora(Configuracao.caixa_num_impressora);
            }
            throw new Exception("Impressora não configurada no PDV!\r\nParametros -> Maquinas -> Impressão");
        }

        /// <summary>
        /// Entries start as parameter arrays and are replaced on first request by the built
        /// printer, so later calls return the same instance with its primeiroComando and
        /// objLinhasPula. An entry that is neither an Impressora nor an object[] throws
        /// InvalidCastException at the cast.
        /// </summary>
        public static Impressora getImpressora(int i)
        {
            if (((Dictionary<int, object>)Configuracao.dicImpressoras).ContainsKey(i))
            {
                object resultado = ((Dictionary<int, object>)Configuracao.dicImpressoras)[i];
                if(resultado is Impressora)
                {
                    return (Impressora)resultado;
                }
                else
                {
                    Impressora objImpressora = getImpressora((object[])resultado);
                    // The index is set only here, before the instance is cached.
                    objImpressora.setIndexImpressora(i);

                    ((Dictionary<int, object>)Configuracao.dicImpressoras)[i] = objImpressora;

                    return objImpressora;
                }
            }
            throw new Exception("Impressora Nº " + i.ToString() + " não existe!\r\nParametros -> Impressoras");
        }
        #endregion

        private void setIndexImpressora(int i)
        {
            this.indexImpressora = i;
        }

        /// <summary>
        /// Builds a new, uncached printer on each call, so its index stays 0 and its first-receipt
        /// setup runs again.
        /// </summary>
        public static Impressora getImpressoraTeste(string param)
        {
            return getImpressora((object[])Configuracao.getParamsImpressora(param));
        }

        /// <summary>
        /// Example: replica "2;3" appears as "2,3" at the end.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} {1} {2} {3} {4} {5} {6} {7}",
                                  nome, endereco, colunas, colunasCondensado,
                                  acionaGuilhotina, acionaGaveta, beep,
                                  string.Join(",", replica));
        }
    }
}
