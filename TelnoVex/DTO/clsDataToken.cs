using System.Runtime.Serialization;

namespace TelnoVex.DTO
{
    /// <summary>Jeton rendu par l'authentification de l'API de transfert CinetPay.</summary>
    [DataContract]
    public class clsDataToken
    {
        [DataMember]
        public string token { get; set; }
    }
}
