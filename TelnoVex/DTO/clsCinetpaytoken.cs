using System.Runtime.Serialization;

namespace TelnoVex.DTO
{
    /// <summary>Identifiants du compte de transfert CinetPay envoyes a l'authentification.</summary>
    [DataContract]
    public class clsCinetpaytoken
    {
        [DataMember]
        public string Apikey { get; set; }
        [DataMember]
        public string Password { get; set; }
    }
}
