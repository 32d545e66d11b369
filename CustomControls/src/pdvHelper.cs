using BLL;

namespace CustomControls
{
    /// <summary>
    /// Kind of an order (delivery, counter, kiosk, table/tab) and the titles shown and printed for
    /// it. Delivery tabs are the codes above Configuracao.soma_codigo_cliente (tab = that value +
    /// customer code), or orders with a delivery address (pedido.Endereco, column delivery_ped);
    /// the counter is the cashier tab Configuracao.cmd_cx; kiosk orders come from the integrator
    /// as TOTEM.
    /// </summary>
    public static class pdvHelper
    {
        private const string DELIVERY = "Delivery";
        private const string BALCAO = "Balcão";
        private const string TOTEM = "Totem";

        public static bool isDelivery(comanda c)
        {
            if (c == null)
                return false;
            if (Configuracao.soma_codigo_cliente > 0 && c.Cod_cmd > Configuracao.soma_codigo_cliente)
                return true;
            return isDelivery(c.ObjPedido);
        }

        public static bool isDelivery(pedido p)
        {
            return p != null && p.Endereco > 0;
        }

        public static bool isBalcao(comanda c)
        {
            return c != null && isBalcao(c.Cod_cmd);
        }

        public static bool isBalcao(int cmd)
        {
            return cmd == Configuracao.cmd_cx;
        }

        public static bool isTotem(pedido p)
        {
            return p != null && p.PedidoExterno_Totem;
        }

        /// <summary>
        /// Word for the kind of tab ("Mesa" or "Comanda" by Configuracao.mesa_igual_comanda,
        /// "Delivery", "Balcão" or "Totem"), without the number. Takes a comanda, a pedido or null
        /// (null gives the plain "Mesa"/"Comanda", so a "does not exist" message can still use it).
        /// </summary>
        public static string getTituloComanda(object comandaOuPedido)
        {
            comanda c = comandaOuPedido as comanda;
            pedido p = c != null ? c.ObjPedido : comandaOuPedido as pedido;

            if (isTotem(p))
                return TOTEM;
            if (c != null ? isDelivery(c) : isDelivery(p))
                return DELIVERY;
            if (c != null ? isBalcao(c) : p != null && isBalcao(p.Cmd_ped))
                return BALCAO;
            // Negative codes without an integrator are counter sales on hold.
            if (p != null && p.Cmd_ped < 0 && !p.PedidoExterno)
                return BALCAO;
            return Configuracao.mesa_igual_comanda ? "Mesa" : "Comanda";
        }

        /// <summary>
        /// Title of an order for tickets and the KDS: the kind and the tab number, e.g. "Mesa 12",
        /// "Delivery 10023", "Totem #532" (integrator reference); the counter has no number.
        /// </summary>
        public static string getTituloPedido(pedido p)
        {
            string titulo = getTituloComanda(p);
            if (titulo == BALCAO)
                return titulo;
            string numero = p.ComandaString;
            return string.IsNullOrEmpty(numero) ? titulo : titulo + " " + numero;
        }
    }
}
