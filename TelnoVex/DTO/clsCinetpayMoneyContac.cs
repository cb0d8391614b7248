using System.Runtime.Serialization;

namespace TelnoVex.DTO
{
    /// <summary>Ordre de transfert d'argent vers un contact du compte de transfert CinetPay.</summary>
    [DataContract]
    public class clsCinetpayMoneyContac
    {
        [DataMember]
        public string prefix { get; set; }
        [DataMember]
        public string phone { get; set; }
        [DataMember]
        public string amount { get; set; }
        [DataMember]
        public string client_transaction_id { get; set; }
        [DataMember]
        public string notify_url { get; set; }
    }
}
