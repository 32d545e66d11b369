/*
 * Wraps a Connection for JSON. The last-connection date and license flag live in private fields
 * behind JsonIgnore properties, so only connection is written out.
 */
using Newtonsoft.Json;
using System;

namespace BLL
{
    public class Request
    {
        public Connection connection { get; set; }

        private DateTime lastConnection;
        
        private Boolean checkLicense;

        public Request(int codigoUsuario, String idPC, String ultimaConexao)
        {
            // An unparsable date leaves lastConnection at DateTime.MinValue.
            DateTime.TryParse(ultimaConexao, out lastConnection);
            connection = new Connection(codigoUsuario, idPC);
        }

        /// <summary>
        /// Convert.ToInt32 throws on non-numeric text, and the computer key is left empty.
        /// </summary>
        public Request(String usuarioCodigo)
        {
            connection = new Connection(Convert.ToInt32(usuarioCodigo), String.Empty);
        }

        [JsonIgnore]
        public DateTime LastConnection { get => lastConnection; set => lastConnection = value; }
        [JsonIgnore]
        public bool CheckLicense { get => checkLicense; set => checkLicense = value; }

    }
}
