/*
 * Holds CinetPay settings keyed by id_cinetpay and tied to id_pays: API key, site id, currency,
 * and default customer country, state and zip code.
 */
namespace TelnoVex.BOJ
{
    public class clsCinetpay
    {
        public string id_cinetpay { get; set; }
        public string id_pays { get; set; }
        public string apikey { get; set; }
        public string currency { get; set; }
        public string site_id { get; set; }
        public string customer_country { get; set; }
        public string customer_state { get; set; }
        public string customer_zip_code { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
