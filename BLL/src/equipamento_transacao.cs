/*
 * Holds the ids tying a transaction to an equipamentoId, a decimal value and the Transaction_pos
 * object itself.
 */
namespace BLL
{
    public class Equipamento_transacao
    {
        public int id { get; set; }
        public int transactionPosId { get; set; }
        public int equipamentoId { get; set; }
        public decimal valor { get; set; }
        public Transaction_pos transaction { get; set; }
    }
}
