/*
 * Declares plain data classes for iFood orders, their events, payments, benefits and delivery,
 * plus display helpers. Item, SubItem and ItemInfo implement iUIItem, so one list can show name
 * and total lines for all three. Items whose codigoWeltalor is 0 get a marker prefix in their
 * name. Event, Benefit and DeliveryMethod keep the string values their fields are compared with as
 * constants. AppLojaEvento turns event codes and times into short labels.
 */
using System;
using System.Collections.Generic;

namespace iFood
{
    public class SalesChannel
    {
        public string name { get; set; }
        public bool enabled { get; set; }
    }
    public class Operation
    {
        public string name { get; set; }
        public List<SalesChannel> salesChannels { get; set; }
    }
    public class iFood
    {
        /// <summary>
        /// ITEM_NAO_VINCULADO is the prefix that UIName puts before the name of any item or subitem
        /// whose codigoWeltalor is 0.
        /// </summary>
        public const string TAXA_ENTREGA = "TAXA DE ENTREGA";
        public const string TAXA_ADICIONAL = "TAXA ADICIONAL";
        public const string ITEM_NAO_VINCULADO = "*** ";
    }
    public class Event
    {
        public string code { get; set; }
        public string correlationId { get; set; }
        public DateTime createdAt { get; set; }
        public string id { get; set; }
        public EventMetadata metadata { get; set; }

        public const string PLACED = "PLACED";
        public const string INTEGRATED = "INTEGRATED";
        public const string CONFIRMED = "CONFIRMED";
        public const string READY_TO_DELIVER = "READY_TO_DELIVER";
        public const string DISPATCHED = "DISPATCHED";
        public const string DELIVERED = "DELIVERED";
        public const string CONCLUDED = "CONCLUDED";
        public const string CANCELLED = "CANCELLED";
        public const string ASSIGN_DRIVER = "ASSIGN_DRIVER";
        public const string GOING_TO_ORIGIN = "GOING_TO_ORIGIN";
        public const string ARRIVED_AT_ORIGIN = "ARRIVED_AT_ORIGIN";
        public const string COLLECTED = "COLLECTED";
        public const string GOING_TO_DESTINATION = "GOING_TO_DESTINATION";
        public const string ARRIVED_AT_DESTINATION = "ARRIVED_AT_DESTINATION";
        public const string DELIVERY_RETURNING_TO_ORIGIN = "DELIVERY_RETURNING_TO_ORIGIN";
        public const string DELIVERY_RETURN_CODE_REQUESTED = "DELIVERY_RETURN_CODE_REQUESTED";
        public const string DELIVERY_RETURNED_TO_ORIGIN = "DELIVERY_RETURNED_TO_ORIGIN";

        /// <summary>
        /// DELIVERY_RETURNING_TO_ORIGIN is in both EventsRelevantes and EventsDelivery. Both lists
        /// are public, static and mutable, so a change made by one caller is seen by all.
        /// </summary>
        public static List<string> EventsRelevantes = new List<string>()
        {
            PLACED,INTEGRATED,CONFIRMED,READY_TO_DELIVER,DISPATCHED,DELIVERED,CONCLUDED,CANCELLED,DELIVERY_RETURNING_TO_ORIGIN
        };
        public static List<string> EventsDelivery = new List<string>()
        {
            ASSIGN_DRIVER,GOING_TO_ORIGIN,ARRIVED_AT_ORIGIN,
            COLLECTED,GOING_TO_DESTINATION,ARRIVED_AT_DESTINATION,
            DELIVERY_RETURNING_TO_ORIGIN,DELIVERY_RETURN_CODE_REQUESTED,DELIVERY_RETURNED_TO_ORIGIN
        };

        /// <summary>
        /// Returns code unchanged, so an Event without a code gives null.
        /// </summary>
        public override string ToString()
        {
            return this.code;
        }
    }
    public class AppLojaEvento
    {
        public int id { get; set; }
        public DateTime createdAt { get; set; }
        public string code { get; set; }
        public string location { get; set; }
        /// <summary>
        /// Maps the two request codes to fixed labels and returns any other code as it is, null
        /// included.
        /// </summary>
        public string getUserCode()
        {
            switch (this.code)
            {
                case "REQUEST_WAITER": return "GARÇOM";
                case "REQUEST_BILL": return "FECHAR A CONTA";
                default: return this.code;
            }
        }
        /// <summary>
        /// Formats the time as 24-hour HH:mm after ToLocalTime. A value of Kind Local stays as it
        /// is, while Unspecified is treated as UTC and shifted.
        /// </summary>
        public string getUserTime()
        {
            return this.createdAt.ToLocalTime().ToString("HH:mm");
        }
    }
    public class EventMetadata
    {
        public string workerPhone { get; set; }
        public string workerName { get; set; }
        public string workerPhotoUrl { get; set; }
        public string CODE { get; set; }
        public string HANDSHAKE_CODE { get; set; }
        public string HANDSHAKE_STATUS { get; set; }
        public string HANDSHAKE_VALIDATION_TYPE { get; set; }
    }
    public class Payment
    {
        public string name { get; set; }
        public decimal value { get; set; }
        public decimal changeFor { get; set; }
        public bool prepaid { get; set; }
    }

