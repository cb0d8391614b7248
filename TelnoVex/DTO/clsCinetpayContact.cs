/*
 * Five string members, with prefix held apart from phone. The DataMember attributes give no Name,
 * so each property name is also its serialized name.
 */
using System.Runtime.Serialization;

namespace TelnoVex.DTO
{
    /// <summary>Contact (beneficiaire) ajoute au compte de transfert CinetPay.</summary>
    [DataContract]
    public class clsCinetpayContact
    {
        [DataMember]
        public string prefix { get; set; }
        [DataMember]
        public string phone { get; set; }
        [DataMember]
        public string name { get; set; }
        [DataMember]
        public string surname { get; set; }
        [DataMember]
        public string email { get; set; }
    }
}
