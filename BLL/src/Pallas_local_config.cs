/*
 * Holds a single string array, toKill, and has no behavior.
 */
namespace BLL
{
    public class Pallas_local_config
    {
        public string[] toKill { get; set; }

        public Pallas_local_config()
        {
        }
    }
}
