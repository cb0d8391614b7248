using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    /// <summary>
    ///   Parametres du compte CinetPay d'un pays. Sert aussi a lire la reponse de l'authentification
    ///   de l'API de transfert (pvgDemendetoken) : code, message et data (le jeton).
    /// </summary>
    [DataContract]
    public class clsCinetpay
    {
        [DataMember]
        public string id_cinetpay { get; set; }
        [DataMember]
        public string id_pays { get; set; }
        [DataMember]
        public string apikey { get; set; }
        [DataMember]
        public string currency { get; set; }
        [DataMember]
        public string site_id { get; set; }
        [DataMember]
        public string customer_country { get; set; }
        [DataMember]
        public string customer_state { get; set; }
        [DataMember]
        public string customer_zip_code { get; set; }
        [DataMember]
        public string code { get; set; }
        [DataMember]
        public string message { get; set; }
        [DataMember]
        public clsDataToken data { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
