/*
 * Carries one sessionexamen record through DataContractSerializer: se_codessission,
 * se_libellessession and se_actif, all strings, plus clsObjetEnvoi and clsResultat.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsSessionexamen
    {
        [DataMember]
        public string se_codessission { get; set; }
        [DataMember]
        public string se_actif { get; set; }
        [DataMember]
        public string se_libellessession { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
