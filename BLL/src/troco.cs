/*
 * Change entry: a movimento_moeda with a blank moeda, marked as change on construction.
 */
namespace BLL
{
    public class troco : movimento_moeda
    {
        public troco(decimal valor): base(new moeda("1", string.Empty, string.Empty), valor)
        {
            setTroco();
        }
    }
}
