/*
 * Carries one error as a status code, a name and a message.
 */
namespace BLL
{
    public class Error
    {
        public int statusCode { get; set; }
        public string name { get; set; }
        public string message { get; set; }
    }
}
