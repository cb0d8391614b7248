/*
 * Three registration counts (CEP, BPC, BAC), each returned as a string, with a clsResultat and no
 * clsObjetEnvoi.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsDecompte
    {
        [DataMember]
        public string NOMBREINSCRITCEP { get; set; }
        [DataMember]
        public string NOMBREINSCRITBPC { get; set; }
        [DataMember]
        public string NOMBREINSCRITBAC { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
