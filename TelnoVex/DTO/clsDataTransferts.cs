using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TelnoVex.DTO
{
    /// <summary>Reponse d'un envoi d'argent : code, message ("OPERATION_SUCCES" en cas de succes) et transferts enregistres.</summary>
    [DataContract]
    public class clsDataTransferts
    {
        [DataMember]
        public string code { get; set; }
        [DataMember]
        public string message { get; set; }
        [DataMember]
        public List<clsCinetpayMoneyContac> data { get; set; }
    }
}
