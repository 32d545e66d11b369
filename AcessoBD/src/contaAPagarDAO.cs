/*
 * Lists unpaid installments by adding a payment-is-null test to the account listing. With no
 * caller filter, it lists only installments due before today plus thirty days, overdue ones
 * included.
 */
using System.Data;
using BLL;

namespace AcessoBD
{
    public class contaAPagarDAO : contaDAO
    {
        public override DataTable Select(string cond, string colunas_add, string limit)
        {
            if (cond == string.Empty)
            {
                cond = " WHERE ci.data_vencimento_ci < ADDDATE(DATE(NOW()), 30)";
            }
            cond += " AND ci.data_pagamento_ci is null";
            return base.Select(cond, colunas_add, limit);
        }
    }
}
