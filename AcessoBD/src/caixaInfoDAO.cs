/*
 * Declares an empty internal class with no members.
 */
using MySql.Data.MySqlClient;

namespace AcessoBD
{
    class caixaInfoDAO
    {
        
    }
}
