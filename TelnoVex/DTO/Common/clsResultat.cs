/*
 * Reply status carried by each response DTO. Its three DataMember strings are serialized as given,
 * and nothing here checks their values.
 */
using System.Runtime.Serialization;

namespace TelnoVex.DTO.Common
{
    [DataContract]
    public class clsResultat
    {
        [DataMember]
        public string SL_CODEMESSAGE { get; set; }
        [DataMember]
        public string SL_RESULTAT { get; set; }
        [DataMember]
        public string SL_MESSAGE { get; set; }
    }
}
