/*
 * Read-only view of one product as a row of the bulk product editor, every member a getter
 * prefixed pam_. It covers code, descriptions and active flag; current stock, a second stock
 * figure and minimum stock; cost, margin and four sale prices with minimum quantities for prices 2
 * to 4; a promotion discount with weekday flags and a date range; supplier, group, printer and
 * unit; validity days and several flags; commission and maximum discount; and the tax codes and
 * rates. Because it has only getters, code holding this interface can read a row but cannot write
 * through it.
 */
using System;

namespace BLL
{
    /// <summary>
    /// The columns of a product row in the bulk product editor.
    /// </summary>
    public interface produtoAltMassa
    {
        Int64 pam_Codigo { get; }
        string pam_Descricao_Final { get; }
        string pam_Descricao { get; }
        bool pam_Ativo { get; }
        decimal pam_Estoque_Atual { get; }
        decimal pam_Estoque_Alteracao { get; }
        decimal pam_Estoque_minimo { get; }
        decimal pam_Preco_Custo { get; }
        decimal pam_Preco_Margem { get; }
        decimal pam_Preco_Venda1 { get; }
        decimal pam_Preco_Venda2 { get; }
        decimal pam_Preco_Venda3 { get; }
        decimal pam_Preco_Venda4 { get; }
        /// <summary>
        /// Members are used with the spelling they are declared with, as in pam_Qauntidade_minima2.
        /// </summary>
        decimal pam_Qauntidade_minima2 { get; }
        decimal pam_Qauntidade_minima3 { get; }
        decimal pam_Qauntidade_minima4 { get; }
        decimal pam_Promocao_Desconto { get; }
        /// <summary>
        /// One flag per weekday, declared next to the promotion discount and its From and To dates.
        /// </summary>
        bool pam_Segunda { get; }
        bool pam_Terca { get; }
        bool pam_Quarta { get; }
        bool pam_Quinta { get; }
        bool pam_Sexta { get; }
        bool pam_Sabado { get; }
        bool pam_Domingo { get; }
        DateTime pam_Promocao_De { get; }
        DateTime pam_Promocao_Ate { get; }
        string pam_Fornecedor { get; }
        string pam_Grupo { get; }
        string pam_Impressora { get; }
        string pam_Unidade { get; }
        int pam_Dias_validade { get; }
        bool pam_Envia_para_balanca { get; }
        bool pam_Paga_servico_garcon { get; }
        bool pam_Adicional { get; }
        bool pam_Materia_prima { get; }
        decimal pam_Comissao { get; }
        decimal pam_Desconto_maximo { get; }
        string pam_Codigo_ANP { get; }
        string pam_Situacao_tributaria_ECF { get; }
        string pam_ICMS_CST { get; }
        decimal pam_ICMS_ALQ { get; }
        decimal pam_ICMS_RED_BC { get; }
        string pam_ICMS_CEST { get; }
        string pam_IPI_CST { get; }
        decimal pam_IPI_ALQ { get; }
        string pam_PIS_CST { get; }
        decimal pam_PIS_ALQ { get; }
        string pam_COFINS_CST { get; }
        decimal pam_COFINS_ALQ { get; }
        string pam_CFOP_Estadual { get; }
        string pam_CFOP_Federal { get; }
        string pam_NCM { get; }
    }
}