    public class SubItem : iUIItem
    {
        public string name { get; set; }
        public decimal quantity { get; set; }
        public decimal price { get; set; }
        public decimal discount { get; set; }
        public decimal addition { get; set; }
        public string externalCode { get; set; }
        /// <summary>
        /// The total is quantity times price only; discount and addition are not applied.
        /// </summary>
        public decimal Total { get { return quantity * price; } }
        public long codigoWeltalor { get; set; }
        /// <summary>
        /// For example, quantity 2, name X and codigoWeltalor 0 give "2x   *** X". A nonzero code
        /// drops the prefix.
        /// </summary>
        public string UIName { get { return $"{quantity}x   {(codigoWeltalor == 0 ? iFood.ITEM_NAO_VINCULADO : string.Empty)}{name}"; } }
        public string UITotal { get { return Total.ToString("0.00"); } }
        /// <summary>
        /// Marks the lines a list shows as sub-entries; Item and ItemInfo return false.
        /// </summary>
        public bool UISubitem { get { return true; } }
    }
    public class Item : iUIItem
    {
        public string index { get; set; }
        public string name { get; set; }
        public decimal quantity { get; set; }
        public decimal price { get; set; }
        public decimal discount { get; set; }
        public decimal addition { get; set; }
        public string externalCode { get; set; }
        public List<SubItem> subItems { get; set; }
        public string observations { get; set; }
        /// <summary>
        /// As in SubItem, discount and addition are ignored, and the totals of subItems are not
        /// included.
        /// </summary>
        public decimal Total { get { return quantity * price; } }
        public long codigoWeltalor { get; set; }
        public string UIName { get { return $"{quantity}x   {(codigoWeltalor == 0 ? iFood.ITEM_NAO_VINCULADO : string.Empty)}{name}"; } }
        public string UITotal { get { return Total.ToString("0.00"); } }
        public bool UISubitem { get { return false; } }
    }
    /// <summary>
    /// A display line whose total is already text, for rows that are not order items.
    /// </summary>
    public class ItemInfo : iUIItem
    {
        public string name { get; set; }
        public string total { get; set; }
        public string UIName { get { return name; } }
        public string UITotal { get { return total; } }
        public bool UISubitem { get { return false; } }
    }
    public class Coordinates
    {
        public string latitude { get; set; }
        public string longitude { get; set; }
    }
    public class Localizer
    {
        public string id { get; set; }
    }
    public class Benefit
    {
        public const string TARGET_ITEM = "ITEM";
        public const string TARGET_CART = "CART";
        public const string TARGET_DELIVERY_FEE = "DELIVERY_FEE";
        public const string TARGET_PROGRESSIVE_DISCOUNT_ITEM = "PROGRESSIVE_DISCOUNT_ITEM";

        public decimal value { get; set; }
        public SponsorshipValues sponsorshipValues { get; set; }
        public string target { get; set; }
        public string targetId { get; set; }
    }
    public class SponsorshipValues
    {
        public decimal IFOOD { get; set; }
        public decimal EXTERNAL { get; set; }
        public decimal MERCHANT { get; set; }
    }
    public class DeliveryMethod
    {
        public const string MODE_DELIVERY = "DELIVERY";
        public const string MODE_TAKEOUT = "TAKEOUT";
        public const string MODE_INDOOR = "INDOOR";
        public const string MODE_TOTEM = "TOTEM";
        public const string ID_DEFAULT = "DEFAULT";
        public const string ID_PICKUP_AREA = "PICKUP_AREA";
        public const string ID_TABLE = "TABLE";
        public const string DELIVERED_BY_MERCHANT = "MERCHANT";
        public const string DELIVERED_BY_IFOOD = "IFOOD";

        public string id { get; set; }
        public decimal value { get; set; }
        public int minTime { get; set; }
        public int maxTime { get; set; }
        public string mode { get; set; }
        public string deliveredBy { get; set; }
        public string observations { get; set; }
        public string pickupCode { get; set; }
        /// <summary>
        /// Treats a null or empty deliveredBy as merchant delivery. deliveredByName shows "Loja"
        /// for the same three cases, so the two stay in step.
        /// </summary>
        public bool DeliveredByMerchant { get { return this.deliveredBy == DeliveryMethod.DELIVERED_BY_MERCHANT || this.deliveredBy == string.Empty || this.deliveredBy == null; } }
        public string deliveredByName
        {
            get
            {
                // Any other value is shown as received, so an unlisted delivery party appears by
                // its raw code.
                switch (this.deliveredBy)
                {
                    case DeliveryMethod.DELIVERED_BY_IFOOD: return "iFood";
                    case DeliveryMethod.DELIVERED_BY_MERCHANT:
                    case "":
                    case null: return "Loja";
                    default: return this.deliveredBy;
                }
            }
        }
    }
    public class Schedule
    {
        public DateTime deliveryDateTimeStart { get; set; }
        public DateTime deliveryDateTimeEnd { get; set; }
    }
}
