/*
 * Runs a point-of-sale session for a serial terminal described by one row of the configuration's
 * terminal table, and adds small menu tasks whose results are read through paired calls.
 * setMenuCalculaValor stores a product and an amount that getMenuProdutoDescricao and
 * getMenuCalculaPeso later read. setConsultaComanda loads a tab whose items
 * getItemConsultaDescricao and getItemConsultaValor walk one at a time through indexItem, so the
 * two must be called alternately. Message texts are shortened versions of the base ones, and
 * display lines are fitted to the column count.
 */
using AcessoBD;
using BLL;
using System;

namespace CTRL
{
    public class ControlerPDVTerminal : ControlerPDV
    {
        /// <summary>
        /// Display width in characters, passed to getInfoTerminal and used to right-align values in
        /// getItemConsultaValor.
        /// </summary>
        int colunas;
        int linhas;
        /// <summary>
        /// Position of the next tab item in the consult sequence; reset by setConsultaComanda and
        /// advanced only by getItemConsultaValor.
        /// </summary>
        int indexItem;
        int id;
        int idSistema;
        string digitacao;
        string produtoNaoExiste;
        /// <summary>
        /// Product found by setMenuCalculaValor, with the typed number held in Qtd_min_prod;
        /// cleared by getMenuCalculaPeso.
        /// </summary>
        protected BLL.produto objProduto;

        public int Id
        {
            get { return id; }
            // Setting the id also pushes it to the serial link; the cast requires objSerial to be
            // a Perifericos.serialTerminal.
            set
            {
                id = value;
                ((Perifericos.serialTerminal)objSerial).setTerminalId(id);
            }
        }
        public int IdSistema
        {
            get { return idSistema; }
            set { idSistema = value; }
        }
        public string Digitacao
        {
            get { return digitacao; }
            set { digitacao = value; }
        }

        /// <summary>
        /// Column 0 of the table row becomes the scale flag, column 1 the scale model and column 2
        /// the automatic-sale product code; an empty column 2 turns the automatic sale off.
        /// idSistema + 100 is passed as the machine number, so terminal 3 uses 103.
        /// </summary>
        public ControlerPDVTerminal(int colunas, int linhas, int idModelo, int idSistema, Perifericos.serial serialTerm) :
            base(Convert.ToBoolean(CustomControls.Configuracao.tabela_terminal[idSistema, 0]), CustomControls.Configuracao.tabela_terminal[idSistema, 1].ToString(),
            CustomControls.Configuracao.identifica_funcionario_terminal, false, serialTerm, 500, idSistema + 100, !string.IsNullOrEmpty(CustomControls.Configuracao.tabela_terminal[idSistema, 2].ToString()), CustomControls.Configuracao.tabela_terminal[idSistema, 2].ToString())
        {
            // Without employee identification the logged-in user is the salesperson; with it, the
            // salesperson stays null until someone is identified.
            objFuncVendedor = identFuncionario ? null : CustomControls.Configuracao.objUser;
            Id = idModelo;
            this.idSistema = idSistema;
            this.colunas = colunas;
            this.linhas = linhas;
            intervaloDigitacao = 200;
            digitacao = string.Empty;

            comandaNaoExiste = "CMD NAO EXISTE";
            comandaAberta = "CMD ABERTA ";
            funcionarioNaoExiste = "FUNC NAO EXISTE";
            funcionarioNaoAutorizado = "FUNC NAO AUTO";
            produtoNaoExiste = "PROD NAO EXISTE";
            produtoPorKilo = "PROD POR KILO";
            itemDeletado = "ITEM DELETADO";
            comandaTrazida = "CMD TRAZIDA";
            erroDigitacao = "ERRO DIGITACAO";
        }

        /// <summary>
        /// A null argument restarts the item and returns to the product phase; otherwise the text
        /// is put before the current item's product code and fed as typed input, so objItem must be
        /// set.
        /// </summary>
        public void setComSem(string c)
        {
            if (c == null)
            {
                inicializaVendaItem();
                notificar(Fase.Produto);
            }
            else
                setDigitacao(c + objItem.getItem().Cod_prod);
        }

        public void setAdicionalTerm()
        {
            // Selects the last root item of the current tab's order as the item being manipulated;
            // objComanda must be loaded.
            objItemManipulado = objComanda.ObjPedido.getUltimoItemRaiz();
        }
        public override string getLog()
        {
            // Adds the typed text and terminal id to the base log line.
            return base.getLog() + " - " + digitacao + " - " + id;
        }

        protected override void inicializaPDV()
        {
            base.inicializaPDV();
            // Typed input is cleared together with the base reset.
            digitacao = string.Empty;
        }

        public override string getProduto()
        {
            if (objItem == null)
                return produtoNaoExiste;
            return objItem.getInfoTerminal(colunas);
        }

