using System.Runtime.Serialization;

namespace TelnoVex.DTO
{
    /// <summary>Reponse de la consultation du solde du compte de transfert CinetPay.</summary>
    [DataContract]
    public class clsSoldecompteTransfertCinetpay
    {
        [DataMember]
        public string code { get; set; }
        [DataMember]
        public string message { get; set; }
        [DataMember]
        public clsDataSolde data { get; set; }

        /// <summary>Montants du compte : total, engage et disponible.</summary>
        [DataContract]
        public class clsDataSolde
        {
            [DataMember]
            public string amount { get; set; }
            [DataMember]
            public string inUsing { get; set; }
            [DataMember]
            public string available { get; set; }
        }
    }
}
