/*
 * Links a store id to a dark-kitchen store id and carries that store as a Loja in darkKitchen.
 */
namespace BLL
{
    public class Loja_dark_kitchen
    {
        public int id { get; set; }
        public int lojaId { get; set; }
        public int lojaDarkKitchenId { get; set; }

        public Loja darkKitchen { get; set; }
    }
}