        public string getItemVendidoTotal()
        {
            // Reads only the first sold item, so at least one must exist; an itemAdicional shows
            // its unit value, any other item its total.
            BLL.iItemPdv i = getItemVendido()[0];
            if (i is itemAdicional)
                return i.get_iItemPdv_ValorUnitario();
            else
                return i.get_iItemPdv_ValorTotal();
        }

        public override bool possuiImpressora()
        {
            // A configured printer number above zero means a printer exists; the same number
            // selects it in getImpressora.
            if (CustomControls.Configuracao.impressora_padrao_terminal > 0)
                return true;
            else
                return false;
        }

        public override Perifericos.Impressora getImpressora()
        {
            return Perifericos.Impressora.getImpressora(CustomControls.Configuracao.impressora_padrao_terminal);
        } 

        public void setMenuCalculaValor(string texto)
        {
            decimal peso = 0M;
            // Input is "amount*code": the star needs text on both sides and the part before it
            // must parse as a positive decimal. For "12*789", 12 is kept and code "789" is looked
            // up; "*789", "12*" or "0*789" do nothing and leave any earlier product in place.
            int indd = texto.IndexOf('*');
            if (indd > 0 && indd < texto.Length - 1 && decimal.TryParse(texto.Substring(0, indd), out peso) && peso > 0)
            {
                objProduto = pdvDAO.retornaProduto(texto.Substring(indd + 1));
                // The parsed number is stored in Qtd_min_prod, which getMenuCalculaPeso later
                // reads; an unknown code leaves no product, shown as such.
                if (objProduto != null)
                    objProduto.Qtd_min_prod = peso;
            }
        }

        public string setImprimirConferenciaMesa(string comanda)
        {
            // Normalizes the typed code before the lookup; a miss leaves objComanda null and is
            // reported.
            identificaPrefixoComanda(ref comanda);
            mudaComanda(pdvDAO.retornaComanda(comanda, false));
            if (objComanda == null)
            {
                setErro(comandaNaoExiste);
                return string.Empty;
            }
            // Prints the check, then drops the tab so no tab stays loaded afterwards.
            setIdentificaF7(Impressao.Conferencia, null);
            objComanda = null;
            return "COMANDA IMPRESSA";
        }

        public void setConsultaComanda(string comanda)
        {
            identificaPrefixoComanda(ref comanda);
            // Assigns directly, not through mudaComanda; a miss leaves objComanda null and
            // indexItem unchanged, and getItemConsultaDescricao then reports the error.
            objComanda = pdvDAO.retornaComanda(comanda, false);
            if (objComanda != null)
                indexItem = 0;
        }

        public string getMenuProdutoDescricao()
        {
            if (objProduto == null)
                return produtoNaoExiste;
            return objProduto.Desc_final_prod;
        }

        public string getMenuCalculaPeso()
        {
            if (objProduto == null)
                return produtoNaoExiste;
            // Divides the stored amount by the unit price to give a weight with three decimals: 12
            // at a price of 40 gives "Peso: 0.300". The product is then cleared, so a second call
            // returns the not-found text.
            string ret = "Peso: " + (objProduto.Qtd_min_prod / objProduto.Preco_vnd_prod).ToString("0.000");
            objProduto = null;
            return ret;
        }

        public string getItemConsultaDescricao()
        {
            if (objComanda == null)
            {
                setErro(comandaNaoExiste);
                return string.Empty;
            }
            // While items remain, returns the item's order index and description; past the last
            // item it reports the tab code and gross total as an error and returns empty.
            if (objComanda.ObjPedido.ObjItensC.Count > indexItem)
                return "I:" + objComanda.ObjPedido.ObjItensC[indexItem].getIndexPedido() + " " + objComanda.ObjPedido.ObjItensC[indexItem].getItem().Desc_prod; 
            else
                setErro("C: " + objComanda.Cod_cmd + " T: " + objComanda.ObjPedido.Total_bruto_ped.ToString("0.00"));
            return string.Empty;
        }

        public string getItemConsultaValor()
        {
            if (objComanda == null)
                return string.Empty;
            if (objComanda.ObjPedido.ObjItensC.Count > indexItem)
            {
                // The index moves forward before the text is built, so item n is read at indexItem
                // - 1 and the next description call shows item n+1.
                indexItem++;
                string qtd = "Q: " + objComanda.ObjPedido.ObjItensC[indexItem - 1].getQtd().ToString("0.###");
                string vlr = "R$ " + objComanda.ObjPedido.ObjItensC[indexItem - 1].getValorTotalAlterado().ToString("0.00");
                // Pads the quantity so the value ends at the last column: with 16 columns and a
                // 7-character "R$ 5.00", "Q: 2" is padded to 9 characters.
                return qtd.PadRight(colunas - vlr.Length) + vlr;
            }
            else
            {
                // Past the end the tab is dropped, so any further call returns empty.
                objComanda = null;
                return " **** FIM **** ";
            }
        }
    }
}
