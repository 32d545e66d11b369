/*
 * Checks permissions stored as a string of '0' and '1' characters, one character per privilege.
 * privilegiosIndex gives each privilege a 1-based position, and getPrivilegio reads the character
 * at that position. SUPORTE and NOVO are two ready-made permission strings.
 */
using System;

namespace BLL
{
    public static class privilegios
    {
        /// <summary>
        /// Values are positions, not declaration order. PDV_Deletar is 16 though it is declared
        /// late, and values 50 to 56 sit beside related entries.
        /// </summary>
        public enum privilegiosIndex : int
        {
            /*01*/Existe = 0,
            /*02*/Parametros = 1,
            /*03*/Fornecedor = 2,
            /*04*/Produto = 3,
            /*05*/Funcionario = 4,
            /*06*/CLIENTE_ver = 5,
            /*50*/CLIENTE_editar = 50,
            /*51*/FINANCEIRO_ver = 51,
            /*52*/FINANCEIRO_editar = 52,
            /*07*/Comanda = 6,
            /*08*/Moeda = 7,
            /*09*/Estoque = 8,
            /*10*/OperaCofreInterno = 9,
            /*11*/OperaOutrasReservas = 10,
            /*12*/EntradaNFe = 11,
            /*13*/GeraNFe = 12,
            /*14*/RelatCaixa = 13,
            /*15*/RelatCorrentista = 14,
            /*16*/RelatListagem = 15,
            /*17*/OperaCaixa = 17,
            /*18*/RealizaBackup = 18,
            /*19*/RelatOrcamento = 19,
            /*20*/Receita = 20,
            /*21*/Cedente = 21,
            /*22*/OperarBoletos = 22,
            /*55*/OperarContas = 55, //vai junto com o anterior
            /*53*/MOV_movimentos = 53,
            /*23*/CX_limite_ultrapassado = 23,
            /*24*/CX_cancelar_compra = 24,
            /*25*/CX_rec_correntista = 25,
            /*26*/CX_vale = 26,
            /*27*/CX_sangria = 27,
            /*28*/CX_pagamento = 28,
            /*29*/CX_suprimento = 29,
            /*30*/CX_rec_crediario = 30,
            /*31*/CX_correntista = 31,
            /*32*/CX_consumo = 32,
            /*33*/CX_perda = 33,
            /*34*/CX_devolucao = 34,
            /*35*/CX_crediario = 35,
            /*36*/CX_dev_correntista = 36,
            /*37*/CX_extravio = 37,
            /*54*/CX_abre_gaveta = 54, // vai junto com o anterior
            /*56*/CX_bloq_pedidos_pagos = 56, //Nao pode deletar pedidos que já foram pagos
            /*38*/RelatResultado = 38,
            /*39*/RelatFiscal = 39,
            /*40*/RelatTitulos = 40,
            /*41*/RelatContas = 41,
            /*42*/RelatEstatisticas = 42,
            /*43*/RelatCalendario = 43,
            /*16*/PDV_Deletar = 16, //perda de venda
            /*44*/PDV_Transferir = 44,
            /*45*/PDV_AlterarPreco = 45,
            /*46*/PDV_Desconto_Item = 46,
            /*47*/PDV_Mudar_Tabela = 47,
            /*48*/CX_Desconto_Total = 48,
            /*49*/CX_App = 49,
            /*57*/ProdutoEtiqueta = 57,
            /*63*/totemFechamento = 63, //fechar e desbloquear o totem
            /*58*/CX_Servico_Garcom = 58,
            /*59*/CrediarioFimISG = 59, //autoriza crediario com titulos vencidos
            /*60*/AcessarRetaguarda = 60, //entrar na retaguarda
            /*61*/CentroCusto = 61, //cadastros de cedentes e distâncias na retaguarda
            /*62*/X3Administracao_Fidelidade = 62 //abrir o cliente pelo calendário (fidelidade)
        }

        /*01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16 17 18 19 20 21 22 23 24 25 26 27
         28 29 30 31 32 33 34 35 36 37 38 39 40 41 42 43 44 45 46 47 48 49 50 51 52 53 54*/
        public static String SUPORTE = new String('1', 55) + "0111111111";
        /// <summary>
        /// SUPORTE above has 65 characters: positions 1 to 55 and 57 to 65 are '1' and position 56
        /// is '0', so CX_bloq_pedidos_pagos is the one enum privilege it denies. In NOVO only
        /// position 56 is '1', so CX_bloq_pedidos_pagos is the only privilege it grants.
        /// </summary>
        public static String NOVO = new String('0', 55) + "1000000000";
        

        /// <summary>
        /// Existe returns true before any lookup. It must, because in the int overload position 0
        /// would become index -1 and read as false.
        /// </summary>
        public static Boolean getPrivilegio(ref String param, privilegiosIndex privilegio)
        {
            if (privilegio == privilegiosIndex.Existe)
                return true;
            return getPrivilegio(ref param, (int)privilegio);
        }

        /// <summary>
        /// Turns the 1-based position into a string index, so FINANCEIRO_ver, value 51, reads
        /// character 50. A position past the end, a position below 1, or any character other than
        /// '1' gives false, so a shorter string denies the later privileges. param is passed by ref
        /// but never changed, and a null param throws on Length.
        /// </summary>
        public static Boolean getPrivilegio(ref String param, int idx)
        {
            idx--; //He usado contagem normal e o codigo é com base 0
            if (param.Length <= idx || idx < 0 || param.Substring(idx, 1) != "1")
                return false;
            else
                return true;
        }

    }
}
