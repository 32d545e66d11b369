/*
 * Wraps a single Error object under one property named error.
 */
namespace BLL
{
    public class ErrorDetails
    {
        public Error error { get; set; }
    }
}
