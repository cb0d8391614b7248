/*
 * Carries SE_CODESERVICE and SE_LIBELLE through DataContractSerializer. It has no clsObjetEnvoi
 * member, only these two strings and clsResultat.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsServices
    {
        [DataMember]
        public string SE_CODESERVICE { get; set; }
        [DataMember]
        public string SE_LIBELLE { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
