/*
 * Holds a single integer id as its only property.
 */
namespace BLL
{
    public class Id
    {
        public int id { get; set; }
    }
}
