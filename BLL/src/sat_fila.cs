/*
 * Decodes one queued sale from its stored columns. The constructor builds the movimento and its
 * currency list immediately. setDados must be called afterwards to attach the pedido and cliente,
 * and to push the decoded adjustment and service flag onto the order.
 */
using System;
using System.Collections.Generic;

namespace BLL
{
    public class sat_fila
    {
        private Int32 id;
        private Int32 num_seq_ped;
        private string cpf_cnpj;
        private bool cancelamento;
        private movimento objMovimento;
        private string tipo_alt;
        private decimal valor_alt;
        private bool paga_servico;

        public Int32 Id
        {
            get { return id; }
            set { id = value; }
        }
        public Int32 Num_seq_ped
        {
            get { return num_seq_ped; }
            set { num_seq_ped = value; }
        }
        public string Cpf_cnpj
        {
            get { return cpf_cnpj; }
            set { cpf_cnpj = value; }
        }
        public bool Cancelamento
        {
            get { return cancelamento; }
            set { cancelamento = value; }
        }

        public movimento ObjMovimento
        {
            get { return objMovimento; }
            set { objMovimento = value; }
        }

        //Valor no Objeto Pedido: cod_tipo_desconto|valor_desconto|paga_servico|formas_pagamento (cod_forma|valor_forma)
        public sat_fila(string id, string cod_mov, string cpf_cnpj, string cancelamento, string cod_tipo_mov, string pagamento)
        {
            Int32.TryParse(id, out this.id);
            Int32.TryParse(cod_mov, out this.num_seq_ped);
            this.cpf_cnpj = cpf_cnpj;
            this.cancelamento = util.Boolean(cancelamento);
            // Example: "D|5.00|1|X|1|10.00|2|20.00" gives tipo_alt "D", valor_alt 5.00 and the
            // service flag from "1". "X" is passed to movimento, followed by two currency entries:
            // code 1 with 10.00 and code 2 with 20.00. Convert.ToDecimal follows the current
            // culture. An unpaired code after index 3 throws IndexOutOfRangeException.
            string[] p = pagamento.Split('|');
            this.tipo_alt = p[0];
            this.valor_alt = Convert.ToDecimal(p[1]);
            this.paga_servico = util.Boolean(p[2]);
            List<movimento_moeda> listMoeda = new List<movimento_moeda>();
            for (int i = 4; i < p.Length; i += 2)
            {
                listMoeda.Add(new movimento_moeda(new moeda(string.Empty, string.Empty, p[i]), Convert.ToDecimal(p[i+1])));                
            }

            this.objMovimento = new movimento(cod_tipo_mov, p[3], listMoeda);
        }

        public void setDados(pedido objPedido, cliente objCliente)
        {
            // ObjPedido must be set before its Cpf_cnpj is overwritten with the queued value.
            objMovimento.ObjPedido = objPedido;
            objMovimento.ObjCliente = objCliente;
            objMovimento.ObjPedido.Cpf_cnpj = cpf_cnpj;
            objPedido.setAlteracaoTotal(tipo_alt, valor_alt);
            objPedido.Servico_ped = paga_servico;
        }
    }
}
