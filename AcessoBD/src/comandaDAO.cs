/*
 * Manages the comanda table: creating numbered comandas in batches, listing them with status
 * labels, deleting them under guards and resetting stt_cmd to 0 for a list of codes.
 */
using System;
using System.Linq;
using BLL;
using System.Data;

namespace AcessoBD
{
    public class comandaDAO : clsNegocios
    {
        public comandaDAO()
            : base("comanda", "cod_cmd", "cod_cmd")
        {
            this.colunas = "cod_cmd as Comanda, if(stt_cmd != 0, CONCAT('Aberta ', stt_cmd), '') as Aberta, num_seq_ped as Pedido, identificador_cmd as 'Ident.', numero_pessoas_cmd as Pessoas, cod_cli as 'Cliente', if(bloqueada = 1, 'Bloqueada', '') as Bloqueada, if(prepaga = 1, 'Prepaga', '') as Prepaga";
        }

        public void inserirIntervalo(int ini, int fim, bool prepaga)
        {
            int iPrepaga = prepaga == true ? 1 : 0;
            string valores = string.Empty;
            // Example: ini 1, fim 3 and prepaga true build (1,0,1),(2,0,1),(3,0,1), sent as one
            // insert once the trailing comma is trimmed.
            for (; ini <= fim; ini++)
            {
                valores += String.Format("({0},0,{1}),", ini, iPrepaga);
            }

            clsAcessoDados.executar("insert into comanda (cod_cmd, stt_cmd, prepaga) values" + valores.TrimEnd(','));
        }

        public override DataTable Select(string cond, string colunas_add, string limit)
        {
            // The order clause is added after cond, so cond must not bring its own. Codes above
            // zero come first in ascending order, and zero and below come last.
            return base.Select(cond + " order by IF(cod_cmd > 0, 0, 1), cod_cmd", colunas_add, limit);
        }

        public override bool Delete(string cod)
        {
            // Codes 901 and 0 are refused. Other rows are deleted only while num_seq_ped is null,
            // and true is returned even when nothing matched.
            if (cod == "901" || cod == "0")
                throw new Exception("Comanda de uso do sistema!");
            clsAcessoDados.executar("delete from comanda where cod_cmd = '" + EscapaValor(cod) + "' and num_seq_ped is null");
            return true;
        }

        public void liberar(string codigo)
        {
            clsAcessoDados.executar("update comanda set stt_cmd = 0 where cod_cmd in " + ListaValores(codigo));
        }

        private static string ListaValores(string codigo)
        {
            // Accepts '3,7' and ' (3, 7) ' alike: both become ('3','7'), with each item trimmed
            // and escaped.
            string[] itens = codigo.Trim().TrimStart('(').TrimEnd(')').Split(',');
            return "(" + string.Join(",", itens.Select(i => "'" + EscapaValor(i.Trim()) + "'")) + ")";
        }
    }
}
