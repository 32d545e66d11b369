/*
 * Plain property bags with no logic: a merchant with its list of status entries, a customer, and a
 * delivery address, together with LojaStatus. That enum carries two kinds of value, the health of
 * an integration and the open or closed state of a store, so a reader must check which pair a
 * caller uses.
 */
using System.Collections.Generic;

namespace iFood
{
    public class Merchant
    {
        public string id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// Each entry names one operation and carries its own title and subtitle message.
        /// </summary>
        public List<MerchantStatus> status { get; set; }
    }

    public class MerchantStatus
    {
        public string operation { get; set; }
        public Message message { get; set; }
    }

    public class Message
    {
        public string title { get; set; }
        public string subtitle { get; set; }
    }

    /// <summary>
    /// OK and ERROR tell the health of an integration; aberta and fechada are the store state
    /// asked of a platform.
    /// </summary>
    public enum LojaStatus
    {
        OK,
        ERROR,
        aberta,
        fechada
    }

    public class Customer
    {
        public string id { get; set; }
        public string name { get; set; }
        public string phone { get; set; }
        public string email { get; set; }
        public string taxPayerIdentificationNumber { get; set; }
        public int ordersCountOnRestaurant { get; set; }
    }

    public class DeliveryAddress
    {
        public string streetName { get; set; }
        public string streetNumber { get; set; }
        public string complement { get; set; }
        public string reference { get; set; }
        public string neighborhood { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        /// <summary>
        /// Every address part is a string, street number and postal code included, so nothing here
        /// checks a format.
        /// </summary>
        public string postalCode { get; set; }
    }
}
