/*
 * Represents a comanda that owns a pedido, and copies the comanda's code, identifier and head
 * count into that pedido when it is built. Every constructor funnels into the eight-argument one,
 * which parses the string values, and the retornaComanda factories build it from database rows.
 * setServico and setServicoAltera change the service flag on the owned pedido rather than on the
 * comanda itself.
 */
using System;

namespace BLL
{
    public class comanda
    {
        private int cod_cmd;
        private int stt_cmd;
        private String identificador_cmd;
        private int numero_pessoas_cmd;

        private pedido objPedido;
        private cliente objCliente; //Cliente que está comprando agora, nao o que criou a comanda (somente em cartao pré-pago)

        private Boolean prepaga;
        private Boolean bloqueada;

        private movimento objMovimento;

        private string titulo;

        public int Cod_cmd { get => cod_cmd; set => cod_cmd = value; }
        public int Stt_cmd { get => stt_cmd; set => stt_cmd = value; }
        /// <summary>
        /// Only this setter truncates to 38 characters. The constructors assign the field directly,
        /// so a longer identifier passed to them is kept whole.
        /// </summary>
        public string Identificador_cmd
        {
            get => identificador_cmd;
            set
            {
                identificador_cmd = value;
                if (identificador_cmd.Length > 38)
                    identificador_cmd = identificador_cmd.Substring(0, 38);
            }
        }
        public int Numero_pessoas_cmd { get => numero_pessoas_cmd; set => numero_pessoas_cmd = value; }

        public pedido ObjPedido { get => objPedido; set => objPedido = value; }
        public cliente ObjCliente { get => objCliente; set => objCliente = value; }

        public bool Prepaga { get => prepaga; set => prepaga = value; }
        public bool Bloqueada { get => bloqueada; set => bloqueada = value; }

        public movimento ObjMovimento { get => objMovimento; set => objMovimento = value; }

        public string Titulo { get => titulo; set => titulo = value; }
        /// <summary>
        /// True only when the code is negative and a pedido exists whose PedidoIntegrador is null.
        /// </summary>
        public bool EmEspera { get => cod_cmd < 0 && objPedido != null && objPedido.PedidoIntegrador == null; }

        /// <summary>
        /// The code is turned into text and parsed back, so any int survives. The comanda gets a
        /// fresh pedido and no cliente.
        /// </summary>
        public comanda(int cod_cmd, string identificador_cmd)
            : this(cod_cmd.ToString(), string.Empty, identificador_cmd, string.Empty, new pedido(), null, false, false)
        {
        }

        /// <summary>
        /// Unparsable or empty numbers become 0, and a head count of 0 is then raised to 1, so new
        /// comanda("5") has one person. objPedido must not be null, since the code, identifier and
        /// head count are copied into it.
        /// </summary>
        public comanda(String cod_cmd, String stt_cmd, String identificador_cmd, String numero_pessoas_cmd, pedido objPedido, cliente objCliente, Boolean prepaga, Boolean bloqueada)
        {
            Int32.TryParse(cod_cmd, out this.cod_cmd);
            Int32.TryParse(stt_cmd, out this.stt_cmd);
            this.identificador_cmd = identificador_cmd.ToString();
            Int32.TryParse(numero_pessoas_cmd, out this.numero_pessoas_cmd);

            if (this.numero_pessoas_cmd == 0)
                this.numero_pessoas_cmd = 1;

            this.objPedido = objPedido;
            this.objPedido.Cmd_ped = this.cod_cmd;
            this.objPedido.Identificador_ped = this.identificador_cmd;
            this.objPedido.Numero_pessoas_ped = this.numero_pessoas_cmd;
            this.objCliente = objCliente;

            this.prepaga = prepaga;
            this.bloqueada = bloqueada;
        }

        public comanda(String cmd)
            : this(cmd, string.Empty, string.Empty, string.Empty, new pedido(), null, false, false)
        {
        }


        public static comanda retornaComanda(System.Data.DataRow row)
        {
            return new comanda(row["cod_cmd"].ToString(), row["stt_cmd"].ToString(), row["identificador_cmd"].ToString(), row["numero_pessoas_cmd"].ToString(),
                pedido.retornaPedido(row), null, FormataBD.Boolean(row["prepaga"]), FormataBD.Boolean(row["bloqueada"]));
        }

        /// <summary>
        /// Reads only the first row and also loads the cliente from it; an empty table returns
        /// null. The single-row overload leaves the cliente null.
        /// </summary>
        public static comanda retornaComanda(System.Data.DataTable table)
        {
            if (table.Rows.Count > 0)
                return new comanda(table.Rows[0]["cod_cmd"].ToString(), table.Rows[0]["stt_cmd"].ToString(), table.Rows[0]["identificador_cmd"].ToString(), table.Rows[0]["numero_pessoas_cmd"].ToString(),
                pedido.retornaPedido(table), cliente.retornaCliente(table.Rows[0]), FormataBD.Boolean(table.Rows[0]["prepaga"]), FormataBD.Boolean(table.Rows[0]["bloqueada"]));
            return null;
        }


        public void setServico(Boolean pagaServico)
        {
            objPedido.Servico_ped = pagaServico;
        }

        public void setServicoAltera()
        {
            // Flips the current flag, so two calls restore the original value.
            objPedido.Servico_ped = !objPedido.Servico_ped;
        }

        public override string ToString()
        {
            // A null titulo prints as empty, so titulo "A" with code 12 gives "A 12", and a null
            // titulo gives " 12".
            return String.Format("{0} {1}", this.titulo, this.cod_cmd);
        }
    }
}
