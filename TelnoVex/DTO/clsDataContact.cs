using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TelnoVex.DTO
{
    /// <summary>Reponse de l'ajout de contacts : code, message et contacts enregistres.</summary>
    [DataContract]
    public class clsDataContact
    {
        [DataMember]
        public string code { get; set; }
        [DataMember]
        public string message { get; set; }
        [DataMember]
        public List<clsCinetpayContact> data { get; set; }
    }
}
