/*
 * Builds a sat_cfe from NFC-e XML by way of setNFCeXml.
 */
namespace BLL
{
    public class nfce : sat_cfe
    {
        public nfce(string xml) { setNFCeXml(xml); }
    }
}
