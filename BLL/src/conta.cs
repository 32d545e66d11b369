/*
 * Models a conta with its classification, the cliente held in objFornecedor, a cost center and a
 * list of conta_itens. The constructors parse numeric and date strings with TryParse, so empty or
 * invalid text gives 0 or DateTime.MinValue. retornaConta builds the record and its linked objects
 * from one joined database row, and getTotal adds up the values of the items.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    public class conta:iCodigo
    {
        private int cod_conta;
        private CentroCusto objCentroCusto;
        private conta_classificacao objClassificacao;
        private cliente objFornecedor;
        private String numero_doc_conta;
        private int numero_parcelas_conta;
        private DateTime data_emissao_conta;
        private DateTime data_cadastro_conta;
        private DateTime data_alteracao_conta;
        private String desc_conta;        

        public int Cod_conta { get => cod_conta; set => cod_conta = value; }
        public CentroCusto ObjCentroCusto { get => objCentroCusto; set => objCentroCusto = value; }
        public conta_classificacao ObjClassificacao { get => objClassificacao; set => objClassificacao = value; }
        public cliente ObjFornecedor { get => objFornecedor; set => objFornecedor = value; }
        public string Numero_doc_conta { get => numero_doc_conta; set => numero_doc_conta = value; }
        public int Numero_parcelas_conta { get => numero_parcelas_conta; set => numero_parcelas_conta = value; }
        public DateTime Data_emissao_conta { get => data_emissao_conta; set => data_emissao_conta = value; }
        public DateTime Data_cadastro_conta { get => data_cadastro_conta; set => data_cadastro_conta = value; }
        public DateTime Data_alteracao_conta { get => data_alteracao_conta; set => data_alteracao_conta = value; }
        public string Desc_conta { get => desc_conta; set => desc_conta = value; }
        public List<conta_itens> ObjItens { get => objItens; set => objItens = value; }

        /// <summary>
        /// Initialized at declaration, so every constructor starts with an empty list rather than
        /// null.
        /// </summary>
        private List<conta_itens> objItens = new List<conta_itens>();

        public conta()
        {
        }

        /// <summary>
        /// Passes empty strings, so the code becomes 0, the creation and change dates become
        /// DateTime.MinValue, and the description is empty.
        /// </summary>
        public conta(conta_classificacao objClassificacao, cliente objFornecedor, CentroCusto objCentroCusto,
                    String numero_doc_conta, String numero_parcelas_conta, String data_emissao_conta)
            :this(string.Empty, objClassificacao, objFornecedor, objCentroCusto,
                    numero_doc_conta, numero_parcelas_conta, data_emissao_conta,
                    string.Empty, string.Empty, string.Empty)
        {
        }

        public conta(String cod_conta, conta_classificacao objClassificacao, cliente objFornecedor, CentroCusto objCentroCusto, 
                    String numero_doc_conta, String numero_parcelas_conta, String data_emissao_conta, 
                    String data_cadastro_conta, String data_alteracao_conta, String desc_conta)
        {
            Int32.TryParse(cod_conta, out this.cod_conta);
            this.objClassificacao = objClassificacao;
            this.objFornecedor = objFornecedor;
            this.objCentroCusto = objCentroCusto;
            this.numero_doc_conta = numero_doc_conta;
            Int32.TryParse(numero_parcelas_conta, out this.numero_parcelas_conta);
            DateTime.TryParse(data_emissao_conta, out this.data_emissao_conta);
            DateTime.TryParse(data_cadastro_conta, out this.data_cadastro_conta);
            DateTime.TryParse(data_alteracao_conta, out this.data_alteracao_conta);
            this.desc_conta = desc_conta;
        }

        /// <summary>
        /// Returns the code boxed as object, the same way the other iCodigo classes here do.
        /// </summary>
        public object getCodigo()
        {
            return cod_conta;
        }

        /// <summary>
        /// Sums Valor_ci over the items. An empty list gives 0, and a list set to null through
        /// ObjItens also gives 0 instead of throwing. For example, items of 10.50 and 4.25 give
        /// 14.75.
        /// </summary>
        public decimal getTotal()
        {
            if (objItens != null)
                return objItens.Sum(x => x.Valor_ci);
            return 0;
        }

        /// <summary>
        /// Reads the conta columns and lets each linked type read its own columns from the same
        /// row; the classification is null when the row has no desc_cc column. Items are not
        /// loaded, so ObjItens stays empty and getTotal returns 0 until the items are set.
        /// </summary>
        public static conta retornaConta(System.Data.DataRow row)
        {
            return new conta(row["cod_conta"].ToString(), conta_classificacao.retornaUm(row), cliente.retornaCliente(row), CentroCusto.retornaCentroCusto(row), row["numero_doc_conta"].ToString(),
                        row["numero_parcelas_conta"].ToString(), row["data_emissao_conta"].ToString(), row["data_cadastro_conta"].ToString(), row["data_alteracao_conta"].ToString(), row["desc_conta"].ToString());
        }
    }
}
