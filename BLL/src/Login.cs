/*
 * Keeps the last logged-in cliente in one static field shared by the whole process.
 */
namespace BLL
{
    public class Login
    {
        private static cliente ultimoLogin;
        public static cliente UltimoLogin { get => ultimoLogin; set => ultimoLogin = value; }
    }
}
